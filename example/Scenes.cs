// The scenes, built as Unity's scene files would hold them: each object by name, with the inspector values the scripts need.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Host
{
    /// <summary>
    /// Start sets this method as the engine's build callback, and every scene switch calls it with
    /// the scene's name. Any other name, such as the FinalBueno scene that the finish loads, gets
    /// no objects of its own beyond this printed line.
    /// </summary>
    public static void Build(string scene)
    {
        System.Console.WriteLine("scene " + scene);
        if (scene == "MainMenu")
        {
            // The two pages start hidden, with Box and Kat shown; the menu's methods show and hide
            // them.
            var menu = Make("Menu").AddComponent<MainMenuController>();
            menu.creditsPage = Make("CreditsPage", hidden: true);
            menu.controlsPage = Make("ControlsPage", hidden: true);
            menu.box = Make("Box");
            menu.kat = Make("Kat");
        }
        else if (scene == "InicioJuego")
        {
            var video = Make("Video");
            var player = video.AddComponent<VideoPlayer>();
            // A 3-second length: at 0.02 s per frame the intro ends after about 150 frames.
            player.length = 3;
            var then = video.AddComponent<PlayVideoAndThenScene>();
            then.video = player;
            then.sceneToLoad = "Juego";
            Make("SceneManagement").AddComponent<SceneManagement>();
        }
        else if (scene == "Juego") BuildLevel();
    }

    static void BuildLevel()
    {
        Make("SceneManagement").AddComponent<SceneManagement>();

        var sound = Make("Sound");
        var music = sound.AddComponent<AudioSource>();
        // The start level, which unmuting must restore.
        music.volume = 0.8f;
        var soundManager = sound.AddComponent<SoundManager>();
        soundManager.musicSource = music;
        soundManager.sfxSource = sound.AddComponent<AudioSource>();
        // 8 × 44100 samples at 44100 Hz give an 8 s clip, which the music test expects to replay
        // once within 410 frames.
        soundManager.musicClip = Clip("Music", 8);
        // Effects are chosen by index: 0 is Meow and 1 is Click.
        soundManager.sfxClips = new[] { Clip("Meow", 1), Clip("Click", 1) };
        var mute = sound.AddComponent<SoundController>();
        mute.audioSource = music;
        // Both icons are children of Sound and start shown; the mute controller then decides which
        // of them stays visible.
        mute.audioOn = Make("AudioOn", sound);
        mute.audioOff = Make("AudioOff", sound);

        // The main camera starts above and behind the start point; the camera zone moves it to
        // CameraSpot.
        var mainCamera = Make("MainCamera", null, new Vector3(0, 5, -10)).AddComponent<Camera>();
        var zone = Make("CameraZone", null, new Vector3(0, 0, -3), collider: true).AddComponent<CameraChangeOnTriggerEnter>();
        // Make sets the position before parenting, and SetParent keeps the world pose, so
        // CameraSpot is at world (0, 6, -8) and not offset by the zone's -3.
        zone.cameraPos = Make("CameraSpot", zone.gameObject, new Vector3(0, 6, -8)).transform;
        // A world rotation that tilts the spot 30 degrees about x.
        zone.cameraPos.rotation = Quaternion.Euler(30, 0, 0);
        zone.mainCamera = mainCamera;
        zone.katCameraEnabled = true;

        var cat = Make("Cat", collider: true);
        // The tag separates the cat from the marble tagged Marble; the finish test shows that a
        // cat contact loads nothing.
        cat.tag = "Player";
        // The frame loop adds velocity times deltaTime to the position; there is no gravity.
        cat.AddComponent<Rigidbody>();
        Make("CatModel", cat).AddComponent<Animator>();
        var movement = cat.AddComponent<PlayerAliveMovement>();
        movement.speed = 100;
        movement.angleRotation = 3;
        var mouth = Make("Mouth", cat, new Vector3(0, 0.5f, 0.6f));

        var pickables = Make("Pickables");
        var manager = pickables.AddComponent<PickableManager>();
        manager.canPickUp = true;
        manager.catMouth = mouth.transform;
        manager.pickableContainer = pickables.transform;
        var pressE = pickables.AddComponent<PressEPickableMessage>();
        pressE.offset = new Vector3(0, 1, 0);
        pressE.message = "Press E";
        // Part1, at x 4, gets phase 0 and Part2, at x -4, gets phase 1; the tests treat Part1 as
        // the part the circuit accepts.
        for (int phase = 0; phase < 2; phase++)
        {
            var part = Make("Part" + (phase + 1), pickables, new Vector3(phase == 0 ? 4 : -4, 0, 2), collider: true).AddComponent<Pickable>();
            part.phasePickable = phase;
            part.pickableManager = manager;
        }
        // The prompt is a separate root object that LookAtCamera turns toward the main camera; the
        // offset above puts it 1 unit over the selected part.
        pressE.eMessage = Make("PressE");
        Make("PressEText", pressE.eMessage).AddComponent<Text>();
        pressE.eMessage.AddComponent<LookAtCamera>().cam = mainCamera.gameObject;

        var circuit = Make("Circuit", null, new Vector3(0, 0, 8), collider: true);
        var completer = circuit.AddComponent<CircuitCompleter>();
        // Slot positions are world positions: x ±1 at the circuit's own z of 8, not 16.
        completer.circuitPickables = new[] { Make("Slot1", circuit, new Vector3(-1, 0, 8)), Make("Slot2", circuit, new Vector3(1, 0, 8)) };
        var circuitMessage = circuit.AddComponent<CircuitCompleterMessage>();
        circuitMessage.message = Make("CircuitMessage", circuit, new Vector3(0, 1, 8));
        circuitMessage.message.AddComponent<Text>().text = "Press E to insert the part";

        var marble = Make("Marble", null, new Vector3(20, 0, 0), collider: true);
        marble.tag = "Marble";
        marble.AddComponent<Rigidbody>();
        var marbleController = marble.AddComponent<MarbleController>();
        marbleController.speed = 5;
        marbleController.rotation = 20;
        // Hidden until marble play begins; the circuit test expects it to show once the right part
        // is inserted.
        var marbleCamera = Make("MarbleCamera", null, new Vector3(20, 2, -4), hidden: true);
        marbleController.marbleCamera = marbleCamera.AddComponent<Camera>();
        var follow = marbleCamera.AddComponent<FollowMarble>();
        follow.target = marble;
        follow.offset = new Vector3(0, 2, 0);
        follow.distance = 4;
        follow.following = true;
        follow.cameraSpeed = 0.1f;

        var checkPoints = Make("CheckPoints").AddComponent<MarbleCheckPoints>();
        checkPoints.marble = marbleController;
        // Three checkpoints, 30 apart along z at the marble's x of 20, each with a death trigger 5
        // units below it.
        checkPoints.checkPoints = new Transform[3];
        checkPoints.deathTriggers = new MarbleDeathTrigger[3];
        for (int i = 0; i < 3; i++)
        {
            var checkPoint = Make("CheckPoint" + i, checkPoints.gameObject, new Vector3(20, 0, 30 * i));
            // CheckPoint0 gets no collider, so only checkpoints 1 and 2 can be reached.
            if (i > 0)
            {
                checkPoint.AddComponent<MeshCollider>();
                checkPoint.AddComponent<ReachedCheckPoint>();
            }
            checkPoints.checkPoints[i] = checkPoint.transform;
            checkPoints.deathTriggers[i] = Make("Death" + i, checkPoints.gameObject, new Vector3(20, -5, 30 * i), collider: true).AddComponent<MarbleDeathTrigger>();
        }
        // The finish sits at z 90, one 30-unit step past the last checkpoint.
        Make("Finish", null, new Vector3(20, 0, 90), collider: true).AddComponent<LoadSceneOntriggerEnter>().SceneToLoad = "FinalBueno";

        var gameManager = Make("GameManager").AddComponent<GameManager>();
        // 120 seconds; after 260 frames (5.2 s) the timer reads 1 : 54.
        gameManager.gameTime = 120;
        gameManager.timeText = Make("Timer").AddComponent<Text>();
        gameManager.cCOTE = zone;
        gameManager.marble = marble;
        gameManager.marbleCamera = marbleCamera;
    }

    /// <summary>
    /// Every object is built here. Setting the position before parenting makes the position always
    /// a world position; a collider is needed on both sides before the engine delivers trigger
    /// messages; hidden objects get Awake only once they first become active in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 position = default, bool collider = false, bool hidden = false)
    {
        var made = new GameObject(name);
        made.transform.position = position;
        if (parent is not null) made.transform.SetParent(parent.transform);
        if (collider) made.AddComponent<Collider>();
        made.SetActive(!hidden);
        return made;
    }

    /// <summary>
    /// Mono clips at 44100 Hz, so seconds times 44100 samples give a length of exactly that many
    /// seconds.
    /// </summary>
    static AudioClip Clip(string name, int seconds) => AudioClip.Create(name, 44100 * seconds, 1, 44100, false);
}
