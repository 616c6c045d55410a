/*
 * Stores a list of domain strings and a redirect URL; Awake does nothing with them.
 */
using UnityEngine;

public class WebLocationChecker : MonoBehaviour
{
    public string[] domainMustContain;
    public string redirectURL;

    public WebLocationChecker() { }
	
    void Awake()
    {
    }
}
