/*
 * Draws a trail of this object's recent positions: every lineRendererUpdateDelay seconds the
 * stored points shift back by one, and the current position becomes point 0.
 */
using UnityEngine;

public class UpdateLineRenderer : MonoBehaviour
{
	public float lineRendererUpdateDelay;
	private float lineRendererUpdateTimer = 0;
	
	private Vector3[] lrPositions;
	public int lrPoints;

	public float ZYoffset;
	
	private float spawnY;
	
	/// <summary>
	/// Collapsing all points onto the current position on enable stops the trail from stretching
	/// back to where the object was before.
	/// </summary>
	void OnEnable(){
		spawnY = transform.position.y;
		
		// Initialize it to the starting position
		lrPositions = new Vector3[lrPoints];
		for (int x = 0; x < lrPoints; x++) {
			lrPositions[x] = transform.position;
			GetComponent<LineRenderer>().SetPosition(x,lrPositions[x]);
		}
	}
	
	void Update ()
	{
		lineRendererUpdateTimer += Time.deltaTime;
		if(lineRendererUpdateTimer > lineRendererUpdateDelay)
		{
			// Resetting the timer to zero, rather than subtracting the delay, drops the overshoot,
			// so updates come slightly less often than the delay.
			lineRendererUpdateTimer = 0;
			UpdateLineRendererPos();
		}

	}

	private void UpdateLineRendererPos()
	{
		// Copying from the back avoids overwriting entries before they have moved.
		for (int i = lrPoints - 2; i >= 0; i--) {
			lrPositions[i+1] = lrPositions[i];
		}
		lrPositions [0] = transform.position;
		
		for (int i = 0; i < lrPoints; i++) {
			GetComponent<LineRenderer>().SetPosition(i,lrPositions[i]);
		}
	}
}
