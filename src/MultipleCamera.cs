using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Camera that follows every live target, with a vertical shake that decays.
/// </summary>
public class MultipleCamera : MonoBehaviour
{
    public List<Transform> targets;

    public Vector3 offset;
    private Vector3 velocity;

    float shakeAmount;
    float sinNumber;
    float shakeSpeed = 42f;
    float shakeMultiplier;

    Camera c;

    /// <summary>
    /// The shake amplitude decays by 1.5 per second. For example, Shake(3) fades out in about 2 s.
    /// </summary>
    public void Shake(float shakeNumber)
    {
        shakeMultiplier = shakeNumber;
    }

    void Start()
    {
        // Drops the targets that are gone; the index steps back after each removal so that none
        // is skipped. Update repeats this every frame.
        for(int i = 0; i < targets.Count; i++)
        {
            if(targets[i] == null)
            {
                targets.Remove(targets[i]);
                i--;
            }
        }

        c = GetComponent<Camera>();
    }

    float wait = 0.2f;
    void Update()
    {
        // For the first 0.2 s the camera does not move.
        wait -= Time.deltaTime;
        for (int i = 0; i < targets.Count; i++)
        {
            if (targets[i] == null)
            {
                targets.Remove(targets[i]);
                i--;
            }
        }
    }

    void LateUpdate()
    {
        //as long as our camera is still waiting for its time,
        //we skip it.
        if(wait <= 0)
        {
            //self checking to prevent errors
            if (targets.Count == 0)
            {
                return;
            }

            //if we are following multiple, we want to do a more slow move
            if (targets.Count > 1)
            {
                // SmoothDamp's smooth time is 0.1 s with several targets and 1.7 s with one, so a
                // single target is followed more slowly.
                Move(0.1f);
            }
            //if we are just doing one target, we want to move a bit quicker
            else
            {
                Move(1.7f);
            }

            //we add our shake amount in
            transform.position += new Vector3(0, shakeAmount, 0);
        }
    }

    void Zoom()
    {
        // Orthographic size is half of the widest spread. Anything below 8 snaps to 12.
        c.orthographicSize = (GetGreatestDistance() /2f);
        if(c.orthographicSize < 8f)
        {
            c.orthographicSize = 12f;
        }
    }

    //used to calculate what the zoom has to be
    float GetGreatestDistance()
    {
        // Assumes at least one target. With an empty list, targets[0] throws.
        var bounds = new Bounds(targets[0].position, Vector3.zero);
        for(int i = 0; i < targets.Count; i++)
        {
            bounds.Encapsulate(targets[i].position);
        }

        return Mathf.Max(bounds.size.x, bounds.size.y);
    }

    void Move(float speed)
    {
        //center point is the average position, offset is an offset to just
        //prevent the camera from being too just in place. it can be edited 
        //in the base unity editor 
        //as i am not fond of certain parts of the floor
        //and prefer to go forward more than back for dead gaming
        Vector3 centerPoint = GetCenterPoint() + offset;

        //the shaking is done using a sine function
        sinNumber += Time.deltaTime * shakeSpeed;
        // Shake is a 42 rad/s sine scaled by the decaying multiplier.
        shakeAmount = Mathf.Sin(sinNumber) * shakeMultiplier;

        //the multiplier slowly decreases
        if(shakeMultiplier > 0)
        {
            shakeMultiplier -= Time.deltaTime * 1.5f;
        }
        //all good things must come to an end
        else
        {
            shakeMultiplier = 0;
        }
        
        //smooth damp is the easiest way to do a non-linear camera movement
        //we then apply it to our transform so we can see
        transform.position = Vector3.SmoothDamp(transform.position, centerPoint, ref velocity, speed);

        //camera bounds.
        if(transform.position.x > 13.2f)
        {
            transform.position = new Vector3(13.2f, transform.position.y, transform.position.z);
        }
        if (transform.position.x < -13.2f)
        {
            transform.position = new Vector3(-13.2f, transform.position.y, transform.position.z);
        }

        if (transform.position.y > 6.86f)
        {
            transform.position = new Vector3(transform.position.x, 6.86f, transform.position.z);
        }
        if (transform.position.y < -4.11f)
        {
            transform.position = new Vector3(transform.position.x, -4.11f, transform.position.z);
        }
    }

    //we find our average position between the chart and gets their center point.
    Vector3 GetCenterPoint()
    {
        if(targets.Count == 1)
        {
            return targets[0].position;
        }

        // The midpoint of the targets' bounding box is used, not their mean.
        var bounds = new Bounds(targets[0].position, Vector3.zero);
        for(int i= 0; i< targets.Count; i++)
        {
            bounds.Encapsulate(targets[i].position);
        }
        return bounds.center;
    }
}
