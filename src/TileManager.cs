/*
 * Runs one rink grid tile: it picks a repeatable sprite and lets a click move the selected player
 * onto it. Each frame it slides the owning player object toward playerContainer. A click on a tile
 * showing moveHere, with a player selected and no player already on the tile, moves ownership from
 * the old tile, starts the rink clock and triggers an AI round. On arrival the tile stops the
 * clock when RinkManager has a carryingPlayer, and selects the player again. Arrows entering the
 * tile's trigger are reset.
 */
using UnityEngine;

[System.Serializable]
public class TileTextureCategory {
	public string name;
	public Sprite[] texture;
}
[System.Serializable]
public class TileTextureEnds {
	public string name;
	public Sprite[] texture;
}
public class TileManager : MonoBehaviour {
	public GameObject playerContainer;
	public GameObject playerOwned;
	public GameObject moveHere;
	public int[] tilePos;
	public bool onTheMove;

	public TileTextureCategory[] tileTextureCategory;
	public string tileType = "ground";

	/// <summary>
	/// Ensures the facing flip is sent only once per move; it resets whenever the tile has no
	/// moving player.
	/// </summary>
	bool animFlipUpdated = false;
	// Use this for initialization
	void Start () {
		OnUpdateTileSprite();

	}
	
	// Update is called once per frame
	void Update () {
		if(onTheMove == true){
			if(playerOwned != null){
				if(playerContainer.transform.position != playerOwned.transform.position){
					playerOwned.transform.position = Vector3.MoveTowards(
						playerOwned.transform.position, playerContainer.transform.position, playerOwned.GetComponent<PlayerManager>().moveSpeed * Time.deltaTime);
				} else {
					if(BigData._rink.GetComponent<RinkManager>().carryingPlayer != null){
						BigData._rink.GetComponent<RinkManager>().clockActive = false;
					}
					onTheMove = false;
					// This flag is set by OnMouseDown, so the player is selected again once it
					// lands.
					if(playerOwned.GetComponent<PlayerManager>().flaggedForAction == true){
						playerOwned.SendMessage("OnSelect");
						playerOwned.GetComponent<PlayerManager>().flaggedForAction = false;
					}
				}
				if(animFlipUpdated == false){
					animFlipUpdated = true;
					int[] flip = new int[2];
					// Each axis gets -1 or 1 from the sign of the tile position minus the player
					// position; equal positions leave 0.
					if(transform.position.x - playerOwned.transform.position.x < 0){
						flip[0] = -1;
					} else if (transform.position.x - playerOwned.transform.position.x > 0){
						flip[0] = 1;
					}
					if(transform.position.z - playerOwned.transform.position.z < 0){
						flip[1] = -1;
					} else if (transform.position.z - playerOwned.transform.position.z > 0){
						flip[1] = 1;
					}
					playerOwned.GetComponent<PlayerManager>().spriteObject.SendMessage("FlipAnim", flip);
				}
			} else {
				animFlipUpdated = false;
			}
		} else {
			animFlipUpdated = false;
		}

	
	}

	private void OnMouseDown(){
		BigData._camera.SendMessage("OnMouseDown");
		if(moveHere.gameObject.activeSelf == true){
			if(BigData._grid.GetComponent<GridManager>().selectedPlayer != null && playerOwned == null){
				GameObject oldTile;
				GameObject pRef;
				// The old tile is looked up before deselecting, while the player still sits on it.
				oldTile = BigData._grid.GetComponent<GridManager>().selectedPlayer.GetComponent<PlayerManager>().FindParentTile();
				pRef = BigData._grid.GetComponent<GridManager>().selectedPlayer;
				BigData._grid.GetComponent<GridManager>().selectedPlayer.SendMessage("OnDeselect", false);
				oldTile.GetComponent<TileManager>().playerOwned = null;
				playerOwned = pRef;
				playerOwned.GetComponent<PlayerManager>().flaggedForAction = true;
				onTheMove = true;
				BigData._rink.GetComponent<RinkManager>().clockActive = true;
				playerOwned.GetComponent<PlayerManager>().alreadyPlayed = true;
				// The AIManager is looked up on the tile's parent, so tiles must sit under an
				// object that has one.
				transform.parent.GetComponent<AIManager>().SendMessage("OnPlayAIRound");
				BigData._camera.SendMessage("OnUpdatePanTarget", gameObject.transform.position);
			}
		}
	}
	private void OnMouseUp(){
		BigData._camera.SendMessage("OnMouseUp");
	}

	private void OnDrawGizmos(){
		if(playerOwned != null){
			Gizmos.color = Color.green;
		}
	}

	void OnUpdateTileSprite(){

		for(int i = 0; i < tileTextureCategory.Length; i++){
			if(tileType == tileTextureCategory[i].name){
				// Seeding from the tile position and the rink's tileRndSeed makes a tile pick the
				// same texture every time for that seed.
				UnityEngine.Random.seed = tilePos[0]+tilePos[1];
				UnityEngine.Random.seed = tilePos[0]+(tilePos[1]*Mathf.RoundToInt(UnityEngine.Random.value*100))+ BigData._rink.GetComponent<RinkManager>().tileRndSeed;
				int texId = UnityEngine.Random.Range(0, tileTextureCategory[i].texture.Length);

				GetComponent<SpriteRenderer>().sprite = tileTextureCategory[i].texture[texId];
				// Reseeding from the clock keeps later random calls from repeating the tile
				// sequence.
				UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
			}

		}
	}

	private void OnTriggerEnter(Collider arrow){
		if(arrow.GetComponent<BallManager>() != null){
			if(arrow.GetComponent<BallManager>().isArrow == true){
				arrow.SendMessage("ArrowReset");
			}
		}
	}
}
