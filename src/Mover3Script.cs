/*
 * Moves the third player's character from the "Horizontal3" and "Vertical3" axes, with a
 * stamina-limited sprint on KeypadEnter, and pushes the shared CameraScript's pos when the
 * character nears a viewport edge. Trigger callbacks set state that Update acts on. A "Quake" hit
 * starts a fall that slides the character away from the trigger until Keypad4 and Keypad6 are
 * pressed in turn eight times. A "Death" hit spends one of SpawnController's slives and enters the
 * dead state, and "Power" pickups refill stamina. While dead, a countdown calls RespawnSheep and
 * destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mover3Script : MonoBehaviour
{
    //camera variables
    GameObject cameraObject;
    Camera cam;
    /// <summary>
    /// Its pos is shifted directly by the edge push and by the fall slide, so the camera moves the
    /// same distance as the character.
    /// </summary>
    CameraScript cs;

    //movement variablez
    public float moveSpeed;
    float actualMoveSpeed;
    Vector2 input;
    public GameObject velve;
    SpriteRenderer sr;
    bool canMove = true;
    /// <summary>
    /// Alternating mash presses still needed to end a fall; it is reset to 8 on every frame the
    /// character can move, so each fall starts from 8.
    /// </summary>
    int fallTicks = 8;
    Vector3 circlePos;
    Vector3 fallDirection;
    float fallSpeed;
    Animator a;
    bool sprint;
    /// <summary>
    /// Stamina from 0 to 1: sprinting with input drains 0.3 per second, so a full bar lasts about
    /// 3.3 seconds, and each Power pickup adds 0.3.
    /// </summary>
    float sprintEnergy = 1f;
    private bool dead;
    bool left;
    /// <summary>
    /// The character stays dead for 2.4 seconds before blinking starts; reviveTimer ends the dead
    /// state at 4 seconds, 1.6 seconds later.
    /// </summary>
    float dyingTimer = 2.4f;
    float reviveTimer = 4f;
    public GameObject deadSound, powerSound;

    Image staminaBar;

    //invincpower up
    float invincibleTimer = 3f;
    float flashTimer = 0.2f;

    //used to limit movement.
    GameObject tlBounds;
    GameObject brBounds;

    GameObject fVelve;
    GameObject fOley;
    GameObject fSheep;

    //used for chart shifting and moving in general.
    void Start()
    {
        tlBounds = GameObject.Find("lCameraBounds");
        brBounds = GameObject.Find("rCameraBounds");

        fSheep = GameObject.Find("FollowSheep");
        // FollowOley and FollowVelve are optional and stay null if absent; Update then treats
        // their y as 0.
        if (GameObject.Find("FollowOley") != null)
        {
            fOley = GameObject.Find("FollowOley");
        }
        if (GameObject.Find("FollowVelve") != null)
        {
            fVelve = GameObject.Find("FollowVelve");
        }

        // Points FollowSheep's FollowVelve component at this object.
        fSheep.GetComponent<FollowVelve>().velve = this.gameObject;

        staminaBar = GameObject.Find("p3stamina").GetComponent<Image>();

        //getting our camera and checking its camera script
        cameraObject = GameObject.Find("Main Camera");
        cam = cameraObject.GetComponent<Camera>();
        cs = cameraObject.GetComponent<CameraScript>();

        //getting our animator and our sprite renderer
        a = velve.GetComponent<Animator>();
        sr = velve.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// ResetCircle stops the circle shrinking, so it grows back, jumps to a random spot and shrinks
    /// again.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Ring"))
        {
            //when exiting the circles trigger, we reset the circle so it can grow again.
            other.GetComponent<RoyaleCircle>().ResetCircle();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        //when entering trigger, we stop shrink
        if(other.gameObject.CompareTag("Death") && invincibleTimer <= 0)
        {
            // dead is set right after this block and never cleared, so the life loss, the sound
            // and the circle reset happen once per death.
            if(!dead)
            {
                GameObject.Find("royalecircles (1)").GetComponent<RoyaleCircle>().ResetCircle();
                Instantiate(deadSound, transform.position, Quaternion.identity);

                GameObject.Find("SpawnController").GetComponent<SpawnController>().slives--;
                if(GameObject.Find("SpawnController").GetComponent<SpawnController>().slives <= 0)
                {
                    transform.parent = GameObject.Find("huh").transform;
                    // 20000 seconds on both timers holds off the blinking and the RespawnSheep
                    // call for that long.
                    dyingTimer = 20000;
                    reviveTimer = 20000;
                    Destroy(GameObject.Find("FollowSheep"));
                }
            }
            dead = true;
            a.SetBool("Dead", true);
        }
        if(other.gameObject.CompareTag("Power"))
        {
            // The cap comes after adding: 0.85 becomes 1.15, then 1.
            sprintEnergy += 0.3f;
            Instantiate(powerSound, transform.position, Quaternion.identity);
            if(sprintEnergy >= 1)
            {
                sprintEnergy = 1;
            }
            Destroy(other.gameObject);
        }

        if(other.gameObject.CompareTag("Quake") && !dead && invincibleTimer <= 0)
        {
            //if the player is in the struggle state and falls again, it will immediately check again
            //can make the player trapped if you go faster than them.
            if(a.GetCurrentAnimatorStateInfo(0).IsName("velvetfallstruggle"))
            {
                // Redo marks a repeat hit during the struggle; Update clears it once a fall-side
                // state plays.
                a.SetBool("Redo", true);
            }

            //find the circle position and direction
            circlePos = other.transform.position;
            // Unit vector from the trigger's centre to the character: with the character at (3, 0)
            // and the centre at (0, 0) it gives (1, 0), a slide to the right.
            fallDirection = transform.position - circlePos;
            fallDirection.Normalize();

            //as player has just been struck, cant't move.
            canMove = false;

            //sets direction and skips on the ground animation


            
            a.SetBool("Fall", true);

            fallSpeed = Vector3.Distance(transform.position, circlePos);

            fallSpeed = 12f;

            // Turns the character to face the trigger's centre, so the slide away from it goes
            // backwards.
            if(circlePos.x > transform.position.x)
            {
                a.SetBool("dir", false);
                sr.flipX = true;
            }
            else
            {
                a.SetBool("dir", true);
                sr.flipX = false;
            }
        }
    }

    //player movement script
    void Update()
    {
        if(!dead)
        {
            float velveY = 0;
            float oleyY = 0;
            float sheepY = 0;

            if (fVelve != null)
            {
                velveY = fVelve.transform.position.y;
            }
            if (fOley != null)
            {
                oleyY = fOley.transform.position.y;
            }
            if (fSheep != null)
            {
                sheepY = fSheep.transform.position.y;
            }

            // Sort order ranks FollowSheep's y: highest gets 1, lowest gets 3, otherwise 2. With
            // FollowVelve at 2, FollowOley at 5 and FollowSheep at -1, this sprite gets 3; a tie
            // for highest takes the first branch.
            if(Mathf.Max(velveY, oleyY, sheepY) == sheepY)
            {
                sr.sortingOrder = 1;
            }
            else if (Mathf.Min(velveY, oleyY, sheepY) == sheepY)
            {
                sr.sortingOrder = 3;
            }
            else
            {
                sr.sortingOrder = 2;
            }

            if (invincibleTimer > 0)
            {
                invincibleTimer -= Time.deltaTime;

                flashTimer -= Time.deltaTime;
                if (flashTimer <= 0)
                {
                    sr.enabled = !sr.enabled;
                    flashTimer = 0.13f;
                }
            }
            else
            {
                // The sprite ends visible, whatever the last blink left.
                invincibleTimer = 0;
                sr.enabled = true;
            }

            if (!SpawnController.paused)
            {
                if(Input.GetKeyDown(KeyCode.Keypad4) && left)
                {
                    fallTicks--;
                    left = false;
                }
                if(Input.GetKeyDown(KeyCode.Keypad6) && !left)
                {
                    fallTicks--;
                    left = true;
                }
            }
            // Fall is cleared once the presses run out, but movement waits until the animator has
            // left "velvestay".
            if(fallTicks <= 0)
            {
                a.SetBool("Fall", false);
                //can move is used for whetever the character has been shocked.
                if(!canMove)
                {
                    if (!a.GetCurrentAnimatorStateInfo(0).IsName("velvestay"))
                    {
                        canMove = true;
                    }
                    
                }
                
            }

            // Viewport x and y run from 0 to 1 across the view, which the edge push below tests.
            Vector3 viewportPos = cam.WorldToScreenPoint(transform.position);
            viewportPos = cam.ScreenToViewportPoint(viewportPos);

            if (canMove)
            {
                if(sprintEnergy > 0)
                {
                    if (Input.GetKey(KeyCode.KeypadEnter))
                    {
                        sprint = true;
                        actualMoveSpeed = moveSpeed * 1.6f;
                        a.speed = 1.6f;
                    }
                    else
                    {
                        sprint = false;

                        a.speed = 1;

                        actualMoveSpeed = moveSpeed;
                    }

                }
                else
                {
                    sprint = false;

                    a.speed = 1;

                    actualMoveSpeed = moveSpeed;
                }


                fallTicks = 8;
                //takes the input from the third player's axes.
                input = new Vector2(Input.GetAxisRaw("Horizontal3"), Input.GetAxisRaw("Vertical3"));

                // Holding the key without moving costs no stamina.
                if (sprint && input != Vector2.zero)
                {
                    sprintEnergy -= Time.deltaTime * 0.3f;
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
                // While knocked down, input is zeroed, so there is no walking or edge push; only
                // during the two fall-side states do the character and the camera slide along
                // fallDirection at fallSpeed.
                sprint = false;
                a.speed = 1;
                input = Vector2.zero;
               

                if ( a.GetCurrentAnimatorStateInfo(0).IsName("velvefallside") || a.GetCurrentAnimatorStateInfo(0).IsName("velvefallotherside"))
                {
                    transform.Translate(fallDirection * Time.deltaTime * fallSpeed);
                    cs.pos += fallDirection * Time.deltaTime * fallSpeed;

                    a.SetBool("Redo", false);
                }
            }

            if(!SpawnController.paused)
            {
                if (input == Vector2.zero)
                {
                    a.SetBool("Moving", false);
                }
                else
                {
                    a.SetBool("Moving", true);
                }
            }

            // Edge push, triggered in the outer 20 percent on each side: at viewport x 0.85 with
            // input.x 1, cs.pos moves right by actualMoveSpeed times deltaTime, matching the
            // character's own step below.
            if (input.x >= 1 && viewportPos.x > 0.8f)
            {
                cs.pos += new Vector3(input.x, 0, 0) * actualMoveSpeed * Time.deltaTime;
            }
            if(input.x <= -1 && viewportPos.x < 0.2f)
            {
                cs.pos += new Vector3(input.x, 0, 0) * actualMoveSpeed * Time.deltaTime;
            }
            if(input.y >= 1 && viewportPos.y > 0.8f)
            {
                cs.pos += new Vector3(0, input.y, 0) * actualMoveSpeed * Time.deltaTime;
            }
            if(input.y <= -1 && viewportPos.y < 0.2f)
            {
                cs.pos += new Vector3(0, input.y, 0) * actualMoveSpeed * Time.deltaTime;
            }

            //player moves at the desired Move SPeed
            transform.Translate(input * actualMoveSpeed * Time.deltaTime);

            staminaBar.fillAmount = sprintEnergy/1f;

        }

        else
        {
            sr.sortingOrder = 4;
            //the dead game state
            dyingTimer -= Time.deltaTime;

            // At 4 seconds SpawnController.RespawnSheep runs and this object is removed.
            reviveTimer -= Time.deltaTime;
            if (reviveTimer <= 0)
            {
                GameObject.Find("SpawnController").GetComponent<SpawnController>().RespawnSheep();
                Destroy(gameObject);
            }
        }


        // Fixed world limits come first, then the bound objects; whichever limit is tighter on a
        // side wins.
        if (!dead)
        {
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


        // Only the dead branch counts dyingTimer down, so this toggling every 0.13 seconds happens
        // only after death.
        if(dyingTimer <= 0)
        {
            dyingTimer = 0.13f;
            sr.enabled = !sr.enabled;
        }

        // Forces z back to 0 after every move this frame.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }
}
