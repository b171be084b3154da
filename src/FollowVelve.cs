/*
 * Removes itself at start when its player slot is above the shared player count, otherwise copies
 * the assigned object's position every frame while that object exists.
 */
using UnityEngine;

public class FollowVelve : MonoBehaviour
{
    public GameObject velve;
    public int playerNumber;

    void Start()
    {
        if (playerNumber == 2 && PlayersController.playersAmount < 2) {
           Destroy(gameObject);
        }
        if (playerNumber == 3 && PlayersController.playersAmount < 3) {
           Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (velve != null) {
            transform.position = velve.transform.position;
        }
    }
}
