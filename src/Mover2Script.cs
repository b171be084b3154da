/*
 * Controls a character with the Horizontal2 and Vertical2 axes, and uses right shift to sprint,
 * which drains a stamina bar. Quake triggers knock the character back and lock movement until the
 * player alternates left and right arrow presses. Death triggers decrement SpawnController's
 * olives count and play the dead state, after which SpawnController respawns the character, unless
 * the count reached zero. Walking near a viewport edge pushes CameraScript's target position. The
 * character is clamped to fixed world limits and to the two camera bound markers, and its sprite
 * order is sorted against the follow markers by height.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mover2Script : MonoBehaviour
{
    private GameObject cameraObject;
    private Camera cam;
    private CameraScript cs;
    public float moveSpeed;
    private float actualMoveSpeed;
    private Vector2 input;
    
    public GameObject velve;
    private SpriteRenderer sr;
    private Animator a;

    private Image staminaBar;

    bool canMove = true;

    private Vector3 circlePos;
    private Vector3 fallDirection;
    private float fallSpeed;

    /// <summary>
    /// Stamina runs from 0 to 1; sprinting drains 0.3 per second while moving, so a full bar lasts
    /// about 3.3 s, and each Power pickup adds 0.3.
    /// </summary>
    float sprintEnergy = 1f;

    /// <summary>
    /// Number of alternating arrow presses needed to recover from a fall; it is reset to 8 on every
    /// frame the character can move.
    /// </summary>
    int fallTicks = 8;
    bool sprint;
    bool dead;

    bool left;

    /// <summary>
    /// After death, the sprite starts blinking at 2.4 s and the character respawns at 4 s.
    /// </summary>
    float dyingTimer = 2.4f;
    float reviveTimer = 4f;

    /// <summary>
    /// For the first 3 seconds Death and Quake triggers are ignored, and the sprite blinks, first
    /// after 0.2 s and then every 0.13 s.
    /// </summary>
    float invincibleTimer = 3f;
    float flashTimer = 0.2f;

    public GameObject deadSound;
    public GameObject powerSound;

    private GameObject tlBounds;
    private GameObject brBounds;

    private GameObject fVelve;
    private GameObject fOley;
    private GameObject fSheep;

    // Start is called before the first frame update
    void Start()
    {
        tlBounds = GameObject.Find("lCameraBounds");
        brBounds = GameObject.Find("rCameraBounds");

        fOley = GameObject.Find("FollowOley");
        // These markers may be absent, in which case they stay null and count as height 0 when
        // sorting below.
        if (GameObject.Find("FollowVelve") != null) {
            fVelve = GameObject.Find("FollowVelve");
        }
        if (GameObject.Find("FollowSheep") != null) {
            fSheep = GameObject.Find("FollowSheep");
        }

        // Makes the FollowOley marker track this character.
        fOley.GetComponent<FollowVelve>().velve = this.gameObject;

        staminaBar = GameObject.Find("p2stamina").GetComponent<Image>();

        cameraObject = GameObject.Find("Main Camera");
        cam = cameraObject.GetComponent<Camera>();
        cs = cameraObject.GetComponent<CameraScript>();

        a = velve.GetComponent<Animator>();
        sr = velve.GetComponent<SpriteRenderer>();
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Ring"))
        {
            other.GetComponent<RoyaleCircle>().ResetCircle();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Death") && invincibleTimer <= 0)
        {
            
            // Life loss, sound and circle reset happen only on the first hit; later Death contacts
            // only set the dead state again.
            if (!dead) 
            {
                GameObject.Find("royalecircles (1)").GetComponent<RoyaleCircle>().ResetCircle();
                Instantiate(deadSound, transform.position, Quaternion.identity);
                GameObject.Find("SpawnController").GetComponent<SpawnController>().olives -= 1;
                // When the count reaches zero, the character is reparented under the object named
                // huh and both timers are pushed to 20000 s, so it does not blink or respawn
                // during normal play. Its follow marker is removed.
                if (GameObject.Find("SpawnController").GetComponent<SpawnController>().olives <= 0)
                {
                    this.transform.parent = GameObject.Find("huh").transform;
                    dyingTimer = 20000;
                    reviveTimer = 20000;
                    Destroy(GameObject.Find("FollowOley"));
                }
                
            }
            dead = true;
            a.SetBool("Dead", true);
        }
        
        if (other.gameObject.CompareTag("Power")) 
        {
            sprintEnergy += 0.3f;
            Instantiate(powerSound, transform.position, Quaternion.identity);
            // Clamps to 1, so 0.85 plus 0.3 ends at 1.
            if (sprintEnergy >= 1) 
            {
                sprintEnergy = 1f;
            }
            Destroy(other.gameObject);
        }

        if (other.gameObject.CompareTag("Quake") && !dead && invincibleTimer <= 0)
        {
            // If the character is hit again while struggling, Redo restarts the fall animation.
            if (a.GetCurrentAnimatorStateInfo(0).IsName("velvetfallstruggle")) 
            {
                a.SetBool("Redo", true);
            }

            circlePos = other.transform.position;
            fallDirection = (transform.position-circlePos);
            // The knock-back points away from the quake centre and is normalised, so only
            // fallSpeed, which ends as 12, sets how fast the character slides.
            fallDirection.Normalize();
            
            canMove = false;
            a.SetBool("Fall", true);

            fallSpeed = Vector3.Distance(transform.position, circlePos);
            fallSpeed = 12;

            // Faces the character toward the quake centre through flipX and the dir parameter.
            if (circlePos.x > transform.position.x) {
                a.SetBool("dir", false);
                sr.flipX = true;
            } else 
            {
                a.SetBool("dir", true);
                sr.flipX = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
        if (!dead)
        {
            float oleyY = 0;
            float velveY = 0;
            float sheepY = 0;

            if (fVelve != null) {
                velveY = fVelve.transform.position.y;
            }

            if (fOley != null) {
                oleyY = fOley.transform.position.y;
            }

            if (fSheep != null) {
                sheepY = fSheep.transform.position.y;
            }

            // The highest y gets order 1 and the lowest gets 3, so a character lower on screen
            // draws on top; if it ties with the maximum, the first branch wins.
            if (Mathf.Max(velveY, oleyY, sheepY) == oleyY) 
            {
                sr.sortingOrder = 1;
            } else if (Mathf.Min(velveY, oleyY, sheepY) == oleyY) 
            {
                sr.sortingOrder = 3;
            } else  
            {
                sr.sortingOrder = 2;
            }

            if (invincibleTimer > 0) {
                
                invincibleTimer -= Time.deltaTime;
                flashTimer -= Time.deltaTime;
                if (flashTimer <= 0) {
                    sr.enabled = !sr.enabled;
                    flashTimer = 0.13f;
                }
            } else {
                invincibleTimer = 0;
                sr.enabled = true;
            }
            
            if (!SpawnController.paused) {
                // Presses must alternate: left counts only after right and right only after left,
                // so mashing one key counts once; the first right press counts.
                if (Input.GetKeyDown(KeyCode.LeftArrow) && left) {
                    fallTicks --;
                    left = false;
                }
                if (Input.GetKeyDown(KeyCode.RightArrow) && !left) {
                    fallTicks --;
                    left = true;
                }
            }

            if (fallTicks <= 0) {
                a.SetBool("Fall", false);
                if (!canMove) 
                {   
                    // Once freed, movement resumes only after the animator has left velvestay.
                    if (!a.GetCurrentAnimatorStateInfo(0).IsName("velvestay")) 
                    {
                        canMove = true;
                    }
                }
            }

            Vector3 viewportPos = cam.WorldToScreenPoint(transform.position);
            // World to screen to viewport gives coordinates from 0 to 1, which the edge scrolling
            // below uses.
            viewportPos = cam.ScreenToViewportPoint(viewportPos);

            if (canMove)
            {
                if (sprintEnergy > 0)
                {
                    if (Input.GetKey(KeyCode.RightShift))
                    {
                        sprint = true;
                        actualMoveSpeed = moveSpeed * 1.6f;
                        a.speed = 1.6f;
                    }
                    else
                    {
                        sprint = false;
                        a.speed = 1f;
                        actualMoveSpeed = moveSpeed;
                    }
                } else 
                {
                    sprint = false;
                    a.speed = 1f;
                    actualMoveSpeed = moveSpeed;
                }
                fallTicks = 8;
                // Raw axis values; the flip and edge checks react only at full deflection of plus
                // or minus 1.
                input = new Vector2(Input.GetAxisRaw("Horizontal2"), Input.GetAxisRaw("Vertical2"));
                
                if (sprint && input != Vector2.zero) {
                    sprintEnergy -= Time.deltaTime*0.3f;
                }

                if (!SpawnController.paused) 
                {
                    if (input.x >= 1)
            {
                sr.flipX = true;
            }
            if (input.x <= -1)
            {
                sr.flipX = false;
            }
                }
            }
            else
            {
                sprint = false;
                a.speed = 1f;
                input = Vector2.zero;
                if (a.GetCurrentAnimatorStateInfo(0).IsName("velvefallside") || a.GetCurrentAnimatorStateInfo(0).IsName("velvefallotherside")) 
                {
                    // During either fall animation, the character slides along the knock-back and
                    // moves the camera target by the same amount.
                    transform.Translate(fallDirection * Time.deltaTime * fallSpeed);
                    cs.pos += fallDirection * Time.deltaTime * fallSpeed;
                    a.SetBool("Redo", false);
                }
                
            }
            if (!SpawnController.paused) 
            {
                 if (input == Vector2.zero) {
                a.SetBool("Moving", false);
            } else {
                a.SetBool("Moving", true);
            }
            }
        
            // When the character is in the outer 20 percent of the viewport and pushing outward,
            // the camera target moves at the character's speed; for example, at viewport x 0.85
            // pressing right.
            if (input.x >= 1 && viewportPos.x > 0.8f)
            {
                cs.pos += new Vector3(input.x, 0, 0) * actualMoveSpeed * Time.deltaTime;
            }
            if (input.x <= -1 && viewportPos.x < 0.2f)
            {
                cs.pos += new Vector3(input.x, 0, 0) * actualMoveSpeed * Time.deltaTime;
            }
            if (input.y >= 1 && viewportPos.y > 0.8f)
            {
                cs.pos += new Vector3(0, input.y, 0) * actualMoveSpeed * Time.deltaTime;
            }
            if (input.y <= -1 && viewportPos.y < 0.2f)
            {
                cs.pos += new Vector3(0, input.y, 0) * actualMoveSpeed * Time.deltaTime;
            }

            transform.Translate(input * actualMoveSpeed * Time.deltaTime);

            // Bar fill mirrors stamina directly, since both range from 0 to 1.
            staminaBar.fillAmount = sprintEnergy / 1;
        }  else 
        {
            // The dead character draws above the others with order 4.
            sr.sortingOrder = 4;
            dyingTimer -= Time.deltaTime;
            reviveTimer -= Time.deltaTime;
            if (reviveTimer <= 0) {
                // SpawnController creates the replacement before this object is destroyed.
                GameObject.Find("SpawnController").GetComponent<SpawnController>().RespawnOley();
                Destroy(this.gameObject);
            }
        }   

        if (!dead)
        {
       // Applies the fixed world limits first, then the lCameraBounds and rCameraBounds markers,
       // which act as the top-left and bottom-right corners.
       if (transform.position.x > 33.4f)
        {
            transform.position = new Vector3(33.4f, transform.position.y, transform.position.z);
        }
        if (transform.position.x < -33.4f)
        {
            transform.position = new Vector3(-33.4f, transform.position.y, transform.position.z);
        }
        if (transform.position.y > 17.5f)
        {
            transform.position = new Vector3(transform.position.x, 17.5f, transform.position.z);
        }
        if (transform.position.y < -14.6f)
        {
            transform.position = new Vector3(transform.position.x, -14.6f, transform.position.z);
        }
        
        if (transform.position.x > brBounds.transform.position.x)
        {
            transform.position = new Vector3(brBounds.transform.position.x, transform.position.y, transform.position.z);
        }
        if (transform.position.x < tlBounds.transform.position.x)
        {
            transform.position = new Vector3(tlBounds.transform.position.x, transform.position.y, transform.position.z);
        }
        if (transform.position.y > tlBounds.transform.position.y)
        {
            transform.position = new Vector3(transform.position.x, tlBounds.transform.position.y, transform.position.z);
        }
        if (transform.position.y < brBounds.transform.position.y)
        {
            transform.position = new Vector3(transform.position.x, brBounds.transform.position.y, transform.position.z);
        }
        }
        
        // Once dyingTimer expires, visibility toggles every 0.13 s, so the dead sprite blinks
        // until respawn.
        if (dyingTimer <= 0) {
            dyingTimer = 0.13f;
            sr.enabled = !sr.enabled;
        }

        // z is forced to 0 so no translation moves the character off the 2D plane.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }

    
}
