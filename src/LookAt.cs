/*
 * Every lookAtDelay seconds, turns this object toward the BigData._camera transform, or, when
 * lookUp is set, toward the point one unit directly below it.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {

	public bool lookUp;
	public float lookAtDelay;
	float lookAtTimer;
	Quaternion flipRotation;

	void Start () {

	}

	void Update () {
		lookAtTimer += Time.deltaTime;
		if (lookAtTimer > lookAtDelay) {
			lookAtTimer = 0;
			if (!lookUp) {
				transform.LookAt(BigData._camera.transform);
			} else {
				transform.LookAt(new Vector3(transform.position.x, transform.position.y - 1.0f, transform.position.z));
			}
		}
	}
}
