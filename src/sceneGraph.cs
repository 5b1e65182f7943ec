using UnityEngine;
using System.Collections;

public class sceneGraph : MonoBehaviour {

	/// <summary>
	/// SceneGraph.
	/// Includes graph and node information of the scene
	/// except for animations and 3D assets.
	/// Indexes in the sceneGraph are equaliezed with NodeID of the baseManager.
	/// </summary>

	public static GameObject[] basesInTheScene;

	void Awake () {

		// Filled in Awake. Other scripts calling in their own Awake may run before this has
		// happened.
		basesInTheScene = GameObject.FindGameObjectsWithTag("Base");
	}

	IEnumerator Start () {

		yield return new WaitForSeconds(1.0f);

	}
	
	void debugBases () {

		foreach(GameObject _base in basesInTheScene){
			print(_base.name);
		}
	}

	/// <summary>
	/// Highlight the neighbours of the selected base.
	/// </summary>
	/// <param name="_selectedBase">_selected base.</param>

	public static void highlightNeighbours (GameObject _selectedBase) {

		// Every entry in nodesInReach must match some base's nodeID. If none matches,
		// findObjectFromNodeID returns null and this line throws.
		for(int i = 0; i < _selectedBase.GetComponent<baseManager>().nodesInReach.Length; i++){

				findObjectFromNodeID(
					_selectedBase.GetComponent<baseManager>().nodesInReach[i]
					).GetComponent<baseManager>().isHighlighted = true;
		}
	}

	/// <summary>
	/// Finds the base object with the given node ID.
	/// </summary>
	/// <returns>The base object with the node ID.</returns>
	/// <param name="_nodeID">_node ID.</param>

	public static GameObject findObjectFromNodeID (int _nodeID) { 

		GameObject _foundBase = null;

		// Scans the whole array without stopping, so with duplicate nodeIDs the last match wins.
		for(int i = 0; i < basesInTheScene.Length; i++){

			if(basesInTheScene[i].GetComponent<baseManager>().nodeID == _nodeID){
				_foundBase = basesInTheScene[i];
			}
		}

		return _foundBase;
	}

	/// <summary>
	/// Checks the path between bases.
	/// </summary>
	/// <returns><c>true</c>, if the receiver is in reach of the sender, <c>false</c> otherwise.</returns>
	/// <param name="_recieverBase">_reciever base.</param>
	/// <param name="_senderBase">_sender base.</param>

	public static bool checkPathBetweenBases (GameObject _recieverBase, GameObject _senderBase) {

		int _recieverIndex = _recieverBase.GetComponent<baseManager>().nodeID;
		int[] _refBaseList = _senderBase.GetComponent<baseManager>().nodesInReach;

		int _matchCounter;

		_matchCounter = 0;

		// Reach is one-way: only the sender's list is read. Example: a sender with nodesInReach
		// {2, 5} and a receiver with nodeID 5 gives true.
		for(int i = 0; i < _refBaseList.Length; i++){

			if(_refBaseList[i] == _recieverIndex){
				_matchCounter++;
			}
		}

		if(_matchCounter == 0){
			return false;
		}
		else{
			return true;
		}
	}
}
