using UnityEngine;

//used to destroy a game object after a certain amount of time, this gameObject being the gameObject the script is attached to
public class SelfDestruct : MonoBehaviour
{
    public float timer;
    void Start()
    {
        
    }

    void Update()
    {
        // Destroyed on the first frame where the remaining time is 0 or less, so a timer of 0
        // removes it immediately.
        timer -= Time.deltaTime;
        if(timer <= 0)
        {
            Destroy(gameObject);
        }
    }
}
