using UnityEngine;

public class OpenMainScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads the scene named "main" by name, so that scene must be in the build settings.
	/// </summary>
	void OnOpenMainScene () {

		Application.LoadLevel("main");

	}
}
