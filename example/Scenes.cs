/*
 * Builds each scene in memory, object by object, with its script fields filled in. It also stands
 * in for the engine's loop. Application.LoadLevel only records a name, and Settle compares that
 * name with current to decide whether to clear the scene, build the named one and give it its
 * first frame. Clicks, moves and trigger messages go straight to the scripts, and each is followed
 * by a frame or a Settle, so scripts react and scene changes happen before the caller's next step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part: builds each scene as the Unity scene holds it, loads the scene that
/// Application.LoadLevel names, runs frames, and passes on clicks and the physics' messages.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Name of the scene last built; null forces the next Settle to rebuild even when the requested
    /// name is unchanged.
    /// </summary>
    public static string current = null;

    /// <summary>
    /// A name missing here, such as one the menus may ask for, still clears the scene but leaves it
    /// empty and runs no frame.
    /// </summary>
    private static Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        { "StartSurface", StartSurface },
        { "Setting", Setting },
        { "ChooseLevel", ChooseLevel },
        { "Loading", Loading },
        { "Level1", Level1 },
    };

    /// <summary>
    /// Loads name afresh, even when it is the scene already loaded.
    /// </summary>
    public static void Load(string name)
    {
        // Without this reset, loading the scene already current would leave the while condition in
        // Settle false, and nothing would be rebuilt.
        current = null;
        Application.LoadLevel(name);
        Settle();
    }

    /// <summary>
    /// Loads each scene the scripts ask for, with its first frame; one with no builder is empty.
    /// </summary>
    public static void Settle()
    {
        // A scene's first frame may itself call LoadLevel, so the loop repeats until a built scene
        // asks for no other one; two scenes that keep asking for each other would never end it.
        while (Application.loadedLevelName != current)
        {
            current = Application.loadedLevelName;
            Console.WriteLine("[scene " + current + "]");
            // The old objects are only dropped from the list, so they get no more frames and Find
            // no longer sees them.
            Engine.ClearScene();
            if (builders.ContainsKey(current))
            {
                builders[current]();
                // This first frame runs Awake, OnEnable, Start and Update on the new objects,
                // after every field has been set by the builder.
                Engine.RunFrame();
            }
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame();
            // A scene change asked for during the frame is built before the next frame runs.
            Settle();
        }
    }

    public static void RunUntil(Func<bool> done)
    {
        // done is checked before each frame, so a condition already true runs no frame; after 5000
        // frames (100 s at 0.02) it returns silently even if done is still false.
        for (int i = 0; i < 5000 && !done(); i++)
        {
            Frames(1);
        }
    }

    public static T Find<T>(string name) where T : Component
    {
        // GameObject.Find skips inactive objects, so a missing or hidden name gives null here and
        // then a NullReferenceException.
        return GameObject.Find(name).GetComponent<T>();
    }

    public static void Click(string name)
    {
        Find<tk2dUIItem>(name).Click();
        Settle();
    }

    public static void Drive(float x, float y)
    {
        // Teleports the bus; one frame then lets the scripts read the new position.
        Car.GetInstance().transform.position = new Vector3(x, y, 0);
        Frames(1);
    }

    /// <summary>
    /// The bus's parking collider enters the stop cube and stays for seconds of physics steps.
    /// </summary>
    public static void Park(string stopCube, float seconds)
    {
        GameObject cube = GameObject.Find(stopCube);
        Collider parking = Find<Collider>("CarParkingCollider");
        // The parking collider is sent once on entering, then once per step with a frame after
        // each, so seconds of 2.1 at fixedDeltaTime 0.02 gives about 105 steps.
        cube.SendMessage("OnTriggerEnter", parking);
        for (int i = 0; i < seconds / Time.fixedDeltaTime; i++)
        {
            cube.SendMessage("OnTriggerStay", parking);
            Frames(1);
        }
    }

    public static void Leave(string stopCube)
    {
        // The exit message comes before the frame, so that frame already sees the bus as gone.
        GameObject.Find(stopCube).SendMessage("OnTriggerExit", Find<Collider>("CarParkingCollider"));
        Frames(1);
    }

    static Transform Place(string name, Transform parent)
    {
        Transform transform = new GameObject(name).transform;
        transform.parent = parent;
        // Setting parent keeps the world position, so a child of a parent at (300, 0, 0) would
        // first get local (-300, 0, 0); this reset puts it at the parent's origin.
        transform.localPosition = Vector3.zero;
        return transform;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        // Awake waits for the next RunFrame, so fields a builder assigns after Make are in place
        // before any script reads them, as GameMain.Awake does with doorToggle.
        return Place(name, parent).gameObject.AddComponent<T>();
    }

    static tk2dSprite Sprite(string name, Transform parent)
    {
        tk2dSprite sprite = Make<tk2dSprite>(name, parent);
        // The Renderer is there so that code reading the sprite's renderer finds one.
        sprite.gameObject.AddComponent<Renderer>();
        sprite.spriteNames = new string[] { "DarkStar", "LightStar" };
        return sprite;
    }

    static void MainCamera()
    {
        Camera camera = Make<Camera>("Main Camera");
        // Camera.main looks up this tag, and its AudioSource is the one the settings print reads
        // through Camera.main.audio.
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<AudioSource>().Play();
    }

    static void StartSurface()
    {
        MainCamera();
        StartSurfaceControl control = Make<StartSurfaceControl>("StartSurfaceControl");
        control.b_StartGame = Make<tk2dUIItem>("StartGame");
        control.b_StartGame.gameObject.AddComponent<AudioSource>();
        control.b_MoreGame = Make<tk2dUIItem>("MoreGame");
        control.b_Setting = Make<tk2dUIItem>("Setting");
        control.b_Help = Make<tk2dUIItem>("Help");
        control.loadingPlayerPrefs = new GameObject("Loading");
        // Kept inactive, so GameObject.Find and the frames skip it and it serves only as the
        // original for GameData.InstantiateLoading.
        control.loadingPlayerPrefs.SetActive(false);
    }

    static void Setting()
    {
        MainCamera();
        SettingControl control = Make<SettingControl>("SettingControl");
        control.sound = Make<tk2dSprite>("SoundKnob");
        control.b_sound = Make<tk2dUIItem>("Sound");
        control.Bgm = Make<tk2dSprite>("MusicKnob");
        control.b_bgm = Make<tk2dUIItem>("Music");
        control.b_Goback = Make<tk2dUIItem>("Back");
    }

    static void ChooseLevel()
    {
        for (int level = 1; level <= 2; level++)
        {
            LevelButtonControl control = Make<LevelButtonControl>("Button_" + level);
            control.button = control.gameObject.AddComponent<tk2dUIItem>();
            // The level number is in each child's name, so Find tells the two buttons' sprites
            // apart.
            control.lockLevel = Sprite("Lock" + level, control.transform);
            control.one = Sprite("One" + level, control.transform);
            control.star1 = Sprite("Star1_" + level, control.transform);
            control.star2 = Sprite("Star2_" + level, control.transform);
            control.star3 = Sprite("Star3_" + level, control.transform);
        }
    }

    static void Loading()
    {
        Make<JSON>("JSON");
    }

    static CountSplineLength Path(string name, Vector3 from, Vector3 to)
    {
        CountSplineLength path = Make<CountSplineLength>(name);
        path.spline = path.gameObject.AddComponent<Spline>();
        path.spline.nodes = new Vector3[] { from, to };
        // A two-node path is a straight line in the Spline stub, so GetLength on the first leg,
        // from (0, 0, 0) to (300, 0, 0), adds up to 300.
        return path;
    }

    static void Stop(string name, float y)
    {
        StopStage stage = Make<StopStage>(name);
        stage.transform.position = new Vector3(300, y, 0);
        // Stop1 becomes StopCube1 at the stage's origin, so the cube sits at (300, y) and is its
        // stage's only cube.
        StopCube cube = Make<StopCube>(name.Replace("Stop", "StopCube"), stage.transform);
        cube.stage = stage;
        stage.stopCubes = new StopCube[] { cube };
    }

    /// <summary>
    /// The road runs 300 along x from the start to the first stop, then 100 along y to the second;
    /// the dog's path crosses the first leg halfway.
    /// </summary>
    static void Level1()
    {
        new GameObject("tk2dUIManager");
        Car car = Make<Car>("Bus");
        car.godPoint = Place("Door", car.transform).gameObject;
        // With the bus at (300, 0), the door point is at (300, -2); passengers walk to it and
        // start from it when they get off.
        car.godPoint.transform.localPosition = new Vector3(0, -2, 0);
        car.fistCamera = Make<Camera>("FirstPersonCamera", car.transform);
        Collider parking = Make<Collider>("CarParkingCollider", car.transform);
        parking.isTrigger = true;
        // The trigger's attachedRigidbody is the bus's, which tells the stop scripts the bus owns
        // this collider.
        parking.attachedRigidbody = car.gameObject.AddComponent<Rigidbody>();
        for (int i = 1; i <= 2; i++)
        {
            Transform spot = Place("PassagerSpot" + i, null);
            // Spot i is at (300 + 3i, -5), so passenger 1 stands at world (303, -4) and stores
            // local (0, 1, 0) as the place it walks back to.
            spot.position = new Vector3(300 + 3 * i, -5, 0);
            PassagerControl passager = Make<PassagerControl>("Passager" + i, spot);
            passager.gameObject.tag = "Passager";
            passager.transform.localPosition = new Vector3(0, 1, 0);
        }
        Stop("Stop1", 0);
        // The stops lie at the ends of the two legs: (300, 0) and (300, 100).
        Stop("Stop2", 100);

        LevelPathFreshControl path = Make<LevelPathFreshControl>("LevelPath");
        path.getOnStationPath = Path("GetOnPath", new Vector3(0, 0, 0), new Vector3(300, 0, 0));
        path.getOffStationPath = Path("GetOffPath", new Vector3(300, 0, 0), new Vector3(300, 100, 0));
        path.splinePercents = new float[2];
        GameMain main = Make<GameMain>("GameMain");
        main.doorToggle = Make<tk2dUIItem>("DoorToggle");
        main.targetSprite = Make<tk2dSprite>("Marker");
        main.pathStartPosition = new Vector3(-1, 0, 0);
        // FreshTargetPosition gives x = -1 + 2 × percent, so a percent of 0.25 puts the marker at
        // x = -0.5.
        main.pathEndPosition = new Vector3(1, 0, 0);

        DogControl dog = Make<DogControl>("Dog");
        dog.dogGameobject = dog.gameObject;
        dog.dogAnimator = dog.gameObject.AddComponent<Animator>();
        dog.dotSplineAnimator = dog.gameObject.AddComponent<ObstacleDogControl>();
        dog.dotSplineAnimator.spline = Make<Spline>("DogPath");
        // The dog's path crosses the first leg at (150, 0); at speed 0.1 it takes 10 seconds, so
        // param 0.5 is reached 5 seconds into a walk from the start.
        dog.dotSplineAnimator.spline.nodes = new Vector3[] { new Vector3(150, -20, 0), new Vector3(150, 20, 0) };
        dog.dotSplineAnimator.barkSound = dog.gameObject.AddComponent<AudioSource>();
        GameOverMenu menu = Make<GameOverMenu>("GameOverMenu");
        menu.panel = Place("GameOverPanel", menu.transform).gameObject;
        // The tip sits under the panel that GameOverMenu.Awake hides, so Find sees GameOverTip
        // only once SetGameOverTip has shown the panel.
        menu.tip = Make<tk2dTextMesh>("GameOverTip", menu.panel.transform);
    }
}
