/*
 * Spins the object one degree about its z axis every frame, with left choosing the direction.
 */
using UnityEngine;

public class BackgroundCircle : MonoBehaviour {
	
	public bool left;
	
	void Start () {
	
	}
	
	void Update () {
		if(!left)
		{
			transform.Rotate(new Vector3(0,0,1));
		}
		
		if(left)
		{
			transform.Rotate(new Vector3(0,0,-1));
		}
	}
}
