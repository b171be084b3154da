// The example does the engine's part for one session of the game: it registers the scenes, feeds
// scripted input frame by frame and prints, after each step, what the game's own scripts computed.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Scenes;

// Registration has to come first: SceneManager.Apply looks a scene's builder up by name, so
// loading a name that was never registered would throw.
Register();
// A fixed seed makes every Random.Range draw the same on each run, and so the printed results too.
UnityEngine.Random.InitState(3);
// Called outside a frame, the load happens at once, so the menu objects exist and their Awake
// calls have run before the first frame.
SceneManager.LoadScene("MainMenu");
// Run steps in frames of 1/60 s, so 0.2 s is 12 frames; the first of them calls every script's
// Start.
Run(0.2f);
Step("main menu", $"first launch saved volume {PlayerPrefs.GetFloat("volume")} and sfx {PlayerPrefs.GetFloat("sfxvolume")}; music at {Volume("Music")}");

Find<ClickMaker>("ClickMaker").MakeClick();
Find<MenuStomper>("MenuStomper").Clicked(-3);
Find<MenuController>("MenuController").FadeButtons("Start");
Run(0.6f);
Step("Start pressed", $"stomper at x {Find<MenuStomper>("MenuStomper").transform.position.x}, camera shaken to y {GameObject.Find("Main Camera").transform.position.y:F2}, music fading to {Volume("Music"):F2}, buttons shown {GameObject.Find("StartButton") != null}");
// Until runs frames until the active scene changes; a load asked for inside a frame waits for that
// frame's end, so the count includes the frame that asked.
Step("player select", $"loaded {Until("PlayerSelect"):F2} s later");
Run(0.1f);
Step("player select music", $"back at {Volume("Music")}");

Find<PlayersController>("PlayersController").AddPlayer();
Find<PlayersController>("PlayersController").AddPlayer();
Run(0.1f);
// playersAmount is static, so the count set here outlives the scene change and is what
// SpawnController's Start reads when the match is built.
Step("AddPlayer twice", $"{PlayersController.playersAmount} players, p2 panel {GameObject.Find("p2") != null}, p3 panel {GameObject.Find("p3") != null}");
Find<CharSelectController>("CharSelectController").FadeButtons("Start");
Step("match", $"loaded {Until("benis"):F2} s later");

Run(0.5f);
Step("match start", Runners());
// Axes and held keys stay set across frames until cleared, so these four inputs act for all 60
// frames of Run(1).
Input.axes["Horizontal"] = 1;
Input.keys.Add(KeyCode.LeftShift);
Input.axes["Vertical2"] = 1;
Input.axes["Horizontal3"] = -1;
Run(1);
Input.axes.Clear();
Input.keys.Clear();
Step("runners moved for 1 s, the first sprinting", Runners());

var hoof = GameObject.Find("Hoof");
var hoofAnimator = hoof.GetComponent<Animator>();
var velve = GameObject.Find("Velve(Clone)");
hoofAnimator.Play("Hoofraised");
// Aiming is redone before every tenth of a second because a world point's screen position depends
// on where MultipleCamera sits then; at its orthographicSize of 12 a pixel spans 24/1080, about
// 0.022 units, so the 2.5-unit offset puts the mouse about 112 pixels right of the runner.
for (int n = 0; n < 25; n++)
{
    Aim(velve, 2.5f);
    Run(0.1f);
}
Input.mouseButtons.Add(0);
Run(2);
Step("hoof held while raised", $"hoof at {V(hoof.transform.position)} leaning {Lean()}, charge bar {Find<Image>("HoofCharge").fillAmount:F2}");
// GetMouseButtonUp is true only in the first frame after the button leaves the set, so one frame
// is enough to deliver the release.
Input.mouseButtons.Clear();
Run(1 / 60f);
Step("released", $"Stomp {hoofAnimator.GetBool("Stomp")} at StompSpeed {hoofAnimator.GetFloat("StompSpeed"):F2}");
hoofAnimator.Play("Hoofgrounded");
Run(1 / 60f);
Step("landed beside the first runner", $"print {GameObject.Find("Print(Clone)") != null}, quake {GameObject.Find("QuakeCircle(Clone)") != null}, death {GameObject.Find("DeathObject(Clone)") != null}, knocked down {velve.GetComponent<Animator>().GetBool("Fall")}");

var velveAnimator = velve.GetComponent<Animator>();
var before = velve.transform.position;
velveAnimator.Play("velvefallside");
Run(0.3f);
Step("falling", $"knocked from {V(before)} to {V(velve.transform.position)}");
velveAnimator.Play("velvestay");
// Each Press holds its key for one frame and releases it for the next, so every press is a fresh
// key-down; the loop makes eight presses in 16 frames.
for (int n = 0; n < 4; n++)
{
    Press(KeyCode.D);
    Press(KeyCode.A);
}
Run(0.2f);
velveAnimator.Play("velveidle");
hoofAnimator.Play("Hoofraised");
Input.axes["Vertical"] = -1;
before = velve.transform.position;
Run(0.5f);
Input.axes.Clear();
Step("8 presses of A and D", $"standing {!velveAnimator.GetBool("Fall")}, walked from {V(before)} to {V(velve.transform.position)}");

var oley = GameObject.Find("Oley(Clone)");
for (int n = 0; n < 30; n++)
{
    Aim(oley, 0);
    Run(0.1f);
}
Input.mouseButtons.Add(0);
Run(1 / 60f);
Input.mouseButtons.Clear();
Run(1 / 60f);
hoofAnimator.Play("Hoofgrounded");
Run(1 / 60f);
Step("stomped on the second runner", $"dead {oley.GetComponent<Animator>().GetBool("Dead")}, lives left {Find<SpawnController>("SpawnController").olives}");
hoofAnimator.Play("Hoofraised");
Run(4.5f);
// A destroyed object compares equal to null, so the old reference stops matching; a live
// Oley(Clone) that differs from it is a new copy.
Step("4.5 s later", $"second runner back {GameObject.Find("Oley(Clone)") != oley && GameObject.Find("Oley(Clone)") != null}; {Runners()}");
Run(20);
var spawn = Find<SpawnController>("SpawnController");
Step("end", $"lives {spawn.lives}/{spawn.olives}/{spawn.slives}, velvetScore {spawn.velvetScore}, ring size {GameObject.Find("royalecircles (1)").transform.localScale.x:F2}, hoof charge bar {Find<Image>("HoofCharge").fillAmount:F2}");

static string V(Vector3 v) => $"({v.x:F2}, {v.y:F2})";
static float Volume(string name) => Find<AudioSource>(name).volume;
static void Step(string step, string results) => Console.WriteLine($"{step}: {results}");
static string Lean() => $"{GameObject.Find("HoofLeg").transform.rotation.eulerAngles.z:F1} degrees";

static float Until(string scene)
{
    float t = 0;
    // If the scene is already active this returns 0 without running a frame; if it never becomes
    // active the loop does not end.
    for (; SceneManager.GetActiveScene().name != scene; t += 1 / 60f) Application.Frame(1 / 60f);
    return t;
}

// Puts the mouse where the match camera shows a point beside the target.
static void Aim(GameObject target, float offset) =>
    Input.mousePosition = Find<Camera>("MultipleCamera").WorldToScreenPoint(target.transform.position + new Vector3(offset, 0));

static string Runners()
{
    string text = "";
    foreach (var (name, bar) in new[] { ("Velve", "p1stamina"), ("Oley", "p2stamina"), ("Sheep", "p3stamina") })
    {
        var runner = GameObject.Find(name + "(Clone)");
        text += runner == null ? $"{name} absent; " : $"{name} at {V(runner.transform.position)} stamina {Find<Image>(bar).fillAmount:F2}; ";
    }
    var spawn = Find<SpawnController>("SpawnController");
    return text + $"lives {spawn.lives}/{spawn.olives}/{spawn.slives}, velvetScore {spawn.velvetScore}";
}
