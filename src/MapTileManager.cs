/*
 * One visible map tile at grid position tilePos. Start reads the tile's height from
 * MapManager.mapHeights and turns it into a terrain name, then picks a sprite variant seeded by
 * position. It then dresses the edges that face lower neighbours, adds shore waves on water, and
 * spawns any map object placed at this position. OnSetMove and Update slide the tile by an offset
 * and report each arrival to MapManager.readyToMove. Move speed and border height are recorded in
 * Awake and restored in Start.
 */
using UnityEngine;

public class MapTileManager : MonoBehaviour {

	public TileTextureCategory[] tileTextureCategory;
	public TileTextureEnds[] tileTextureEnds;

	public string tileType;
	public int[] tilePos;
	public float moveSpeed;
	Vector3 destPos;
	bool onTheMove;
	
	public GameObject[] borderTiles;
	public GameObject[] waveTiles;
	
	public TileTextureCategory[] bgTileTextureCategory;
	
	public GameObject mapComponent;
	
	float originalMoveSpeed;
	float originalBorderTilePosY;

	// Use this for initialization
	void Awake () {
	
		originalMoveSpeed = moveSpeed;
		// borderTiles needs at least four entries. Start resets all four to this y before
		// SetBorderTiles raises some of them.
		originalBorderTilePosY = borderTiles[0].transform.position.y;

	}
	
	void Start () {

	moveSpeed = originalMoveSpeed;
	
			for (int i = 0; i < 4; i++) {
				Vector3 temp = borderTiles[i].transform.position;
				temp.y = originalBorderTilePosY;
				borderTiles[i].transform.position = temp;
			}
		
		// Any previously spawned map object is destroyed before FindMapObject creates a new one.
		if (mapComponent != null) { Destroy(mapComponent.gameObject); }
		
		// Owning gearItem[1] makes tiles move 1.5× faster.
		if (BigData._seasonManager.GetComponent<SeasonManager>().gearItem[1].owned) {
			moveSpeed *= 1.5f;
		}
		
		DefineTileType();
		OnUpdateTileSprite();
		FindMapObject();
	}

	// Update is called once per frame
	void Update () {
	
		if (onTheMove) {
			transform.position = Vector3.MoveTowards(transform.position, destPos, moveSpeed * Time.deltaTime);
			// MoveTowards lands exactly on destPos, so the equality test fires once per move and
			// readyToMove goes up once per arrival.
			if (transform.position == destPos) {
				onTheMove = false;
				BigData._mapManager.GetComponent<MapManager>().readyToMove++;
			}
		}
	
	}
	
	void DefineTileType () {
		// Heights 0–8 map to terrain names in rising order. Any other value leaves tileType as it
		// was. OnUpdateTileSprite then matches tileType against the tileTextureCategory names.
		switch (BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0],tilePos[1]]) {
			case 0:
				tileType = "deepwater";
				break;
			case 1:
				tileType = "shallowwater";
				break;
			case 2:
				tileType = "mud";
				break;
			case 3:
				tileType = "grass";
				break;
			case 4:
				tileType = "woods";
				break;
			case 5:
				tileType = "rocks";
				break;
			case 6:
				tileType = "mountains";
				break;
			case 7:
				tileType = "peaks";
				break;
			case 8:
				tileType = "snow";
				break;
	
		}
	
	}
	
	void OnUpdateTileSprite () {
		
		for (int i = 0; i < tileTextureCategory.Length; i++) {
			
			if (tileType == tileTextureCategory[i].name) {
				
				// Seeding from position gives a grid cell the same variant every time it is built.
				// At (3, 5) the first seed is 8; if Random.value × 100 then rounds to k, the seed
				// becomes 3 + 5 × k. Range excludes its upper bound, so the index is always valid.
				// Reseeding from the clock afterwards stops later Random calls from following this
				// fixed sequence.
				Random.seed = tilePos[0] + tilePos[1];
				Random.seed = tilePos[0] + tilePos[1] * Mathf.RoundToInt(Random.value * 100);
				int textureNumber = Random.Range(0, tileTextureCategory[i].texture.Length);
				GetComponent<SpriteRenderer>().sprite = tileTextureCategory[i].texture[textureNumber];
				
				Random.seed = (int)System.DateTime.Now.Ticks;
				
				SetBorderTiles(i);
				SetWaveTiles();
				
			}

		}

	}
	
	/// <summary>
	/// tileSet indexes tileTextureEnds in parallel with tileTextureCategory, so both arrays must
	/// share the same order. Each neighbour at x−1, y+1, x+1 and y−1 that is lower than this tile
	/// gets an end sprite (textures 2, 3, 0 and 1 in that order) on its border tile. That border
	/// tile is raised by tileSet × 0.10, so tileSet 3 lifts it 0.3. Reading neighbours requires
	/// this tile to sit off the edge of mapHeights.
	/// </summary>
	void SetBorderTiles (int tileSet) {
		
		if (BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0] - 1, tilePos[1]] < BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0], tilePos[1]]) {
			borderTiles[0].GetComponent<SpriteRenderer>().sprite = tileTextureEnds[tileSet].texture[2];

			Vector3 temp = borderTiles[0].transform.position;
			temp.y += tileSet * 0.10f;
			borderTiles[0].transform.position = temp;
		}
		if (BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0], tilePos[1] + 1] < BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0], tilePos[1]]) {
			borderTiles[1].GetComponent<SpriteRenderer>().sprite = tileTextureEnds[tileSet].texture[3];
			
			Vector3 temp = borderTiles[1].transform.position;
			temp.y += tileSet * 0.10f;
			borderTiles[1].transform.position = temp;
		}
		if (BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0] + 1, tilePos[1]] < BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0], tilePos[1]]) {
			borderTiles[2].GetComponent<SpriteRenderer>().sprite = tileTextureEnds[tileSet].texture[0];
			
			Vector3 temp = borderTiles[2].transform.position;
			temp.y += tileSet * 0.10f;
			borderTiles[2].transform.position = temp;
		}
		if (BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0], tilePos[1] - 1] < BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0], tilePos[1]]) {
			borderTiles[3].GetComponent<SpriteRenderer>().sprite = tileTextureEnds[tileSet].texture[1];
			
			Vector3 temp = borderTiles[3].transform.position;
			temp.y += tileSet * 0.10f;
			borderTiles[3].transform.position = temp;
		}
	
	}
	
	void SetWaveTiles () {
		
		// Water tiles turn on the wave for each side whose neighbour has height 2 or higher, which
		// is mud and above.
		if (tileType == "deepwater" || tileType == "shallowwater") {
			if (BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0] - 1, tilePos[1]] >= 2) {
				waveTiles[0].SetActive(true);
			}
		}
		if (tileType == "deepwater" || tileType == "shallowwater") {
			if (BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0], tilePos[1] + 1] >= 2) {
				waveTiles[1].SetActive(true);
			}
		}
		if (tileType == "deepwater" || tileType == "shallowwater") {
			if (BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0] + 1, tilePos[1]] >= 2) {
				waveTiles[2].SetActive(true);
			}
		}
		if (tileType == "deepwater" || tileType == "shallowwater") {
			if (BigData._mapManager.GetComponent<MapManager>().mapHeights[tilePos[0], tilePos[1] - 1] >= 2) {
				waveTiles[3].SetActive(true);
			}
		}
		
	}
	
	void OnSetMove (Vector3 offsetMove) { 
		onTheMove = true;
		// destPos is taken from the current position, so calling this again mid-move retargets
		// from wherever the tile is now.
		destPos = transform.position + offsetMove;
	}
	
	void FindMapObject () {
		for (int i = 0; i < BigData._mapManager.GetComponent<MapManager>().mapObject.Length; i++) {
			if (tilePos[0] == BigData._mapManager.GetComponent<MapManager>().mapObject[i].mapPos[0] && tilePos[1] == BigData._mapManager.GetComponent<MapManager>().mapObject[i].mapPos[1] && BigData._mapManager.GetComponent<MapManager>().mapObject[i].mapObject != null) {
				
				Vector3 tempPosition = transform.position;
				tempPosition.y += 1.0f;
				// The object spawns one unit above the tile and is parented to it, so it moves
				// with the tile. Treasure chests get their mapObject index, which
				// MapObjectComponent uses to clear that slot on pickup. If several entries match,
				// mapComponent keeps the last one.
				GameObject tempMapObject = Instantiate(BigData._mapManager.GetComponent<MapManager>().mapObject[i].mapObject, tempPosition, BigData._mapManager.GetComponent<MapManager>().mapObject[i].mapObject.transform.rotation) as GameObject;
				tempMapObject.transform.parent = gameObject.transform;
				if (BigData._mapManager.GetComponent<MapManager>().mapObject[i].isTreasureChest) { tempMapObject.GetComponent<MapObjectComponent>().treasureId = i; }
				mapComponent = tempMapObject;
				
			}
		}
	}
}
