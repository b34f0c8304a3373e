/*
 * At start, picks a runner or passer emblem from the parent PlayerManager's position code and
 * tints it with the team's main colour. Monsters have the emblem object disabled instead.
 */
using UnityEngine;

public class EmblemUpdate : MonoBehaviour {

	public Sprite emblemRunner;
	public Sprite emblemPasser;

	void Start () {
		if(transform.parent.GetComponent<PlayerManager>().isMonster == false) {

			if(transform.parent.GetComponent<PlayerManager>().playerInfo.position == "R") {
				GetComponent<SpriteRenderer>().sprite = emblemRunner;
			}
			if(transform.parent.GetComponent<PlayerManager>().playerInfo.position == "P") {
				GetComponent<SpriteRenderer>().sprite = emblemPasser;
			}
			Color tempColor = BigData._teamManager.GetComponent<TeamManager>().team[transform.parent.GetComponent<PlayerManager>().team].colorMain;
			// Color multiplication scales alpha as well as red, green and blue.
			tempColor *= 1.35f;
			GetComponent<Renderer>().material.SetColor("_Color", tempColor);
		} else {
			gameObject.SetActive(false);
		}
	}
	
	void Update () {
	
	}
}
