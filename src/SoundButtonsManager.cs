/*
 * Keeps the sound and music toggles in PlayerPrefs as 1 or 0 under Soundstate and Musicstate. Each
 * switch flips a flag, saves both flags, then reloads them. Reloading sets each button sprite
 * (index 1 on, 0 off), sends SetSound to the rink, map, ball and UI sound object, and sends
 * SetMusic to the music manager, skipping any that are null.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButtonsManager : MonoBehaviour {

	public Sprite[] soundBtnTxt;
	public Sprite[] musicBtnTxt;
	
	public GameObject soundButton;
	public GameObject musicButton;
	public GameObject quitButton;
	public GameObject UISoundObject;
	
	public bool soundState;
	public bool musicState;
	
	//EXHIBITION MODE
	public GameObject exhibitionMusic;
	
	void Start () {
	
		OnLoadSoundMusic();
		
	}
	
	void Update () {
	}
	
	void OnSwitchMusic(){
		musicState =! musicState;
		OnSaveSoundMusic();
		OnLoadSoundMusic();
	}
	
	void OnSwitchSound(){
		soundState =! soundState;
		OnSaveSoundMusic();
		OnLoadSoundMusic();
	}
	
	void OnSetMusic(bool musicSet){
	
		if(BigData._musicManager!=null)BigData._musicManager.SendMessage("SetMusic",musicSet);
			
	}
	
	/// <summary>
	/// Drives exhibitionMusic's AudioSource straight from musicState instead of messaging the music
	/// manager.
	/// </summary>
	void OnSetExhibitionMusic(){
	
		exhibitionMusic.GetComponent<AudioSource>().enabled = musicState;
	
	}
	
	void OnSetSound(bool soundSet){
	
		if(BigData._rink!=null)BigData._rink.SendMessage("SetSound",soundSet);
		if(BigData._mapManager!=null)BigData._mapManager.SendMessage("SetSound",soundSet);
		if(BigData._ball!=null)BigData._ball.SendMessage("SetSound",soundSet);
		if(UISoundObject!=null)UISoundObject.SendMessage("SetSound",soundSet);
		
	}
	
	void OnSaveSoundMusic(){
		
		if(soundState){
			PlayerPrefs.SetInt("Soundstate",1);
		}else{
			PlayerPrefs.SetInt("Soundstate",0);
		}
		
		if(musicState){
			PlayerPrefs.SetInt("Musicstate",1);
		}else{
			PlayerPrefs.SetInt("Musicstate",0);
		}
		
	}
	
	void OnLoadSoundMusic(){
		
		int _sound;
		int _music;
		
		// GetInt returns 0 for a missing key, so both start off until they are first saved.
		_sound = PlayerPrefs.GetInt("Soundstate");
		_music = PlayerPrefs.GetInt("Musicstate");
		
		if(_sound==0){
			soundState = false;
		}else{
			soundState = true;
		}
		
		if(_music==0){
			musicState = false;
		}else{
			musicState = true;
		}
		
		
		if(soundState){
			soundButton.GetComponent<Image>().sprite=soundBtnTxt[1];
			OnSetSound(true);
		}else{
			soundButton.GetComponent<Image>().sprite=soundBtnTxt[0];
			OnSetSound(false);
		}
		
		if(musicState){
			musicButton.GetComponent<Image>().sprite=musicBtnTxt[1];
			OnSetMusic(true);
		}else{
			musicButton.GetComponent<Image>().sprite=musicBtnTxt[0];
			OnSetMusic(false);
		}
		
		
	}
	
}
