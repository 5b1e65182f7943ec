/*
 * Plays a siren once, destroys the object after 7.5 seconds and pulses its material's alpha
 * meanwhile.
 */
using UnityEngine;

public class sirenPlaneManager : MonoBehaviour {

	public AudioClip sirenSfx;

	void Start () {
	
		playSfx(sirenSfx);

		Destroy(gameObject, 7.5f);
	}
	
	void Update () {

		// Alpha rises from 0 to 0.4 and back; the cycle lasts 2 × 0.4 × 1.3 = 1.04 seconds of game
		// time.
		GetComponent<Renderer>().material.color = new Color (GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, Mathf.PingPong(Time.time/1.3f, 0.4f));
		
	}

	void playSfx (AudioClip _sfx) {
		
		GetComponent<AudioSource>().PlayOneShot(_sfx);

	}
}
