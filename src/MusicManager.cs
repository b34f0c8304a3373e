/*
 * Crossfades between looping music tracks. Each track's authored volume is saved at start, and all
 * tracks but the first are muted. OnSetTune starts a fade, and Update then ramps the volume of the
 * chosen track and the previous one over fadeDelay seconds. SetMusic turns every track's
 * AudioSource on or off.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public GameObject[] track ;
	/// <summary>
	/// Holds the volume each AudioSource had before Start muted it, so it is the full level for
	/// each fade.
	/// </summary>
	private float[] trackVolume ;
	public int trackCurrent ;
	public int trackOld ;
	public float fadeDelay ;
	private float fadeTimer ;

	// Use this for initialization
	void Start () {
		trackVolume = new float[track.Length] ;

		for (var i= 0 ; i<track.Length ; i++)
		{
			trackVolume[i] = track[i].gameObject.GetComponent<AudioSource>().volume ;
			if(i!=0) track[i].gameObject.GetComponent<AudioSource>().volume = 0 ;
		}

		// Starting the timer at fadeDelay means no fade runs until OnSetTune resets it.
		fadeTimer = fadeDelay ;
	}
	
	// Update is called once per frame
	void Update ()
	{

		if(fadeTimer < fadeDelay)
		{

			fadeTimer += Time.deltaTime ;

			for (var i= 0 ; i<track.Length ; i++)
			{
				if(i == trackCurrent)
				{
					// With fadeDelay 2 and fadeTimer 1, the new track plays at half its saved
					// volume and the old track also plays at half.
					track[i].gameObject.GetComponent<AudioSource>().volume = ((fadeTimer)/fadeDelay)* trackVolume[i];
				}
				// When trackOld equals trackCurrent the fade-in above is kept, so that track fades
				// back in.
				else if(i == trackOld)
				{
					track[i].gameObject.GetComponent<AudioSource>().volume = ((1.0f-(fadeTimer)/fadeDelay))* trackVolume[i];
				}

				// Mutes any third track that was still fading when another switch began.
				if(i!=trackOld && i!=trackCurrent && track[i].gameObject.GetComponent<AudioSource>().volume !=0)
				{
					track[i].gameObject.GetComponent<AudioSource>().volume = 0 ;
				}
			}
		}

	}



	void OnSetTune(int nbrTrack)
	{
		trackOld = trackCurrent ;
		trackCurrent = nbrTrack ;
		fadeTimer = 0 ;
		// Track 0 keeps its playback position; every other track restarts from the beginning.
		if(nbrTrack > 0) track[nbrTrack].gameObject.GetComponent<AudioSource>().time = 0 ;
	}

	void SetMusic(bool musicSet)
	{
		for (int i = 0 ; i<track.Length ; ++i)
		{
			track[i].gameObject.GetComponent<AudioSource>().enabled = musicSet ;
		}
	}
}
