/*
 * A button press hides both menu buttons, starts the fade animation and runs a 1.6 s timer. At
 * zero the exit transition starts, and 1.2 s later Start loads the player select scene and End
 * quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    private Animator a;
    public GameObject button1;
    public GameObject button2;

    public Animator transAnim;
    float transTimer = 1.6f;

    string nextScene;
    bool fading;

    // Start is called before the first frame update
    void Start()
    {
        a = GetComponent<Animator>();
    }

    public void FadeButtons(string option) {
        button1.SetActive(false);
        button2.SetActive(false);
        a.SetBool("Fade", true);
        nextScene = option;
        fading = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (fading) {
            transTimer -= Time.deltaTime;
        }

        if (transTimer <= 0) {
            transAnim.SetBool("Exit", true);
        }
        // Any other option leaves the menu waiting after the transition.
        if (transTimer <= -1.2f) 
        {
            if (nextScene == "Start") {
                SceneManager.LoadScene("PlayerSelect");
            }
            if (nextScene == "End") 
            {
                Application.Quit();
            }
        }
    }
}
