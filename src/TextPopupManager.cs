/*
 * Fades a UI text out by fadeAmount alpha per second while sliding it by movement per second, and
 * destroys its object once alpha reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextPopupManager : MonoBehaviour {
	public float fadeAmount;
	public Vector2 movement;
	private Color fadeColor = new Color();

	void Start () {
		fadeColor = GetComponent<Text>().color;
	}
	
	void Update () {
		fadeColor.a -= fadeAmount * Time.deltaTime;
		GetComponent<RectTransform>().anchoredPosition += movement * Time.deltaTime;

		GetComponent<Text>().color = fadeColor;
		if(fadeColor.a <= 0){
			Destroy(gameObject);
		}
	
	}
}
