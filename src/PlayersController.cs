using UnityEngine;

//this script just manages how many players the scene should load
public class PlayersController : MonoBehaviour
{
    /// <summary>
    /// Static, so the count survives scene loads. It is clamped to 1..3 when the scene wakes.
    /// </summary>
    public static int playersAmount;
    public int testPlayersAmount;

    void Awake()
    {
        playersAmount = Mathf.Clamp(playersAmount, 1, 3);
    }

    void Start()
    {
        
    }

    //the add player function is called with a button
    public void AddPlayer()
    {
        // Buttons keep the count within 1 to 3.
        if (playersAmount < 3)
        {
            playersAmount++;
        }
    }

    //this function just decreases player amount with a button.
    public void RemovePlayer()
    {
        if (playersAmount > 1)
        {
            playersAmount--;
        }
    }

    void Update()
    {

    }
}
