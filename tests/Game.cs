using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    /// <summary>Loads one of the example's scenes with no input held.</summary>
    public static void Load(string scene, int players = 1)
    {
        Scenes.Register();
        Input.keys.Clear();
        Input.mouseButtons.Clear();
        Input.axes.Clear();
        PlayersController.playersAmount = players;
        UnityEngine.Random.InitState(1);
        SceneManager.LoadScene(scene);
    }

    public static int Count(string name, string tag = "Untagged") => GameObject.FindGameObjectsWithTag(tag).Count(g => g.name == name);

    public static void Click(Vector3 screenPoint)
    {
        Input.mousePosition = screenPoint;
        Input.mouseButtons.Add(0);
        Scenes.Run(1 / 60f);
        Input.mouseButtons.Clear();
        Scenes.Run(1 / 60f);
    }
}
