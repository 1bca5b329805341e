/*
 * Returns to the main menu scene while any key is held.
 */
using UnityEngine;

public class HelpSceneMainMenuLoad : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
		if(Input.anyKey)
		{
			Application.LoadLevel("MainMenu");
		}
	}
}
