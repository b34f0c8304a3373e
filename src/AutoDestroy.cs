/*
 * Destroys its own GameObject whenever DestroyObject is invoked on it.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{

	void Start () 
	{
	
	}

	void Update () 
	{
	

	}

	void DestroyObject()
	{
		Destroy(gameObject);
	}
}
