/*
 * Plays the click and page-flip clips as one-shots on this object's AudioSource.
 */
using UnityEngine;

public class UISound : MonoBehaviour {

	public AudioClip buttonClick;
	public AudioClip pageFlip;

	private void OnPlayButtonClick()
	{
		GetComponent<AudioSource>().PlayOneShot(buttonClick);
	}

	private void OnPlayPageFlip()
	{
		GetComponent<AudioSource>().PlayOneShot(pageFlip);
	}

}
