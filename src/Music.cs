/*
 * Keeps music going: whenever the AudioSource stops, a random entry of myMusic is played, which
 * may repeat the previous track, and Awake preloads the first entry.
 */
using UnityEngine;

public class Music : MonoBehaviour {
	private int randomNum;
	public Object[] myMusic;

	void Awake () {
		GetComponent<AudioSource>().clip = myMusic[0] as AudioClip;
	}

	void Start () {
	playRandomMusic();
	}
	
	void Update () {
		if (!GetComponent<AudioSource>().isPlaying){
			playRandomMusic();
		}
	}

public void playRandomMusic () {
	randomNum = Random.Range(0, myMusic.Length);
	Debug.Log(randomNum);
	GetComponent<AudioSource>().clip = myMusic[randomNum] as AudioClip;
	GetComponent<AudioSource>().Play();
	}
}
