/*
 * Moves a cloud across the scene at a random speed, heading toward the far side of x = 0, and
 * destroys it beyond x = ±25.
 */
using UnityEngine;

public class CloudMover : MonoBehaviour {

	float speed;
	float dir;

	void Awake () {

		// Integer overload, so speed is a whole number from 2 to 11.
		speed = Random.Range(2,12);

		if(transform.position.x >= 0){
			dir = -1;
		}
		else{
			dir = 1;
		}

	}

	void Update () {
		
		transform.position += new Vector3((0.1f * dir),0.0f,0.035f) * Time.deltaTime * speed;

		if(transform.position.x > 25.0f || transform.position.x < -25.0f){
			Destroy(gameObject);
		}

	}
}
