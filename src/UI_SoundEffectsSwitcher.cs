/*
 * Backs two UI toggles. One flips the global sound flag and applies it at once through
 * AudioListener.volume. The other only flips the music flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SoundEffectsSwitcher : MonoBehaviour {

    public Toggle checkboxMusic,
        checkboxVolume;

    void Awake()
    {
    }

    public void AudioSwitchOnOff()
    {
        if (_GAME_SETTINGS.playSounds)
        {
            _GAME_SETTINGS.playSounds = false;
        }
        else
        {
            _GAME_SETTINGS.playSounds = true;
        }
        print(_GAME_SETTINGS.playSounds);

        // AudioListener.volume is global, so turning sound off here silences every audio source,
        // music included.
        if (!_GAME_SETTINGS.playSounds)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    /// <summary>
    /// Flips the flag; each level's MusicPlayer mutes its music while playMusic is false.
    /// </summary>
    public void MusicTurnOnOff()
    {
        if (_GAME_SETTINGS.playMusic)
        {
            _GAME_SETTINGS.playMusic = false;
        }
        else
        {
            _GAME_SETTINGS.playMusic = true;
        }
        print(_GAME_SETTINGS.playMusic);
    }
}
