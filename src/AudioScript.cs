using UnityEngine;

public class AudioScript : MonoBehaviour
{

    private AudioSource ass;
    public bool sfx;

    void Start()
    {
       ass = GetComponent<AudioSource>(); 
    }
    /// <summary>
    /// Music sources sink by one unit of volume per second while a scene fade is on, otherwise they
    /// track the shared music volume; sfx sources always use the sfx volume.
    /// </summary>
    private void Update() {
        if (!sfx) {
            if (VolumeScript.volumeFading) {
                ass.volume -= Time.deltaTime;
            } else {
                ass.volume = VolumeScript.volume;
            }
        } else {
            ass.volume = VolumeScript.sfxVolume;
        }
    }

}
