/*
 * Builds the four scenes the game loads by name. Register puts a builder for each into
 * Engine.scenes, and Engine's load runs that builder after clearing the objects not kept, then
 * wakes whatever it made. Main's builder makes the camera with its scripts, the inactive "game"
 * and "re" groups holding the in-game and ending UI, and gaze targets placed by Ahead around
 * gazePoint. It wires the shared gun, textures and texts into StartCamera, Player and ReStart.
 * Target, Button and Part create the targets, buttons and UI parts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build settings: the four scenes built as their Unity scenes hold them, fields set as the
/// Inspector sets them. Textures are blank placeholders; the gaze targets sit on a circle around the
/// point where the camera stops in the "show" trigger, at StartYaw, RestartYaw and ShaiYaw.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This is where the camera stops, inside the "show" trigger, and the buttons and the boss are
    /// laid out around it, so moving it moves them all.
    /// </summary>
    public static readonly Vector3 gazePoint = new Vector3(0, 0, 5);
    /// <summary>
    /// These are degrees about y from straight ahead (+z). StartYaw 30 puts the start button at
    /// Ahead(30, 10) = (5, 0, 13.66).
    /// </summary>
    public const float StartYaw = 30, RestartYaw = -30, ShaiYaw = -60;

    public static void Register()
    {
        Engine.scenes["Start"] = () =>
        {
            // LoadParams keeps "Global" across loads through DontDestroyOnLoad in its Awake, so
            // its values outlive this scene.
            new GameObject("Global").AddComponent<LoadParams>();
            new GameObject("enter").AddComponent<StartLoad>();
        };
        Engine.scenes["Intro"] = () =>
        {
            Intro intro = new GameObject("intro").AddComponent<Intro>();
            intro.P1 = Part<Image>("P1", null).gameObject;
            intro.P2 = Part<Image>("P2", null).gameObject;
        };
        Engine.scenes["Ani"] = () =>
        {
            GameObject ani = new GameObject("ani");
            // Normalized time is time divided by length, so with length 2 it reaches 1 after 2
            // seconds of frames.
            ani.AddComponent<Animator>().length = 2;
            ani.AddComponent<AniLoad>();
        };
        Engine.scenes["Main"] = BuildMain;
    }

    static void BuildMain()
    {
        GameObject camera = new GameObject("camera");
        Camera cam = camera.AddComponent<Camera>();
        camera.AddComponent<Collider>();
        // A disabled script gets no Awake or OnEnable when the scene wakes, and enabling it later
        // sends only OnEnable.
        camera.AddComponent<MouseLook>().enabled = false;
        camera.AddComponent<GyroController>().enabled = false;
        StartCamera title = camera.AddComponent<StartCamera>();
        Player player = camera.AddComponent<Player>();
        player.enabled = false;
        ReStart end = camera.AddComponent<ReStart>();
        end.enabled = false;
        // The same two textures go to StartCamera, Player and ReStart, and their names are what
        // the example prints as reticles.
        Texture focus = new Texture { name = "focus" }, focusA = new Texture { name = "focusA" };

        // Its radius of 1 plus the camera's 0.5 fires OnTriggerEnter once the camera is within 1.5
        // of gazePoint. Because the camera stands inside it, the gaze raycast skips it, as it
        // skips the camera's own collider.
        Target("show", "show", gazePoint, 1).isTrigger = true;

        GameObject gameStart = new GameObject("gameStart"), game = new GameObject("game"), re = new GameObject("re");
        // Inactive groups hide their children from Find and FindObjectsOfType and keep them from
        // being woken at load.
        game.SetActive(false);
        re.SetActive(false);
        title.focus = focus;
        title.focusA = focusA;
        title.ui = Part<Image>("ui", gameStart).gameObject;
        title.realUI = Button("start", StartYaw, gameStart);
        title.cam = cam;
        title.c1 = Part<Text>("title c1", gameStart);
        title.c2 = Part<Text>("title c2", gameStart);
        title.gameStart = gameStart;
        title.game = game;
        title.cams = camera;
        // One gun object is shared by StartCamera, Player and ReStart, with gun2 and bulletPos
        // under it.
        title.gun = new GameObject("gun");

        player.cam = cam;
        player.cams = camera;
        player.gun = title.gun;
        player.gun2 = new GameObject("gun2");
        player.gun2.transform.parent = player.gun.transform;
        player.gun2.AddComponent<Animator>();
        player.bullet = new GameObject("bullet");
        player.bulletPos = new GameObject("bulletPos");
        player.bulletPos.transform.parent = player.gun.transform;
        player.t1 = Part<Text>("money t1", game);
        player.t2 = Part<Text>("money t2", game);
        player.time1 = Part<Text>("time1", game);
        player.time2 = Part<Text>("time2", game);
        player.c1 = Part<Text>("combo c1", game);
        player.c2 = Part<Text>("combo c2", game);
        player.ds1 = Part<Text>("ds1", game);
        player.ds2 = Part<Text>("ds2", game);
        player.focus = focus;
        player.g = new GameObject("GlobalScripts").AddComponent<GlobalScripts>();
        player.re = re;
        player.sc1 = Part<Text>("score sc1", re);
        player.sc2 = Part<Text>("score sc2", re);
        player.ends = new[] { new GameObject("ending0"), new GameObject("ending1"), new GameObject("ending2") };
        foreach (GameObject ending in player.ends) ending.SetActive(false);
        player.boss = Target("boss", "Untagged", Ahead(0, 25), 3).gameObject.AddComponent<Boss>();

        end.focus = focus;
        end.focusA = focusA;
        end.cam = cam;
        end.c1 = Part<Text>("end c1", re);
        end.c2 = Part<Text>("end c2", re);
        end.p1 = Part<Image>("p1", re).gameObject;
        end.p2 = Part<Image>("p2", re).gameObject;
        player.name1 = new[] { Part<Image>("title0 p1", end.p1), Part<Image>("title1 p1", end.p1), Part<Image>("title2 p1", end.p1) };
        player.name2 = new[] { Part<Image>("title0 p2", end.p2), Part<Image>("title1 p2", end.p2), Part<Image>("title2 p2", end.p2) };
        end.gun = player.gun;
        Button("restart", RestartYaw, re);
        Button("shai", ShaiYaw, re);

        end.share = new GameObject("share").AddComponent<TestShare>();
        end.share.p = player;
    }

    /// <summary>The point at that yaw and distance from where the camera stops.</summary>
    static Vector3 Ahead(float yaw, float distance)
    {
        // UnityEngine.Vector3 has no + here, so the sum is done in System.Numerics and converted
        // back. Ahead(0, 25) gives (0, 0, 30).
        return (System.Numerics.Vector3)gazePoint + Quaternion.Euler(0, yaw, 0) * new Vector3(0, 0, distance);
    }

    static Collider Target(string name, string tag, Vector3 position, float radius)
    {
        GameObject target = new GameObject(name) { tag = tag };
        target.transform.position = position;
        Collider collider = target.AddComponent<Collider>();
        collider.radius = radius;
        return collider;
    }

    /// <summary>A gaze button: its tag is its name, at that yaw from where the camera stops.</summary>
    static GameObject Button(string name, float yaw, GameObject parent)
    {
        GameObject button = Target(name, name, Ahead(yaw, 10), 2).gameObject;
        button.transform.parent = parent.transform;
        button.AddComponent<Image>();
        return button;
    }

    /// <summary>A UI part (Text or Image) under parent, or at the root when parent is null.</summary>
    static T Part<T>(string name, GameObject parent) where T : Component, new()
    {
        GameObject part = new GameObject(name);
        part.transform.parent = parent == null ? null : parent.transform;
        return part.AddComponent<T>();
    }
}
