/*
 * Sets up the Animator from the parent PlayerManager. Players get their team number and monsters
 * get monsterType plus one. FlipAnim then sets facing: it mirrors the sprite for horizontal moves
 * and sets up or down flags for vertical ones.
 */
using UnityEngine;

public class PlayerAnimComponents : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		if(!transform.parent.GetComponent<PlayerManager>().isMonster)
		{
			GetComponent<Animator>().SetInteger("team",transform.parent.GetComponent<PlayerManager>().team) ;
		}
		else
		{
			GetComponent<Animator>().SetInteger("monsterType",transform.parent.GetComponent<PlayerManager>().monsterType+1) ;
		}

		GetComponent<Animator>().SetBool("initAnim",true) ;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// For example, {0,-3} sets dirDown, and {-1,0} flips x scale to -1 and clears both vertical
	/// flags.
	/// </summary>
	void FlipAnim(int[] flipValue) {

		if(flipValue[0] != 0)
		{
			transform.localScale = new Vector3(flipValue[0],1,1);
			GetComponent<Animator>().SetBool("dirUp",false) ;
			GetComponent<Animator>().SetBool("dirDown",false) ;
		}
		else
		{
			if(flipValue[1] > 0)
			{
				GetComponent<Animator>().SetBool("dirUp",true) ;
				GetComponent<Animator>().SetBool("dirDown",false) ;
			}
			else if(flipValue[1] < 0)
			{
				GetComponent<Animator>().SetBool("dirUp",false) ;
				GetComponent<Animator>().SetBool("dirDown",true) ;
			}
			else
			{
				GetComponent<Animator>().SetBool("dirUp",false) ;
				GetComponent<Animator>().SetBool("dirDown",false) ;
			}
		}
	}

}
