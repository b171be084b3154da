using UnityEngine;

//main royal circle function
public class RoyaleCircle : MonoBehaviour
{
    //a max size
    float maxSize = 17;
    //a minimum size that it will actually shrink towards
    float minSize = 2.4f;
    //used for smooth damp to actually get its not-linear movement
    float velocity;
    float actualSize = 17;
    //bool to check if the circle is shrinking or not.
    bool shrinking = true;
    //a timer used to give the player scores the longer the time goes
    float scoreTimer = 0.5f;

    //score script
    public SpawnController sc;

    void Start()
    {
        //we randomize its starting position so it doesnt start off as dead in the centre all the time
        transform.position = new Vector3(Random.Range(-33f, 33f), Random.Range(-14.2f, 17.1f));
    }

    //this function is used to reset the circle when the player fell, and wants to shrink again
    public void ResetCircle()
    {
        // Only flips to regrowing, which quickly heads back to 17 and then relocates.
        shrinking = false;
    }

    //update for our circle
    void Update()
    {
        //if the shrink is true, it will apply the needed actions to shrink.
        if(shrinking)
        {
            //smooth damp is the easiest way to do a non linear transition
            actualSize = Mathf.SmoothDamp(actualSize, minSize, ref velocity, 14);
            //once our size is found, we then apply it to our transform
            transform.localScale = new Vector3(actualSize, actualSize, actualSize);

            //push the timer down
            scoreTimer -= Time.deltaTime;

            //if its 0, we add our velve score
            if(scoreTimer <= 0)
            {
                scoreTimer = 0.5f;
                //it calculates how much points we gain per second through clamping number
                int points = Mathf.Clamp(8 - (Mathf.RoundToInt(actualSize)), 0, 100);
                sc.velvetScore += points;
                sc.velvetTick = points;
            }

        }
        //this is if shrinking is false
        else
        {
            //this one still applies a non linear transition
            actualSize = Mathf.SmoothDamp(actualSize, maxSize, ref velocity, 1);
            //velve tick is just telling us how much score velve is getting aka 0
            sc.velvetTick = 0;
            transform.localScale = new Vector3(actualSize, actualSize, actualSize);

            //if its is hitting its maximum limit, we then move it to a new position and shrink it again
            if(actualSize > 16.9f)
            {
                transform.position = new Vector3(Random.Range(-33f, 33f), Random.Range(-14.2f, 17.1f));
                shrinking = true;
            }
        }
    }
}
