/*
 * Draws an on-screen Clear button that erases every PlayerPrefs key.
 */
using UnityEngine;

public class DebugDeleteSaves : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
	
	}

	void OnGUI () {
		if(GUI.Button(new Rect(10,10,100,60), "Clear")) {
			PlayerPrefs.DeleteAll();
		}
	}

}
