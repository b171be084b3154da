/*
 * Shows the second and third player panels each frame from the shared player count. A button press
 * disables every Button-tagged object found at start, starts the global music fade and runs a
 * timer that first triggers the exit animation and then loads the scene chosen by the option
 * string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharSelectController : MonoBehaviour
{
    public GameObject p2;
    public GameObject p3;
    
    public Animator transAnim;
    float transTimer = 0.1f;

    string nextScene;
    bool fading;
    public GameObject[] buttons;

    // Start is called before the first frame update
    void Start()
    {
        buttons = GameObject.FindGameObjectsWithTag("Button");
    }   

    public void FadeButtons(string option) {
        foreach (GameObject g in buttons) 
        {
            g.GetComponent<Button>().enabled = false;
        }
        nextScene = option;
        VolumeScript.volumeFading = true;
        fading = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayersController.playersAmount > 1) {
            p2.SetActive(true);
        } else {
            p2.SetActive(false);
        }

        if (PlayersController.playersAmount > 2) {
            p3.SetActive(true);
        } else {
            p3.SetActive(false);
        }

        if (fading) {
            transTimer -= Time.deltaTime;
        }

        if (transTimer <= 0) {
            transAnim.SetBool("Exit", true);
        }
        // The timer starts at 0.1, so the exit animation begins 0.1 s after the press and the
        // scene loads at 1.3 s; an option other than Start or Back loads nothing.
        if (transTimer <= -1.2f) 
        {
            if (nextScene == "Start") {
                SceneManager.LoadScene("benis");
            }
            if (nextScene == "Back") 
            {
                SceneManager.LoadScene("MainMenu");
            }
        }
    }
}
