/*
 * Runs the level-select screen. Each frame, a released touch or mouse button is raycast, and the
 * tapped object's name picks a scene to load. loadLevel plays the tap sound, shows the loading
 * canvas, flattens the tapped button and sets nowLoading.canFade. After half a second it calls
 * ReklamScript.applovinInterstitial and loads the scene. Escape runs quitLevel back to "menu"
 * without that call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Mail;
using UnityEngine.Advertisements;
using UnityEngine.Networking;    
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelselectmanager : MonoBehaviour {
    
	public AudioClip menuTapSfx;

	GameObject objectTapped;
	
	public GameObject Canvas;

	RaycastHit hitInfo;
	Ray ray;

	void Awake () {
	
		// timeScale and listener volume are global and survive scene loads, so both are restored
		// to normal here.
		Time.timeScale = 1.0f;
		AudioListener.volume = 1.0f;
		objectTapped = null;

		// Sound is switched on every time this screen loads, whatever was stored before.
		PlayerPrefs.SetInt("soundEnabled",1);
	}
	
	void Start () {
	
		// Keeps the screen from dimming while this scene is shown.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The loading canvas stays hidden until a load starts.
		Canvas.SetActive(false);
	}

	void Update () {
	
		inputManager();

		// GetKeyDown is true only on the frame the key goes down, so a held Escape quits once.
		if(Input.GetKeyDown(KeyCode.Escape)){
			StartCoroutine(quitLevel("menu"));
		}
	}

	void inputManager () {
	
		// Only the first touch's release counts, and the mouse also counts on release rather than
		// on press.
		if(Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended) {

			ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
		}
		else if(Input.GetMouseButtonUp(0)){

			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		}
		else {

			return;
		}

		if(Physics.Raycast(ray, out hitInfo)) {

			objectTapped = hitInfo.transform.gameObject;
		
			// Names not listed here do nothing, and each scene name must be in the build settings
			// for LoadScene to find it.
			switch (objectTapped.name){


			case "multiplayer":
				StartCoroutine(loadLevel("Multiplayer demo"));
				break;

			case "MenuButton_01":
				StartCoroutine(loadLevel("scene1"));
				break;

			case "MenuButton_02":
				StartCoroutine(loadLevel("scene2"));
				break;
				
			case "MenuButton_03":
				StartCoroutine(loadLevel("scene3"));
				break;
				
			case "MenuButton_04":
				StartCoroutine(loadLevel("scene4"));
				break;
				
			case "MenuButton_05":
				StartCoroutine(loadLevel("scene5"));
				break;
				
			case "MenuButton_06":
				StartCoroutine(loadLevel("scene6"));
				break;
				
			case "MenuButton_07":
				StartCoroutine(loadLevel("scene7"));
				break;
				
			case "MenuButton_08":
				StartCoroutine(loadLevel("scene8"));
				break;
				
			case "MenuButton_09":
				StartCoroutine(loadLevel("scene9"));
				break;
				
			case "MenuButton_10":
				StartCoroutine(loadLevel("scene10"));
				break;

			case "MenuButton_11":
				StartCoroutine(loadLevel("scene11"));
				break;
				
			case "MenuButton_12":
				StartCoroutine(loadLevel("scene12"));
				break;
				
			case "MenuButton_13":
				StartCoroutine(loadLevel("scene13"));
				break;
				
			case "MenuButton_14":
				StartCoroutine(loadLevel("scene14"));
				break;
				
			case "MenuButton_15":
				StartCoroutine(loadLevel("scene15"));
				break;
				
			case "MenuButton_16":
				StartCoroutine(loadLevel("scene16"));
				break;
			}
		}
	}
	
	IEnumerator loadLevel (string _level) {
	
		playSfx(menuTapSfx);
		
		Canvas.SetActive(true);
		
		// Squashes the tapped button to a fixed flat size while the load waits.
		objectTapped.transform.localScale = new Vector3(6.8f,0.001f,2.2f);
		
		nowLoading.canFade = true;
		
		// The half-second wait lets the tap sound and fade begin before the scene changes.
		yield return new WaitForSeconds(0.5f);
		
		ReklamScript.applovinInterstitial();

		SceneManager.LoadScene(_level);
	}

	/// <summary>
	/// Same as loadLevel, but it leaves the tapped object's scale and ReklamScript alone.
	/// </summary>
	IEnumerator quitLevel (string _level) {

		playSfx(menuTapSfx);
		
		Canvas.SetActive(true);

		nowLoading.canFade = true;

		yield return new WaitForSeconds(0.5f);

		SceneManager.LoadScene(_level);
	}

	void playSfx (AudioClip _sfx) {
		
		GetComponent<AudioSource>().clip = _sfx;
		
		if(!GetComponent<AudioSource>().isPlaying)
		{	
			GetComponent<AudioSource>().Play();
		}
	}
}
