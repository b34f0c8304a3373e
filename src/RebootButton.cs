/*
 * Loads the "splash" scene when an OnRebootGame message arrives.
 */
using UnityEngine;

public class RebootButton : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnRebootGame() {
		Application.LoadLevel("splash");
	}
}
