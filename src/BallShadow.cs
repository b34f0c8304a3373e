using UnityEngine;


public class BallShadow : MonoBehaviour 
{
	public Vector2 shadowOffset;
	Vector3 shadowPos;

	void Start () 
	{

	}

	void Update () 
	{
	}

	void LateUpdate()
	{
		// subtract rink point to set height at 0 shadow regardless of ball x,z pos in the set up the offset percentage x,z.
		shadowPos.x = transform.parent.transform.position.x + ((transform.parent.transform.position.y - BigData._rink.transform.position.y) * shadowOffset.x) + 0.35f;
		shadowPos.z = transform.parent.transform.position.z + ((transform.parent.transform.position.y - BigData._rink.transform.position.y) * shadowOffset.y) - 0.35f;
		shadowPos.y = BigData._rink.transform.position.y + 0.025f;

		transform.position = shadowPos;
	}
}
