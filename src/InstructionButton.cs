/*
 * Opens the instructions panel when its button is pressed and disables the button, then closes the
 * panel and re-enables the button on any left click outside the rectangle spanned by the tl and br
 * markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionButton : MonoBehaviour
{
    private bool instructionsOpen;
    public GameObject instructions;
    private Button b;
    public GameObject tl;
    public GameObject br;

    void Start()
    {
        b = GetComponent<Button>();
    }

    public void OpenInstructions() {
        instructionsOpen = true;
        instructions.SetActive(true);
        b.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0)) {
            Vector2 mousePos = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            // tl is treated as the top-left corner and br as the bottom-right.
            if (mousePos.x < tl.transform.position.x || mousePos.x > br.transform.position.x || mousePos.y > tl.transform.position.y || mousePos.y < br.transform.position.y) {
                if (instructionsOpen) {
                    instructions.SetActive(false);
                    instructionsOpen = false;
                    b.enabled = true;
                }
            }
        }
        
    }
}
