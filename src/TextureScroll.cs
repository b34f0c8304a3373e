using UnityEngine;

public class TextureScroll : MonoBehaviour {
	public float scrollSpeed;
	private float scrollCurrent = 0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Offset wraps back into 0..1 to keep the value small; the texture is presumed to repeat.
		scrollCurrent += scrollSpeed * Time.deltaTime;
		if(scrollCurrent > 1){
			scrollCurrent -= 1;
		}
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(scrollCurrent, 0));
	}
}
