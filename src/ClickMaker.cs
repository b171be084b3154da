using UnityEngine;

public class ClickMaker : MonoBehaviour
{
    public GameObject clickSound;
    /// <summary>
    /// Spawns a separate sound object, so the click can keep playing after this object is gone.
    /// </summary>
    public void MakeClick() {
        Instantiate(clickSound, transform.position, Quaternion.identity);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
