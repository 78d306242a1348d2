// The gameplay scene (build index 1) as the engine would load it: the game's real components, wired
// as the scene wires them, on blank placeholders carrying the components the code fetches. No art
// and no layout. Scene 0, the main menu, is not part of this code: an empty scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class GameScene
{
    public const string MenuName = "MainMenu", GameplayName = "Gameplay";

    // Array lengths where the code uses more than the three buses' indices.
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        { "busStopInspoint", 56 }, { "BusStandPoints", 7 }, { "LevelMaps", 15 }, { "TutorialsSteps", 7 },
        { "passengers1", 5 }, { "passengers2", 5 }, { "passengers3", 5 }, { "Wheels1", 4 }, { "Wheels2", 6 },
        { "Wheels3", 8 }, { "LevelButtons1", 6 }, { "LevelButtons2", 4 }, { "LevelButtons3", 5 }, { "AreaButton", 4 },
    };

    // The component each placeholder carries, where the code fetches one from it.
    static readonly Dictionary<string, Type> carried = new Dictionary<string, Type>
    {
        { "BusDoorKnob", typeof(UnityEngine.UI.Image) }, { "viperButton", typeof(UnityEngine.UI.Image) },
        { "Wheels1", typeof(WheelCollider) }, { "Wheels2", typeof(WheelCollider) }, { "Wheels3", typeof(WheelCollider) },
        { "audiolistener", typeof(AudioSource) }, { "MiniMapExpandCam", typeof(Camera) },
        { "busStopInspoint", typeof(Collider) }, { "BusStandPoints", typeof(Collider) },
        { "BusInsPointS", typeof(Collider) }, { "BusInsPointB", typeof(Collider) },
        { "passengers1", typeof(Passenger) }, { "passengers2", typeof(Passenger) }, { "passengers3", typeof(Passenger) },
    };

    // Placeholders that the scene holds switched off until the game shows them.
    static readonly HashSet<string> off = new HashSet<string>
    {
        "GameOverPanel", "TollPanel", "levelPanel", "busStopInspoint", "BusStandPoints", "LevelMaps", "TutorialsSteps",
        "tutorialMaps", "tutorialColliders", "passengers1", "passengers2", "passengers3", "blockInfo", "baseCollider",
        "TutorialPanel", "TutorialPanels", "doorcam", "cockPitcam", "topCam", "downFacingCam", "BusProblemPanel", "RainAudioSource",
    };

    /// <summary>Registers scene 0 (the menu, empty) and scene 1 (gameplay) by build index.</summary>
    public static void Register()
    {
        Engine.RegisterScene(0, MenuName, () => { });
        Engine.RegisterScene(1, GameplayName, Build);
    }

    static void Build()
    {
        // GameUIManager is created before GameManageR, so its Awake runs first.
        var ui = new GameObject("GameUIManager").AddComponent<GameUIManager>();
        var game = new GameObject("GameManageR").AddComponent<GameManageR>();
        var buses = new BusController[3];
        var cars = new RCCCarControllerV2[3];
        game.Bus = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            game.Bus[i] = new GameObject("Bus" + i) { tag = "Player" };
            buses[i] = game.Bus[i].AddComponent<BusController>();
            cars[i] = game.Bus[i].AddComponent<RCCCarControllerV2>();
        }
        game.S_gameUIManager = ui;
        game.S_busController = buses;
        game.s_rcccarcontroller = cars;
        ui.S_gameManger = game;
        ui.S_busController = buses;
        ui.S_rccController = cars;
        Fill(ui);
        Fill(game);
        var needles = new[] { Blanks("RpmNeedleMesh"), Blanks("KMHNeedleMesh") };
        foreach (var bus in buses)
        {
            bus.S_gameManager = game;
            bus.S_RccCarController = cars;
            bus.RpmNeedleMesh = needles[0];
            bus.KMHNeedleMesh = needles[1];
        }
        foreach (Buttons.MiniMapButtons kind in Enum.GetValues(typeof(Buttons.MiniMapButtons)))
        {
            var button = new GameObject("MiniMap " + kind).AddComponent<Buttons>();
            button.MMB = kind;
            button.S_GameUIManager = ui;
        }
        new GameObject("CamFollow").AddComponent<CamFollow>().Target = game.Bus[0];
        new GameObject("AudioListener").AddComponent<AudioListener>();

        // Where things stand: stops, stands and the end points along lines of their own, three safe
        // points, the minimap camera looking down, street lights, and a shed marker beside stop 12.
        for (int i = 0; i < 56; i++) game.busStopInspoint[i].transform.position = new Vector3(100 * i, 0, 200);
        for (int i = 0; i < 7; i++) game.BusStandPoints[i].transform.position = new Vector3(100 * i, 0, 400);
        game.BusInsPointB.transform.position = new Vector3(500, 0, 0);
        game.safepoints[0].position = new Vector3(0, 0, 60);
        game.safepoints[1].position = new Vector3(0, 0, 90);
        game.safepoints[2].position = new Vector3(1000, 0, 1000);
        ui.MiniMapExpandCam.transform.eulerAngles = new Vector3(90, 0, 0);
        ui.MiniMapExpandCam.GetComponent<Camera>().orthographicSize = 200;
        for (int i = 0; i < 2; i++) new GameObject("StreetLight" + i) { tag = "THLight" }.AddComponent<Light>();
        // The tagged triggers and obstacles of the city: fuel station, garage, service bay, toll
        // gates, tutorial guides, road blocks, buildings, and a red light's trigger.
        var tags = new[] { "Gas", "Garage", "Service", "RightTollCollider", "LeftTollCollider", "Trig2", "Trig3", "Trig5",
            "Block1", "Block2", "Building", "Environ", "Untagged" };
        for (int i = 0; i < tags.Length; i++)
        {
            var thing = new GameObject(tags[i] == "Untagged" ? "Red" : tags[i]) { tag = tags[i] };
            thing.transform.position = new Vector3(50 * i, 0, -500);
            thing.AddComponent<Collider>();
        }
        var shed = new GameObject("ShedMarker") { tag = "Shed" };
        shed.transform.position = new Vector3(1203, 0, 200);
        shed.AddComponent<Collider>().size = new Vector3(1, 4, 4);
        shed.AddComponent<SpriteRenderer>().color = Color.red;
        // Route buttons start locked.
        foreach (var b in ui.LevelButtons1.Concat(ui.LevelButtons2).Concat(ui.LevelButtons3)) b.interactable = false;
    }

    static GameObject[] Blanks(string name)
    {
        return Enumerable.Range(0, 3).Select(i => new GameObject(name + i)).ToArray();
    }

    /// <summary>Gives every unset engine-typed field a blank placeholder of its own.</summary>
    static void Fill(object target)
    {
        foreach (var field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type)) continue;
            if (!field.FieldType.IsArray)
            {
                if (field.GetValue(target) == null) field.SetValue(target, Make(type, field.Name, field.Name));
                continue;
            }
            var array = (Array)field.GetValue(target);
            if (array == null)
            {
                array = Array.CreateInstance(type, lengths.TryGetValue(field.Name, out var n) ? n : 3);
                field.SetValue(target, array);
            }
            for (int i = 0; i < array.Length; i++)
            {
                string name = field.Name == "busStopInspoint" ? "BS" + i : field.Name == "BusStandPoints" ? "BusStand" + (i + 1) : field.Name + i;
                if (array.GetValue(i) == null) array.SetValue(Make(type, field.Name, name), i);
            }
        }
    }

    static object Make(Type type, string field, string name)
    {
        if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
            return Activator.CreateInstance(type);
        var go = new GameObject(name);
        if (off.Contains(field)) go.SetActive(false);
        if (carried.TryGetValue(field, out var with)) go.AddComponent(with);
        if (type == typeof(GameObject)) return go;
        return type == typeof(Transform) ? go.transform : go.AddComponent(type);
    }
}
