/*
 * Runs the main menu as a carousel. curMenu names which of the play, tutorial or options buttons
 * is visible, and the left and right arrows change curMenu. Every frame it sets button visibility
 * from curMenu and rebinds each button's click handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	
	public GameObject mainMenu;
	public GameObject optionsMenu;
	
	string curMenu = "PlayGame";
	
	public Button playGame;
	public Button tutorial;
	public Button options;
	public Button exitGame;
	public Button LeftButton;
	public Button RightButton;
	public Button back;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Left swaps PlayGame and Tutorial, and moves from Options to Tutorial.
	/// </summary>
	void NextMenuLeft()
	{
		if(curMenu == "PlayGame")
		{
			curMenu = "Tutorial";
		}
		else if(curMenu == "Options")
		{
			curMenu = "Tutorial";
		}
		else if (curMenu == "Tutorial")
		{
			curMenu = "PlayGame";
		}
	}
	/// <summary>
	/// Right swaps PlayGame and Tutorial, and moves from Options to PlayGame.
	/// </summary>
	void NextMenuRight()
	{
		if(curMenu == "PlayGame")
		{
			curMenu = "Tutorial";
		}
		else if(curMenu == "Tutorial")
		{
			curMenu = "PlayGame";
		}
		else if (curMenu == "Options")
		{
			curMenu = "PlayGame";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(curMenu == "PlayGame")
		{
			playGame.gameObject.SetActive(true);
			tutorial.gameObject.SetActive(false);
			options.gameObject.SetActive(false);
		}
		if(curMenu == "Options")
		{
			playGame.gameObject.SetActive(false);
			tutorial.gameObject.SetActive(false);
			options.gameObject.SetActive(true);
		}
		if(curMenu == "Tutorial")
		{
			playGame.gameObject.SetActive(false);
			tutorial.gameObject.SetActive(true);
			options.gameObject.SetActive(false);
		}
		
		// Removing the listeners before adding one keeps exactly one handler per button, even
		// though this runs every frame.
		playGame.onClick.RemoveAllListeners();
		playGame.onClick.AddListener(() => {
		Application.LoadLevel("TestScene");
		});

 

LeftButton.onClick.RemoveAllListeners();
LeftButton.onClick.AddListener(() => {
NextMenuLeft();
});

 

RightButton.onClick.RemoveAllListeners();
RightButton.onClick.AddListener(() => {
NextMenuRight();
});
	
	exitGame.onClick.RemoveAllListeners();
	exitGame.onClick.AddListener(() => {
	Application.Quit();
	});
	
	// Only the tutorial button prints a message before it loads its scene.
	tutorial.onClick.RemoveAllListeners();
	tutorial.onClick.AddListener (() => {
		print("Clicked Button");
		Application.LoadLevel("TutorialScene");
	});
	}
}
