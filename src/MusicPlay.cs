/*
 * Picks the starting track from the ep1, ep2 or lobby flag and applies the stored mute option.
 * Whenever the music source is not playing, Update assigns a random clip.
 */
using UnityEngine;

public class MusicPlay : MonoBehaviour {
	public AudioSource musics;
	public AudioSource Uisound;
	public AudioClip[] AudioClips;
	public AudioClip[] UiAudioClips;

	public bool ep1;
	public bool ep2;
	public bool lobby;

	void Start() {
		if (ep1) {
			musics.clip = AudioClips [12];
			musics.Play ();
		}
		if (ep2) {
			if (PlayerPrefs.GetInt ("Scenario_Ep21") == 1) {
				musics.clip = AudioClips [13];
				musics.Play ();
			}
		}
		if (lobby) {
			musics.clip = AudioClips [1];
			musics.Play ();
		}
		// AudioOption 1 pauses all audio through the listener, and 0 resumes it.
		if(PlayerPrefs.GetInt("AudioOption") == 1){
			AudioListener.pause = true;
		}
		if(PlayerPrefs.GetInt("AudioOption") == 0){
			AudioListener.pause = false;
		}
	}

	void Update () {
        if (!musics.isPlaying)
        {
            PlayRandom();
        }
    }

	/// <summary>
	/// Loops the chosen clip; an index outside AudioClips matches no loop step and changes nothing.
	/// </summary>
	public void PlayMusic(int num){
		musics.loop = true;
		for (int i = 0; i < AudioClips.Length; i++) {
			if (i == num) {
				musics.clip = AudioClips[num];
				musics.Play ();
			}
		}
	}

	public void PlayUIMusic(int num)
	{
		for (int i = 0; i < UiAudioClips.Length; i++) {
			if (i == num) {
				Uisound.clip = UiAudioClips[num];
				Uisound.Play ();
			}
		}
	}

	public void PlayRandom()
	{
		musics.loop = false;
		int num = Random.Range (0, AudioClips.Length);
		musics.clip = AudioClips [num];
	}

    public void StopMusic()
    {
        musics.Stop();
    }
}
