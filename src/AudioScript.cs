/*
 * Each frame copies VolumeScript's shared volume into this AudioSource; music fades out while the
 * global fade flag is set, and effects use the effects volume.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour
{

    private AudioSource audioSource;
    public bool sfx;

    void Start()
    {
       audioSource = GetComponent<AudioSource>(); 
    }
    private void Update() {
        if (!sfx) {
            if (VolumeScript.volumeFading) {
                audioSource.volume -= Time.deltaTime;
            } else {
                audioSource.volume = VolumeScript.volume;
            }
        } else {
            audioSource.volume = VolumeScript.sfxVolume;
        }
    }

}
