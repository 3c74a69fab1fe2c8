// The example host: it does the engine's part on an Android phone. It builds the "Rolling Ball" level in code,
// as its scene would hold it, runs frames and turns typed commands into keys, tilt, taps and contacts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every public GUIManager field whose name ends in "Screen" is a panel. Build gives each one
    /// its own object, and Panel reports the active ones, so each such field must hold a GameObject
    /// for the cast in Panel.
    /// </summary>
    static readonly FieldInfo[] panels = typeof(GUIManager).GetFields().Where(f => f.Name.EndsWith("Screen")).ToArray();

    public static void Main()
    {
        Start();
        Console.WriteLine(Shown());
        string line;
        // Reading stops at the end of input, or once a command has made the game quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Shown());
        }
        // If input ran out first, quitting here still sends OnApplicationQuit to every behaviour.
        if (!Engine.quit) Application.Quit();
    }

    // Registers the level, opens it and runs its first frame.
    public static void Start()
    {
        // Set before the level is built, so scripts that read the platform see a phone from Awake
        // on.
        Application.platform = RuntimePlatform.Android;
        Engine.levels["Rolling Ball"] = Build;
        Engine.Load("Rolling Ball");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The key is the first word and the word count: "click GUIManager OnGameClicked" gives
        // "click/3" and an empty line gives "/0". A key or number that fails to parse falls
        // through to the unknown-command message.
        string command = words.FirstOrDefault() + "/" + words.Length;
        // Only click, hit and enter use this. Find skips inactive objects, so a hidden object
        // counts as missing.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        if (command == "frames/2" && int.TryParse(words[1], out int count))
        {
            for (int i = 0; i < count; i++) Engine.Frame();
        }
        else if (command == "key/2" && Enum.TryParse(words[1], out KeyCode key))
        {
            // GetKey holds in the frame after the press and GetKeyUp in the frame after the
            // release, since Input clears released keys only at the end of a frame.
            Input.Press(key);
            Engine.Frame();
            Input.Release(key);
            Engine.Frame();
            // The third frame lets a level that the second frame reloaded run Start before the
            // screen is printed.
            Engine.Frame();
        }
        else if (command == "hold/2" && Enum.TryParse(words[1], out key)) Input.Press(key);
        else if (command == "release/2" && Enum.TryParse(words[1], out key)) Input.Release(key);
        else if (command == "tilt/2" && float.TryParse(words[1], out float x)) Input.acceleration = new Vector3(x, 0, 0);
        else if (command == "quit/1") Application.Quit();
        else if (!new[] { "click/3", "hit/2", "enter/2" }.Contains(command)) Console.WriteLine("unknown command: " + line);
        else if (target == null) Console.WriteLine("no object " + words[1] + " in the level");
        else
        {
            // The ball must be active, or hit and enter throw on the null.
            GameObject player = GameObject.Find("Player");
            // Calls the named method, without an argument, on each behaviour of the target, as a
            // button click would.
            if (words[0] == "click") target.SendMessage(words[2]);
            else if (words[0] == "hit") player.SendMessage("OnCollisionEnter", new Collision(target));
            else target.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            // One frame, so a level requested by LoadLevel is loaded before the screen line.
            Engine.Frame();
        }
    }

    public static string Panel()
    {
        // Active panels are joined by "+", e.g. "Game+Pause". Because activeSelf is read, a panel
        // counts even under an inactive parent.
        return string.Join("+", panels.Where(f => ((GameObject)f.GetValue(GUIManager.Instance)).activeSelf).Select(f => f.Name.Replace("Screen", "")));
    }

    // One line of what the screen shows.
    static string Shown()
    {
        // Player and Main Camera must be active, since Find skips inactive objects.
        GUIManager gui = GUIManager.Instance;
        return "panel " + Panel() + " | score " + gui.Score.text + " " + gui.Multipliyer.text + " | best " + gui.HighScore.text
            + " | game over " + gui.GameOverScore.text + " | sound " + (gui.soundOnButton.activeSelf ? "on" : "off")
            + " | ball " + GameObject.Find("Player").transform.position + " | camera z " + GameObject.Find("Main Camera").transform.position.z.ToString("0.0");
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Out of the level, an asset gets no frames and is not found by Find, yet Instantiate can
    /// still copy it in.
    /// </summary>
    static GameObject Asset(GameObject asset)
    {
        Engine.Remove(asset);
        return asset;
    }

    static GameObject Thing(string name, string tag)
    {
        GameObject thing = new GameObject(name) { tag = tag };
        thing.AddComponent<Collider>();
        return thing;
    }

    /// <summary>
    /// Makes a new root named name with a child "Trigger" at world z 500. Callers reach the whole
    /// road through transform.root.
    /// </summary>
    static CreateonTriger Road(string name)
    {
        GameObject trigger = new GameObject("Trigger");
        trigger.transform.parent = new GameObject(name).transform;
        trigger.transform.position = new Vector3(0, 0, 500);
        return trigger.AddComponent<CreateonTriger>();
    }

    // The level "Rolling Ball": what the scene holds and the Inspector sets. Prefab assets stay out of it.
    public static void Build()
    {
        GameObject player = Thing("Player", "Player");
        player.transform.position = new Vector3(0, -7.5f, 0);
        player.AddComponent<Rigidbody>().drag = 0.9f;
        // Disabled, so frames give it neither Start nor Update until game code enables it.
        player.AddComponent<PlayerMovement>().enabled = false;
        CameraFollow camera = Add<CameraFollow>("Main Camera");
        camera.ball = player;
        camera.transform.position = new Vector3(0, 2, -21);

        Add<ScoreManager>("ScoreManager");
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.soundSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.buttonSound = new AudioClip { name = "ButtonSound" };
        sound.BackGroundSound = new AudioClip { name = "BackGroundSound" };
        sound.BottleCrashSound = new AudioClip { name = "BottleCrashSound" };
        sound.TruckCarSound = new AudioClip { name = "TruckCarSound" };
        sound.MusicSound = new AudioClip { name = "MusicSound" };

        GUIManager gui = Add<GUIManager>("GUIManager");
        // Only MainScreen starts active, so the level opens on "Main".
        foreach (FieldInfo panel in panels)
        {
            GameObject screen = new GameObject(panel.Name);
            screen.SetActive(panel.Name == "MainScreen");
            panel.SetValue(gui, screen);
        }
        gui.FirstPageOfInstructions = new GameObject("FirstPageOfInstructions");
        gui.SecondPageOfInstructions = new GameObject("SecondPageOfInstructions");
        gui.Score = Add<Text>("Score");
        gui.Multipliyer = Add<Text>("Multipliyer");
        gui.HighScore = Add<Text>("HighScore");
        gui.GameOverScore = Add<Text>("GameOverScore");
        gui.soundOnButton = new GameObject("soundOnButton");
        gui.soundOffButton = new GameObject("soundOffButton");
        gui.moreAppURL = "market://search?q=pub:Example";
        Image lights = Add<Image>("Lights");
        lights.gameObject.AddComponent<ImageLights>().myButton = lights;

        GameObject enemy = Asset(Thing("Enemy", "Untagged"));
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<MoveEnemy>();
        GameObject blueBottle = Asset(Thing("BlueBottle", "BlueBottle"));
        GameObject redBottle = Asset(Thing("RedBottle", "RedBottle"));
        GameObject capsule = Asset(new GameObject("Capsule"));
        // The first road stays in the level. The roots of the other two become the assets that
        // every segment's prefabArray holds.
        CreateonTriger first = Road("Road"), road = Road("Road"), road2 = Road("Road2");
        GameObject[] roads = { Asset(road.transform.root.gameObject), Asset(road2.transform.root.gameObject) };
        // Clones copy these fields memberwise, so roads spawned later carry the same references.
        foreach (CreateonTriger segment in new[] { first, road, road2 })
        {
            segment.prefabArray = roads;
            segment.Road2 = roads[1];
            segment.Enemy = enemy;
            segment.BlueBottle = blueBottle;
            segment.Capsule = capsule;
            segment.RedBottle = redBottle;
        }
        // Copies placed in the level: an enemy at x 2, a blue bottle at x -2 and a red bottle at x
        // 2. The assets themselves stay out.
        UnityEngine.Object.Instantiate(enemy, new Vector3(2, 0, 300), Quaternion.identity);
        UnityEngine.Object.Instantiate(blueBottle, new Vector3(-2, 0, 100), Quaternion.identity);
        UnityEngine.Object.Instantiate(redBottle, new Vector3(2, -9, 150), Quaternion.identity);
        Add<RoadCreater>("RoadCreater").RoadPrefab = roads[0];
        Add<CreateEnemy>("CreateEnemy").Enemy = enemy;

        Add<AdmobVNTIS>("AdmobVNTIS");
        Add<AdmobVNTIS_Interstitial>("AdmobVNTIS_Interstitial");
        Add<clickToShowBanner>("clickToShowBanner");
        Add<clickToHideBanner>("clickToHideBanner");
        Add<clickToShowMargin>("clickToShowMargin");
        Add<clickToShowMarginAndThenAlign>("clickToShowMarginAndThenAlign");
        Add<clickToShowRules>("clickToShowRules");
        Add<clicktoloadinterstitial>("clicktoloadinterstitial");
    }
}
