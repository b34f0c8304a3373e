/*
 * Wandering map monster. While MapManager.inGame is false, it alternates between waiting a random
 * time and walking a random distance toward the world origin along its longer axis. At each stop
 * it snaps onto the tile below it. While the tiles scroll, it is dragged opposite
 * MapManager.tileOffset so it stays with the ground. Leaving the view deactivates it and
 * decrements MapManager.monsterRoamers.
 */
using UnityEngine;

public class MonsterRoamer : MonoBehaviour {
	
	public float speed;
	public float offsetSpeed;
	public float[] wait;
	public int[] distance;
	
	public GameObject spriteObject;
	
	Vector3 currentDirection;
	
	float decisionDelay;
	float decisionTimer;
	int distanceToNextTile;
	float distanceTravelled;
	bool onTheMove;
	bool tilesMoving;
	
	// Use this for initialization
	void Start () {

		InitDistanceToNextTile();
		// onTheMove starts false, so the roamer begins with a wait. The distance set here is
		// replaced when it sets off.
		InitWaitTime();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
		if (!BigData._mapManager.GetComponent<MapManager>().inGame) {
			
			decisionTimer += Time.deltaTime;
			
			// decisionTimer keeps running while the roamer walks, but InitWaitTime resets it when
			// the walk ends.
			if (onTheMove && distanceTravelled >= distanceToNextTile) { 
				onTheMove = false;
				distanceTravelled = 0;
				InitWaitTime();
			}
			
			if (!onTheMove && decisionTimer > decisionDelay) { 
				onTheMove = true;
				InitDistanceToNextTile();
			}
			
			if (onTheMove && distanceTravelled < distanceToNextTile) {
				
				transform.position = Vector3.MoveTowards(transform.position, transform.position + currentDirection, speed * Time.deltaTime);
				distanceTravelled += speed * Time.deltaTime;
				
			}
		
			if (BigData._mapManager.GetComponent<MapManager>().tilesOnTheMove) {
				Vector3 tempOffset = new Vector3(-BigData._mapManager.GetComponent<MapManager>().tileOffset[0], 0, -BigData._mapManager.GetComponent<MapManager>().tileOffset[1]);
				transform.position = Vector3.MoveTowards(transform.position, transform.position + tempOffset, offsetSpeed * Time.deltaTime);
			}
			
			CheckIfOutOfBounds();
		}
	}
	
	void InitDistanceToNextTile () {
		// With distance {2, 5} and Random.value 0.6, the result is floor(1.8) + 2 = 3.
		distanceToNextTile = Mathf.FloorToInt(Random.value * (distance[1] - distance[0])) + distance[0];
	
		int goForward = Mathf.FloorToInt(Random.value * 2);
		int[] temp = new int[2];
	
		// The heading points toward the origin along whichever of x or z is larger in magnitude,
		// with ties going to z. temp carries the same ±1 to the sprite's FlipAnim.
		currentDirection = -transform.position;
		
		if (Mathf.Abs(currentDirection.x) > Mathf.Abs(currentDirection.z)) {
				if (currentDirection.x > 0) { temp[0] = 1;
				currentDirection.x = 1; }
				else { temp[0] = -1;
				currentDirection.x = -1; }
				currentDirection.z = 0;
		}
		else {
				if (currentDirection.z > 0) { temp[1] = 1;
				currentDirection.z = 1;	}	
				else { temp[1] = -1;
				currentDirection.z = -1;	}
				currentDirection.x = 0;
		}

		currentDirection.y = 0;
		
		spriteObject.SendMessage("FlipAnim", temp);	
	}
	
	void InitWaitTime () {
		
		// The wait is spread between wait[0] and wait[1] seconds.
		decisionDelay = (Random.value * (wait[1] - wait[0])) + wait[0];
		decisionTimer = 0.0f;
		AlignWithTile();	
	}
	
	void CheckIfOutOfBounds () {
	
		// The limit is 0.55 × mapViewSize on each axis, so a view 20 wide deactivates the roamer
		// past x = ±11.
		if (transform.position.x > BigData._mapManager.GetComponent<MapManager>().mapViewSize[0] * 0.55) {
			DeactivateMonsterRoamer();
		}
	
		else if (transform.position.x < -BigData._mapManager.GetComponent<MapManager>().mapViewSize[0] * 0.55) {
			DeactivateMonsterRoamer();
		}
	
		else if (transform.position.z > BigData._mapManager.GetComponent<MapManager>().mapViewSize[1] * 0.55) {
			DeactivateMonsterRoamer();
		}
	
		else if (transform.position.z < -BigData._mapManager.GetComponent<MapManager>().mapViewSize[1] * 0.55) {
			DeactivateMonsterRoamer();
		}
	
	}
	
	void DeactivateMonsterRoamer () {
		BigData._mapManager.GetComponent<MapManager>().monsterRoamers--;
		gameObject.SetActive(false);
	}
	
	void OnEnable () {
		
		// Resets progress so a reactivated roamer starts counting afresh.
		distanceTravelled = 0;
		decisionTimer = 0;
		
	}
	
	void AlignWithTile () {
		RaycastHit hit;
		// Casts a ray down to the tile below. x and z take the hit collider's transform position
		// while y is kept; if nothing is hit, the position stays as it was.
		if (Physics.Raycast(transform.position, new Vector3(0,-100,0), out hit)) {
			transform.position = new Vector3(hit.collider.transform.position.x, transform.position.y, hit.collider.transform.position.z);
		}
	}
}
