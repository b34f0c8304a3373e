/*
 * Reads the slot saved by DeleteSeasonSetup, sets that slot's playerTeam key to 999, then loads
 * the splash scene.
 */
using UnityEngine;

public class DeleteSeason : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
	
	}

	void OnDeleteSeason () {
		int deleteSeason = PlayerPrefs.GetInt("SeasonToDelete");
		PlayerPrefs.SetInt("S"+deleteSeason.ToString("d")+"playerTeam", 999);
		Application.LoadLevel("splash");
	}

}
