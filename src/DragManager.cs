/*
 * While the mouse is held on this object, it moves the object in x and z toward a target offset
 * from where the drag began, scaled per axis and kept within plus or minus the drag limits.
 */
using UnityEngine;

public class DragManager : MonoBehaviour {

	public float dragAmplifierHoriz;
	public float dragAmplifierVerti;
	public float dragLerpSpeed;
	public float dragLimitHoriz;
	public float dragLimitVerti;

	private bool mouseDown;
	private Vector3 dragInputOrigin;
	private Vector3 dragGridOrigin;
	private Vector3 dragTarget;
	private Vector3 mouseZero;

	void Start () {

	}
	
	void LateUpdate () {
		if(mouseDown) {
			// Moving the mouse right lowers x: from 100 to 150 pixels with an amplifier of 0.1,
			// the target is the start x minus 5.
			dragTarget.x = dragGridOrigin.x + (dragInputOrigin.x - Input.mousePosition.x) * dragAmplifierHoriz;
			// Input.mousePosition has z 0, so this becomes the start z plus (start y minus current
			// y) times the vertical amplifier.
			dragTarget.z = dragGridOrigin.z + (dragInputOrigin.z - -(mouseZero.y - Input.mousePosition.y)) * dragAmplifierVerti;
			dragTarget.y = transform.position.y;
			// Clamping comes before the move, so the object only heads toward a point inside the
			// limits.
			ClampCamera();
			transform.position = Vector3.MoveTowards(transform.position, dragTarget, dragLerpSpeed * Time.deltaTime);
		}
	
	}

	void OnMouseDown () {
		mouseZero = Input.mousePosition;
		mouseDown = true;
		dragInputOrigin = Input.mousePosition;
		dragGridOrigin = transform.position;
	}

	void OnMouseUp () {
		mouseDown = false;
	}

	void ClampCamera () {
		if(dragTarget.x <= -dragLimitHoriz) {		//left
			dragTarget.x = -dragLimitHoriz;
		}
		if(dragTarget.x >= dragLimitHoriz) {
			dragTarget.x = dragLimitHoriz;
		}
		if(dragTarget.z <= -dragLimitVerti) {
			dragTarget.z = -dragLimitVerti;
		}
		if(dragTarget.z >= dragLimitVerti) {
			dragTarget.z = dragLimitVerti;
		}
	}

}
