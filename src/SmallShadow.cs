using UnityEngine;

//used for shadow
//its a pretty simple script
public class SmallShadow : MonoBehaviour
{
    public GameObject objectToFollow;
    //simple match the shadows x positions to the characters on
    void Start()
    {

    }

    //does it every frame
    void Update()
    {
        // Only x follows the target, so the shadow stays at its own height while the character
        // jumps or falls.
        transform.position = new Vector3(objectToFollow.transform.position.x, transform.position.y, transform.position.z);
    }
}
