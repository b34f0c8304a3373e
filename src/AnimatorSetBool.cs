using UnityEngine;

public class AnimatorSetBool : MonoBehaviour 
{
	public GameObject swipeComponent;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnSetOnTap()
	{
		// The rink spawns before the tap animation starts.
		swipeComponent.SendMessage("OnSpawnRink");
		gameObject.GetComponent<Animator>().SetBool("OnTap", true);
	}

	void OnSelfDestroy()
	{
		// The parent object handles destroying itself.
		transform.parent.SendMessage("OnSelfDestroy");
	}
}
