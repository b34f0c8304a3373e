/*
 * Shows or hides one drifting cloud sprite according to MapManager.cloudHeights at tilePos, giving
 * it a random texture. It enables edge and shadow sprites on each side whose neighbouring cell has
 * no cloud, and neighbour lookups wrap around the cloud texture's width and height. As the tile
 * drifts past half the view, it jumps back one full view and shifts tilePos to match, then
 * rebuilds its sprites.
 */
using UnityEngine;

public class CloudTileManager : MonoBehaviour {

	public Sprite[] cloudTexture;		//distro of texture types available
	public Sprite[] cloudEnds;			//for adjacent orthogal clouds
	public int[] tilePos;
	public GameObject[] borderTiles;

	public Vector3 cloudDrift;
	private Vector3 driftPos;

	/// <summary>
	/// Indexes 0 to 3 pair with borderTiles in the same side order, and index 4 is the shadow of
	/// the main tile.
	/// </summary>
	public GameObject[] shadowTiles;	//0=W,1=N,2=E,3=S,4=Shadow
	public Vector3 shadowOffset;
	public Color shadowColor;

	/// <summary>
	/// Taken from the sprite's starting alpha and reapplied whenever the texture is picked, so a
	/// fresh white tint keeps the designed transparency.
	/// </summary>
	private float opacity;

	void Start () {
		opacity = GetComponent<SpriteRenderer>().color.a;
		SetShadowTiles();
		DefineTileTextures();
		driftPos = transform.position;
	}
	
	void Update () {
		// Position is rebuilt from driftPos each frame, so any outside change to
		// transform.position is overwritten.
		driftPos += cloudDrift * Time.deltaTime;
		transform.position = driftPos;

		CheckForReset();
	}

	void DefineTileTextures () {
		// Only the main sprite and shadowTiles[4] are switched here; SetCloudTexture decides the
		// four side edges and side shadows.
		if(BigData._mapManager.GetComponent<MapManager>().cloudHeights[tilePos[0],tilePos[1]]) {
			(GetComponent<Renderer>() as SpriteRenderer).enabled = true;
			(shadowTiles[4].GetComponent<Renderer>() as SpriteRenderer).enabled = true;
			SetCloudTexture();
		} else {
			(GetComponent<Renderer>() as SpriteRenderer).enabled = false;
			foreach(GameObject cloudBorderTile in borderTiles) {
				(cloudBorderTile.GetComponent<Renderer>() as SpriteRenderer).enabled = false;
			}
			foreach(GameObject shadowTile in shadowTiles) {
				(shadowTile.GetComponent<Renderer>() as SpriteRenderer).enabled = false;
			}
			
		}
	}

	void SetCloudTexture () {

		// Random.Range stops below cloudTexture's length.
		int newTextureIndex = Random.Range(0, cloudTexture.Length);
		GetComponent<SpriteRenderer>().sprite = cloudTexture[newTextureIndex];
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,opacity);

		///west
		int myTilePosX = tilePos[0];
		int myTilePosY = tilePos[1];
		myTilePosX--;
		if(myTilePosX < 0) {
			// Stepping west from column 0 wraps to the last column of the cloud texture.
			myTilePosX = BigData._mapManager.GetComponent<MapManager>().cloudTexture.width - 1;
		}
		if(BigData._mapManager.GetComponent<MapManager>().cloudHeights[myTilePosX, myTilePosY] == false) {
			(borderTiles[0].GetComponent<Renderer>() as SpriteRenderer).enabled = true;
			// The edge sprites map as west to cloudEnds[2], north to [3], east to [0] and south to
			// [1], and each shadow copies its edge's sprite.
			borderTiles[0].GetComponent<SpriteRenderer>().sprite = cloudEnds[2];
			(shadowTiles[0].GetComponent<Renderer>() as SpriteRenderer).enabled = true;
			shadowTiles[0].GetComponent<SpriteRenderer>().sprite = cloudEnds[2];
		} else {
			(borderTiles[0].GetComponent<Renderer>() as SpriteRenderer).enabled = false;
			(shadowTiles[0].GetComponent<Renderer>() as SpriteRenderer).enabled = false;
		}

		///north
		myTilePosX = tilePos[0];
		myTilePosY = tilePos[1];
		// North is the next row up (y plus 1), which wraps to row 0 past the texture height.
		myTilePosY++;
		if(myTilePosY >= BigData._mapManager.GetComponent<MapManager>().cloudTexture.height) {
			myTilePosY = 0;
		}
		if(BigData._mapManager.GetComponent<MapManager>().cloudHeights[myTilePosX, myTilePosY] == false) {
			(borderTiles[1].GetComponent<Renderer>() as SpriteRenderer).enabled = true;
			borderTiles[1].GetComponent<SpriteRenderer>().sprite = cloudEnds[3];
			(shadowTiles[1].GetComponent<Renderer>() as SpriteRenderer).enabled = true;
			shadowTiles[1].GetComponent<SpriteRenderer>().sprite = cloudEnds[3];
		} else {
			(borderTiles[1].GetComponent<Renderer>() as SpriteRenderer).enabled = false;
			(shadowTiles[1].GetComponent<Renderer>() as SpriteRenderer).enabled = false;
		}

		///east
		myTilePosX = tilePos[0];
		myTilePosY = tilePos[1];
		myTilePosX++;
		if(myTilePosX >= BigData._mapManager.GetComponent<MapManager>().cloudTexture.width) {
			myTilePosX = 0;
		}
		if(BigData._mapManager.GetComponent<MapManager>().cloudHeights[myTilePosX, myTilePosY] == false) {
			(borderTiles[2].GetComponent<Renderer>() as SpriteRenderer).enabled = true;
			borderTiles[2].GetComponent<SpriteRenderer>().sprite = cloudEnds[0];
			(shadowTiles[2].GetComponent<Renderer>() as SpriteRenderer).enabled = true;
			shadowTiles[2].GetComponent<SpriteRenderer>().sprite = cloudEnds[0];
		} else {
			(borderTiles[2].GetComponent<Renderer>() as SpriteRenderer).enabled = false;
			(shadowTiles[2].GetComponent<Renderer>() as SpriteRenderer).enabled = false;
		}

		///south
		myTilePosX = tilePos[0];
		myTilePosY = tilePos[1];
		myTilePosY--;
		if(myTilePosY < 0) {
			myTilePosY = BigData._mapManager.GetComponent<MapManager>().cloudTexture.height - 1;
		}
		if(BigData._mapManager.GetComponent<MapManager>().cloudHeights[myTilePosX, myTilePosY] == false) {
			(borderTiles[3].GetComponent<Renderer>() as SpriteRenderer).enabled = true;
			borderTiles[3].GetComponent<SpriteRenderer>().sprite = cloudEnds[1];
			(shadowTiles[3].GetComponent<Renderer>() as SpriteRenderer).enabled = true;
			shadowTiles[3].GetComponent<SpriteRenderer>().sprite = cloudEnds[1];
		} else {
			(borderTiles[3].GetComponent<Renderer>() as SpriteRenderer).enabled = false;
			(shadowTiles[3].GetComponent<Renderer>() as SpriteRenderer).enabled = false;
		}

	}

	void CheckForReset () {
		//horiz
		if(driftPos.x > BigData._mapManager.GetComponent<MapManager>().mapViewSize[0] / 2f * transform.localScale.x) {
			driftPos.x -= BigData._mapManager.GetComponent<MapManager>().mapViewSize[0] * transform.localScale.x;
			// With mapViewSize[0] 10 and scale.x 2, the tile jumps back 20 units once past 10 and
			// takes the cell 10 columns earlier. Column 3 becomes -7, which with a width of 64
			// wraps to 57.
			tilePos[0] -= BigData._mapManager.GetComponent<MapManager>().mapViewSize[0];
			if(tilePos[0] < 0) {
				tilePos[0] += BigData._mapManager.GetComponent<MapManager>().cloudTexture.width;
			}
			DefineTileTextures();
		}
		//vert
		if(driftPos.z > BigData._mapManager.GetComponent<MapManager>().mapViewSize[1] / 2f * transform.localScale.y) {
			driftPos.z -= BigData._mapManager.GetComponent<MapManager>().mapViewSize[1] * transform.localScale.y;
			tilePos[1] -= BigData._mapManager.GetComponent<MapManager>().mapViewSize[1];
			if(tilePos[1] < 0) {
				tilePos[1] += BigData._mapManager.GetComponent<MapManager>().cloudTexture.height;
			}
			DefineTileTextures();
		}
	}

	void SetShadowTiles () {
		//0=W,1=N,2=E,3=S
		for(int i=0; i<borderTiles.Length; i++) {
			shadowTiles[i].transform.localPosition = shadowOffset;
			shadowTiles[i].GetComponent<SpriteRenderer>().color = shadowColor;
		}
		shadowTiles[4].transform.localPosition = shadowOffset;
		shadowTiles[4].GetComponent<SpriteRenderer>().color = shadowColor;
	}

}
