using UnityEngine;
using System.Collections.Generic;

public class troopMover : MonoBehaviour {

	public enum troopSide {captured, enemy, outlander};
	public enum troopType {ground, aerial};

	public troopSide troopAlliance;
	public troopType troopAppliance;

	public int units;
	public GameObject origin;
	public GameObject target;
	public float speed = 2.0f;

	List<Vector3> route = new List<Vector3>();

	void Start () {

		// Ground troops follow the waypoints of the route that joins the two nodes, backwards when
		// it was drawn the other way; aerial troops fly straight to the target.
		if(troopAppliance == troopType.ground){

			int _from = origin.GetComponent<baseManager>().nodeID;
			int _to = target.GetComponent<baseManager>().nodeID;

			foreach(pathManager _path in FindObjectsOfType<pathManager>()){

				if(_path.fromNodeID == _from && _path.toNodeID == _to){
					for(int i = 0; i < _path.waypoints.Length; i++){
						route.Add(_path.waypoints[i].position);
					}
				}
				else if(_path.fromNodeID == _to && _path.toNodeID == _from){
					for(int i = _path.waypoints.Length - 1; i >= 0; i--){
						route.Add(_path.waypoints[i].position);
					}
				}
			}
		}

		route.Add(target.transform.position);
	}

	void Update () {

		transform.position = Vector3.MoveTowards(transform.position, route[0], speed * Time.deltaTime);

		if(Vector3.Distance(transform.position, route[0]) == 0.0f){
			route.RemoveAt(0);

			if(route.Count == 0){
				arrive();
			}
		}
	}

	/// <summary>
	/// Reinforces a base of its own side, or fights it and takes it when it outnumbers the
	/// defenders.
	/// </summary>
	void arrive () {

		baseManager _base = target.GetComponent<baseManager>();

		if((int)_base.baseAlliance == (int)troopAlliance){
			_base.units += units;
		}
		else{
			_base.units -= units;

			if(_base.units < 0){
				_base.units = -_base.units;
				_base.baseAlliance = (baseManager.baseSide)troopAlliance;
			}
		}

		Destroy(gameObject);
	}
}
