using UnityEngine;

public class gameManager : MonoBehaviour {

	public static bool GameIsFinished;

	void Awake () {

		GameIsFinished = false;
	}

	void Update () {

		if(GameIsFinished){
			return;
		}

		int _units = 0;

		// The level goes on while any enemy base is left.
		foreach(GameObject _base in sceneGraph.basesInTheScene){

			if(_base.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy){
				return;
			}
			if(_base.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured){
				_units += _base.GetComponent<baseManager>().units;
			}
		}

		GameIsFinished = true;

		// The units the player holds are added to the saved experience, which sets the rank.
		int _exp = PlayerPrefs.GetInt("exp") + _units;
		PlayerPrefs.SetInt("exp", _exp);
		rankManager.updateRankState(_exp);

		print("Level finished! exp: " + _exp);
	}
}
