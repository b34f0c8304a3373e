/*
 * Loads the main scene when the OnStartSeason message arrives.
 */
using UnityEngine;

public class StartSeasonButton : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnStartSeason(){

		Application.LoadLevel("main");
		
	}
	
}
