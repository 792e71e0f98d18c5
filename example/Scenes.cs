// The game's scenes, built in code from its own components as Unity would load them: 0 is the
// menu, 1 and 2 are the levels. Art and sounds are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Index 0 builds the menu, and any other index, 2 included, builds the same level.
    /// </summary>
    public static void Build(int buildIndex)
    {
        if (buildIndex == 0)
        {
            Menu();
        }
        else
        {
            Level();
        }
    }

    /// <summary>
    /// The screens and the random spawners are the manager's children, so they persist with it.
    /// </summary>
    public static void Menu()
    {
        // The camera sits at z -10. It is a plain Camera with no controller, so the menu view does
        // not move.
        Make("Camera", 0, 0, -10).AddComponent<Camera>();
        Set(Make("Title").AddComponent<Sinemove>(), "speed", 0.5f);
        GameObject manager = Make("GameManager");
        GameObject spawners = Make("Spawners", parent: manager);
        // The Fish is a prefab and is kept inactive. It gets no Awake here, because AddComponent
        // sends Awake only to active objects. Its copies are made active.
        GameObject fish = Make("Fish", parent: spawners, active: false);
        Set(fish.AddComponent<SimpleMoveScript>(), "speedRange", new[] { 1f, 2f }, "moveDirection", new Vector2(1, 0));
        // Set assigns each value by field name. The fish prefab goes to the spawner as the object
        // it copies, with a delay of 2 s.
        Set(spawners.AddComponent<ObjectSpawner>(), "objectToSpawn", fish, "spawnDelay", 2f, "horizontalRange", 10f, "verticalOffset", -6f);
        // The StartScreen starts active. The victory and game-over screens start inactive, and
        // each has its own Animator.
        Set(manager.AddComponent<GameManager>(), "buttonSource", manager.AddComponent<AudioSource>(), "buttonClips", Clips("Click"),
            "introClip", Clips("Intro")[0], "startUI", Make("StartScreen", parent: manager), "randomSpawners", spawners,
            "victoryUI", Make("VictoryScreen", parent: manager, active: false).AddComponent<Animator>().gameObject,
            "gameOverUI", Make("GameOverScreen", parent: manager, active: false).AddComponent<Animator>().gameObject);
    }

    /// <summary>
    /// Each level makes a GameManager of its own. Even so, the tests expect only one GameManager to
    /// remain after the load: the one made at the menu.
    /// </summary>
    public static void Level()
    {
        Make("GameManager").AddComponent<GameManager>();

        // The bubble prefab: inactive and tagged "Bubble". It is handed to the CharacterController
        // below, which copies it on a boost.
        GameObject bubble = Make("Bubble", active: false, tag: "Bubble");
        bubble.AddComponent<Collider2D>();
        bubble.AddComponent<Animator>();
        bubble.AddComponent<PopBubble>();
        bubble.AddComponent<BubbleLogic>();
        bubble.AddComponent<GoUpY>().speed = 1f;

        GameObject whale = Make("Whale", tag: "Player");
        // With the stub's step, a damping of 1 divides the velocity by 1.02 each 0.02 s frame. A
        // gravityScale of 0.1 takes about 0.02 off the y velocity per frame.
        Rigidbody2D body = whale.AddComponent<Rigidbody2D>();
        body.gravityScale = 0.1f;
        body.linearDamping = 1f;
        whale.AddComponent<Collider2D>();
        GameObject sprite = Make("WhaleSprite", parent: whale);
        sprite.AddComponent<Animator>();
        sprite.AddComponent<SpriteRenderer>();
        // Four spawn points are made at x -1.5, -0.5, 0.5 and 1.5, one unit up. The whale is at
        // the origin, so these world positions are also their offsets from the whale once they are
        // parented to it.
        Set(whale.AddComponent<CharacterController>(), "speed", 150f, "boostUpPower", 1f, "airSlider", Make("Air").AddComponent<Slider>(),
            "bubble", bubble, "bubblespawnpoint", Enumerable.Range(0, 4).Select(i => Make("BubbleSpawn", i - 1.5f, 1, parent: whale).transform).ToArray(),
            "audioSource", whale.AddComponent<AudioSource>(), "swimmingSource", Make("SwimmingSound", parent: whale).AddComponent<AudioSource>(),
            "consumeClips", Clips("Gulp"), "dashClips", Clips("Dash"), "deathClip", Clips("Death")[0]);

        GameObject camera = Make("Camera", 0, 0, -10);
        camera.AddComponent<Camera>();
        // CameraController is given the whale's transform to follow.
        Set(camera.AddComponent<CameraController>(), "player", whale.transform, "baseSpeed", 1f);
        // EndZone, 6 units above the camera, and SpawnTrigger, 6 below it, are the camera's
        // children, so they keep those offsets as the camera moves.
        GameObject endZone = Make("EndZone", 0, 6, parent: camera);
        endZone.AddComponent<Collider2D>();
        Set(endZone.AddComponent<EndZone>(), "audioSource", endZone.AddComponent<AudioSource>(), "audioClips", Clips("Pop"));
        Make("SpawnTrigger", 0, -6, parent: camera, tag: "Spawn").AddComponent<Collider2D>();

        GameObject fade = Make("Fade");
        // The RawImage starts with alpha 1, so the level opens fully black.
        Set(fade.AddComponent<LoadIn>(), "fadeToBlack", fade.AddComponent<RawImage>());

        // A bubble already placed in the level. Because the prefab is inactive and this one is
        // made earlier than any copy, Find("Bubble") returns this one.
        Make("Bubble", 2, -4, tag: "Bubble").AddComponent<Collider2D>();
        Make("Spike", -3, -8, tag: "Spike").AddComponent<Collider2D>();
        // The Goal is recognised by its "Poop" tag.
        Make("Goal", 0, -40, tag: "Poop").AddComponent<Collider2D>().gameObject.AddComponent<WinLogic>();
        Make("SeaMine", 3, -12).AddComponent<Collider2D>().gameObject.AddComponent<SeaMine>();

        GameObject pointA = Make("PointA", -5, -10), pointB = Make("PointB", 5, -10);
        GameObject dolphin = Make("Dolphin", active: false);
        dolphin.AddComponent<Rigidbody2D>().gravityScale = 0;
        dolphin.AddComponent<Animator>();
        // The dolphin prefab is inactive and has no gravity. It patrols from PointA at x -5 to
        // PointB at x 5.
        Set(dolphin.AddComponent<DolphinPatrol>(), "pointA", pointA, "pointB", pointB, "speed", 4f);
        GameObject dolphins = Make("Dolphins");
        Make("DolphinSound", parent: dolphins).AddComponent<AudioSource>();
        Set(dolphins.AddComponent<DolphinSpawnManager>(), "projectilePrefabs", new[] { dolphin }, "spawnPoint", pointA.transform,
            "spawnInterval", 3f, "shootSounds", Clips("Whistle"));

        GameObject ocean = Make("OceanAssets", -4, -20);
        // The box centre sits one unit above the object. The tests expect the spawned asset at
        // (-4, -19), which is the object's (-4, -20) plus this centre.
        ocean.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        ocean.AddComponent<OceanAssetsSpawner>().prefabs = new List<GameObject> { Make("Coral", active: false), Make("Seaweed", active: false) };

        // With isLinkedToCam set to true, the tests expect the jellyfish to be placed under the
        // camera.
        Set(Make("SingleSpawn", 0, -15).AddComponent<Collider2D>().gameObject.AddComponent<SingleSpawnLogic>(),
            "spawnPrefab", Make("Jellyfish", 0, -3, active: false), "isLinkedToCam", true);
        Make("SpawnSwitch", 0, -25).AddComponent<Collider2D>().gameObject.AddComponent<RandomSpawningLogic>();
    }

    /// <summary>
    /// Stands in for the inspector: sets each named field to the value after it.
    /// </summary>
    public static T Set<T>(T component, params object[] fieldsAndValues)
    {
        // The arguments are read in pairs of a field name and a value. A name that typeof(T) lacks
        // makes GetField return null and throws. An odd count throws on the missing value. A value
        // of the wrong type makes SetValue throw.
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
        {
            typeof(T).GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, fieldsAndValues[i + 1]);
        }
        return component;
    }

    /// <summary>
    /// An object at a world position; a prefab is kept inactive.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        // The position is set before the parent. The parent setter keeps the world position, so x,
        // y and z are always world coordinates, even for children.
        made.transform.position = new Vector3(x, y, z);
        made.transform.parent = parent?.transform;
        // The active flag is set before any component is added, so an inactive prefab's components
        // never get Awake here.
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Each clip is a new object that has only its name. A sound played with it prints that name.
    /// </summary>
    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();
}
