/*
 * Exercises the MainMenu and PlayerSelect scenes by calling menu scripts' public methods directly
 * and advancing time with Run. The tests check when buttons disappear, when animator flags and
 * scene loads happen, and how PlayerPrefs volumes reach the music and sound effects. Several tests
 * set PlayerPrefs before Load, because the scene reads them as it starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;
using static Scenes;

public class MenuTests
{
    /// <summary>
    /// Name of the scene currently active, used to pin down the moment each load happens.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void StartHidesTheButtonsFadesAndLoadsPlayerSelect()
    {
        Load("MainMenu");
        Run(0.1f);
        Find<ClickMaker>("ClickMaker").MakeClick();
        Find<MenuController>("MenuController").FadeButtons("Start");
        // The buttons are gone at once, without waiting for any frame.
        Assert.Null(GameObject.Find("StartButton"));
        Assert.Null(GameObject.Find("EndButton"));
        Assert.True(Find<Animator>("MenuController").GetBool("Fade"));
        Assert.Equal(1, Count("ClickSound(Clone)"));
        var transition = Find<Animator>("Transition");
        Run(1.5f);
        Assert.False(transition.GetBool("Exit"));
        Run(0.2f);
        // Exit turns on between 1.5 and 1.7 s after the fade starts.
        Assert.True(transition.GetBool("Exit"));
        Run(1);
        Assert.Equal("MainMenu", Scene);
        Run(0.2f);
        // The new scene replaces MainMenu between 2.7 and 2.9 s.
        Assert.Equal("PlayerSelect", Scene);
    }

    [Fact]
    public void EndQuitsAfterTheFadeWithoutLoading()
    {
        Load("MainMenu");
        Run(0.1f);
        Find<MenuController>("MenuController").FadeButtons("End");
        Run(2.7f);
        // End quits in the same 2.7 to 2.9 s window that Start uses to load, and it never changes
        // scene.
        Assert.False(Application.hasQuit);
        Run(0.2f);
        Assert.True(Application.hasQuit);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void StompMovesShakesFadesAndSoundsOnce()
    {
        Load("MainMenu");
        Run(0.1f);
        var stomper = Find<MenuStomper>("MenuStomper");
        var camera = GameObject.Find("Main Camera").transform;
        stomper.Clicked(-3);
        // Clicked moves the stomper to the given x at once and sets Stomp.
        Assert.Equal(-3, stomper.transform.position.x);
        Assert.True(stomper.a.GetBool("Stomp"));
        Run(0.45f);
        Assert.False(VolumeScript.volumeFading);
        // For 0.45 s neither the sound nor the music fade has started.
        Assert.Equal(0, Count("StompSound(Clone)"));
        float shake = 0;
        for (int n = 0; n < 12; n++)
        {
            Run(1 / 60f);
            shake = Mathf.Max(shake, System.Math.Abs(camera.position.y));
        }
        Assert.True(VolumeScript.volumeFading);
        // The next 12 frames bring one sound, the music fade and a camera shake peaking between
        // 0.2 and 0.7. A later 0.4 s settles the camera with no second sound.
        Assert.InRange(shake, 0.2f, 0.7f);
        Assert.Equal(1, Count("StompSound(Clone)"));
        Run(0.4f);
        Assert.Equal(0, camera.position.y);
        Assert.Equal(1, Count("StompSound(Clone)"));
    }

    [Fact]
    public void InstructionsCloseOnAClickOutsideTheirCorners()
    {
        Load("MainMenu");
        Run(0.1f);
        var instructions = Find<InstructionButton>("InstructionButton");
        var open = Find<OpenInstructions>("OpenInstructions");
        instructions.OpenInstructions();
        open.OpenInstr();
        Assert.True(instructions.instructions.activeSelf);
        // While the instructions are open, their button is disabled.
        Assert.False(instructions.GetComponent<Button>().enabled);
        Assert.True(open.GetComponent<Animator>().GetBool("Open"));
        // A click at the centre leaves the panel open. A click near the left edge closes it and
        // enables the button again.
        Click(new Vector3(960, 540));
        Assert.True(instructions.instructions.activeSelf);
        Click(new Vector3(10, 540));
        Assert.False(instructions.instructions.activeSelf);
        Assert.True(instructions.GetComponent<Button>().enabled);
        open.CloseInstr();
        Assert.False(open.GetComponent<Animator>().GetBool("Open"));
    }

    [Fact]
    public void FirstLaunchWritesTheDefaultsOnceUntilPrefsAreDeleted()
    {
        PlayerPrefs.DeleteAll();
        Load("MainMenu");
        Run(0.1f);
        // With no saved prefs, the first load writes music 0.8, effects 1 and firsttime "false".
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("volume"));
        Assert.Equal(1, PlayerPrefs.GetFloat("sfxvolume"));
        Assert.Equal("false", PlayerPrefs.GetString("firsttime"));
        Assert.Equal(0.8f, Find<AudioSource>("Music").volume);

        PlayerPrefs.SetFloat("volume", 0.5f);
        Load("MainMenu");
        Run(0.1f);
        // The saved 0.5 survives the reload, because the defaults are not written again once
        // firsttime is set.
        Assert.Equal(0.5f, Find<AudioSource>("Music").volume);

        new GameObject("Wipe").AddComponent<DeletePlayerPrefs>();
        // The wipe happens while the component is added, before any frame runs, so the next load
        // counts as a first launch.
        Assert.Equal("", PlayerPrefs.GetString("firsttime"));
        Load("MainMenu");
        Run(0.1f);
        Assert.Equal(0.8f, Find<AudioSource>("Music").volume);
    }

    [Fact]
    public void MusicFollowsTheMusicVolumeAndSoundsTheSfxVolume()
    {
        PlayerPrefs.SetString("firsttime", "false");
        PlayerPrefs.SetFloat("volume", 0.3f);
        PlayerPrefs.SetFloat("sfxvolume", 0.6f);
        Load("MainMenu");
        // The click comes before any frame, and its sound clone plays at the saved effects volume,
        // 0.6.
        Find<ClickMaker>("ClickMaker").MakeClick();
        Run(0.1f);
        Assert.Equal(0.3f, Find<AudioSource>("Music").volume);
        Assert.Equal(0.6f, Find<AudioSource>("ClickSound(Clone)").volume);
    }

    [Fact]
    public void AFadeSinksTheMusicAndTheNextSceneRestoresIt()
    {
        PlayerPrefs.SetString("firsttime", "false");
        PlayerPrefs.SetFloat("volume", 0.5f);
        Load("MainMenu");
        Run(0.1f);
        Find<MenuStomper>("MenuStomper").Clicked(0);
        Find<MenuController>("MenuController").FadeButtons("Start");
        Run(0.7f);
        // 0.7 s into the menu fade the music has sunk to about 0.3 of its 0.5.
        Assert.InRange(Find<AudioSource>("Music").volume, 0.25f, 0.35f);
        Run(2.2f);
        Run(0.1f);
        // Once PlayerSelect is running, the music is back at the saved 0.5. Leaving it for benis
        // sinks and restores the music the same way.
        Assert.Equal(0.5f, Find<AudioSource>("Music").volume);

        Find<CharSelectController>("CharSelectController").FadeButtons("Start");
        Run(0.3f);
        Assert.InRange(Find<AudioSource>("Music").volume, 0.15f, 0.25f);
        Run(1.1f);
        Assert.Equal("benis", Scene);
        Run(0.1f);
        Assert.Equal(0.5f, Find<AudioSource>("Music").volume);
    }

    [Fact]
    public void PlayerCountStaysWithinOneToThreeAndShowsThePanels()
    {
        Load("PlayerSelect", players: 7);
        // Loading clamps the player count to 1–3: 7 becomes 3 and 0 becomes 1.
        Assert.Equal(3, PlayersController.playersAmount);
        Load("PlayerSelect", players: 0);
        Assert.Equal(1, PlayersController.playersAmount);
        var players = Find<PlayersController>("PlayersController");
        var select = Find<CharSelectController>("CharSelectController");
        // RemovePlayer at 1 and a third AddPlayer at 3 leave the count unchanged. The p2 and p3
        // panels show only for counts that include them.
        players.RemovePlayer();
        Run(0.1f);
        Assert.Equal(1, PlayersController.playersAmount);
        Assert.False(select.p2.activeSelf);
        Assert.False(select.p3.activeSelf);
        players.AddPlayer();
        Run(0.1f);
        Assert.True(select.p2.activeSelf);
        Assert.False(select.p3.activeSelf);
        players.AddPlayer();
        players.AddPlayer();
        Run(0.1f);
        Assert.Equal(3, PlayersController.playersAmount);
        Assert.True(select.p3.activeSelf);
    }

    [Fact]
    public void StartAndBackDisableTheButtonsAndLoadTheirScene()
    {
        foreach (var (option, scene) in new[] { ("Back", "MainMenu"), ("Start", "benis") })
        {
            Load("PlayerSelect");
            Run(0.1f);
            Find<CharSelectController>("CharSelectController").FadeButtons(option);
            // Every object tagged Button is disabled and the music fade starts at once. The target
            // scene loads between 1.25 and 1.35 s.
            Assert.All(GameObject.FindGameObjectsWithTag("Button"), b => Assert.False(b.GetComponent<Button>().enabled));
            Assert.True(VolumeScript.volumeFading);
            Run(1.25f);
            Assert.Equal("PlayerSelect", Scene);
            Run(0.1f);
            Assert.Equal(scene, Scene);
        }
    }
}
