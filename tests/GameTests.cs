// One test a job of the game, through the scenes the start builds, then the rules the jobs rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Each test starts at the menu, with a first GameManager of its own.
    public GameTests()
    {
        // Destroy only marks the object for the end of a frame, so a frame is run to purge the
        // last test's manager. Its static instance is then cleared, so the menu's new manager
        // starts without it.
        if (GameManager.instance != null)
        {
            Object.Destroy(GameManager.instance.gameObject);
            Host.Frame();
        }
        GameManager.instance = null;
        Host.axes.Clear();
        Host.builder = Scenes.Build;
        // LoadScene removes every root object that is not kept and then builds scene 0, so no
        // objects from an earlier test remain.
        SceneManager.LoadScene(0);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
        }
    }

    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// This counts copies and children with the same name, and inactive ones are left out. Unlike
    /// Find, it still counts an object marked destroyed until the frame that purges it.
    /// </summary>
    static int Count(string name) => Host.objects.Count(o => o.name == name && o.activeInHierarchy);
    static float Air() => Find("Air").GetComponent<Slider>().value;
    static Rigidbody2D Body() => Find("Whale").GetComponent<Rigidbody2D>();

    /// <summary>
    /// The extra frame runs the new objects' Start methods before the test touches them.
    /// </summary>
    static void Level()
    {
        SceneManager.LoadScene(1);
        Host.Frame();
    }

    /// <summary>
    /// The pressed key is cleared at the end of this frame, so each call is exactly one boost
    /// press.
    /// </summary>
    static void Boost()
    {
        Host.keys.Add("space");
        Host.Frame();
    }

    static void WaitForFish()
    {
        // This waits for up to 200 frames, which is 4 s.
        for (int i = 0; i < 200 && Count("Fish") == 0; i++)
        {
            Host.Frame();
        }
    }

    /// <summary>
    /// Console output goes to the returned writer, so played sounds and logged errors can be
    /// checked. The output is not set back afterwards.
    /// </summary>
    static StringWriter Log()
    {
        var log = new StringWriter();
        System.Console.SetOut(log);
        return log;
    }

    [Fact]
    public void MenuShowsTheStartScreenAndTheFirstManagerPersists()
    {
        GameManager first = GameManager.instance;
        Assert.NotNull(Find("StartScreen"));
        Assert.Null(Find("VictoryScreen"));
        Assert.Null(Find("GameOverScreen"));
        Level();
        Assert.Same(first, GameManager.instance);
        Assert.Equal(1, Count("GameManager"));
    }

    [Fact]
    public void ButtonsLoadTheScenesAndSetTheScreens()
    {
        StringWriter log = Log();
        GameManager manager = GameManager.instance;
        manager.PlayButtonSound();
        manager.LoadLevel1();
        // 170 frames is 3.4 s and 180 frames is 3.6 s, so the first level has to load between
        // those two times after LoadLevel1.
        Frames(170);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Frames(10);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(Find("StartScreen"));
        GameObject whale = Find("Whale");
        // Both end screens are raised, and then Restart has to reload the level with a new whale
        // and both screens hidden.
        manager.GameOver();
        manager.GameWin();
        manager.Restart();
        Assert.NotSame(whale, Find("Whale"));
        Assert.Null(Find("GameOverScreen"));
        Assert.Null(Find("VictoryScreen"));
        manager.LoadLevel2();
        // Level 2 has to load between 0.9 s (45 frames) and 1.1 s (55 frames) after LoadLevel2.
        Frames(45);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Frames(10);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        manager.BackToMenu();
        Host.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find("StartScreen"));
        manager.ExitGame();
        Assert.True(Host.quit);
        Assert.Contains("Sound: Click", log.ToString());
        Assert.Contains("Sound: Intro", log.ToString());
        // "Scene 2" is how Scene.ToString prints build index 2.
        Assert.Contains("Scene 2", log.ToString());
    }

    [Fact]
    public void LevelFadesInFromBlack()
    {
        Level();
        Assert.True(Find("Fade").GetComponent<RawImage>().color.a > 0.99f);
        // The fade has to be gone between 5.0 s and 5.2 s after the level's first frame.
        Frames(250);
        Assert.NotNull(Find("Fade"));
        Frames(10);
        Assert.Null(Find("Fade"));
    }

    [Fact]
    public void SwimmingPushesTheWhaleAndTurnsItsSprite()
    {
        Level();
        SpriteRenderer sprite = Find("WhaleSprite").GetComponent<SpriteRenderer>();
        AudioSource sound = Find("SwimmingSound").GetComponent<AudioSource>();
        Host.axes["Horizontal"] = -1;
        // While Horizontal is held, the sprite faces left and the swimming sound plays at volume
        // 1. One frame after the axes are released, the volume is 0.
        Frames(5);
        Assert.True(Body().linearVelocity.x < 0);
        Assert.True(sprite.flipX);
        Assert.Equal(1, sound.volume);
        Host.axes["Horizontal"] = 1;
        Frames(20);
        Assert.True(Body().linearVelocity.x > 0);
        Assert.False(sprite.flipX);
        Host.axes.Clear();
        Frames(1);
        Assert.Equal(0, sound.volume);
    }

    [Fact]
    public void BoostSpendsAirSetsGravityPushesAndReleasesABubble()
    {
        Level();
        Host.axes["Vertical"] = 1;
        Boost();
        Frames(1);
        // According to these asserts, one boost leaves 70 air. The eating test below expects 90
        // after two boosts and a bubble, and the capping test expects 100 after one bubble alone.
        Assert.Equal(70, Air());
        Assert.Equal(0.5f, Body().gravityScale, 3);
        Assert.True(Body().linearVelocity.y > 10);
        Assert.True(Find("WhaleSprite").GetComponent<Animator>().GetBool("_Dash"));
    }

    [Fact]
    public void EatingABubbleAddsAirAndTheBubbleGoesAfterHalfASecond()
    {
        Level();
        Boost();
        Boost();
        // This is the placed bubble. The boost copies come later in Host.objects, and the prefab
        // is inactive.
        GameObject bubble = Find("Bubble");
        Host.Touch(Find("Whale"), bubble);
        // The eaten bubble is still there after 0.4 s and gone by 0.6 s.
        Frames(20);
        Assert.Equal(90, Air());
        Assert.False(bubble == null);
        Frames(10);
        Assert.True(bubble == null);
    }

    [Fact]
    public void SpikeEndsTheGameRemovesTheWhaleAndTheCameraShakes()
    {
        Level();
        GameObject whale = Find("Whale");
        // The game-over screen's Animator is checked at once, with no frame in between. The whale
        // has to be gone between 0.9 s and 1.1 s.
        Host.Touch(whale, Find("Spike"));
        Assert.True(Find("GameOverScreen").GetComponent<Animator>().GetBool("moveUI"));
        Frames(45);
        Assert.False(whale == null);
        Frames(10);
        Assert.True(whale == null);
        Transform camera = Camera.main.transform;
        float height = camera.position.y;
        // After the whale is gone the camera shakes. Its x changes from frame to frame within
        // ±0.1, while its y and z stay the same.
        float[] xs = Enumerable.Range(0, 10).Select(_ => { Host.Frame(); return camera.position.x; }).ToArray();
        Assert.All(xs, x => Assert.InRange(x, -0.1f, 0.1f));
        Assert.True(xs.Distinct().Count() > 1);
        Assert.Equal(height, camera.position.y);
        Assert.Equal(-10, camera.position.z);
    }

    [Theory]
    [InlineData("SeaMine", "GameOverScreen")]
    [InlineData("EndZone", "GameOverScreen")]
    [InlineData("Goal", "VictoryScreen")]
    public void WhaleTouchingEndsTheGame(string other, string screen)
    {
        Level();
        Host.Touch(Find("Whale"), Find(other));
        Assert.NotNull(Find(screen));
    }

    [Fact]
    public void EndZoneRemovesBubblesAfterHalfASecondAndOthersAfterFour()
    {
        Level();
        GameObject endZone = Find("EndZone"), bubble = Find("Bubble"), spike = Find("Spike");
        // The spike does nothing itself, so the EndZone's timers are what the test measures. The
        // bubble goes between 0.4 s and 0.6 s. The spike survives 0.6 s and is gone by 4.1 s (205
        // frames).
        Host.Touch(bubble, endZone);
        Host.Touch(spike, endZone);
        Frames(20);
        Assert.False(bubble == null);
        Frames(10);
        Assert.True(bubble == null);
        Assert.False(spike == null);
        Frames(175);
        Assert.True(spike == null);
    }

    [Fact]
    public void CameraFollowsTheWhaleDownAndOtherwiseSinks()
    {
        Level();
        Transform camera = Camera.main.transform, whale = Find("Whale").transform;
        Frames(20);
        Assert.True(whale.position.y < 0);
        // While the whale sinks, the camera's y matches it exactly. Once the whale is 5 units
        // above, the camera sinks by itself, 0.2 in 10 frames, which is 1 unit per second,
        // matching the baseSpeed of 1.
        Assert.Equal(whale.position.y, camera.position.y);
        whale.position = new Vector3(0, camera.position.y + 5, 0);
        float height = camera.position.y;
        Frames(10);
        Assert.Equal(height - 0.2f, camera.position.y, 3);
    }

    [Fact]
    public void WhaleIsFatWhileMoreThanOneUnitAboveTheCamera()
    {
        Level();
        Transform whale = Find("Whale").transform;
        Animator animator = Find("WhaleSprite").GetComponent<Animator>();
        // 1.5 units above the camera has to count as fat, and 0.5 units above has to count as not
        // fat.
        whale.position = new Vector3(0, Camera.main.transform.position.y + 1.5f, 0);
        Host.Frame();
        Assert.True(animator.GetBool("_IsFat"));
        whale.position = new Vector3(0, Camera.main.transform.position.y + 0.5f, 0);
        Host.Frame();
        Assert.False(animator.GetBool("_IsFat"));
    }

    [Fact]
    public void FreshBubblesWaitThenRisePopOnSpikesAndGoOnAnyContact()
    {
        Level();
        Boost();
        Boost();
        // Skip(1) drops the placed bubble, which comes first in Host.objects, and leaves the two
        // copies released by the boosts.
        GameObject[] bubbles = Host.objects.Where(o => o.name == "Bubble" && o.activeInHierarchy).Skip(1).ToArray();
        GameObject spike = Find("Spike");
        // A copy touching a spike in its first frame has to survive. After 30 more frames it has
        // risen; a spike then pops it, and other contacts remove it without the pop flag.
        Host.Touch(bubbles[0], spike);
        Host.Frame();
        Assert.False(bubbles[0] == null);
        float height = bubbles[0].transform.position.y;
        Frames(30);
        Assert.True(bubbles[0].transform.position.y > height);
        Host.Touch(bubbles[0], spike);
        Host.Touch(bubbles[1], Find("SeaMine"));
        Assert.True(bubbles[0].GetComponent<Animator>().GetBool("_PopBubble"));
        Assert.False(bubbles[1].GetComponent<Animator>().GetBool("_PopBubble"));
        Host.Frame();
        Assert.True(bubbles[0] == null && bubbles[1] == null);
    }

    [Fact]
    public void SpawnersPutObjectsByTheCameraEveryDelayAndContactsSwitchThem()
    {
        // The test stays in the menu. The expected y of -3 and the x range of ±5 match the
        // camera's y of 3 with the verticalOffset of -6 and half the horizontalRange of 10 set in
        // Scenes.Menu.
        Camera.main.transform.position = new Vector3(0, 3, -10);
        WaitForFish();
        Transform fish = Find("Fish").transform;
        Assert.Equal(-3, fish.position.y);
        Assert.InRange(fish.position.x, -5, 5);
        // The next fish comes after the 2 s delay: there is still one at 95 frames and there are
        // two by 105 frames.
        Frames(95);
        Assert.Equal(1, Count("Fish"));
        Frames(10);
        Assert.Equal(2, Count("Fish"));
        // The Spawners survive the load as children of the kept manager. Each contact with the
        // switch toggles them.
        Level();
        GameObject trigger = Find("SpawnTrigger"), spawnSwitch = Find("SpawnSwitch");
        Host.Touch(trigger, spawnSwitch);
        Assert.Null(Find("Spawners"));
        Host.Touch(trigger, spawnSwitch);
        Assert.NotNull(Find("Spawners"));
    }

    [Fact]
    public void SingleSpawnAddsOneUnderTheCameraOrUnderItself()
    {
        Level();
        GameObject trigger = Find("SpawnTrigger"), single = Find("SingleSpawn");
        Host.Touch(trigger, single);
        Assert.Same(Camera.main.transform, Find("Jellyfish").transform.parent);
        // With isLinkedToCam set to false, the second jellyfish goes under SingleSpawn itself. It
        // is the newest object, hence Last.
        Scenes.Set(single.GetComponent<SingleSpawnLogic>(), "isLinkedToCam", false);
        Host.Touch(trigger, single);
        Assert.Equal(2, Count("Jellyfish"));
        Assert.Same(single.transform, Host.objects.Last().transform.parent);
    }

    [Fact]
    public void DolphinsComeAfterASecondThenEveryIntervalAndGoAtB()
    {
        Level();
        // No dolphin exists at 0.9 s, and one is expected by 1.1 s. It is near B after another 2
        // s, gone 0.4 s later, and replaced within the next 0.6 s.
        Frames(45);
        Assert.Null(Find("Dolphin"));
        Frames(10);
        GameObject dolphin = Find("Dolphin");
        Frames(100);
        Assert.InRange(dolphin.transform.position.x, 2, 5);
        Frames(20);
        Assert.True(dolphin == null);
        Frames(30);
        Assert.NotNull(Find("Dolphin"));
    }

    [Fact]
    public void OceanAssetsSpawnerPutsOnePrefabAtItsBoxCentreOrLogsAnError()
    {
        StringWriter log = Log();
        Level();
        Transform ocean = Find("OceanAssets").transform;
        // Exactly one child is expected, picked from the two prefabs and placed at the box centre
        // in world space.
        GameObject spawned = Assert.Single(Host.objects, o => ReferenceEquals(o.transform.parent, ocean));
        Assert.Contains(spawned.name, new[] { "Coral", "Seaweed" });
        Assert.Equal(-4, spawned.transform.position.x);
        Assert.Equal(-19, spawned.transform.position.y);
        // "Bare" has no BoxCollider and "Empty" has no prefabs. Each spawner has to report its
        // problem through Debug.LogError, which adds the "Error: " prefix.
        new GameObject("Bare").AddComponent<OceanAssetsSpawner>();
        var empty = new GameObject("Empty");
        empty.AddComponent<BoxCollider>();
        empty.AddComponent<OceanAssetsSpawner>();
        Host.Frame();
        Assert.Contains("Error: Bare is missing a BoxCollider component.", log.ToString());
        Assert.Contains("Error: No prefabs assigned", log.ToString());
    }

    [Fact]
    public void MoversSwingRiseAndSwimAtASpeedInTheirRange()
    {
        Transform title = Find("Title").transform;
        Host.Frame();
        // After one frame the title's y has to be sin of the time times 0.5, with x unchanged.
        Assert.Equal(Mathf.Sin(Time.time) * 0.5f, title.position.y, 4);
        Assert.Equal(0, title.position.x);
        WaitForFish();
        Transform fish = Find("Fish").transform;
        Host.Frame();
        float x = fish.position.x;
        Frames(10);
        // 10 frames are 0.2 s. At a speed between 1 and 2 the fish moves 0.2 to 0.4, and the
        // bounds are widened slightly for rounding.
        Assert.InRange(fish.position.x - x, 0.199f, 0.401f);
    }

    [Fact]
    public void BoostReleasesMoreBubblesAsAirRunsLowAndNeedsMoreAirThanItsCost()
    {
        Level();
        CharacterController whale = Find("Whale").GetComponent<CharacterController>();
        // At a cost of 15 each, the five boosts release 1, 1, 2, 3 and 4 bubbles as the air falls.
        Scenes.Set(whale, "boostCost", 15);
        // The air left after each boost: 65, 50, 35, 20, 5.
        foreach (int released in new[] { 1, 1, 2, 3, 4 })
        {
            int before = Count("Bubble");
            Boost();
            Assert.Equal(released, Count("Bubble") - before);
        }
        Scenes.Set(whale, "boostCost", 5);
        int bubbles = Count("Bubble");
        // With 5 air and a cost of 5, the boost does nothing: no bubble is released and the air
        // stays at 5.
        Boost();
        Assert.Equal(bubbles, Count("Bubble"));
        Assert.Equal(5, Air());
    }

    [Fact]
    public void AirIsCappedAndGravityHasNoLiftWhenNegative()
    {
        Level();
        Host.Touch(Find("Whale"), Find("Bubble"));
        Host.Frame();
        Assert.Equal(100, Air());
        // At full air, the gravity scale is expected to be -0.8.
        Assert.Equal(-0.8f, Body().gravityScale, 3);
    }
}
