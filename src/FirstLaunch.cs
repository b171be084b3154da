using UnityEngine;

public class FirstLaunch : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as an empty string, which is not "false", so defaults are written on
        // the first run or after prefs are cleared.
        if (PlayerPrefs.GetString("firsttime") != "false")
        {
            VolumeScript.volume = 0.8f;
            VolumeScript.sfxVolume = 1f;
            PlayerPrefs.SetFloat("volume", VolumeScript.volume);
            PlayerPrefs.SetFloat("sfxvolume", VolumeScript.sfxVolume);
            PlayerPrefs.SetString("firsttime", "false");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
