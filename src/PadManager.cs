/*
 * Turns touches or clicks on one pad button into a direction flag on the parent MapManager. A
 * press sets that button's flag only if none of the other three flags is set, so one direction is
 * held at a time. Releasing the button or moving off it clears the flag. Dragging repeats the
 * press, so a blocked direction can take over once the other is released.
 */
using UnityEngine;
using UnityEngine.EventSystems ;

public class PadManager : MonoBehaviour {
	/// <summary>
	/// Only exact values of 1 or -1 on either axis have an effect; an x of 1 means right, and a y
	/// of 1 sets padDown.
	/// </summary>
	public Vector2 padDirection ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown () {

		if(EventSystem.current != null)
		{
            // Ignores presses that land on an EventSystem UI object.
            if(!EventSystem.current.IsPointerOverGameObject())
                CheckDirection();
        }
		else
		{
			CheckDirection();
		}


	}

	void CheckDirection()
	{
		if(padDirection.x == 1) 
		{
			if(!transform.parent.GetComponent<MapManager>().padDown && !transform.parent.GetComponent<MapManager>().padUp && !transform.parent.GetComponent<MapManager>().padLeft)
				transform.parent.GetComponent<MapManager>().padRight = true ;
		}
		if(padDirection.x == -1) 
		{
			if(!transform.parent.GetComponent<MapManager>().padDown && !transform.parent.GetComponent<MapManager>().padUp && !transform.parent.GetComponent<MapManager>().padRight)
				transform.parent.GetComponent<MapManager>().padLeft = true ;
		}
		if(padDirection.y == 1) 
		{
			if(!transform.parent.GetComponent<MapManager>().padRight && !transform.parent.GetComponent<MapManager>().padUp && !transform.parent.GetComponent<MapManager>().padLeft)
				transform.parent.GetComponent<MapManager>().padDown = true ;
		}
		if(padDirection.y == -1) 
		{
			if(!transform.parent.GetComponent<MapManager>().padRight && !transform.parent.GetComponent<MapManager>().padDown && !transform.parent.GetComponent<MapManager>().padLeft)
				transform.parent.GetComponent<MapManager>().padUp = true ;
		}
	}

	void OnMouseUp () {
		if(padDirection.x == 1) 
		{
			transform.parent.GetComponent<MapManager>().padRight = false ;
		}
		if(padDirection.x == -1) 
		{
			transform.parent.GetComponent<MapManager>().padLeft = false ;
		}
		if(padDirection.y == 1) 
		{
			transform.parent.GetComponent<MapManager>().padDown = false ;
		}
		if(padDirection.y == -1) 
		{
			transform.parent.GetComponent<MapManager>().padUp = false ;
		}
	}
	void OnMouseExit()
	{
		// Clears the flag when the pointer slides off the button while held down.
		OnMouseUp ();
	}

	void OnMouseDrag()
	{
		OnMouseDown ();

	}

}
