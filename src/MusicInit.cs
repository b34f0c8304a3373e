using UnityEngine;

public class MusicInit : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
		// A missing key returns 0, so the music starts muted until a non-zero value is saved.
		int temp = PlayerPrefs.GetInt("Musicstate");
		
		if (temp == 0) {
			GetComponent<AudioSource>().enabled = false;
		}
		else { 
			GetComponent<AudioSource>().enabled = true;  
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Toggles only the AudioSource; it does not write Musicstate.
	/// </summary>
	void OnToggle () {
		GetComponent<AudioSource>().enabled = !GetComponent<AudioSource>().enabled;
	}
}
