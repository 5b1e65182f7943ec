/*
 * The first instance's Awake clones musicPlayerObject and keeps the clone across scene loads; the
 * static flag stays true, so later scenes add no second copy.
 */
using UnityEngine;

public class musicPlayerAlwaysAlive : MonoBehaviour {

	public static bool initFirstInstance = false;
	public GameObject musicPlayerObject;
	
	void Awake () {

		if(!initFirstInstance)
		{
			initFirstInstance = true;

			GameObject musicPlayerStatic = Instantiate(musicPlayerObject, transform.position, transform.rotation);

			musicPlayerStatic.name = "musicPlayerStatic";

			DontDestroyOnLoad (musicPlayerStatic);
		}

	}
}
