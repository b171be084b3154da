using UnityEngine;

/// <summary>
/// Holds the music and sound effect volumes that every AudioScript follows. Each scene wakes with
/// the saved volumes and with no fade left over from the scene before.
/// </summary>
public class VolumeScript : MonoBehaviour
{
    public static float volume;
    public static float sfxVolume;
    public static bool volumeFading;

    void Awake()
    {
        volume = PlayerPrefs.GetFloat("volume");
        sfxVolume = PlayerPrefs.GetFloat("sfxvolume");
        volumeFading = false;
    }
}
