/*
 * Restarts the animator's initialization state with its team on wake and on each enable, and every
 * frame mirrors the SpriteRenderer's sprite into the UI Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalkerManager : MonoBehaviour {

	public int team;

	void Awake()
	{
		GetComponent<Animator>().Play("initialization");
		GetComponent<Animator>().SetInteger("team",team);
		GetComponent<Animator>().SetBool("initAnim", true);
	}

	void Update()
	{
		GetComponent<Image>().sprite = GetComponent<SpriteRenderer>().sprite;
	}

	void OnEnable()
	{
		GetComponent<Animator>().Play("initialization");
		GetComponent<Animator>().SetInteger("team",team);
		GetComponent<Animator>().SetBool("initAnim", true);
	}
}
