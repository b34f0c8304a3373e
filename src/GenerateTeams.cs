/*
 * Draws a Generate Teams button that sends OnGenerateTeams to the team manager object.
 */
using UnityEngine;

public class GenerateTeams : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
	
	}

	void OnGUI () {
		if(GUI.Button(new Rect(10,70,150,50), "Generate Teams")) {
			BigData._teamManager.SendMessage("OnGenerateTeams");
		}
	}

}
