using UnityEngine;

/// <summary>
/// Spawns a runner for each player at its own position, brings each one back when it dies, and
/// keeps the runners' lives and the ring's score.
/// </summary>
public class SpawnController : MonoBehaviour
{
    public GameObject velveObject;
    public GameObject oleyObject;
    public GameObject sheepObject;

    public int lives;
    public int olives;
    public int slives;

    public int velvetScore;
    public int velvetTick;

    public static bool paused;

    // Start is called before the first frame update
    void Start()
    {
        // The first runner always plays; the others only when the player count includes them.
        Respawn();
        if (PlayersController.playersAmount > 1) {
            RespawnOley();
        }
        if (PlayersController.playersAmount > 2) {
            RespawnSheep();
        }
    }

    public void Respawn() {
        Instantiate(velveObject, transform.position, Quaternion.identity);
    }

    public void RespawnOley() {
        Instantiate(oleyObject, transform.position, Quaternion.identity);
    }

    public void RespawnSheep() {
        Instantiate(sheepObject, transform.position, Quaternion.identity);
    }
}
