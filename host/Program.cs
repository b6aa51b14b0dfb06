// A short example that does the engine's part: it builds each scene of the game in code (Unity's
// scene files are not written; skins, textures, fonts and clips are blank, named after their
// fields), runs the stand-in's frame loop, and takes typed commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    const float FrameTime = 1 / 50f;
    static GameObject collider, collided, triggerer, trigger;

    public static void Main()
    {
        Begin();
        Show();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot: " + e.Message);
            }
            Show();
        }
    }

    // Starts the game at its first scene and runs the first frame.
    public static void Begin()
    {
        Engine.Scenes["Mainmenu"] = Mainmenu;
        Engine.Scenes["SelectLevel"] = () => Add<SelectLevel>(New("SelectLevel"));
        Engine.Scenes["LoadingScene"] = () => Add<LoadingScript>(New("Loading"));
        Engine.Scenes["GamePlayScene"] = GamePlayScene;
        Engine.Scenes["GameOver"] = () => Add<GameOver>(New("GameOver"));
        Engine.Physics = Physics;
        Engine.Touches.Clear();
        Engine.Horizontal = 0;
        trigger = null;
        Engine.Start("Mainmenu");
        Engine.Frame(FrameTime);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length == 0 ? "frames" : words[0];
        int frames = 1;
        switch (verb)
        {
            case "frames":
                if (words.Length > 1) frames = int.Parse(words[1]);
                break;
            case "wait":
                frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime);
                break;
            case "click":
                Drawing control = Engine.Drawn.FirstOrDefault(d => d.kind != "texture" && d.kind != "label" && (d.style == words[1] || d.text == words[1]));
                if (control == null)
                {
                    Console.WriteLine("no control " + words[1]);
                    return;
                }
                Engine.Click = control.rect.center;
                break;
            case "key":
                Engine.KeysDown.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "touch":
                Engine.Touches.Clear();
                foreach (string name in words.Skip(1))
                    Engine.Touches.Add(Engine.Objects.Select(go => go.GetComponent<GUITexture>()).First(t => t != null && t.name == name).pixelInset.center);
                break;
            case "release":
                Engine.Touches.Clear();
                break;
            case "steer":
                Engine.Horizontal = float.Parse(words[1], CultureInfo.InvariantCulture);
                break;
            case "collide":
                collider = Running(words[1]);
                collided = Running(words[2]);
                break;
            case "enter":
                triggerer = Running(words[1]);
                trigger = Running(words[2]);
                break;
            case "leave":
                trigger = null;
                break;
            default:
                Console.WriteLine("unknown command " + verb);
                return;
        }
        for (int i = 0; i < frames && !Engine.Quit; i++) Engine.Frame(FrameTime);
    }

    public static GameObject Running(string name)
    {
        return Engine.Objects.First(go => go.name == name && go.activeInHierarchy);
    }

    static void Physics()
    {
        if (collider != null) collider.SendMessage("OnCollisionEnter", new Collision { gameObject = collided });
        collider = null;
        if (trigger != null && trigger.activeInHierarchy && triggerer.activeInHierarchy)
            trigger.SendMessage("OnTriggerStay", triggerer.GetComponent<Collider>());
    }

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (Drawing d in Engine.Drawn) Console.WriteLine("  " + d);
        foreach (GUITexture t in Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<GUITexture>()))
            if (t != null) Console.WriteLine("  guitexture " + t.name + " \"" + t.texture.name + "\" at " + t.pixelInset);
    }

    static GameObject New(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    // Adds a script with a blank skin, texture, font, clip and style in each such public field.
    static T Add<T>(GameObject go) where T : Component
    {
        T component = go.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields())
            if (field.FieldType == typeof(GUIStyle) || typeof(Object).IsAssignableFrom(field.FieldType) && !typeof(Component).IsAssignableFrom(field.FieldType) && field.FieldType != typeof(GameObject))
            {
                object asset = Activator.CreateInstance(field.FieldType);
                field.FieldType.GetProperty("name").SetValue(asset, field.Name);
                field.SetValue(component, asset);
            }
        return component;
    }

    static void Mainmenu()
    {
        Add<ManagerMusic>(New("GameMusic", tag: "GameMusic"));
        Add<ManagerSound>(New("GameSound", tag: "GameSound"));
        GameObject readWrite = New("GameReadWrite", tag: "GameReadWrite");
        readWrite.AddComponent<ReadWriteFile>();
        readWrite.AddComponent<SettingsGame>();
        Add<MainMenu>(New("MainMenu"));
        New("AdmobInterstitial").AddComponent<AdmobInterstitial>();
    }

    static void GamePlayScene()
    {
        Add<GameStart_Script>(New("GameStart"));

        GameObject garage = New("Garage");
        GameObject[] cars = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject car = cars[i] = New("Car", New("PlayerCar0" + (i + 1), garage), active: false);
            PlayerCar_Script script = Add<PlayerCar_Script>(car);
            car.AddComponent<Rigidbody>();
            car.AddComponent<AudioSource>();
            car.AddComponent<Collider>();
            script.FrontLeftWheel = New("FrontLeftWheel", car).AddComponent<WheelCollider>();
            script.FrontRightWheel = New("FrontRightWheel", car).AddComponent<WheelCollider>();
            script.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
        }
        garage.AddComponent<Garage>().cars = cars;

        GameObject spots = New("GameOverSpotCollection");
        GameOverSpotCollection collection = spots.AddComponent<GameOverSpotCollection>();
        collection.startingPositionBackColliders = Enumerable.Range(1, 6).Select(i => New("BackCollider" + i, spots, active: false)).ToArray();
        collection.finishSpots = Enumerable.Range(1, 6).Select(i => New("FinishSpot" + i, spots, active: false)).ToArray();
        foreach (GameObject spot in collection.finishSpots) spot.AddComponent<GameOverSpot>();

        GameObject packages = New("Packages");
        GameObject[] groups = Enumerable.Range(1, 7).Select(i => New("PackageGroup" + i, packages, active: false)).ToArray();
        packages.AddComponent<PackageControl_Script>().packages = groups;
        foreach (GameObject group in groups)
            for (int i = 1; i <= 4; i++)
                New("Package" + i, group).AddComponent<PackageControl_Script>().packages = groups;

        New("Terrain");
        GameObject rocks = New("Rocks");
        rocks.AddComponent<RockControl_Script>().hurdles = Enumerable.Range(1, 4).Select(i => New("Rock" + i, rocks, "Hurdle", false)).ToArray();

        Add<Timer_Script>(New("Timer"));
        Add<PauseController_Script>(New("PauseController"));
        New("GameFinish").AddComponent<GameFinish_Script>();

        GameObject pedals = New("PedalControls");
        PCBrakes brakes = pedals.AddComponent<PCBrakes>();
        brakes.texBrake = Pedal("Brake", 170, out brakes.texB);
        PCRace race = pedals.AddComponent<PCRace>();
        race.texRace = Pedal("Race", 874, out race.texRc);
        PCReverse reverse = pedals.AddComponent<PCReverse>();
        reverse.texReverse = Pedal("Reverse", 20, out reverse.texRv);
    }

    // A pedal at the bottom of the screen, with its released and pressed textures.
    static GUITexture Pedal(string name, float x, out Texture2D[] textures)
    {
        textures = new[] { new Texture2D { name = name + "Released" }, new Texture2D { name = name + "Pressed" } };
        GUITexture pedal = New(name).AddComponent<GUITexture>();
        pedal.texture = textures[0];
        pedal.pixelInset = new Rect(x, 618, 130, 130);
        return pedal;
    }
}
