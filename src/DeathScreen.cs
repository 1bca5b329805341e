/*
 * Shows the cursor and makes the continue button load the main menu, clearing and rebinding its
 * listener every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathScreen : MonoBehaviour {
	
	public Button continueButton;
	
	void Start () {
	
	}
	
	void Update () {
		Screen.showCursor = true;
		continueButton.onClick.RemoveAllListeners();
		continueButton.onClick.AddListener(() => {
		Application.LoadLevel("MainMenu");
		});
	}
}
