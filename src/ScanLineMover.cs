/*
 * Moves this object along -z at 0.95 units per second, and jumps it from below -7.5 back to 7.5 so
 * the sweep repeats.
 */
using UnityEngine;

public class ScanLineMover : MonoBehaviour {

	void Update () {
	
		moveScanLine();

	}

	void moveScanLine () {
	
		transform.position -= new Vector3(0.0f, 0.0f, (0.95f) * Time.deltaTime);

		if(transform.position.z < -7.5f){
			transform.position = new Vector3(transform.position.x,transform.position.y,7.5f);
		}

	}
}
