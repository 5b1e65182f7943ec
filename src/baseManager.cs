using UnityEngine;

public class baseManager : MonoBehaviour {

	public enum baseSide {captured, enemy, outlander};
	public enum baseType {ground, aerial};

	public baseSide baseAlliance;
	public baseType baseAppliance;

	/// <summary>
	/// Index of this base in the scene graph; nodesInReach lists the nodeIDs a ground troop can
	/// reach from here.
	/// </summary>
	public int nodeID;
	public int[] nodesInReach;

	public int units;
	public GameObject troop;

	public bool isHalfSelected;
	public bool isDoubleSelected;
	public bool isHighlighted;
	public bool canCreateTroops;

	int totalSelectedUnits;

	void Update () {

		// Raised by globalTouchManager; the troop goes to the base tapped last.
		if(canCreateTroops){
			canCreateTroops = false;
			createTroops(globalTouchManager.objectTapped);
		}
	}

	/// <summary>
	/// What a send takes: half the units after the first tap, all of them after the second.
	/// </summary>
	public int getTotalSelectedUnits () {

		if(isDoubleSelected){
			totalSelectedUnits = units;
		}
		else{
			totalSelectedUnits = units / 2;
		}

		return totalSelectedUnits;
	}

	void createTroops (GameObject _target) {

		units -= totalSelectedUnits;

		GameObject _troop = Instantiate(troop, transform.position, transform.rotation);

		_troop.GetComponent<troopMover>().troopAlliance = (troopMover.troopSide)baseAlliance;
		_troop.GetComponent<troopMover>().troopAppliance = (troopMover.troopType)baseAppliance;
		_troop.GetComponent<troopMover>().units = totalSelectedUnits;
		_troop.GetComponent<troopMover>().origin = gameObject;
		_troop.GetComponent<troopMover>().target = _target;
	}
}
