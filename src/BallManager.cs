using UnityEngine;

public class BallManager : MonoBehaviour 
{
	public float throwYOffset;
	public float throwYElevation;
	public float throwMomentum;

	float hiLimit;
	public float lowLimit;

	public float errorMultiplier;
	public GameObject[] pointsQueue;
	public int pointsQueueSize;

	Vector3 startPos;

	public bool beingPassed;

	public float freezeCheckDelay;
	public float freezeCheckMin;
	public float freezeCheckMax;
	public float freezeCheckBump;
	float freezeCheckTimer;
	Vector3 freezeCheckLastPos;

	public bool isArrow;
	public GameObject arrowSprite;
	public GameObject shadowObject;

	void Awake()
	{
		// Spawn point saved for out-of-bounds and fly-away resets.
		startPos = transform.position;
	}
	// Use this for initialization
	void Start () 
	{
		// The starting height is the ceiling; above it the upward velocity is damped.
		hiLimit = transform.position.y; 
		if (!isArrow)
		{
			BigData._ball = gameObject;
		}
		else
		{
			GetComponent<BallBounce>().ballSprite.SetActive(false);
			arrowSprite.SetActive (true);
			shadowObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.25f);
		}
		// Allocated in Start, so OnPointsQueueAdd must not run before Start.
		pointsQueue = new GameObject[pointsQueueSize];
	}

	// Update is called once per frame
	void Update () 
	{
		if (!isArrow)
		{
			if (transform.position.y > hiLimit)
			{
				Vector3 tmpVector = GetComponent<Rigidbody>().velocity;
				// The new velocity is the lower of v and -0.5*v: a climb of 4 turns into a fall of 2,
				// and a fall goes on as it is.
				tmpVector.y = Mathf.Min(tmpVector.y, tmpVector.y * -0.5f); 
				GetComponent<Rigidbody>().velocity = tmpVector;
			}
			// Outside a 100-unit box the ball returns to its start and the scoreboard shows a
			// message.
			if (transform.position.y < -100 || transform.position.x > 100 || transform.position.x < -100 || transform.position.z > 100 || transform.position.z < -100)  
			{
				transform.position = startPos;
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				BigData._rink.GetComponent<RinkManager>().scoreboard.SendMessage("OnDisplayMarquise", "OUT OF BOUNDS!");
			}

			if (transform.position.y < lowLimit)
			{
				Vector3 tmpVector = transform.position;
				tmpVector.y = lowLimit;
				transform.position = tmpVector;
			}

			// bump a stuck loose ball, reset one that flew away
			freezeCheckTimer += Time.deltaTime;
			if (freezeCheckTimer > freezeCheckDelay)
			{

				// A parented ball is being carried and is not checked.
				if (transform.parent == null)
				{
					float checkDistance = Vector3.Distance(transform.position, freezeCheckLastPos);
					freezeCheckTimer = 0;
					if (checkDistance < freezeCheckMin)
					{
						Vector3 tmpVector = transform.position;
						tmpVector.y = tmpVector.y + freezeCheckBump;
						transform.position = tmpVector;
					}
					if (checkDistance > freezeCheckMax)
					{
						//flyaway detected, reset ball
						transform.position = startPos;
						GetComponent<Rigidbody>().velocity = Vector3.zero;
						BigData._rink.GetComponent<RinkManager>().scoreboard.SendMessage("OnDisplayMarquise", "OUT OF BOUNDS!");
					}
					freezeCheckLastPos = transform.position;
				}
				else
				{
					// A carried ball keeps the check's start with it, so a pass is measured from
					// where it was thrown.
					freezeCheckTimer = 0;
					freezeCheckLastPos = transform.position;
				}
			}

		}
	}

	void FixedUpdate()
	{
		if (isArrow)
		{
			if (!GetComponent<Rigidbody>().useGravity)
			{
				ArrowReset();
			}
		}
	}

	void OnThrowBall(GameObject throwRecipient)
	{
		Vector3 tmpVector;
		tmpVector = transform.position;
		tmpVector.y = tmpVector.y + throwYOffset;
		transform.position = tmpVector;

		// calculate Assists to generate random error
		float tmpError = 0;
		if (transform.parent != null)
			tmpError = (BigData._teamManager.GetComponent<TeamManager>().maxAssists - transform.parent.GetComponent<PlayerManager>().playerInfo.potencyAssist) * errorMultiplier;
		// calculate the throw
		Vector3 forceVector;
		forceVector = (throwRecipient.transform.position - transform.position).normalized;
		// Lift grows with distance, so long passes arc higher.
		forceVector.y = forceVector.y + throwYElevation * Vector3.Distance(transform.position, throwRecipient.transform.position);
		forceVector *= throwMomentum;
		forceVector.x = forceVector.x + tmpError;
		forceVector.y = forceVector.y + tmpError;
		forceVector.z = forceVector.z + tmpError;
		GetComponent<Rigidbody>().AddForceAtPosition(forceVector, transform.position);
		// turn gravity back on
		GetComponent<Rigidbody>().useGravity = true;
		
		//unparent
		if (!isArrow)
		{
			transform.parent = null;
		}
		beingPassed = true;
	}

	void OnPointsQueueAdd(GameObject pointsHolder)
	{
		//always add the first time.
		//if the same player trys to score, ignore, or put back on top.
		//if the other team scores, overwrite the score list.
		//else add to the end and run the list off the end.

		if (pointsQueue[0] == null)
		{
			pointsQueue[0] = pointsHolder;
		}
		else
		{
			bool hasCounterPoint = false;
			bool hasDupePoint = false;

			for (int i=0;i<pointsQueueSize;i++)
			{
				if (pointsQueue[i] != null)
				{
					if (pointsQueue[i] == pointsHolder)
					{
						hasDupePoint = true;
					}
					if (pointsQueue[i].GetComponent<PlayerManager>().team != pointsHolder.GetComponent<PlayerManager>().team)
					{
						// Setting i to 999 ends the loop at the first opposing-team entry.
						i = 999;
						hasCounterPoint = true;
					}
				}
			}

			if (hasCounterPoint)
			{
				for (int i=0;i<pointsQueueSize;i++)
				{
					if (i == 0)
					{
						pointsQueue[i] = pointsHolder;
					}
					else
					{
						pointsQueue[i] = null;
					}
				}
			}
			else
			{

				// A repeat scorer already in the queue swaps places with the current head; one
				// already at the head is ignored.
				if (hasDupePoint && pointsQueue[0] != pointsHolder)
				{
					GameObject tmpObject = null;
					for (int i=0;i<pointsQueueSize;i++)
					{
						if (i == 0)
						{
							tmpObject = pointsQueue[i];
							pointsQueue[i] = pointsHolder;
						}
						else if (pointsQueue[i] == pointsHolder)
						{
							pointsQueue[i] = tmpObject;
						}	
					}
				}
				else if (!hasDupePoint)
				{
					//just reorder
					for (int i=pointsQueueSize-1;i>0;i--)
					{
						pointsQueue[i] = pointsQueue[i-1];
						if (i == 1)
						{
							pointsQueue[i-1] = pointsHolder;
						}	
					}
				}
			}
		}


	}

	void SetSound(bool soundSet)
	{
		GetComponent<AudioSource>().enabled = soundSet;
	}

	void ArrowReset()
	{
		// Requires a parent; the arrow snaps back to it and is hidden.
		transform.position = transform.parent.transform.position;
		GetComponent<Rigidbody>().useGravity = false;
		gameObject.SetActive(false);
	}
}
