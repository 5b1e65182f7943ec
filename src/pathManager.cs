/*
 * Holds one path's node IDs and ordered waypoints, and draws the path in the editor, red when
 * reverseMode is set and green otherwise.
 */
using UnityEngine;

public class pathManager : MonoBehaviour {

	public int fromNodeID, toNodeID;
	public Transform[] waypoints;
	public bool reverseMode;

	/// <summary>
	/// Used for field visualization.
	/// </summary>

	void OnDrawGizmos () {

		if(waypoints != null){

			if(reverseMode){
				Gizmos.color = Color.red;
			}
			else{
				Gizmos.color = Color.green;
			}
			
			for(int i = 0; i < waypoints.Length; i++){
				
				Vector3 n = waypoints[i].position;
				
				// Each segment joins a waypoint to the previous one, so n waypoints draw n-1 lines
				// and a single waypoint draws none.
				if(i > 0){
					
					Vector3 p = waypoints[i-1].position;
					
					Gizmos.DrawLine(p,n);
				}
			}
		}
	}
}
