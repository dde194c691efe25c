/*
 * Plays each scene through Host.Start and Host.Run exactly as lines of standard input would,
 * capturing standard output to check the printed scene and sound lines, then inspects the engine's
 * objects and components directly. Tests must run one at a time because the host, engine, input
 * and scene manager are all static and shared. Each Play reloads a scene, which destroys
 * everything the previous test built, so tests do not depend on one another. Frame counts follow
 * from the host's 0.02-second frame: 50 frames make one second of game time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene in the host and plays it with the host's own commands.
public class GameTests
{
    /// <summary>
    /// Selecting Part1 needs the cat inside its trigger on the E frame; leaving afterwards clears
    /// the selection but keeps the taken part.
    /// </summary>
    static readonly string[] PickPart1 = { "enter Cat Part1", "1 E", "exit Cat Part1" };
    /// <summary>
    /// Continues PickPart1 by entering the circuit's trigger and pressing E there, which inserts
    /// the right part and starts marble play.
    /// </summary>
    static readonly string[] InsertPart1 = { "enter Cat Part1", "1 E", "exit Cat Part1", "enter Cat Circuit", "1 E" };

    /// <summary>
    /// Swaps Console.Out for a StringWriter while play runs and restores it in finally, so a
    /// throwing test still leaves later tests writing to the real console.
    /// </summary>
    static string Capture(Action play)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { play(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static string Run(params string[] commands) => Capture(() => Array.ForEach(commands, Host.Run));
    /// <summary>
    /// Returns the output of loading and of the commands together; loading prints "scene NAME" and
    /// any sound played in Awake or Start.
    /// </summary>
    static string Play(string scene, params string[] commands) => Capture(() => Host.Start(scene)) + Run(commands);
    static GameObject Obj(string name) => Engine.objects.First(o => o.name == name);
    static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();
    static bool Shown(string name) => Engine.objects.Any(o => o.name == name && o.activeInHierarchy);
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// The 1e-3 tolerance absorbs float rounding from the quaternion maths.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, $"{expected} != {actual}");

    [Fact]
    public void MainMenuShowsPagesQuitsAndStartsTheGame()
    {
        // A local handler sees ExitGame raise Application.quitting; it is removed again so that
        // later quits cannot touch this test's variable.
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Play("MainMenu", "click Menu Credits");
        Assert.True(Shown("CreditsPage"));
        Assert.False(Shown("Box") || Shown("Kat"));
        Run("click Menu DisableAllPages", "click Menu Controls");
        Assert.True(Shown("ControlsPage"));
        Assert.False(Shown("CreditsPage") || Shown("Box") || Shown("Kat"));
        // ExitGame only raises the quitting event, so the scene stays MainMenu and PlayGame can
        // still be clicked afterwards.
        Run("click Menu DisableAllPages", "click Menu ExitGame");
        Application.quitting -= onQuit;
        Assert.False(Shown("ControlsPage"));
        Assert.True(Shown("Box") && Shown("Kat") && quit);
        Assert.Contains("scene InicioJuego", Run("click Menu PlayGame"));
    }

    [Fact]
    public void IntroVideoLoadsTheLevelWhenItsLengthRunsOut()
    {
        // 145 frames are 2.9 s, just short of the 3 s clip; 10 more frames bring it to 3.1 s.
        Play("InicioJuego", "145");
        Assert.Equal("InicioJuego", Scene);
        Run("10");
        Assert.Equal("Juego", Scene);
    }

    [Fact]
    public void CountdownShowsMinutesAndPaddedSecondsAndEndsBadlyAtZero()
    {
        // 260 frames are 5.2 s, leaving 114.8 of 120 s, shown as 1 : 54; 5300 more frames make
        // 111.2 s in all, leaving 8.8 s, shown as 0 : 08 with the seconds padded; 450 more frames
        // (9 s) pass zero.
        Play("Juego", "260");
        Assert.Equal("1 : 54", Get<Text>("Timer").text);
        Run("5300");
        Assert.Equal("0 : 08", Get<Text>("Timer").text);
        Run("450");
        Assert.Equal("FinalMalo", Scene);
    }

    [Fact]
    public void CatWalksWithWAndSAndTurnsWithAAndD()
    {
        Play("Juego", "2 W");
        var cat = Obj("Cat").transform;
        var animator = Get<Animator>("CatModel");
        Assert.True(cat.position.z > 0 && animator.GetBool("Walking"));
        // A frame with no keys held must stop the walking animation.
        Run("1");
        Assert.False(animator.GetBool("Walking"));
        Run("3 S");
        Assert.True(Get<Rigidbody>("Cat").velocity.z < 0 && animator.GetBool("Walking"));
        // Ten frames of A turn the cat so that it faces toward negative x; twenty frames of D then
        // turn it past straight ahead to face positive x.
        Run("10 A");
        Assert.True(cat.forward.x < -0.4f);
        Run("20 D");
        Assert.True(cat.forward.x > 0.4f);
    }

    [Fact]
    public void CatTakesTheSelectedPartIntoItsMouthWithE()
    {
        Play("Juego", "enter Cat Part1");
        var prompt = Obj("PressE").transform;
        Assert.True(Shown("PressE"));
        // The prompt must sit 1 unit above the selected part and face the main camera.
        Near(Obj("Part1").transform.position + new Vector3(0, 1, 0), prompt.position);
        Near((Obj("MainCamera").transform.position - prompt.position).normalized, prompt.forward);
        // Five frames of walking after E check that the part, now a child of the mouth, moves with
        // it.
        Run("1 E", "5 W");
        Assert.Same(Obj("Mouth").transform, Obj("Part1").transform.parent);
        Near(Obj("Mouth").transform.position, Obj("Part1").transform.position);
        Assert.False(Shown("PressE"));
    }

    [Fact]
    public void LeavingClearsTheSelectionAndASecondPartCannotBeTaken()
    {
        // E pressed after leaving the trigger must take nothing.
        Play("Juego", "enter Cat Part1", "exit Cat Part1", "1 E");
        var manager = Get<PickableManager>("Pickables");
        Assert.False(Shown("PressE") || manager.pickedUp);
        Run(PickPart1);
        // With Part1 already in the mouth, E on Part2 must leave Part2 under Pickables.
        Run("enter Cat Part2", "1 E");
        Assert.Same(Obj("Pickables").transform, Obj("Part2").transform.parent);
        Assert.Same(Get<Pickable>("Part1"), manager.pickableTaken);
    }

    [Fact]
    public void RightPartIsShownInTheCircuitAndPlaySwitchesToTheMarble()
    {
        // Entering the circuit with an empty mouth shows no message.
        Play("Juego", "enter Cat Circuit");
        Assert.False(Shown("CircuitMessage"));
        Run("exit Cat Circuit");
        Run(PickPart1);
        Run("enter Cat Circuit");
        Assert.True(Shown("CircuitMessage"));
        Run("1 E");
        // The right part fills Slot1 only, the part itself is hidden, and checkpoint 1 and the
        // marble camera appear.
        Assert.True(Shown("Slot1") && Shown("CheckPoint1") && Shown("MarbleCamera"));
        Assert.False(Shown("Slot2") || Shown("Part1") || Shown("CheckPoint0"));
        Assert.False(GameManager.instance.gamemodeKat);
        // A second E must leave Part1 parented to the mouth.
        Run("1 E");
        Assert.Same(Obj("Mouth").transform, Obj("Part1").transform.parent);
    }

    [Fact]
    public void WrongPartGoesBackToItsStartAndEveryPartCanBePickedAgain()
    {
        Play("Juego");
        var part = Obj("Part2").transform;
        var start = part.position;
        // Part2 is taken, carried while the cat turns and walks, then offered to the circuit; it
        // must come back to its start position and facing, under Pickables.
        Run("enter Cat Part2", "1 E", "exit Cat Part2", "10 A", "10 W", "enter Cat Circuit", "1 E");
        Near(start, part.position);
        Near(new Vector3(0, 0, 1), part.forward);
        Assert.Same(Obj("Pickables").transform, part.parent);
        Assert.False(Shown("Slot1") || Shown("Slot2") || Shown("MarbleCamera"));
        Run("exit Cat Circuit", "enter Cat Part1", "1 E");
        Assert.Same(Obj("Mouth").transform, Obj("Part1").transform.parent);
    }

    [Fact]
    public void MarbleKeepsRollingSteersSidewaysAndIsTrailedByItsCamera()
    {
        Play("Juego", InsertPart1);
        var marble = Get<Rigidbody>("Marble");
        // The velocity is set by hand, since the engine has no gravity or pushes; the controller
        // must then speed the marble up along that same direction.
        marble.velocity = new Vector3(0, 0, 2);
        Run("10");
        Assert.True(marble.velocity.z > 2);
        Near(new Vector3(0, 0, 1), marble.velocity.normalized);
        var camera = Obj("MarbleCamera").transform;
        Assert.True(camera.position.z < marble.transform.position.z);
        Near((marble.transform.position - camera.position).normalized, camera.forward);
        Run("10 D");
        Assert.True(marble.velocity.x > 0);
        Run("20 A");
        Assert.True(marble.velocity.x < 0);
    }

    [Fact]
    public void DeathTriggerPutsTheMarbleAtRestOnTheCurrentCheckPoint()
    {
        Play("Juego", InsertPart1);
        Assert.True(Shown("CheckPoint1") && Shown("Death1"));
        Assert.False(Shown("CheckPoint0") || Shown("CheckPoint2") || Shown("Death0") || Shown("Death2"));
        // A marble falling and moving forward that hits Death1 must be placed on CheckPoint1 at
        // rest.
        Get<Rigidbody>("Marble").velocity = new Vector3(0, -3, 4);
        Run("enter Marble Death1");
        Near(Obj("CheckPoint1").transform.position, Obj("Marble").transform.position);
        Near(Vector3.zero, Get<Rigidbody>("Marble").velocity);
    }

    [Fact]
    public void ReachingTheCheckPointHandsPlayBackToTheCatOnlyOnce()
    {
        Play("Juego", InsertPart1);
        Run("enter Marble CheckPoint1");
        Assert.True(GameManager.instance.gamemodeKat);
        Assert.False(Shown("Marble") || Shown("MarbleCamera"));
        // Play is switched back to the marble by hand; leaving and re-entering CheckPoint1 must
        // not hand play to the cat again.
        GameManager.instance.ChangeGamemode();
        Run("exit Marble CheckPoint1", "enter Marble CheckPoint1");
        Assert.False(GameManager.instance.gamemodeKat);
    }

    [Fact]
    public void OnlyTheMarbleReachingTheFinishLoadsTheGoodEnding()
    {
        // The cat entering the finish must do nothing.
        Play("Juego", "enter Cat Finish");
        Assert.Equal("Juego", Scene);
        Run("enter Marble Finish");
        Assert.Equal("FinalBueno", Scene);
    }

    [Fact]
    public void CameraZoneSnapsTheMainCameraOnlyWhileItsCatCameraIsEnabled()
    {
        Play("Juego", "enter Cat CameraZone");
        var camera = Obj("MainCamera").transform;
        var spot = Obj("CameraSpot").transform;
        Near(spot.position, camera.position);
        Near(spot.forward, camera.forward);
        // Moving the camera away and playing one frame shows that the zone snaps it back every
        // frame while the cat stays inside; once katCameraEnabled is off, the camera stays where
        // it was put.
        camera.position = Vector3.zero;
        Run("1");
        Near(spot.position, camera.position);
        Get<CameraChangeOnTriggerEnter>("CameraZone").katCameraEnabled = false;
        camera.position = Vector3.zero;
        Run("1");
        Near(Vector3.zero, camera.position);
    }

    [Fact]
    public void MusicPlaysAtStartAndWhenItsLengthRunsOutAndEffectsPlayByNumber()
    {
        // Over 410 frames (8.2 s) the 8 s music clip runs out, and the music must play exactly
        // once more.
        Assert.Contains("play Music 0.08", Play("Juego"));
        Assert.Single(Run("410").Split('\n'), line => line.StartsWith("play Music"));
        Assert.Contains("play Click 1", Run("click Sound PlayAudio 1"));
    }

    [Fact]
    public void MuteZeroesTheMusicAndUnmuteRestoresItsStartLevel()
    {
        Play("Juego", "click Sound DisableAudio");
        var music = Get<AudioSource>("Sound");
        Assert.Equal(0, music.volume);
        Assert.True(Shown("AudioOff") && !Shown("AudioOn"));
        Run("click Sound EnableAudio");
        Assert.Equal(0.8f, music.volume);
        Assert.True(Shown("AudioOn") && !Shown("AudioOff"));
    }

    [Fact]
    public void LevelLoadedASecondTimeHasAWorkingGameManager()
    {
        // Loading the level twice checks that GameManager.instance refers to the second level's
        // manager and that its timer restarts: 50 frames are 1 s, shown as 1 : 59.
        Play("Juego", "10");
        Play("Juego", "50");
        Assert.Same(Get<GameManager>("GameManager"), GameManager.instance);
        Assert.Equal("1 : 59", Get<Text>("Timer").text);
    }
}
