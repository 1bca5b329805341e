/*
 * Fades the SpriteRenderer between random colors. i rises by speed per second, so with speed 0.5
 * each fade takes two seconds; the reached color then becomes the new start and a new random
 * target is drawn.
 */
using UnityEngine;

public class SpriteColorChange : MonoBehaviour {
	
	public Color startColor;
	public Color endColor;
	public float speed;
	private float i;
	
	void Start () {
		startColor = new Color(Random.value, Random.value, Random.value);
		endColor = new Color(Random.value, Random.value, Random.value);
	}
	
	void Update () {
		i += Time.deltaTime * speed;
		GetComponent<SpriteRenderer>().color = Color.Lerp(startColor, endColor, i);
		if (i >= 1) {
			i = 0;
			startColor = GetComponent<SpriteRenderer>().color;
			endColor = new Color(Random.value, Random.value, Random.value);
		}
	}
}
