/*
 * Moves the stomper to the clicked x and plays its stomp animation. When the public shakeTimer
 * runs out after the click, it starts the global music fade, shakes the main camera and plays the
 * stomp sound.
 */
using UnityEngine;

public class MenuStomper : MonoBehaviour
{
    public Animator a;
    public float shakeTimer;
    bool started;
    bool shook;
    public GameObject stompSound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Clicked(float xPos) 
    {
        transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
       a.SetBool("Stomp", true); 
       started = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (started) {
            shakeTimer -= Time.deltaTime;
        }

        // shook keeps these effects from repeating on later frames.
        if (shakeTimer <= 0 && !shook) {
            VolumeScript.volumeFading = true;
            GameObject.Find("Main Camera").GetComponent<CameraScript>().Shake(0.7f);
            Instantiate(stompSound, transform.position, Quaternion.identity);
            shook = true;
        }
    }
}
