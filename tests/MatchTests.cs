/*
 * Drives whole matches in the "benis" scene through the Game and Scenes helpers. Each test loads
 * the scene with a chosen player count, feeds axes, keys and mouse buttons through Input, and
 * advances time with Run. It then checks positions, animator flags, UI fill amounts and spawned
 * clones. The speeds, timers and bounds the game is expected to keep are read off those checks.
 * Scripts' public fields are also set or read directly, and one private field is read by
 * reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;
using static Scenes;

public class MatchTests
{
    /// <summary>
    /// Index n is player n: runner n's clone is paired with follower n, and the tests rely on that
    /// order.
    /// </summary>
    static readonly string[] runners = { "Velve(Clone)", "Oley(Clone)", "Sheep(Clone)" };
    static readonly string[] followers = { "FollowVelve", "FollowOley", "FollowSheep" };

    /// <summary>
    /// Throws if that runner was not spawned, so call it only for n below the loaded player count.
    /// </summary>
    static Transform Runner(int n) => GameObject.Find(runners[n]).transform;
    static SpawnController Spawn => Find<SpawnController>("SpawnController");

    /// <summary>
    /// Spawns a prefab at a point with no rotation, so a hazard or effect lands exactly where the
    /// runner stands.
    /// </summary>
    static void Drop(GameObject prefab, Vector3 position) => Object.Instantiate(prefab, position, Quaternion.identity);

    [Fact]
    public void AMatchStartsWithTheChosenRunnersAndFollowers()
    {
        for (int players = 1; players <= 3; players++)
        {
            // Each pass reloads the scene, so nothing spawned for the previous player count
            // carries over.
            Load("benis", players);
            Run(0.1f);
            for (int n = 0; n < 3; n++)
            {
                Assert.Equal(n < players, GameObject.Find(runners[n]) != null);
                Assert.Equal(n < players, GameObject.Find(followers[n]) != null);
                if (n < players) Assert.Same(Runner(n).gameObject, Find<FollowVelve>(followers[n]).velve);
            }
            var floor = Find<ChangeBasedOnPlayers>("Floor");
            // One player expects no floor sprite at all, which is why the single-player case is
            // null.
            var expected = players == 2 ? floor.twoPlayerSprite : players == 3 ? floor.threePlayerSprite : null;
            Assert.Same(expected, floor.GetComponent<SpriteRenderer>().sprite);
        }
    }

    [Fact]
    public void EachSprintKeySpeedsUpOnlyItsOwnRunner()
    {
        Load("benis", 2);
        Run(0.1f);
        Input.axes["Horizontal"] = 1;
        Input.axes["Horizontal2"] = 1;
        // Per key, the sprinting runner covers 4.8 units in 0.5 s (9.6 per second) and the other
        // walks 3 (6 per second).
        foreach (var (key, first, second) in new[] { (KeyCode.LeftShift, 4.8f, 3f), (KeyCode.RightShift, 3f, 4.8f) })
        {
            Input.keys.Add(key);
            // Start positions are taken inside the loop, so the first pass's movement does not
            // count toward the second.
            float x0 = Runner(0).position.x, x1 = Runner(1).position.x;
            Run(0.5f);
            // Clearing the keys stops the first sprint key from carrying into the second pass.
            Input.keys.Clear();
            Assert.Equal(first, Runner(0).position.x - x0, 2);
            Assert.Equal(second, Runner(1).position.x - x1, 2);
        }
    }

    [Fact]
    public void RunnersMoveOnTheirOwnAxesAndSprintWhileStaminaLasts()
    {
        Load("benis", 3);
        Run(0.1f);
        Input.axes["Horizontal"] = 1;
        // Player 1 uses Horizontal, player 2 Vertical2 and player 3 Horizontal3, so each runner
        // moves on one axis at the walk pace: 6 × 0.5 = 3 units.
        Input.axes["Vertical2"] = -1;
        Input.axes["Horizontal3"] = -1;
        Run(0.5f);
        Assert.Equal(3, Runner(0).position.x, 2);
        Assert.Equal(-3, Runner(1).position.y, 2);
        Assert.Equal(-3, Runner(2).position.x, 2);
        // Each runner's other coordinate must stay exactly 0, so no input leaked onto an unused
        // axis.
        Assert.Equal(0, Runner(0).position.y + Runner(1).position.x + Runner(2).position.y);
        Assert.True(Runner(0).GetComponent<SpriteRenderer>().flipX);
        Assert.False(Runner(2).GetComponent<SpriteRenderer>().flipX);

        Input.axes.Clear();
        Input.axes["Horizontal3"] = -1;
        // KeypadEnter is player 3's sprint key. After 1 s the runner goes from -3 to -12.6, which
        // is 9.6 units, and its stamina drops from 1 to 0.7. Player 1's bar stays full.
        Input.keys.Add(KeyCode.KeypadEnter);
        Run(1);
        Assert.Equal(-12.6f, Runner(2).position.x, 2);
        Assert.Equal(0.7f, Find<Image>("p3stamina").fillAmount, 2);
        Assert.Equal(1, Find<Image>("p1stamina").fillAmount);
        Run(2.5f);
        // At sprint pace 2.5 s would reach -36.6, so the exact -30 shows a left bound that clamps
        // the position.
        Assert.Equal(-30, Runner(2).position.x);
        Assert.True(Find<CameraScript>("Main Camera").pos.x < 0);
        Assert.True(Find<Image>("p3stamina").fillAmount <= 0);
        Input.axes["Horizontal3"] = 1;
        // KeypadEnter is still held, yet 0.5 s right moves only 3 units, the walk pace, because
        // stamina ran out.
        Run(0.5f);
        Assert.Equal(-27, Runner(2).position.x, 2);
    }

    [Fact]
    public void AQuakeKnocksARunnerDownUntilItsKeysAreMashed()
    {
        Load("benis");
        Run(3.2f);
        var velve = Runner(0);
        var animator = velve.GetComponent<Animator>();
        // The quake circle lands one unit left of the runner's spawn, and one frame later the
        // runner must be falling.
        Drop(Find<Hoofscript>("Hoof").circleObject, new Vector3(-1, 0));
        Run(1 / 60f);
        Assert.True(animator.GetBool("Fall"));
        animator.Play("velvefallside");
        Run(0.5f);
        // Half a second after the forced fall animation, the runner has been pushed about 6 units
        // right.
        Assert.Equal(6, velve.position.x, 1);
        animator.Play("velvestay");
        Press(KeyCode.A);
        Press(KeyCode.D);
        Press(KeyCode.D);
        // A, D, D and then six presses alternating A, D still leave the runner down. The repeated
        // D is the only press that breaks the alternation.
        for (int n = 0; n < 6; n++) Press(n % 2 == 0 ? KeyCode.A : KeyCode.D);
        Assert.True(animator.GetBool("Fall"));
        Press(KeyCode.A);
        Assert.False(animator.GetBool("Fall"));
        Input.axes["Vertical"] = 1;
        // Just after recovering the runner must not move yet. Only once the idle state plays does
        // upward input lift it above 2.
        Run(0.2f);
        Assert.Equal(0, velve.position.y);
        animator.Play("velveidle");
        Run(0.5f);
        Assert.True(velve.position.y > 2);
    }

    [Fact]
    public void ADeadRunnerComesBackInvincibleUntilItsLastLife()
    {
        Load("benis");
        Run(3.2f);
        // Two lives leave one respawn and then a final death.
        Spawn.lives = 2;
        var death = Find<Hoofscript>("Hoof").deathObject;
        var first = Runner(0).gameObject;
        Drop(death, first.transform.position);
        Run(1 / 60f);
        Assert.Equal(1, Spawn.lives);
        Assert.True(first.GetComponent<Animator>().GetBool("Dead"));
        Run(3.9f);
        // The respawn comes between 3.9 and 4.1 s after death, as a new object replacing the dead
        // one.
        Assert.Same(first, Runner(0).gameObject);
        Run(0.2f);
        var second = Runner(0).gameObject;
        Assert.NotSame(first, second);

        // A second hit right after respawning has to make the sprite blink within a second without
        // taking a life.
        Drop(death, second.transform.position);
        bool hidden = false;
        for (int n = 0; n < 60; n++)
        {
            Run(1 / 60f);
            hidden |= !second.GetComponent<SpriteRenderer>().enabled;
        }
        Assert.True(hidden);
        Assert.Equal(1, Spawn.lives);
        Run(2.1f);
        Assert.True(second.GetComponent<SpriteRenderer>().enabled);
        // About 3.3 s after respawning the blinking has stopped, so this hit takes the last life.
        Drop(death, second.transform.position);
        Run(1 / 60f);
        Assert.Equal(0, Spawn.lives);
        // Instead of respawning, the dead runner is moved under the "huh" object. Its follower
        // goes away and the camera is left with no targets.
        Assert.Same(GameObject.Find("huh").transform, second.transform.parent);
        Run(5);
        Assert.Same(second, Runner(0).gameObject);
        Assert.Null(GameObject.Find("FollowVelve"));
        Assert.Empty(Find<MultipleCamera>("MultipleCamera").targets);
    }

    [Fact]
    public void APowerUpAddsStaminaUpToFull()
    {
        Load("benis");
        Run(0.1f);
        Input.axes["Vertical"] = 1;
        Input.keys.Add(KeyCode.LeftShift);
        // With the 0.3-per-second drain from the sprint test, 1.5 s leaves about 0.55, so reading
        // 0.85 after pickup means about 0.3 was added.
        Run(1.5f);
        Input.axes.Clear();
        var power = GameObject.Find("PowerUp");
        // A copy made before pickup stays far away at (20, 10) until it is moved onto the runner,
        // where it shows the refill stops at 1.
        var second = Object.Instantiate(power, new Vector3(20, 10), Quaternion.identity);
        power.transform.position = Runner(0).position;
        Run(0.1f);
        Assert.Equal(0.85f, Find<Image>("p1stamina").fillAmount, 2);
        Assert.Null(GameObject.Find("PowerUp"));
        Assert.Equal(1, Count("PowerSound(Clone)"));
        second.transform.position = Runner(0).position;
        Run(0.1f);
        Assert.Equal(1, Find<Image>("p1stamina").fillAmount);
    }

    [Fact]
    public void TheHighestRunnerIsDrawnBehind()
    {
        Load("benis", 3);
        Run(0.1f);
        Input.axes["Vertical"] = 1;
        Input.axes["Vertical3"] = -1;
        Run(0.5f);
        // Player 1 moved up, player 2 stayed and player 3 moved down. They must get sorting orders
        // 1, 2 and 3, so the higher a runner is, the lower its order.
        Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(n => Runner(n).GetComponent<SpriteRenderer>().sortingOrder));
    }

    [Fact]
    public void TheHoofChargesWhileRaisedAndStompsOnRelease()
    {
        Load("benis");
        Run(0.1f);
        var hoof = GameObject.Find("Hoof");
        var animator = hoof.GetComponent<Animator>();
        var charge = Find<Image>("HoofCharge");
        // The mouse is aimed at world point (10, 0) through the match camera, and the hoof has to
        // follow it there while the button is held.
        Input.mousePosition = Find<Camera>("MultipleCamera").WorldToScreenPoint(new Vector3(10, 0));
        animator.Play("Hoofraised");
        Input.mouseButtons.Add(0);
        Run(3);
        Assert.True(Vector3.Distance(hoof.transform.position, new Vector3(10, 0)) < 1);
        Assert.Equal(0, charge.fillAmount);
        animator.Play("Hoofraising");
        Run(0.5f);
        // No charge builds during the first 3 s or the 0.5 s in Hoofraising. It only reaches about
        // 0.5 after a further second in Hoofraised.
        Assert.Equal(0, charge.fillAmount);
        animator.Play("Hoofraised");
        Run(1);
        Assert.Equal(0.5f, charge.fillAmount, 1);
        Input.mouseButtons.Clear();
        Run(1 / 60f);
        Assert.True(animator.GetBool("Stomp"));
        // Releasing at half charge gives a stomp speed of about 2 and resets the charge bar to 0.
        Assert.Equal(2, animator.GetFloat("StompSpeed"), 1);
        Assert.Equal(0, charge.fillAmount);

        animator.Play("Hoofgrounded");
        Run(1 / 60f);
        // shakeMultiplier is private, so it is read by reflection.
        var shake = typeof(MultipleCamera).GetField("shakeMultiplier", BindingFlags.NonPublic | BindingFlags.Instance);
        // The landing frame's LateUpdate already took one frame of decay off the shake.
        Assert.Equal(0.22f + 0.12f * 2 - 1.5f / 60, (float)shake.GetValue(Find<MultipleCamera>("MultipleCamera")), 2);
        // Landing spawns exactly one of each effect. The stomp sound is one of two clips, so their
        // counts are summed.
        Assert.All(new[] { Count("Print(Clone)"), Count("QuakeCircle(Clone)", "Quake"), Count("Particles(Clone)"), Count("DeathObject(Clone)", "Death"),
            Count("StompSound1(Clone)") + Count("StompSound2(Clone)") }, n => Assert.Equal(1, n));
        Run(0.5f);
        // Half a second later the counts are unchanged, so the landing did not spawn again on
        // later frames.
        Assert.Equal(1, Count("Print(Clone)"));
        Assert.Equal(1, Count("Particles(Clone)"));
    }

    [Fact]
    public void AfterTheGiantLosesTheHoofLeavesWithoutStomping()
    {
        Load("benis");
        Run(3.3f);
        var hoof = GameObject.Find("Hoof");
        var animator = hoof.GetComponent<Animator>();
        animator.Play("Hoofraised");
        // GiantLose runs while the hoof is raised. Holding and releasing afterwards gives no stomp
        // and no charge.
        Find<Hoofscript>("Hoof").GiantLose();
        Input.mouseButtons.Add(0);
        Run(1);
        Input.mouseButtons.Clear();
        Run(1 / 60f);
        Assert.False(animator.GetBool("Stomp"));
        Assert.Equal(0, Find<Image>("HoofCharge").fillAmount);
        Run(1);
        // Within a second the hoof has risen above 24 units, leaving the arena.
        Assert.True(hoof.transform.position.y > 8 + 2 * 8);
    }

    [Fact]
    public void TheRingScoresWhileItShrinksAndRegrowsWhenARunnerLeaves()
    {
        Load("benis");
        Run(0.1f);
        var ring = GameObject.Find("royalecircles (1)").transform;
        // The ring starts at a random spot within these bounds. Load seeds Random with 1, so the
        // spot is the same in every run.
        Assert.InRange(ring.position.x, -33, 33);
        Assert.InRange(ring.position.y, -14.2f, 17.1f);
        ring.position = Runner(0).position;
        // Thirty seconds on the runner shrinks the ring to a scale of 2.4 to 4. The score passes
        // 20 and the tick sits between 4 and 6.
        Run(30);
        Assert.InRange(ring.localScale.x, 2.4f, 4);
        Assert.True(Spawn.velvetScore > 20);
        Assert.InRange(Spawn.velvetTick, 4, 6);

        int score = Spawn.velvetScore;
        var spot = ring.position;
        // The runner leaves the ring. The tick resets, the score is kept, and the ring grows back,
        // moving somewhere else within 3 s.
        Runner(0).position = new Vector3(25, 14);
        Run(1);
        Assert.Equal(0, Spawn.velvetTick);
        Assert.Equal(score, Spawn.velvetScore);
        Assert.True(ring.localScale.x > 8);
        Run(3);
        Assert.NotEqual(spot, ring.position);
        Assert.True(ring.localScale.x < 17);
    }

    [Fact]
    public void TheMatchCameraFollowsTheLiveFollowersWithinItsBounds()
    {
        Load("benis", 2);
        var camera = GameObject.Find("MultipleCamera").transform;
        Input.axes["Horizontal"] = 1;
        Run(0.18f);
        // After 0.18 s of input the camera has not moved. Later it settles on the midpoint of the
        // two runners.
        Assert.Equal(0, camera.position.x);
        Run(0.5f);
        Input.axes.Clear();
        Assert.True(camera.position.x > 0);
        Run(1);
        Assert.Equal((Runner(0).position.x + Runner(1).position.x) / 2, camera.position.x, 2);

        Find<MultipleCamera>("MultipleCamera").Shake(1);
        float most = 0;
        for (int n = 0; n < 12; n++)
        {
            Run(1 / 60f);
            // The shake is measured as the largest vertical offset over 12 frames. It has to
            // exceed 0.3 and return to 0 within a second.
            most = Mathf.Max(most, System.Math.Abs(camera.position.y));
        }
        Assert.True(most > 0.3f);
        Run(1);
        Assert.Equal(0, camera.position.y, 2);

        Runner(0).position = new Vector3(29, 0);
        Run(1);
        // With a runner at x = 29, the camera stops at 13.2, its right bound.
        Assert.Equal(13.2f, camera.position.x);
        Object.Destroy(GameObject.Find("FollowVelve"));
        Run(2 / 60f);
        // After its follower is destroyed, the camera's targets hold only the remaining follower.
        Assert.Equal(new[] { "FollowOley" }, Find<MultipleCamera>("MultipleCamera").targets.Select(t => t.gameObject.name));
    }

    [Fact]
    public void PrintsFadeAndEffectsAndShadowsFollowTheirTimersAndRunner()
    {
        Load("benis");
        Run(0.1f);
        var hoof = Find<Hoofscript>("Hoof");
        Drop(hoof.printObject, new Vector3(5, 5));
        Drop(hoof.partObject, new Vector3(5, 5));
        var print = GameObject.Find("Print(Clone)").GetComponent<SpriteRenderer>();
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = 1;
        Run(0.9f);
        // For 0.9 s the print stays fully opaque and the particles stay alive. The particles are
        // gone by 1.1 s, and by 1.6 s the print has partly faded.
        Assert.Equal(1, print.color.a);
        Assert.NotNull(GameObject.Find("Particles(Clone)"));
        Run(0.2f);
        Assert.Null(GameObject.Find("Particles(Clone)"));
        Run(0.5f);
        Assert.InRange(print.color.a, 0.1f, 0.99f);
        var shadow = GameObject.Find("Shadow").transform;
        Assert.Equal(GameObject.Find("FollowVelve").transform.position.x, shadow.position.x);
        // The shadow's x tracks the follower, but its y stays at -1 even while the runner moves
        // up.
        Assert.Equal(-1, shadow.position.y);
        Run(4);
        // About 5.6 s after it was dropped, the print has been destroyed.
        Assert.Null(GameObject.Find("Print(Clone)"));
    }
}
