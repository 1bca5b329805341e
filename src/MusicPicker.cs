/*
 * Whenever the audio source is not playing, starts a random clip from myMusic, so the tracks
 * follow one another.
 */
using UnityEngine;

public class MusicPicker : MonoBehaviour {
	
	public AudioClip[] myMusic;
	
	void Update () {
		if(audio.isPlaying == false)
		{
			playRandomMusic();
		}
	}
	
	void playRandomMusic()
	{
		audio.clip = myMusic[Random.Range(0, myMusic.Length)];
		audio.Play();
	}
}
