using UnityEngine;

public class nowLoading : MonoBehaviour {

	public static bool canFade;
	public float fadeSpeed = 2.0f;

	void Awake () {

		canFade = false;
	}

	void Update () {

		// While set, the overlay this sits on fades in.
		if(canFade){
			Color _color = GetComponent<Renderer>().material.color;
			GetComponent<Renderer>().material.color = new Color(_color.r, _color.g, _color.b, Mathf.Clamp01(_color.a + fadeSpeed * Time.deltaTime));
		}
	}
}
