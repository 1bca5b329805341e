/*
 * Builds curWord by appending one entry of words every pause seconds, and copies it into the Text
 * each frame. LoadNewLevel is scheduled one second after the built string's length equals the
 * number of entries, which matches a full run when each entry is one character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TypeWriterText : MonoBehaviour {
	
	public Text text;
	public string[] words;
	private string curWord;
	public float pause;
	public GameObject explosion;
	
	void Start () {
		StartCoroutine(type());
	}
	
	IEnumerator type()
	{
		for(int i = 0; i < words.Length; i++)
		{
			yield return new WaitForSeconds(pause);
			curWord += words[i];
		}
	}
	
	void Update () {
		text.text = curWord;
		if(curWord != null && curWord.Length == words.Length)
		{
			Invoke("LoadNewLevel", 1f);
		}
	}
	
	void LoadNewLevel()
	{
		Application.LoadLevel("MainMenu");
	}

}
