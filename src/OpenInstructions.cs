using UnityEngine;

//used to open instructions
public class OpenInstructions : MonoBehaviour
{
    /// <summary>
    /// Drives the "Open" bool of an Animator on this object.
    /// </summary>
    Animator a;

    void Start()
    {
        a = GetComponent<Animator>();
    }

    //a simple set bool
    public void OpenInstr()
    {
        a.SetBool("Open", true);
    }

    //a simple set bool, however called on button
    public void CloseInstr()
    {
        a.SetBool("Open", false);
    }

    void Update()
    {
        
    }
}
