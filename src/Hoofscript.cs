/*
 * Moves a hoof toward the mouse with smoothing, lets the player hold the left button to charge a
 * stomp and release it to trigger the stomp, and on landing shakes the camera and spawns the
 * print, circle, particle, death and sound prefabs. Animator states drive the flow: charging works
 * only in the Hoofraised state, and landing is detected by the Hoofgrounded state. GiantLose
 * switches to an end mode that ignores input and sends the hoof upward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Hoofscript : MonoBehaviour
{
    private GameObject mainCamera;
    private Camera mc;
    public Vector3 positionOffset;
    private Vector3 velocity = Vector3.zero;
    private Vector3 mousePos;
    public GameObject rotatingObject;
    public GameObject rotatingObject2;
    private float fastMoveSpeed = 2;
    private float slowMoveSpeed = 1;
    private float actualMoveSpeed;

    private Animator a;
    /// <summary>
    /// Charge runs from 1 to 3; it sets the stomp animation speed and, through savedCharge, the
    /// strength of the landing shake.
    /// </summary>
    private float stompCharge = 1;
    private float stompDelay;
    private float shakeDelay;
    private float savedCharge;
    public GameObject printObject;
    public GameObject circleObject;
    public GameObject partObject;
    public GameObject deathObject;
    public GameObject printSpawn;
    public GameObject soundObject;
    public GameObject soundObject2;

    public Image i;

    /// <summary>
    /// Input does nothing for the first 3.2 seconds; both charging and releasing need this timer at
    /// zero or below.
    /// </summary>
    private float startTimer = 3.2f;

    private bool over;

    void Start()
    {
        mainCamera = GameObject.Find("MultipleCamera");
        a = GetComponent<Animator>();
        mc = mainCamera.GetComponent<Camera>();
    }

    public void GiantLose() {
        over = true;
        fastMoveSpeed = 4; 
        slowMoveSpeed = 4; 
    }

    // Update is called once per frame
    void Update()
    {
        startTimer -= Time.deltaTime;

        mousePos = mc.ScreenToWorldPoint(Input.mousePosition);
        // z is zeroed so the target stays in the 2D plane before the public offset shifts it.
        mousePos.z = 0;
        mousePos = mousePos + positionOffset;

        if (!over) {
            if (Input.GetMouseButton(0))
            {
                if (a.GetCurrentAnimatorStateInfo(0).IsName("Hoofraised") && startTimer <= 0)
                {
                    actualMoveSpeed = slowMoveSpeed;
                    if (stompCharge <= 3) 
                    {
                        // Charge grows one unit per second, so it takes about two seconds of
                        // holding to go from 1 to 3.
                        stompCharge +=  Time.deltaTime;
                    } else 
                    {
                        stompCharge = 3;
                    }
                } else 
                {
                    actualMoveSpeed = fastMoveSpeed;
                }
            } else 
            {
                actualMoveSpeed = fastMoveSpeed;
            }
            
            if (Input.GetMouseButtonUp(0) && startTimer <= 0)
            {
                if (a.GetCurrentAnimatorStateInfo(0).IsName("Hoofraised") && !SpawnController.paused) 
                {
                    a.SetBool("Stomp", true);
                    a.SetFloat("StompSpeed", stompCharge);
                    // Stomp stays true for 0.1 s so the animator can pick it up, then it is
                    // cleared further down.
                    stompDelay = 0.1f;
                    savedCharge = stompCharge;
                    stompCharge = 1;
                }
            }
        } else {
            actualMoveSpeed = fastMoveSpeed;
            // Aiming 300 units above the mouse sends the hoof up and off the screen.
            mousePos += new Vector3(0, 300, 0);
        }

        stompDelay -= Time.deltaTime;
        if (stompDelay <= 0) {
            a.SetBool("Stomp", false);
        }
        if (a.GetCurrentAnimatorStateInfo(0).IsName("Hoofgrounded")) 
        {
            // shakeDelay is reset to 2 on every grounded frame, so the effects fire only on the
            // first grounded frame and fire again only after two seconds off the ground.
            if (shakeDelay <= 0) 
            {
                // A full charge of 3 gives 0.22 + 0.36 = 0.58; a charge of 1 gives 0.34.
                mainCamera.GetComponent<MultipleCamera>().Shake(0.22f + (savedCharge * .12f));
                Instantiate(printObject, printSpawn.transform.position, printSpawn.transform.rotation);
                Instantiate(circleObject, printSpawn.transform.position + new Vector3(-.2f, 0, 0), printSpawn.transform.rotation);
                Instantiate(partObject, printSpawn.transform.position + new Vector3(-.2f, 0, 0), printSpawn.transform.rotation);
                Instantiate(deathObject, printSpawn.transform.position + new Vector3(-.2f, 0, 0), printSpawn.transform.rotation);
                // Picks one of the two stomp sounds with about even odds.
                if (Random.Range(0.0f, 1.0f) >= .5f) {
                    Instantiate(soundObject, printSpawn.transform.position + new Vector3(-.2f, 0, 0), printSpawn.transform.rotation);
                } else {
                    Instantiate(soundObject2, printSpawn.transform.position + new Vector3(-.2f, 0, 0), printSpawn.transform.rotation);
                }
            }
            shakeDelay = 2;
        } else 
        {
            // The hoof moves only while not grounded; the speed cap is actualMoveSpeed times four,
            // so 8 normally, 4 while charging and 16 after GiantLose.
            transform.position = Vector3.SmoothDamp(transform.position, mousePos, ref velocity, 0.6f, actualMoveSpeed*4);
        }
        shakeDelay -= Time.deltaTime;

        // Both objects tilt 0.6 degrees per unit of horizontal velocity.
        rotatingObject.transform.rotation = Quaternion.Euler(0, 0, velocity.x * 0.6f);
        rotatingObject2.transform.rotation = Quaternion.Euler(0, 0, velocity.x * 0.6f);

        // Maps a charge of 1 to 3 onto a fill of 0 to 1; a charge of 2 fills half the bar.
        i.fillAmount = (stompCharge-1)/2;
    }
}
