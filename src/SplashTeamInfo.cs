using UnityEngine;

public class SplashTeamInfo : MonoBehaviour {

	//SPLASH TO PASS STATIC DATA TO TEAMMANAGER
	public Sprite[] teamLogos;
	public string[] teamNames;
	public static Sprite[] teamLogo;
	public static string[] teamName;

	/// <summary>
	/// Copies the inspector arrays into statics in Awake so other scenes can read them later.
	/// </summary>
	void Awake () {
	
	teamLogo = teamLogos;
	teamName = teamNames;
	
	}
	
	void Update () {
	
	}
	
}
