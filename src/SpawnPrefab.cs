/*
 * Spawns the match screen prefab once per request: Update instantiates it on the first frame
 * stuffIsSpawned is false, and OnSpawnStuff clears that flag to request another spawn. It hides
 * the map UI, records its own position for ResetCamPos, and gives the spawned screen its rinkinfo,
 * which in exhibition is built from PlayerPrefs.
 */
using UnityEngine;

public class SpawnPrefab : MonoBehaviour {

	public GameObject prefabToSpawn;
	public bool stuffIsSpawned;
	private Vector3 camZeroPos;
	public RinkInfo rinkinfo;
	public bool isExhibition;
	
	void Start () {
	
	}
	
	void Update () {
		
		if(!stuffIsSpawned){
			
			if(BigData._mapManager!=null){
				BigData._mapManager.GetComponent<MapManager>().UIMapPointer.SetActive(false);
				BigData._mapManager.GetComponent<MapManager>().UIGroup.SetActive(false);
				BigData._mapManager.GetComponent<MapManager>().UITabs.SetActive(false);
			}
			
			camZeroPos = transform.position;
			
			stuffIsSpawned = true;
			GameObject spawnedPrefab = Instantiate(prefabToSpawn,prefabToSpawn.transform.position,prefabToSpawn.transform.rotation) as GameObject;
			
			if(isExhibition){
				rinkinfo = GetExhibitionRinkinfo();
			}
			
			// Assigned right after Instantiate, before the new screen's Start reads it.
			spawnedPrefab.GetComponent<ScreenswipeComponents>().rinkinfo = rinkinfo;
		}

	}
	
	void OnSpawnStuff(){
	
		stuffIsSpawned = false;
		
	}
	
	void ResetCamPos(){
	
		transform.position = camZeroPos;
		
	}
	
	RinkInfo GetExhibitionRinkinfo(){
	
		RinkInfo temp;
		
		temp = new RinkInfo();
		
		temp.homeTeam = PlayerPrefs.GetInt("ExhibitionHomeTeam");
		temp.visitorTeam = PlayerPrefs.GetInt("ExhibitionVisitorTeam");
		temp.name = "exhibition";
		temp.textureType = "grass";
		temp.playersTeam = "visitor";
		temp.monsterMode = false;
		temp.exhibition = true;
		
		return temp;
	
	}
	
}
