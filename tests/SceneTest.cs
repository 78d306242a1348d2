using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the gameplay scene that example/ loads, through the same code, with the menu's choices
/// and the saved progress that a test gives, and drives it as the engine does.
/// </summary>
public abstract class SceneTest
{
    // The engine's log (print) is not read here.
    static SceneTest() { Console.SetError(System.IO.TextWriter.Null); }

    protected GameManageR game;
    protected GameUIManager ui;
    protected BusController bus;
    protected RCCCarControllerV2 car;

    protected void Load(string mode = "Carrior", Action choices = null)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        GlobalValues.GameMode = mode;
        GlobalValues.SeasonMode = "Sunny";
        GlobalValues.QualityControl = "High";
        GlobalValues.RouteMode = "One";
        GlobalValues.HeadLight = "Low";
        GlobalValues.Level = null;
        GlobalValues.activebus = 0;
        GameManageR.GAdder = 0;
        choices?.Invoke();
        GameScene.Register();
        SceneManager.LoadScene(1);
        Frames(2);
    }

    /// <summary>Runs n frames, then takes the scene's components afresh (a frame may load a scene).</summary>
    protected void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
        game = UnityEngine.Object.FindObjectOfType<GameManageR>();
        ui = game?.S_gameUIManager;
        bus = game?.S_busController[GlobalValues.activebus];
        car = game?.s_rcccarcontroller[GlobalValues.activebus];
    }

    protected void Seconds(float s) { Frames((int)Math.Ceiling(s / Engine.frameTime)); }

    protected static GameObject Find(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject;
    }

    protected void Enter(string name) { bus.OnTriggerEnter(Find(name).GetComponent<Collider>()); }
    protected void Exit(string name) { bus.OnTriggerExit(Find(name).GetComponent<Collider>()); }

    /// <summary>Starts a route by its level picker button and starts the engine.</summary>
    protected void Route(int level)
    {
        typeof(GameManageR).GetMethod("Level" + level).Invoke(game, null);
        Frames(1);
        car.KillOrStartEngine();
    }

    /// <summary>Stops at a stop, opens the door, lets the passengers board and closes it.</summary>
    protected void Serve(string stop)
    {
        Enter(stop);
        ui.DoorFunction();
        Seconds(2);
        ui.DoorFunction();
        Frames(1);
        Exit(stop);
    }

    protected static float Cash
    {
        get { return PlayerPrefs.GetFloat("GameCash"); }
        set { PlayerPrefs.SetFloat("GameCash", value); }
    }
}
