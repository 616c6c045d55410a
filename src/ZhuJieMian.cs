/*
 * On each enable, calls ZhuJieMian1 on the GuangGao_QuanJu of the Musice-tagged object.
 */
using UnityEngine;

public class ZhuJieMian : MonoBehaviour {

	
	void OnEnable(){
		GameObject.FindGameObjectWithTag("Musice").GetComponent<GuangGao_QuanJu>().ZhuJieMian1 ();
	}
}
