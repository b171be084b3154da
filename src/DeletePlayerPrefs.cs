using UnityEngine;

public class DeletePlayerPrefs : MonoBehaviour
{
    /// <summary>
    /// Awake wipes every saved preference, including the volume and first-launch keys.
    /// </summary>
    void Awake() {
        PlayerPrefs.DeleteAll();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
