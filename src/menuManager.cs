/*
 * Runs the main menu: a released tap or click is raycast, and the hit object's name chooses
 * between loading a scene, opening a store page or wiping saved data. Escape calls
 * ReklamScript.applovinInterstitial and then loads "quit".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Mail;
using UnityEngine.Advertisements;
using UnityEngine.Networking;    
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menuManager : MonoBehaviour {
    
	public AudioClip menuTapSfx;

	GameObject objectTapped;

	public GameObject Canvas;

	RaycastHit hitInfo;
	Ray ray;

	void Awake () {
	
		Time.timeScale = 1.0f;
		AudioListener.volume = 1.0f;
		objectTapped = null;

		PlayerPrefs.SetInt("soundEnabled",1);
	}

	void Start () {

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Canvas.SetActive(false);
	}

	void Update () {
		
		inputManager();

		// Unlike the level-select screen, the ReklamScript call here happens before the fade.
		if(Input.GetKeyDown(KeyCode.Escape)){
			ReklamScript.applovinInterstitial();
			StartCoroutine(quitLevel("quit"));
		}
	}

	void inputManager () {
		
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
			
			switch (objectTapped.name){
			
			case "MenuButton_01":
				StartCoroutine(loadLevel("levelselect"));
				break;
				
			case "MenuButton_02":
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.garlalia.modern.warfare.world.war");
				break;
				
			case "MenuButton_03":
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Garlalia+Apps+%26+Games");
				break;
				
			case "MenuButton_04":
				StartCoroutine(loadLevel("howtoplay"));
				break;
				
				
			// The second playSfx inside loadLevel finds the source already playing, so the tap
			// sound plays once.
			case "MenuButton_05":
				
				playSfx(menuTapSfx);

				// This erases every saved key, including rankIndex and currentRank; levelselect's
				// Awake sets soundEnabled again.
				PlayerPrefs.DeleteAll();

				StartCoroutine(loadLevel("levelselect"));
				
				break;


			}
		}
	}
	
	IEnumerator loadLevel (string _level) {
	
		playSfx(menuTapSfx);
		
		Canvas.SetActive(true);
		
		objectTapped.transform.localScale = new Vector3(6.8f,0.001f,2.2f);
		
		nowLoading.canFade = true;
		
		yield return new WaitForSeconds(0.5f);
		
		SceneManager.LoadScene(_level);
	}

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
