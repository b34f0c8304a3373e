/*
 * Sets up a map sprite's Animator. A positive monsterType selects a monster animation; otherwise
 * the team stored for the active save slot is used instead. Re-enabling pushes monsterType again.
 * FlipAnim takes a two-element direction, mirrors the sprite on x and sets the up/down flags from
 * y.
 */
using UnityEngine;

public class PlayerMapAnimComponents : MonoBehaviour {
	public int monsterType;

	void Start () {
		if (monsterType > 0) {
			GetComponent<Animator>().SetInteger("monsterType", monsterType);
			GetComponent<Animator>().SetBool("initAnim", true);
		} else {
			// The key is "S", then the slot number, then "playerTeam", so slot 2 reads
			// "S2playerTeam".
			int teamID = PlayerPrefs.GetInt("S" + BigData._bigData.GetComponent<SaveManager>().saveSlot.ToString("d") + "playerTeam");
			GetComponent<Animator>().SetInteger("team", teamID);
			GetComponent<Animator>().SetBool("initAnim", true);
		}
	}
	
	void Update () {
		
	}

	void OnEnable () {
		GetComponent<Animator>().SetInteger("monsterType", monsterType);
		GetComponent<Animator>().SetBool("initAnim", true);
	}

	/// <summary>
	/// flipValue[0] is written straight into the x scale, so -1 mirrors and 1 restores. Any nonzero
	/// x clears both vertical flags, so x wins over flipValue[1].
	/// </summary>
	void FlipAnim (int[] flipValue) {
		if (flipValue[0] != 0) {
			transform.localScale = new Vector3(flipValue[0], 1, 1);
			GetComponent<Animator>().SetBool("dirUp", false);
			GetComponent<Animator>().SetBool("dirDown", false);
		} else if (flipValue[1] > 0) {
			GetComponent<Animator>().SetBool("dirUp", true);
			GetComponent<Animator>().SetBool("dirDown", false);
		} else if (flipValue[1] < 0) {
			GetComponent<Animator>().SetBool("dirUp", false);
			GetComponent<Animator>().SetBool("dirDown", true);
		} else {
			GetComponent<Animator>().SetBool("dirUp", false);
			GetComponent<Animator>().SetBool("dirDown", false);
		}
	}
}
