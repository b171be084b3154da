// The host's part: the three scenes that the scripts load by name, built in code from the game's
// own classes, as the engine would build them from its scene files. Sprites are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside SceneManager.Apply after every object of the previous scene has ended,
/// and the order of its calls is the order in which Awake runs.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These are the names passed to LoadScene; the match scene is the one registered as
        // "benis".
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("PlayerSelect", PlayerSelect);
        SceneManager.Register("benis", Match);
    }

    /// <summary>Runs frames of 1/60 s for about that many seconds.</summary>
    public static void Run(float seconds)
    {
        // The 1e-4 margin absorbs float error in the running sum, so Run(1/60f) is exactly one
        // frame and Run(1) is 60 frames rather than possibly 61.
        for (float t = 0; t < seconds - 1e-4f; t += 1 / 60f) Application.Frame(1 / 60f);
    }

    /// <summary>
    /// Throws if no active object has that name, since GameObject.Find then gives null; gives null
    /// if the object has no T.
    /// </summary>
    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>Holds a key for one frame and lets it go in the next.</summary>
    public static void Press(KeyCode key)
    {
        // Held in the first frame, where GetKeyDown is true because the previous frame lacked the
        // key; released in the second, so a following Press of the same key counts as a new
        // key-down.
        Input.keys.Add(key);
        Run(1 / 60f);
        Input.keys.Remove(key);
        Run(1 / 60f);
    }

    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y);
        return g;
    }

    // An inactive object that the scene keeps serves as a prefab.
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Deactivated before any component is added, so no Awake runs on the prefab itself; Find,
        // the frame loop and the trigger pass all skip it, while Instantiate's copies come out
        // active and get their Awake then.
        var g = Make(name, tag: tag);
        g.SetActive(false);
        return g;
    }

    static GameObject Sound(string name)
    {
        var g = Prefab(name);
        g.AddComponent<AudioSource>();
        g.AddComponent<AudioScript>().sfx = true;
        g.AddComponent<SelfDestruct>().timer = 1;
        return g;
    }

    static GameObject Trigger(GameObject g, float radius)
    {
        // Touches compares the distance between centres with the sum of both radii times
        // localScale.x: two runners of radius 0.5 at scale 1 touch when closer than 1 unit.
        g.AddComponent<Collider2D>().radius = radius;
        return g;
    }

    static void Music()
    {
        // VolumeScript's Awake runs inside AddComponent, so the static volumes are loaded from
        // PlayerPrefs before the Music object and its AudioScript exist.
        Make("VolumeScript").AddComponent<VolumeScript>();
        var music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioScript>();
    }

    static GameObject Camera(float size)
    {
        var g = Make("Main Camera");
        g.transform.position = new Vector3(0, 0, -10);
        // An orthographic size of 5 makes the 1080-pixel screen height span 10 world units.
        g.AddComponent<Camera>().orthographicSize = size;
        g.AddComponent<CameraScript>();
        return g;
    }

    static void MainMenu()
    {
        // Made first, so any Awake it has runs before VolumeScript's Awake reads the saved
        // volumes.
        Make("FirstLaunch").AddComponent<FirstLaunch>();
        Music();
        Camera(5);
        var menu = Make("MenuController");
        menu.AddComponent<Animator>();
        var controller = menu.AddComponent<MenuController>();
        controller.button1 = Make("StartButton");
        controller.button2 = Make("EndButton");
        controller.transAnim = Make("Transition").AddComponent<Animator>();
        var stomper = Make("MenuStomper", 0, 2).AddComponent<MenuStomper>();
        stomper.a = stomper.gameObject.AddComponent<Animator>();
        stomper.shakeTimer = 0.5f;
        stomper.stompSound = Sound("StompSound");
        Make("ClickMaker").AddComponent<ClickMaker>().clickSound = Sound("ClickSound");
        var instructionButton = Make("InstructionButton", 6, -4);
        instructionButton.AddComponent<Button>();
        var instructions = instructionButton.AddComponent<InstructionButton>();
        instructions.instructions = Make("Instructions");
        // Inactive from the start, so GameObject.Find does not see it until it is activated.
        instructions.instructions.SetActive(false);
        instructions.tl = Make("tl", -5, 3);
        instructions.br = Make("br", 5, -3);
        Make("OpenInstructions").AddComponent<Animator>().gameObject.AddComponent<OpenInstructions>();
    }

    static void PlayerSelect()
    {
        Music();
        Make("PlayersController").AddComponent<PlayersController>();
        var select = Make("CharSelectController").AddComponent<CharSelectController>();
        select.p2 = Make("p2");
        select.p3 = Make("p3");
        select.transAnim = Make("Transition").AddComponent<Animator>();
        foreach (var name in new[] { "AddButton", "RemoveButton", "StartButton", "BackButton" })
        {
            Make(name, tag: "Button").AddComponent<Button>();
        }
    }

    static GameObject Runner(string name)
    {
        var g = Prefab(name);
        g.AddComponent<Animator>();
        g.AddComponent<SpriteRenderer>().sprite = new Sprite();
        Trigger(g, 0.5f);
        return g;
    }

    static void Match()
    {
        Music();
        var spawn = Make("SpawnController").AddComponent<SpawnController>();
        spawn.lives = spawn.olives = spawn.slives = 3;
        GameObject deadSound = Sound("DeadSound"), powerSound = Sound("PowerSound");
        var velve = Runner("Velve").AddComponent<MoverScript>();
        velve.moveSpeed = 6;
        // Each runner's velve field points at the prefab's own object; Instantiate rewrites such
        // fields to point at the copy, so in every clone it names that clone.
        velve.velve = velve.gameObject;
        velve.deadSound = deadSound;
        velve.powerSound = powerSound;
        var oley = Runner("Oley").AddComponent<Mover2Script>();
        oley.moveSpeed = 6;
        oley.velve = oley.gameObject;
        oley.deadSound = deadSound;
        oley.powerSound = powerSound;
        var sheep = Runner("Sheep").AddComponent<Mover3Script>();
        sheep.moveSpeed = 6;
        sheep.velve = sheep.gameObject;
        sheep.deadSound = deadSound;
        sheep.powerSound = powerSound;
        // SpawnController's Start instantiates these prefabs at its own position, (0, 0) here, so
        // every runner starts at the origin.
        spawn.velveObject = velve.gameObject;
        spawn.oleyObject = oley.gameObject;
        spawn.sheepObject = sheep.gameObject;

        var followers = new List<Transform>();
        string[] names = { "FollowVelve", "FollowOley", "FollowSheep" };
        // Follower n+1 goes with the bar "p{n+1}stamina", the names that Runners in the example
        // reads; the list order is the order in which MultipleCamera receives its targets.
        for (int n = 0; n < 3; n++)
        {
            var follower = Make(names[n]).AddComponent<FollowVelve>();
            follower.playerNumber = n + 1;
            followers.Add(follower.transform);
            Make("p" + (n + 1) + "stamina").AddComponent<Image>();
        }

        Camera(12);
        Make("lCameraBounds", -30, 16);
        Make("rCameraBounds", 30, -13);
        var multipleCamera = Make("MultipleCamera");
        multipleCamera.transform.position = new Vector3(0, 0, -10);
        multipleCamera.AddComponent<Camera>().orthographicSize = 12;
        var follow = multipleCamera.AddComponent<MultipleCamera>();
        follow.targets = followers;
        follow.offset = new Vector3(0, 0, -10);
        // The ring's reach grows with localScale.x, the size printed at the end: at scale 2 its
        // 0.5 radius reaches 1 unit.
        Trigger(Make("royalecircles (1)", tag: "Ring"), 0.5f).AddComponent<RoyaleCircle>().sc = spawn;
        Make("huh");

        var hoof = Make("Hoof", 0, 8);
        hoof.AddComponent<Animator>();
        var hoofscript = hoof.AddComponent<Hoofscript>();
        hoofscript.i = Make("HoofCharge").AddComponent<Image>();
        hoofscript.rotatingObject = Make("HoofLeg");
        hoofscript.rotatingObject2 = Make("HoofFoot");
        // The print spawns under the hoof itself.
        hoofscript.printSpawn = hoof;
        var print = Prefab("Print");
        print.AddComponent<SpriteRenderer>();
        print.AddComponent<PrintScript>();
        hoofscript.printObject = print;
        // A quake circle of radius 3 reaches a runner whose centre is within 3.5 units.
        hoofscript.circleObject = Trigger(Prefab("QuakeCircle", "Quake"), 3);
        hoofscript.circleObject.AddComponent<SelfDestruct>().timer = 0.3f;
        hoofscript.partObject = Prefab("Particles");
        hoofscript.partObject.AddComponent<SelfDestruct>().timer = 1;
        // The death object's radius of 1 reaches a runner only within 1.5 units.
        hoofscript.deathObject = Trigger(Prefab("DeathObject", "Death"), 1);
        hoofscript.deathObject.AddComponent<SelfDestruct>().timer = 0.1f;
        hoofscript.soundObject = Sound("StompSound1");
        hoofscript.soundObject2 = Sound("StompSound2");

        // Active from the start; a runner touches it within 1 unit of (12, -6).
        Trigger(Make("PowerUp", 12, -6, "Power"), 0.5f);
        var shadow = Make("Shadow", 0, -1).AddComponent<SmallShadow>();
        shadow.objectToFollow = followers[0].gameObject;
        var floor = Make("Floor").AddComponent<SpriteRenderer>().gameObject.AddComponent<ChangeBasedOnPlayers>();
        floor.twoPlayerSprite = new Sprite { name = "floor for 2" };
        floor.threePlayerSprite = new Sprite { name = "floor for 3" };
    }
}
