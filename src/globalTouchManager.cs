/*
 * Turns taps and clicks on bases into a two-step send order, keeping the selection in static
 * fields that other scripts can read. While the game runs, each Update starts touchManager. It
 * raycasts a released touch or a mouse press and routes on the hit object's tag and baseManager
 * fields. A first tap on a captured base half-selects it and highlights the bases it can reach,
 * and a second tap full-selects it. A tap on another base while one is selected sets
 * canCreateTroops on the selected base, then clears all selection through deactiveSelection.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine.Networking; 
using UnityEngine.UI;

public class globalTouchManager : MonoBehaviour {
	
	/// <summary>
	/// Scene object that is moved under the tapped base to mark it and parked at a fixed spot by
	/// deactiveSelection.
	/// </summary>
	public GameObject selectionCircle;
	/// <summary>
	/// Base currently marked by the selection circle, or null when none is.
	/// </summary>
	public static GameObject selectionCircleTarget; 

	/// <summary>
	/// Filled once in Awake and used by deactiveSelection to clear flags on every base.
	/// </summary>
	public static GameObject[] baseObjects;
	public static GameObject selectedBase;
	/// <summary>
	/// 0 means nothing selected, 1 half-selected, 2 full-selected.
	/// </summary>
	public static int selectionLevel;

	/// <summary>
	/// Last object hit by a tap; it starts as the Deactivator object so it is never null before the
	/// first tap.
	/// </summary>
	public static GameObject objectTapped;

	/// <summary>
	/// When false, touchManager ignores both touch and mouse input.
	/// </summary>
	public static bool tapEnabled;

	RaycastHit hitInfo;
	Ray ray;

	void Awake () { 
	
		tapEnabled = true;
		// FindGameObjectsWithTag returns only active objects, so bases inactive at Awake are never
		// cleared by deactiveSelection.
		baseObjects	= GameObject.FindGameObjectsWithTag("Base");
		objectTapped = GameObject.FindGameObjectWithTag("Deactivator");
	}

	IEnumerator Start () {
	
		// Static fields outlive scene loads, so the selection from a previous level is reset here.
		selectedBase = null;
		selectionLevel = 0;

		selectionCircleTarget = null;
		
		yield return new WaitForSeconds(1.0f);
	}

	void Update () {
	
		// No input is handled once the game is finished.
		if(gameManager.GameIsFinished == false){
			// A new coroutine starts every frame, but in frames without a tap it ends at its first
			// check.
			StartCoroutine(touchManager());	
		}
	}

	IEnumerator touchManager () {
		
		// A touch counts when the first finger lifts, the mouse when it is pressed with no finger
		// down, so a touch's simulated mouse press isn't counted too; tapEnabled gates both.
		if(Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended && tapEnabled) {

			ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
		}
		else if(Input.touches.Length == 0 && Input.GetMouseButtonDown(0) && tapEnabled){

			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		}
		else {
			yield break;
		}
		
		// hitInfo.transform is the Rigidbody's transform when the collider has one, so tags are
		// read from that object.
		if(Physics.Raycast(ray, out hitInfo)) {

			objectTapped = hitInfo.transform.gameObject;

			// This runs before the branches below, while selectedBase is still null;
			// makeBaseHalfSelected sets it afterwards in the same call.
			if(objectTapped.tag == "Base" && selectedBase == null){
			
				if(objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured || objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy || objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.outlander){

					print("Tapped base name: "+objectTapped.name+" - "+Time.time);
				
					// The circle sits 0.05 below the base and 0.35 back in z.
					selectionCircle.transform.position = objectTapped.transform.position - new Vector3(0.0f,0.05f,0.35f);
					// For example, a base scaled (2, 1, 2) gives the circle x 2.6 and z 1.2,
					// keeping its own y.
					selectionCircle.transform.localScale = new Vector3((objectTapped.transform.localScale.x*1.3f),selectionCircle.transform.localScale.y,(objectTapped.transform.localScale.z*0.6f));
					
					selectionCircleTarget = objectTapped;
				}
			}

			// Tapping the Deactivator clears everything, and none of the base branches below match
			// its tag.
			if(objectTapped.tag == "Deactivator"){
				deactiveSelection();
			}

			// First tap on a captured base when nothing is selected.
			if (objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase == null)
			{
					makeBaseHalfSelected();
			}
			else if(objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != null && selectedBase == objectTapped)
			{
					makeBaseFullSelected();
			}



			//// First condition below checks if player has selected a ground base and has clicked on another captured base
			else if (objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.ground && selectedBase != objectTapped)
			{
				// True only when the tapped base's nodeID is in the selected base's nodesInReach,
				// so ground senders need a direct link to the target.
				if (sceneGraph.checkPathBetweenBases(objectTapped, selectedBase) == true)
				{
					// The flag is set on the sending base, not on the tapped one.
					selectedBase.GetComponent<baseManager>().canCreateTroops = true;
					
					// selectedBase stays set during this short wait and is cleared only
					// afterwards.
					yield return new WaitForSeconds(0.02f);
					
					deactiveSelection();
				}
				else
				{
					// With no link, the selection is still cleared, so the player starts again
					// from the first tap.
					print("There is no way!");
					deactiveSelection();
				}




			}
			else if (objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.ground && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped)
			{
				if (sceneGraph.checkPathBetweenBases(objectTapped, selectedBase) == true)
				{
					selectedBase.GetComponent<baseManager>().canCreateTroops = true;
					
					yield return new WaitForSeconds(0.02f);
					
					deactiveSelection();
				}
				else
				{
					print("There is no way!");
					deactiveSelection();
				}
			}
			
			//// Same conditions applies for enemy bases. 
			else if (objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.ground && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped)
			{
				if (sceneGraph.checkPathBetweenBases(objectTapped, selectedBase) == true)
				{
					selectedBase.GetComponent<baseManager>().canCreateTroops = true;
					
					yield return new WaitForSeconds(0.02f);
					
					deactiveSelection();
				}
				else
				{
					print("There is no way!");
					deactiveSelection();
				}
			}

			else if (objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.outlander && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.ground && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped)
			{
				if (sceneGraph.checkPathBetweenBases(objectTapped, selectedBase) == true)
				{
					selectedBase.GetComponent<baseManager>().canCreateTroops = true;
					
					yield return new WaitForSeconds(0.02f);
					
					deactiveSelection();
				}
				else
				{
					print("There is no way!");
					deactiveSelection();
				}
			}

			//// Same conditions applies for wearial troops. Since they can fly, path is not important. 
			else if (objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.aerial && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped)
			{
				// Aerial senders skip checkPathBetweenBases, so any other base can be the target.
				selectedBase.GetComponent<baseManager>().canCreateTroops = true;
				
				yield return new WaitForSeconds(0.02f);
				
				deactiveSelection();
				
			}

			else if (objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.aerial && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped)
			{
				selectedBase.GetComponent<baseManager>().canCreateTroops = true;
				
				yield return new WaitForSeconds(0.02f);
				
				deactiveSelection();
				
			}

			else if (objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.aerial && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped)
			{
				selectedBase.GetComponent<baseManager>().canCreateTroops = true;
				
				yield return new WaitForSeconds(0.02f);
				
				deactiveSelection();


			}

			else if (objectTapped.tag == "Base" && objectTapped.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.outlander && selectedBase != null && selectedBase.GetComponent<baseManager>().baseAppliance == baseManager.baseType.aerial && selectedBase.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured && selectedBase != objectTapped)
			{
				selectedBase.GetComponent<baseManager>().canCreateTroops = true;
				
				yield return new WaitForSeconds(0.02f);
				
				deactiveSelection();


			}
		}	
	}	

	/// <summary>
	/// Marks the tapped base as full-selected, highlights its reachable neighbours and makes it the
	/// sender; isHalfSelected is left as it was.
	/// </summary>
	void makeBaseFullSelected () {
	
		objectTapped.GetComponent<baseManager>().isDoubleSelected = true;
		objectTapped.GetComponent<baseManager>().getTotalSelectedUnits();
		sceneGraph.highlightNeighbours(objectTapped);
		selectedBase = objectTapped;
		selectionLevel = 2;
	}

	/// <summary>
	/// First selection step: flags the tapped base, highlights every base whose nodeID is in its
	/// nodesInReach and stores it as selectedBase.
	/// </summary>
	void makeBaseHalfSelected () {
		
		objectTapped.GetComponent<baseManager>().isHalfSelected = true;
		objectTapped.GetComponent<baseManager>().getTotalSelectedUnits();
		sceneGraph.highlightNeighbours(objectTapped);
		selectedBase = objectTapped;
		selectionLevel = 1;
	}
	
	/// <summary>
	/// Public reset for the whole selection: clears the three flags on each base in baseObjects,
	/// empties the static selection and parks the circle at a fixed position.
	/// </summary>
	public void deactiveSelection () {

		for(int i = 0; i < baseObjects.Length; i++){
			baseObjects[i].GetComponent<baseManager>().isHalfSelected = false;
			baseObjects[i].GetComponent<baseManager>().isDoubleSelected = false;
			baseObjects[i].GetComponent<baseManager>().isHighlighted = false;
		}

		selectedBase = null;
		selectionLevel = 0;
		selectionCircle.transform.position = new Vector3(-12.0f,0.19f,10.0f);
		selectionCircleTarget = null;

		print("Deselected all bases !");
	}

	/// <summary>
	/// The clip is assigned on every call, but Play is skipped while the source is already playing.
	/// </summary>
	void playSFX (AudioClip _sfx) {
		
		GetComponent<AudioSource>().clip = _sfx;
		
		if(!GetComponent<AudioSource>().isPlaying)
		{	
			GetComponent<AudioSource>().Play();
		}
	}
}
