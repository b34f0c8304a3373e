/*
 * Enables this object's AudioSource at Awake from the saved Soundstate; a SetSound message
 * switches it later.
 */
using UnityEngine;

public class SoundInit : MonoBehaviour {

	void Awake () {

		int _sound;
		_sound = PlayerPrefs.GetInt("Soundstate");
		
		if(_sound==0){
			GetComponent<AudioSource>().enabled = false;
		}else{
			GetComponent<AudioSource>().enabled = true;
		}
	
	}
	
	void SetSound(bool soundSet){
		
		GetComponent<AudioSource>().enabled = soundSet;
	
	}
	
}
