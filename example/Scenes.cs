// The host's part: builds each scene as Unity would load it from the game's scene files, which these
// sources lack. Art is left out: the objects have no look.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes {
    // The goal's timer and star thresholds, in seconds.
    public const float MaxTime = 10, Star3 = 6, Star2 = 4, Star1 = 2;

    // Starts the engine over with the build order: the menu, then the levels "1", "2" and "3".
    public static void Setup(string saveFolder) {
        // Reset clears Scenes, so the build order must be added after it. Builder is called with
        // the index each time a pending load is taken up.
        Engine.Reset();
        Engine.Scenes.AddRange(new[] { "Menu", "1", "2", "3" });
        Engine.Builder = Build;
        Application.persistentDataPath = saveFolder;
    }

    static void Build(int index) {
        // Index 0 is the menu. Every level index builds the same layout.
        if (index > 0) Level(); else Menu();
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are measured from the parent. A new
    /// GameObject puts itself in the scene, and its tag starts as "Untagged", the same default used
    /// here.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// The collider is a box of width × height × 1 centred on the object. Two boxes touch when, on
    /// every axis, twice the distance between centres is less than the sum of their sizes.
    /// </summary>
    static GameObject Box(GameObject on, float width = 1, float height = 1, bool trigger = false) {
        Collider collider = on.AddComponent<Collider>();
        collider.size = new Vector3(width, height, 1);
        collider.isTrigger = trigger;
        return on;
    }

    static Text Text(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();
    static Image Image(string name, GameObject parent) => Make(name, parent).AddComponent<Image>();

    static void Menu() {
        GameObject camera = Make("Main Camera", null, 0, 0, -10, "MainCamera");
        camera.AddComponent<Camera>();
        // posCam picks one of these by index, each page 20 units to the right of the last.
        camera.AddComponent<CameraMgr>().Positions = new[] { new Vector3(0, 0, -10), new Vector3(20, 0, -10), new Vector3(40, 0, -10) };
        Make("EventSystem").AddComponent<EventSystem>();
        Make("Splash").AddComponent<srcSplash>();

        GameObject world = Make("World1", tag: "World1");
        srcLevelSelectorController selector = world.AddComponent<srcLevelSelectorController>();
        selector.GroupLevelContainer = Make("Levels", world);
        // Levels 1 and 2 on the first page, level 3 on the second, 660 units to the right.
        foreach (int level in new[] { 1, 2, 3 }) {
            // Buttons 1, 2 and 3 sit at x 200, 400 and 660 in the level container.
            GameObject button = Make(level.ToString(), selector.GroupLevelContainer, level < 3 ? level * 200 : 660);
            srcButtonLevel script = button.AddComponent<srcButtonLevel>();
            button.AddComponent<Animator>();
            script.MaxTime = MaxTime;
            script.Star3Max = Star3;
            script.Star2Max = Star2;
            script.Star1Max = Star1;
            script.LevelName = Text("Name", button);
            script.Record = Text("Record", button);
            script.Star1 = Image("Star1", button);
            script.Star2 = Image("Star2", button);
            script.Star3 = Image("Star3", button);
            script.Egg = Image("Egg", button);
            script.Lock = Image("Lock", button);
            script.Holder = Image("Holder", button);
        }
        // These are the buttons "1" and "3", the first on each page.
        selector.btnW1L1 = GameObject.Find("1");
        selector.btnW1L2 = GameObject.Find("3");

        // Made after the buttons, so that Data.cjr is there when it starts.
        RecordsLoader records = Make("Records").AddComponent<RecordsLoader>();
        records.record_table = Make("Table", records.gameObject);
        // Asset takes the line out of the scene, so the tag search in Program finds only the
        // copies made from it. The Back image is added first and becomes child 0, ahead of the
        // three column texts.
        records.record_line = Engine.Asset(Make("Line", tag: "Record_Line"));
        Image("Back", records.record_line);
        foreach (string column in new[] { "Level", "Best", "Yours" }) Text(column, records.record_line);
    }

    static void Level() {
        // The player is a solid 1 × 1 box at the origin.
        GameObject player = Box(Make("Player", tag: "Player"));
        ControllerMgr controller = player.AddComponent<ControllerMgr>();
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        controller.SoundDie = player.AddComponent<AudioSource>();
        controller.burst = Make("Burst", player);

        GameObject camera = Make("Main Camera", null, 0, 1, -10, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>().Target = player;
        // The touch zones sit in front of the camera, left and right.
        controller.LeftTouch = Box(Make("LeftTouch", camera, -5, 0, 5), 5, 10, true);
        controller.RightTouch = Box(Make("RightTouch", camera, 5, 0, 5), 5, 10, true);

        Make("EventSystem").AddComponent<EventSystem>();
        // A copy of the UI left in the scene, which ControllerMgr replaces on the first frame.
        Canvas();
        // Both canvases are built the same way, but only this second one is made an asset.
        controller.CanvasPrefab = Engine.Asset(Canvas());
        GameObject sensitivity = Make("Sensitivity");
        controller.SliderSens = sensitivity.AddComponent<Slider>();
        controller.SliderSens.value = 7;
        controller.SliderSensText = Text("Value", sensitivity);

        // With the player at the same height and depth, the goal's box at x 20 touches the
        // player's box only while the player's x lies between 19 and 21.
        GameObject goal = Box(Make("Goal", null, 20));
        NextLevel next = goal.AddComponent<NextLevel>();
        next.MaxTime = MaxTime;
        next.Star3 = Star3;
        next.Star2 = Star2;
        next.Star1 = Star1;
        goal.AddComponent<RecordMgr>();
        goal.AddComponent<AudioSource>();

        // The spikes, acid pool and stag all lie left of the player's start at x 0.
        Box(Make("Spikes", null, -4)).AddComponent<PlayerKiller>();
        Box(Make("AcidPool", null, -8, -5, 0, "AcidPool"), 3).AddComponent<AudioSource>();
        Box(Make("Stag", null, -12, -5, 0, "Stag"));
        // The platform spans x -5 to 25 and y -1.5 to -0.5. Its top is level with the player's
        // bottom edge, so they do not overlap at the start.
        Box(Make("Platform", null, 10, -1), 30).AddComponent<PlatformCollider>();
        Make("Cloud", null, 20, 6, 5).AddComponent<CloudMgr>();

        LavaMgr lava = Make("Lava", null, 0, -6).AddComponent<LavaMgr>();
        // The six points step 2 units apart from x -5 to 5, each one higher than the last.
        lava.L1 = Make("L1", lava.gameObject, -5, -0.7f);
        lava.L2 = Make("L2", lava.gameObject, -3, -0.55f);
        lava.L3 = Make("L3", lava.gameObject, -1, -0.4f);
        lava.L4 = Make("L4", lava.gameObject, 1, -0.25f);
        lava.L5 = Make("L5", lava.gameObject, 3, -0.1f);
        lava.L6 = Make("L6", lava.gameObject, 5, -0.05f);

        AcidMgr acid = Make("Acid", null, 3, 5).AddComponent<AcidMgr>();
        acid.DropPoint = Make("DropPoint", acid.gameObject, 0, -0.5f);
        // The drop is a prefab: a 0.2 × 0.2 box tagged "Drop" that kills on contact.
        acid.Drop = Engine.Asset(Box(Make("Drop", tag: "Drop"), 0.2f, 0.2f));
        acid.Drop.AddComponent<PlayerKiller>();
        acid.StarTime = 0.5f;
        acid.Interval = 1;

        // The bat is a trigger, so touching it sends OnTriggerEnter to both objects rather than
        // OnCollisionEnter. It sits between the start and the goal.
        GameObject bat = Box(Make("Bat", null, 6), 1, 1, true);
        bat.AddComponent<BatMrg>();
        bat.AddComponent<Animator>();
        bat.AddComponent<AudioSource>();
    }

    // The in-game UI prefab, with every child that ControllerMgr and NextLevel look up.
    static GameObject Canvas() {
        GameObject canvas = Make("Canvas");
        GameObject inGame = Make("In-Game", canvas);
        Make("Timebar", inGame, tag: "Timebar_Bar");
        // The timebar stars are tagged "Timebar_Star1" to "Timebar_Star3", which the stars under
        // Level Passed are not.
        for (int star = 1; star <= 3; star++) Make("Star" + star, inGame, tag: "Timebar_Star" + star).AddComponent<Image>();
        Make("Time", inGame, tag: "Timebar_Time").AddComponent<Text>();

        GameObject pause = Make("PauseScreen", Make("GamePaused", canvas));
        Make("Play", pause);
        // The "sound off" icon, shown only while sound is muted.
        Image("SoundFxOff", Make("SoundFx", Make("Sounds", pause))).enabled = false;

        GameObject end = Make("GameEnd", canvas);
        GameObject passed = Make("Level Passed", end);
        Make("NextLevel", passed);
        for (int star = 1; star <= 3; star++) Image("star" + star, passed);
        Text("YourTimeText", passed);
        Text("YourBestText", passed);
        Make("Restart", Make("Level Failed", end));

        // The FPS text carries the FramesPerSecond behaviour on the same object.
        Text("FPS", Make("Debug", canvas)).gameObject.AddComponent<FramesPerSecond>();
        return canvas;
    }
}
