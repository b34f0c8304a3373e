/*
 * Stores the parent SaveSlotManager's saveSlot under SeasonToDelete for DeleteSeason to read.
 */
using UnityEngine;

public class DeleteSeasonSetup : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
	
	}

	void OnSetDeleteSeason () {
		PlayerPrefs.SetInt("SeasonToDelete", transform.parent.GetComponent<SaveSlotManager>().saveSlot);
	}

}
