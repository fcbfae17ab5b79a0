using UnityEngine;

/// <summary>
/// Beside a level's music AudioSource: keeps it muted while the menu's music switch
/// (_GAME_SETTINGS.playMusic) is off.
/// </summary>
public class MusicPlayer : MonoBehaviour {

	AudioSource music;

	void Awake () {
		music = GetComponent<AudioSource> ();
	}

	void Update () {
		music.mute = !_GAME_SETTINGS.playMusic;
	}
}
