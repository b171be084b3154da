/*
 * Drives the first player's character: the "Horizontal" and "Vertical" axes move it, LeftShift
 * sprints while stamina lasts, and the shared CameraScript's pos is pushed when the character
 * nears a viewport edge. OnTriggerEnter2D records hits that Update then plays out: "Quake" knocks
 * the character into a sliding fall ended by pressing A and D in turn, "Death" spends one of
 * SpawnController's lives, and "Power" adds stamina. Update also sets the sorting order from the
 * follow objects' heights, blinks during spawn invulnerability and keeps the character inside
 * fixed limits and two bound objects. After 4 seconds dead it calls Respawn and destroys this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoverScript : MonoBehaviour
{
    //camera variables
    GameObject cameraObject;
    Camera cam;
    CameraScript cs;

    //movement variablez
    public float moveSpeed;
    float actualMoveSpeed;
    Vector2 input;
    /// <summary>
    /// Holds the Animator and SpriteRenderer; flips, blinks and sort order act on it rather than on
    /// this transform.
    /// </summary>
    public GameObject velve;
    SpriteRenderer sr;
    /// <summary>
    /// False from a Quake hit until the fall is escaped and the animator has left "velvestay";
    /// while it is false, input is ignored.
    /// </summary>
    bool canMove = true;
    int fallTicks = 8;
    Vector3 circlePos;
    Vector3 fallDirection;
    float fallSpeed;
    Animator a;
    bool sprint;
    float sprintEnergy = 1f;
    private bool dead;
    /// <summary>
    /// Which key counts next: false accepts only D and true only A, so repeating one key counts
    /// once. Starting from false, pressing D, A, D, A and so on eight times ends a fall.
    /// </summary>
    bool left;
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

    /// <summary>
    /// Follow objects compared by y to choose this sprite's sorting order.
    /// </summary>
    GameObject fVelve;
    GameObject fOley;
    GameObject fSheep;

    //used for chart shifting and moving in general.
    void Start()
    {
        tlBounds = GameObject.Find("lCameraBounds");
        brBounds = GameObject.Find("rCameraBounds");

        fVelve = GameObject.Find("FollowVelve");
        if (GameObject.Find("FollowOley") != null)
        {
            fOley = GameObject.Find("FollowOley");
        }
        if (GameObject.Find("FollowSheep") != null)
        {
            fSheep = GameObject.Find("FollowSheep");
        }

        // FollowVelve is required here: its FollowVelve component is pointed at this object.
        fVelve.GetComponent<FollowVelve>().velve = this.gameObject;

        staminaBar = GameObject.Find("p1stamina").GetComponent<Image>();

        //getting our camera and checking its camera script
        cameraObject = GameObject.Find("Main Camera");
        cam = cameraObject.GetComponent<Camera>();
        cs = cameraObject.GetComponent<CameraScript>();

        //getting our animator and our sprite renderer
        a = velve.GetComponent<Animator>();
        sr = velve.GetComponent<SpriteRenderer>();
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Ring"))
        {
            //when exiting the circles trigger, we reset the circle so it can grow again.
            other.GetComponent<RoyaleCircle>().ResetCircle();
        }
    }

    /// <summary>
    /// Each tag has its own check: Death needs invulnerability to be over, Quake also needs the
    /// character alive, and Power always counts.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        //when entering trigger, we stop shrink
        if(other.gameObject.CompareTag("Death") && invincibleTimer <= 0)
        {
            if(!dead)
            {
                GameObject.Find("royalecircles (1)").GetComponent<RoyaleCircle>().ResetCircle();
                Instantiate(deadSound, transform.position, Quaternion.identity);

                // lives is read back right after the decrement; at 0 or below, the character is
                // reparented under "huh" and FollowVelve is destroyed.
                GameObject.Find("SpawnController").GetComponent<SpawnController>().lives--;
                if(GameObject.Find("SpawnController").GetComponent<SpawnController>().lives <= 0)
                {
                    transform.parent = GameObject.Find("huh").transform;
                    dyingTimer = 20000;
                    reviveTimer = 20000;
                    Destroy(GameObject.Find("FollowVelve"));
                }
            }
            dead = true;
            a.SetBool("Dead", true);
        }
        if(other.gameObject.CompareTag("Power"))
        {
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
                a.SetBool("Redo", true);
            }

            //find the circle position and direction
            circlePos = other.transform.position;
            // Points away from the trigger's centre: a character at (0, 2) with the centre at (0,
            // 0) gives (0, 1), an upward slide.
            fallDirection = transform.position - circlePos;
            fallDirection.Normalize();

            //as player has just been struck, cant't move.
            canMove = false;

            //sets direction and skips on the ground animation


            
            a.SetBool("Fall", true);

            fallSpeed = Vector3.Distance(transform.position, circlePos);

            fallSpeed = 12f;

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
            // A missing follow object keeps y at 0 and still takes part in the ranking.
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

            // Ranks FollowVelve's y: at the top this sprite gets order 1, at the bottom 3, and in
            // between 2. FollowVelve at 4, FollowOley at 1 and an absent FollowSheep at 0 puts it
            // at the top, so it gets 1.
            if(Mathf.Max(velveY, oleyY, sheepY) == velveY)
            {
                sr.sortingOrder = 1;
            }
            else if (Mathf.Min(velveY, oleyY, sheepY) == velveY)
            {
                sr.sortingOrder = 3;
            }
            else
            {
                sr.sortingOrder = 2;
            }

            // Invulnerability counts down while flashTimer toggles visibility each time it runs
            // out.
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
                invincibleTimer = 0;
                sr.enabled = true;
            }

            if (!SpawnController.paused)
            {

                // GetKeyDown counts presses, not held keys, and only while the game is not paused.
                if (Input.GetKeyDown(KeyCode.A) && left)
                {
                    fallTicks--;
                    left = false;
                }
                if (Input.GetKeyDown(KeyCode.D) && !left)
                {
                    fallTicks--;
                    left = true;
                }
            }
            if (fallTicks <= 0)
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

            Vector3 viewportPos = cam.WorldToScreenPoint(transform.position);
            viewportPos = cam.ScreenToViewportPoint(viewportPos);

            if(canMove)
            {


                // Sprint needs stamina above 0 and LeftShift held, and it multiplies move speed
                // and animation speed by 1.6, so a moveSpeed of 5 becomes 8.
                if(sprintEnergy > 0)
            {
                if (Input.GetKey(KeyCode.LeftShift))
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


                // Held at 8 while the character is free, so every fall needs the full count.
                fallTicks = 8;
                //takes the input from wasd.
                input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

                if (sprint && input != Vector2.zero)
                {
                    sprintEnergy -= Time.deltaTime * 0.3f;
                }



                if (!SpawnController.paused)
                {
                    // Only full-strength horizontal input changes facing; zero input keeps the
                    // last one.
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
                // When knocked down, sprint and animation speed reset and input is zeroed, so the
                // walk, the edge push and the Moving flag below all see no input.
                sprint = false;
                a.speed = 1;
                input = Vector2.zero;
               

                if ( a.GetCurrentAnimatorStateInfo(0).IsName("velvefallside") || a.GetCurrentAnimatorStateInfo(0).IsName("velvefallotherside"))
                {
                    // Slides the character and the camera pos together along fallDirection at
                    // fallSpeed, only during the two fall-side states.
                    transform.Translate(fallDirection * Time.deltaTime * fallSpeed);
                    cs.pos += fallDirection * Time.deltaTime * fallSpeed;

                    a.SetBool("Redo", false);
                }
            }

            // Moving reflects whether any input was read this frame.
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

			// Edge push happens only while moving toward an edge within the outer 20 percent of
			// the view. At viewport y 0.1 with input.y -1, cs.pos moves down by the same step the
			// character takes.
			if(input.x >= 1 && viewportPos.x > 0.8f)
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



            // Dividing by the full-stamina value of 1 keeps the bar in step with sprintEnergy.
            staminaBar.fillAmount = sprintEnergy/1f;

        }

        else
        {
            // Sort order 4 puts the dead sprite above the orders 1 to 3 used while alive.
            sr.sortingOrder = 4;
            //the dead game state
            dyingTimer -= Time.deltaTime;

            reviveTimer -= Time.deltaTime;
            // After 4 seconds dead, SpawnController.Respawn runs and this object is destroyed; the
            // 20000-second timers set on the last life hold this off.
            if (reviveTimer <= 0)
            {
                GameObject.Find("SpawnController").GetComponent<SpawnController>().Respawn();
                Destroy(gameObject);
            }
        }


        if (!dead)
        {
            // Fixed world limits keep x within -33.4 to 33.4 and y within -14.6 to 17.5.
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

            // The bound objects are applied next, so each side ends at the tighter of the two
            // limits.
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


        // Blinks every 0.13 seconds once dyingTimer, which is counted only while dead, runs out
        // 2.4 seconds after death.
        if(dyingTimer <= 0)
        {
            dyingTimer = 0.13f;
            sr.enabled = !sr.enabled;
        }

        // z is flattened to 0 last, after every translation this frame.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }
}
