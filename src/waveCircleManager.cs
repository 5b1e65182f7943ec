/*
 * Destroys this object once its target is gone, checking only after a 3-second wait from Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class waveCircleManager : MonoBehaviour {

	internal GameObject target;
	bool runUpdate;

	IEnumerator Start () {
		
		runUpdate = false;
		
		yield return new WaitForSeconds(3.0f);

		runUpdate = true;
	}

	void Update () {
		
		if(runUpdate){
			
			// Unity's == null also matches a destroyed target, so the circle goes when its target
			// does.
			if(target == null){
				Destroy(gameObject);
			}	
		}
	}
}
