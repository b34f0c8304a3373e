/*
 * Every faceLastPosDelay seconds, turns the object toward where it stood at the previous check,
 * keeping its own height, then records its current position.
 */
using UnityEngine;

public class FaceLastPos : MonoBehaviour {

	public float faceLastPosDelay;
	private float faceLastPosTimer;
	private Vector3 faceLastPos;

	void OnEnable () {
		faceLastPos = transform.position;
	}

	void Update () {
		faceLastPosTimer += Time.deltaTime;
		if(faceLastPosTimer > faceLastPosDelay) {
			faceLastPosTimer = 0f;
			UpdateFaceLastPos();
		}
	}

	void UpdateFaceLastPos () {
		transform.LookAt(new Vector3(faceLastPos.x, transform.position.y, faceLastPos.z));
		faceLastPos = transform.position;
	}

}
