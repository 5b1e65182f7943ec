/*
 * Sets this object's material colour to opaque white once at start.
 */
using UnityEngine;


public class resetMaterialColor : MonoBehaviour {
	
	void Start () {
		
		GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
	}
	
}
