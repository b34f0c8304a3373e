/*
 * Cycles a SpriteRenderer through cycleSprite, waiting a fresh random delay between minDelay and
 * maxDelay before each change and wrapping back to the first sprite.
 */
using UnityEngine;

public class JagganathLimb : MonoBehaviour {
	public Sprite[] cycleSprite;
	
	public float minDelay;
	public float maxDelay;
	private float delay;
	private float timer;
	private int currentSprite;
	
	void Start () {
		InitDelay ();
	}
	
	void Update () {
		timer += Time.deltaTime;
		if (timer > delay) {
			timer = 0f;
			InitDelay();
			GetComponent<SpriteRenderer>().sprite = cycleSprite[currentSprite];
			currentSprite++;
			if (currentSprite > cycleSprite.Length -1) {
				currentSprite = 0;
			}
		}
	}
	
	void InitDelay () {
		// With min 0.5, max 1.5 and value 0.25, the delay is 0.75 seconds.
		delay = (Random.value * (maxDelay - minDelay)) + minDelay;
	}
}
