/*
 * Shows a one-time IMGUI button that sends OnSpawnTeams to the grid, then disables itself.
 */
using UnityEngine;

public class SpawnTeam : MonoBehaviour {

	void Start () {
	
	}

	void Update () {

	}
	
	void OnGUI(){
		if (GUI.Button(new Rect(10,10,150,50), "Spawn team")) {
			BigData._grid.SendMessage("OnSpawnTeams");
			enabled = false;
		}
	}

}
