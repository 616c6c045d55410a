/*
 * Hides its own GameObject when OnDestroySelf is called, instead of destroying it.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour
{
    public void OnDestroySelf()
    {
        gameObject.SetActive(false);
    }
}
