/*
 * Sets this object's sprite once at start from the shared player count; counts other than two or
 * three keep the sprite already assigned.
 */
using UnityEngine;

public class ChangeBasedOnPlayers : MonoBehaviour
{
    private SpriteRenderer sr;
    public Sprite twoPlayerSprite;
    public Sprite threePlayerSprite;
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        if (PlayersController.playersAmount == 2) {
            sr.sprite = twoPlayerSprite;
        }
        if (PlayersController.playersAmount == 3) {
            sr.sprite = threePlayerSprite;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
