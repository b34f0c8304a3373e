using UnityEngine;

/// <summary>
/// Holds the icon and text objects that HelpManual fills in.
/// </summary>
public class HelpManualPageContents : MonoBehaviour {
	public GameObject icon;
	public GameObject text;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
