using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The music and sound toggles; they wake showing the saved volumes, so the HUD keeps the
/// player's choice.
/// </summary>
public class SoundSetting : MonoBehaviour
{
    public Toggle music;
    public Toggle sound;

    void Awake()
    {
        music.isOn = PersistentAudioSettings.MusicVolume != 0;
        sound.isOn = PersistentAudioSettings.MixerVolume != 0;
    }
}
