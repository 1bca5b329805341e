/*
 * Fades the light between random colors. i rises by speed per second; when it reaches 1, the
 * reached color becomes the new start and a new random target is drawn.
 */
using UnityEngine;

public class LightColorChanger : MonoBehaviour {
	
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
		light.color = Color.Lerp(startColor, endColor, i);
		if (i >= 1) {
			i = 0;
			startColor = light.color;
			endColor = new Color(Random.value, Random.value, Random.value);
		}
	}
}
