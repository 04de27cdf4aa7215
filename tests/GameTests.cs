/*
 * Plays the game's scenes frame by frame in fixed 0.1-second steps, turning the camera through the
 * "Mouse X" axis and asserting on component state and on console output captured in log. Every
 * test gets a fresh instance, so the constructor resets the static engine and redirects the
 * console before each one. Helpers build on one another: Look feeds the change from the tracked
 * yaw and then lets time pass, Title gets to Main's revealed title, and EndScreen plays a whole
 * round from there. Start must load before Main because loading Start resets GlobalParams.mode.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game played on example/'s scenes as a user would, one short test per feature.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Every helper advances time in frames of this length, so Frames(1) plays ten frames.
    /// </summary>
    const float Step = 0.1f;
    /// <summary>
    /// Receives everything written to Console once the constructor redirects it; tests split it
    /// into lines to find printed messages.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// The heading the test last turned to, starting at 0; the axis only carries a change, so Look
    /// sends the difference from this.
    /// </summary>
    float yaw;

    public GameTests()
    {
        Engine.Reset();
        Scenes.Register();
        Console.SetOut(log);
    }

    static void Frames(float seconds)
    {
        // Stops half a step early so float drift can't add a frame: Frames(3.0f) plays exactly 30
        // frames even if t lands on 2.9999 after 30 additions.
        for (float t = 0; t < seconds - Step / 2; t += Step) Engine.Frame(Step);
    }

    /// <summary>Plays frames until the condition holds; false when it did not within maxSeconds.</summary>
    static bool Until(Func<bool> condition, float maxSeconds = 100)
    {
        // The condition is checked before every frame and once more on return, so a condition that
        // turns true on the last frame still counts; the default allows at most 1000 frames.
        for (float t = 0; t < maxSeconds && !condition(); t += Step) Engine.Frame(Step);
        return condition();
    }

    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        // One frame is played so callers can look up the loaded scene's objects right away.
        Engine.Frame(Step);
    }

    static T Find<T>(string name) where T : Component
    {
        // Resolves the object on each call, so after a reload it returns the new scene's
        // component.
        return GameObject.Find(name).GetComponent<T>();
    }

    static Player Player { get { return Find<Player>("camera"); } }

    void Look(float target, float seconds)
    {
        // From yaw 0, Look(StartYaw) sends +StartYaw and a later Look(0) sends -StartYaw; the axis
        // is set for one frame only, and the remaining seconds play with no input.
        Input.axes["Mouse X"] = target - yaw;
        yaw = target;
        Engine.Frame(Step);
        Input.axes.Clear();
        Frames(seconds - Step);
    }

    /// <summary>Main's title in that mode, with the camera moved into the "show" trigger.</summary>
    static void Title(int mode = 0)
    {
        Load("Start");
        // Must come after loading Start, which resets mode to 0, and before Main reads it.
        GlobalParams.mode = mode;
        Load("Main");
        Engine.Frame(Step);
        // Moving into the trigger reveals the title UI one frame later, as
        // ShowRevealsTheTitleAndTurnsOnLookControl shows.
        GameObject.Find("camera").transform.position = Scenes.gazePoint;
        Engine.Frame(Step);
    }

    void EndScreen()
    {
        Title();
        // 3.1 s of gaze outlasts the 3-second countdown and starts the round; Until then waits for
        // the ending.
        Look(Scenes.StartYaw, 3.1f);
        Assert.True(Until(() => Find<ReStart>("camera").enabled));
    }

    static string[] Reticles()
    {
        // Formats each drawn texture as name@centreX,centreY; a rect at x 460 with width 40 gives
        // 480.
        return GUI.drawn.Select(d => d.texture.name + "@" + (d.rect.x + d.rect.width / 2) + "," + (d.rect.y + d.rect.height / 2)).ToArray();
    }

    [Fact]
    public void StartLoadEntersIntro()
    {
        Load("Start");
        Find<StartLoad>("enter").EnterNext();
        Engine.Frame(Step);

        Assert.Equal("Intro", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("intro"));
    }

    [Theory]
    [InlineData(0, "P1")]
    [InlineData(1, "P2")]
    public void IntroShowsThePanelOfTheModeAndLoadsAni(int mode, string panel)
    {
        Load("Start");
        GlobalParams.mode = mode;
        Load("Intro");
        Engine.Frame(Step);
        // Only the mode's panel exists: mode 0 gives P1, mode 1 gives P2.
        Assert.Equal(new[] { panel }, Object.FindObjectsOfType<Image>().Select(i => i.gameObject.name));

        Find<Intro>("intro").StartLoad();
        Engine.Frame(Step);
        Assert.Equal("Ani", Application.loadedLevelName);
    }

    [Fact]
    public void AniLoadsMainOnceItsAnimationHasPlayedThrough()
    {
        Load("Start");
        Load("Ani");
        Frames(1.5f);
        Assert.Equal("Ani", Application.loadedLevelName);

        Frames(1);
        Assert.Equal("Main", Application.loadedLevelName);
        // "aa" is printed exactly once while Ani plays through.
        Assert.Single(log.ToString().Split('\n'), line => line.Trim() == "aa");
    }

    [Fact]
    public void LoadParamsReadsTheSettingsAndGlobalOutlivesTheLoads()
    {
        // Set to 1 first to show that loading Start puts it back to 0.
        GlobalParams.mode = 1;
        Load("Start");
        LoadParams settings = Find<LoadParams>("Global");
        Assert.Equal(0, GlobalParams.mode);
        Assert.Equal(0.5f, settings.shottime);
        Assert.Equal(new[] { 2, 3, 4, 5, 6 }, settings.combos);

        Load("Main");
        // The same instance after loading Main shows the Global object survives scene loads.
        Assert.Same(settings, Find<LoadParams>("Global"));
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsPlayer, true)]
    [InlineData(RuntimePlatform.Android, false)]
    public void ShowRevealsTheTitleAndTurnsOnLookControl(RuntimePlatform platform, bool mouse)
    {
        // Set before loading so the look controllers are chosen for it: mouse on WindowsPlayer,
        // gyro on Android.
        Application.platform = platform;
        Load("Start");
        Load("Main");
        Engine.Frame(Step);
        StartCamera title = Find<StartCamera>("camera");
        Assert.False(title.realUI.activeSelf);

        GameObject.Find("camera").transform.position = Scenes.gazePoint;
        Engine.Frame(Step);
        Assert.True(title.ui.activeSelf && title.realUI.activeSelf);
        Assert.Equal(mouse, Find<MouseLook>("camera").enabled);
        Assert.Equal(!mouse, Find<GyroController>("camera").enabled);
    }

    [Fact]
    public void GazeOnStartCountsDownAndStartsTheRound()
    {
        Title();
        StartCamera title = Find<StartCamera>("camera");
        // The digits alternate between c1 and c2: "3" at 0.5 s, "2" at 1.5 s, "1" at 2.5 s, and
        // the round starts after 3 s.
        Look(Scenes.StartYaw, 0.5f);
        Assert.Equal("3", title.c1.text);
        Frames(1);
        Assert.Equal("2", title.c2.text);
        Frames(1);
        Assert.Equal("1", title.c1.text);
        Assert.False(Player.enabled);

        Frames(1.1f);
        Assert.True(Player.enabled && Player.gun.activeSelf && title.game.activeSelf);
        Assert.False(title.enabled || title.gameStart.activeSelf);
    }

    [Fact]
    public void LookingAwayFromStartResetsTheCountdown()
    {
        Title();
        StartCamera title = Find<StartCamera>("camera");
        Look(Scenes.StartYaw, 2.5f);
        // One frame facing away hides the counter, and gazing again starts over at "3".
        Look(0, Step);
        Assert.False(title.c1.gameObject.activeSelf);

        Look(Scenes.StartYaw, 0.5f);
        Assert.Equal("3", title.c1.text);
    }

    [Fact]
    public void RoundFiresOnShotTimeAndShowsMoneyAndCombos()
    {
        Title();
        Look(Scenes.StartYaw, 3.1f);
        // 3.1 + 2.9 = 6 s into the test, nothing has fired and the clock is empty; by 6.3 s the
        // clock shows 1:29.
        Frames(2.9f);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "bullet(Clone)");
        Assert.Equal("", Player.time1.text);

        Frames(0.3f);
        Assert.Equal("时间：1:29", Player.time1.text);
        Frames(6);
        int shots = Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "bullet(Clone)");
        // With a shot time of 0.5 s and 0.1-second frames, shots come every 0.5 to 0.6 s, so 6 s
        // gives 10 to 12 bullets.
        Assert.InRange(shots, 6 / (0.5f + Step), 6 / 0.5f);
        Assert.Equal("gun-shot", Player.gun2.GetComponent<Animator>().state);

        Player.money = 4321;
        GlobalScripts scripts = Find<GlobalScripts>("GlobalScripts");
        // 35 combos show X3 and 100 show X6; 10 hides the counter, whose text stays X2.
        foreach ((int combos, string shown) in new[] { (35, "X3"), (100, "X6"), (10, null) })
        {
            scripts.combos = combos;
            Engine.Frame(Step);
            Assert.Equal("4321￥红包", Player.t2.text);
            Assert.Equal(shown != null, Player.c1.gameObject.activeSelf);
            Assert.Equal(shown ?? "X2", Player.c1.text);
        }
    }

    [Fact]
    public void ClockShowsMinutesSecondsAndTheLastThree()
    {
        Title();
        Look(Scenes.StartYaw, 3.1f);
        // time1 and time2 are checked at separate moments; ds1 then appears only for the last
        // three seconds.
        Assert.True(Until(() => Player.time1.text == "时间：1:05"));
        Assert.True(Until(() => Player.time2.text == "时间：0:09"));
        Assert.False(Player.ds1.gameObject.activeSelf);
        foreach (string count in new[] { "3", "2", "1" })
            Assert.True(Until(() => Player.ds1.gameObject.activeSelf && Player.ds1.text == count));

        Assert.True(Until(() => Player.ends[0].activeSelf));
        Frames(2);
        Assert.Equal("时间：0:00", Player.time1.text);
    }

    [Theory]
    [InlineData(3299999, 0)]
    [InlineData(3300000, 1)]
    [InlineData(4000000, 2)]
    public void EndingPlaysTheTierOfTheMoneyThenTheEndScreen(int money, int tier)
    {
        Title();
        Look(Scenes.StartYaw, 3.1f);
        Player player = Player;
        player.money = money;
        Assert.True(Until(() => player.ends[tier].activeSelf));
        Assert.False(player.re.activeSelf);

        // The tier ending shows for about 3 s before the end screen replaces it and stops Player.
        Frames(3.2f);
        Assert.False(player.ends[tier].activeSelf || player.enabled);
        Assert.True(player.re.activeSelf && Find<ReStart>("camera").enabled);
        Assert.Equal(money.ToString(), player.sc1.text);
        // Only the earned tier's pair of names is visible.
        for (int i = 0; i < 3; i++) Assert.Equal(i == tier, player.name1[i].gameObject.activeSelf && player.name2[i].gameObject.activeSelf);
    }

    [Fact]
    public void EndScreenSharesOnShaiAndRestartsOnRestart()
    {
        EndScreen();
        GameObject camera = GameObject.Find("camera");
        Look(Scenes.ShaiYaw, 3.3f);
        // Holding the gaze on Shai for 3.3 s opens the share menu once.
        Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("share menu"));

        Look(Scenes.RestartYaw, 3.2f);
        // Restart reloads Main, so the camera is a new object.
        Assert.NotSame(camera, GameObject.Find("camera"));
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void LookingAwayFromAnEndTargetResetsTheCountdown()
    {
        EndScreen();
        GameObject camera = GameObject.Find("camera");
        Look(Scenes.RestartYaw, 2.5f);
        Look(0, Step);
        Assert.False(Find<ReStart>("camera").c1.gameObject.activeSelf);

        // Together 5 s of gaze would outlast the 3-second countdown, so the unchanged camera
        // proves looking away reset it.
        Look(Scenes.RestartYaw, 2.5f);
        Assert.Same(camera, GameObject.Find("camera"));

        Look(Scenes.ShaiYaw, 0.5f);
        Assert.Equal("3", Find<ReStart>("camera").c1.text);
        // The share target's countdown also starts fresh at "3" and has not yet shared.
        Assert.DoesNotContain("share menu", log.ToString());
    }

    [Fact]
    public void ShareCarriesTheScoreAndPrintsTheSuccess()
    {
        Title();
        Player.money = 4321;
        Find<TestShare>("share").ShareTest();

        string[] lines = log.ToString().Split('\n');
        int result = Array.FindIndex(lines, line => line.Trim() == "share result :");
        // The share details are printed as JSON on the line after "share result :".
        JsonElement shareInfo = JsonDocument.Parse(lines[result + 1]).RootElement;
        Assert.Contains("4321", shareInfo.GetProperty("text").GetString());
    }

    [Fact]
    public void ShareWithNoPlatformSetUpPrintsTheFailure()
    {
        Title();
        // After this call ShareTest prints error code 2.
        ShareSDK.open("api20");
        Find<TestShare>("share").ShareTest();

        Assert.Contains("fail! error code = 2; error msg = no platform is set up", log.ToString());
    }

    [Theory]
    [InlineData(1, new[] { 960f })]
    [InlineData(0, new[] { 480f, 1440f })]
    public void ReticlesSitAtTheCentreOfEachViewAndMarkATarget(int mode, float[] xs)
    {
        Title(mode);
        // Mode 1 draws one reticle at x 960; mode 0 draws one per view, at 480 and 1440, all at y
        // 540.
        Assert.Equal(xs.Select(x => "focus@" + x + ",540"), Reticles());

        Look(Scenes.StartYaw, Step);
        // Looking at a target switches each reticle's texture from focus to focusA.
        Assert.Equal(xs.Select(x => "focusA@" + x + ",540"), Reticles());
    }
}
