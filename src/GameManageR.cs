/*
 * Sets up and runs one play session of a bus-driving scene from saved preferences and the static
 * GlobalValues settings. Awake applies the weather and lighting mode, tunes the chosen bus from
 * its saved upgrade tier, unlocks level buttons and sets texture quality. It then either starts
 * the level named in GlobalValues.Level at once (when the levelReload preference is "Yes") or
 * opens the level panel, free mode, minimap or tutorial. Each LevelN method zeroes the run
 * counters, places the active bus at a spawn anchor, enables that route's stop triggers, clones
 * stop meshes onto them and raises one LevelCheck flag. Update then polls that flag, and once the
 * bus controller's stop flags and L_CompletedStops match the route it freezes time, mutes audio
 * and fills the game-over panel. GlobalValues.activebus indexes Bus, S_busController and
 * s_rcccarcontroller throughout, so those three arrays must list the buses in the same order.
 */
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameManageR : MonoBehaviour
{
    /// <summary>
    /// Switched off and straight back on by every level start and by FreeMode. Deactivating and
    /// reactivating a GameObject makes Unity run OnDisable and then OnEnable on its components
    /// again.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// Prefab cloned onto each regular stop trigger a level enables. Each clone takes the trigger's
    /// world position and rotation at the moment it is created.
    /// </summary>
    public GameObject BusStopMesh;
    /// <summary>
    /// Prefab cloned for stand-type stops. Levels 7 to 10 place it on busStopInspoint 21 to 25.
    /// Levels 11 to 15 place it on BusStandPoints, 3 units below the point.
    /// </summary>
    public GameObject busStandStopMesh;
    /// <summary>
    /// Level selection panel. It is shown only in Carrior mode when levelReload is "No", and every
    /// LevelN hides it again.
    /// </summary>
    public GameObject levelPanel;
    public GameObject GameOverPanel;
    /// <summary>
    /// Shown together with rccControlPanel whenever driving starts. In Carrior mode without a
    /// reload, the control panel stays hidden until a level is picked.
    /// </summary>
    public GameObject RccPanel;
    public GameObject rccControlPanel;
    public GameObject TollPanel;
    /// <summary>
    /// Spawn anchor for levels 1, 3, 5, 7, 9 and 11, the tutorial and free mode. The bus is placed
    /// 4.5 units toward negative x of it and 0.75 units below it.
    /// </summary>
    public GameObject BusInsPointS;
    /// <summary>
    /// Spawn anchor for levels 2, 4, 6, 8 and 10. The bus is placed 4 units toward positive x of it
    /// and 0.75 units below it.
    /// </summary>
    public GameObject BusInsPointB;
    /// <summary>
    /// The three selectable buses, indexed by GlobalValues.activebus. Awake leaves only the chosen
    /// one active, and Update reads activebus back from whichever is active. Index i here must
    /// therefore be the same bus as S_busController[i] and s_rcccarcontroller[i].
    /// </summary>
    public GameObject[] Bus;
    public GameObject[] BusInterior;
    /// <summary>
    /// Two blockers. Index 0 is hidden once Level2 progress is saved as 1 or more, and index 1 once
    /// Level3 progress is.
    /// </summary>
    public GameObject[] BlockS;
    public GameObject[] levelAreas;
    /// <summary>
    /// Stop triggers indexed 0 to 55. Each level enables its own subset, and Update checks the same
    /// indices in the bus controller's totalStops. The initializer only gives the default size,
    /// because values serialized in the inspector replace it when the component loads.
    /// </summary>
    public GameObject[] busStopInspoint = new GameObject[56];
    /// <summary>
    /// Stand points used by levels 11 to 15. Their indices match the totalBusStands entries that
    /// Update checks for those levels.
    /// </summary>
    public GameObject[] BusStandPoints = new GameObject[7];
    /// <summary>
    /// Per-level map overlays, where the index is the level number minus 1. levelReset hides
    /// indices 0 to 14, so the array needs at least 15 entries.
    /// </summary>
    public GameObject[] LevelMaps;
    public GameObject[] garageArrows;
    public GameObject[] fuelStationArrows;
    public GameObject[] TutorialsSteps;
    public GameObject[] tutorialMaps;
    public GameObject[] tutorialColliders;
    /// <summary>
    /// Screen rain-drop objects. They are enabled in DRain and NRain and disabled in Sunny and
    /// Night.
    /// </summary>
    public GameObject[] ScreenDrops;
    public GameObject rain;
    /// <summary>
    /// Candidate positions for ResetBus. Only points closer than 100 units to the bus can be
    /// chosen.
    /// </summary>
    public Transform[] safepoints;
    public Material NightSkyBox;
    public Material DaySkyBox;
    public Animator greenBusDoor;
    public Animator yellowBus;
    public Animator LGreenBus;
    public Animator GreenBusWipper;
    public Animator yellowBusWipper;
    public Animator LGreenBusWipper;
    public Animator[] GarageDoor;
    public Animator[] TollGateLeft;
    public Animator[] TollGateRight;

    /// <summary>
    /// Front wheel meshes and colliders that FixedUpdate steers, aligns and spins, but only while
    /// bus 2 is active. Index 0 pairs with rotationValueFL and index 1 with rotationValueFR.
    /// </summary>
    public Transform[] EFrontTransfrom;
    public WheelCollider[] EFrontWheelCollider;

    /// <summary>
    /// Running spin values for those two wheels. Each physics step passes them to WheelAlign and
    /// then replaces them with what WheelRotation returns, so they carry over from one step to the
    /// next.
    /// </summary>
    public float rotationValueFL;
    public float rotationValueFR;

    public float TotalXP;
    /// <summary>
    /// Coins earned in the current run. Each level start sets it to 0, and the game-over panel
    /// shows it as total coins.
    /// </summary>
    public float CurrentCoins;
    public static float GAdder;
    /// <summary>
    /// One flag per level, where the index is the level number minus 1. Update tests the flags in
    /// an else-if chain starting at index 0, so the lowest set flag decides which completion rule
    /// runs. levelReset clears all 15, and each LevelN then sets its own.
    /// </summary>
    public bool[] LevelCheck = new bool[15];
    public bool HandleOnRewardedVideoLoaded;
    public bool[] TutorialStage;
    /// <summary>
    /// Set to 1 when the tutorial starts. Update shows the final tutorial screen only once this
    /// reads 6.
    /// </summary>
    public int TutorialSteps;
    /// <summary>
    /// XP earned in the current run. Each start zeroes it, and HealthXPCounter adds it to the
    /// health bonus.
    /// </summary>
    public int currentXp;
    /// <summary>
    /// Stop count of the current route, set by each start. For levels 1 to 11 it equals the number
    /// of meshes that start spawns.
    /// </summary>
    public int L_TotalStops;
    /// <summary>
    /// Stops finished on the current run. A level's completion rule needs this to equal that
    /// level's count exactly, for example 8 for Level1, so overshooting the count also blocks
    /// completion.
    /// </summary>
    public int L_CompletedStops;
    /// <summary>
    /// Health bonus plus currentXp, recomputed by HealthXPCounter each time a completion rule
    /// holds.
    /// </summary>
    public int GOTotalXP;
    /// <summary>
    /// Only the colors of these Images are read. In Night and NRain, entry 0 becomes the ambient
    /// sky color, entry 1 the ground color and entry 2 the equator color.
    /// </summary>
    public Image[] SkyboxColor;

    /// <summary>
    /// Per-bus controllers indexed by activebus. This class reads their stop flags (busStopS,
    /// busStopB, totalStops, totalBusStands), BusHealth and TrafficViolation, sets healthConsum,
    /// and calls CheckPointReset at each level start.
    /// </summary>
    public BusController[] S_busController;
    /// <summary>
    /// Supplies the gas and brake buttons, pause and minimap panels, level buttons, per-bus rain
    /// audio objects, traffic spawner and game-over labels used throughout.
    /// </summary>
    public GameUIManager S_gameUIManager;

    /// <summary>
    /// Vehicle controllers indexed like Bus. Awake tunes maxspeed, steerAngle and steeringHelper,
    /// completion stops the engine, and FixedUpdate uses entry 2 to drive the EFront wheels.
    /// </summary>
    public RCCCarControllerV2[] s_rcccarcontroller;
    /// <summary>
    /// Runs once per scene load, in a fixed order: preference defaults, then weather and lighting,
    /// then bus tuning and selection, then button unlocks and texture quality, and last the reload
    /// start or mode dispatch. The level starts come last because they read GlobalValues.activebus
    /// and act on the bus that the earlier steps selected and tuned.
    /// </summary>
    void Awake()
    {
        // Normalizes the reload flag. Any stored value other than "Yes", including a missing key,
        // becomes "No", so the later tests for "Yes" and for "No" each find a known value.
        if (PlayerPrefs.GetString("levelReload") != "Yes")
        {
            PlayerPrefs.SetString("levelReload", "No");
        }
        // Level1 progress defaults to 1, so the unlock loop below opens at least the first group-1
        // button. A stored 0 or a negative value is also raised to 1.
        if (PlayerPrefs.GetInt("Level1") <= 0)
        {
            PlayerPrefs.SetInt("Level1", 1);
        }
        // Saved progress of 1 or more removes the matching blocker. A missing key reads as 0 from
        // GetInt, so the blocker stays.
        if (PlayerPrefs.GetInt("Level2") >= 1)
        {
            BlockS[0].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level3") >= 1)
        {
            BlockS[1].SetActive(false);
        }
        // Weather and lighting by SeasonMode. Sunny and DRain leave the scene's ambient colors and
        // skybox as they are and switch tagged lights off. Night and NRain copy three colors into
        // RenderSettings, use NightSkyBox and switch the lights on. Rain and screen drops follow
        // the rain modes only, and any other mode value changes none of these.
        if (GlobalValues.SeasonMode == "Sunny")
        {
            rain.SetActive(false);
            for (int a = 0; a < ScreenDrops.Length; a++)
            {
                ScreenDrops[a].SetActive(false);
            }
            // Unity's FindGameObjectsWithTag returns only active objects. These loops can
            // therefore switch found lights off, but a tagged light that is already inactive is
            // not found and is not switched back on by them.
            GameObject[] Lights = GameObject.FindGameObjectsWithTag("THLight");
            for (int z = 0; z < Lights.Length; z++)
            {
                Lights[z].SetActive(false);
            }


        }
        else if (GlobalValues.SeasonMode == "Night")
        {

            rain.SetActive(false);
            for (int a = 0; a < ScreenDrops.Length; a++)
            {
                ScreenDrops[a].SetActive(false);
            }
            // Ambient lighting is taken from the SkyboxColor Image colors. The NRain branch
            // repeats this block and adds rain on top.
            RenderSettings.ambientSkyColor = SkyboxColor[0].color;
            RenderSettings.ambientGroundColor = SkyboxColor[1].color;
            RenderSettings.ambientEquatorColor = SkyboxColor[2].color;
            RenderSettings.skybox = NightSkyBox;
            GameObject[] Lights = GameObject.FindGameObjectsWithTag("THLight");
            for (int z = 0; z < Lights.Length; z++)
            {
                Lights[z].SetActive(true);
            }

        }
        else if (GlobalValues.SeasonMode == "DRain")
        {
            rain.SetActive(true);
            for (int a = 0; a < ScreenDrops.Length; a++)
            {
                ScreenDrops[a].SetActive(true);
            }
            GameObject[] Lights = GameObject.FindGameObjectsWithTag("THLight");
            for (int z = 0; z < Lights.Length; z++)
            {
                Lights[z].SetActive(false);
            }
        }
        else if (GlobalValues.SeasonMode == "NRain")
        {
            rain.SetActive(true);
            for (int a = 0; a < ScreenDrops.Length; a++)
            {
                ScreenDrops[a].SetActive(true);
            }
            RenderSettings.ambientSkyColor = SkyboxColor[0].color;
            RenderSettings.ambientGroundColor = SkyboxColor[1].color;
            RenderSettings.ambientEquatorColor = SkyboxColor[2].color;
            RenderSettings.skybox = NightSkyBox;

            GameObject[] Lights = GameObject.FindGameObjectsWithTag("THLight");
            for (int z = 0; z < Lights.Length; z++)
            {
                Lights[z].SetActive(true);
            }
        }

        // Applies the saved upgrade tier of the chosen bus and leaves only that bus active. Tiers
        // 0 to 2 set top speed, steer angle and health drain. Tier 3 sets top speed, turns
        // steeringHelper on and lowers drain, but leaves steerAngle at whatever the controller
        // already holds. A tier outside 0 to 3 leaves the controller untouched. Example: activebus
        // 1 with Upgrade2 = 2 gives maxspeed 125, steerAngle 55 and healthConsum 0.05.
        if (GlobalValues.activebus == 0)
        {
            if (PlayerPrefs.GetInt("Upgrade1") == 0)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 100;
                s_rcccarcontroller[GlobalValues.activebus].steerAngle = 40;
                S_busController[GlobalValues.activebus].healthConsum = 0.08f;
            }
            else if (PlayerPrefs.GetInt("Upgrade1") == 1)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 110;
                s_rcccarcontroller[GlobalValues.activebus].steerAngle = 45;
                S_busController[GlobalValues.activebus].healthConsum = 0.07f;
            }
            else if (PlayerPrefs.GetInt("Upgrade1") == 2)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 120;
                s_rcccarcontroller[GlobalValues.activebus].steerAngle = 50;
                S_busController[GlobalValues.activebus].healthConsum = 0.05f;
            }
            else if (PlayerPrefs.GetInt("Upgrade1") == 3)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 140;
                s_rcccarcontroller[GlobalValues.activebus].steeringHelper = true;
                S_busController[GlobalValues.activebus].healthConsum = 0.04f;
            }
            // With activebus 0 to 2, exactly one bus stays active here, and Update derives
            // activebus back from this state. Any other activebus value toggles no bus.
            Bus[0].SetActive(true);
            Bus[1].SetActive(false);
            Bus[2].SetActive(false);
        }
        else if (GlobalValues.activebus == 1)
        {
            if (PlayerPrefs.GetInt("Upgrade2") == 0)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 115;
                s_rcccarcontroller[GlobalValues.activebus].steerAngle = 45;
                S_busController[GlobalValues.activebus].healthConsum = 0.07f;
            }
            else if (PlayerPrefs.GetInt("Upgrade2") == 1)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 120;
                s_rcccarcontroller[GlobalValues.activebus].steerAngle = 50;
                S_busController[GlobalValues.activebus].healthConsum = 0.06f;
            }
            else if (PlayerPrefs.GetInt("Upgrade2") == 2)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 125;
                s_rcccarcontroller[GlobalValues.activebus].steerAngle = 55;
                S_busController[GlobalValues.activebus].healthConsum = 0.05f;
            }
            else if (PlayerPrefs.GetInt("Upgrade2") == 3)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 135;
                s_rcccarcontroller[GlobalValues.activebus].steeringHelper = true;
                S_busController[GlobalValues.activebus].healthConsum = 0.04f;
            }
            Bus[0].SetActive(false);
            Bus[1].SetActive(true);
            Bus[2].SetActive(false);
        }
        else if (GlobalValues.activebus == 2)
        {
            // Bus 2 has the highest tier-3 top speed (160) and the lowest drain (0.035). It is
            // also the only bus whose EFront wheels FixedUpdate drives.
            if (PlayerPrefs.GetInt("Upgrade3") == 0)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 120;
                s_rcccarcontroller[GlobalValues.activebus].steerAngle = 45;
                S_busController[GlobalValues.activebus].healthConsum = 0.06f;
            }
            else if (PlayerPrefs.GetInt("Upgrade3") == 1)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 125;
                s_rcccarcontroller[GlobalValues.activebus].steerAngle = 50;
                S_busController[GlobalValues.activebus].healthConsum = 0.055f;
            }
            else if (PlayerPrefs.GetInt("Upgrade3") == 2)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 140;
                s_rcccarcontroller[GlobalValues.activebus].steerAngle = 55;
                S_busController[GlobalValues.activebus].healthConsum = 0.04f;
            }
            else if (PlayerPrefs.GetInt("Upgrade3") == 3)
            {
                s_rcccarcontroller[GlobalValues.activebus].maxspeed = 160;
                s_rcccarcontroller[GlobalValues.activebus].steeringHelper = true;
                S_busController[GlobalValues.activebus].healthConsum = 0.035f;
            }
            Bus[0].SetActive(false);
            Bus[1].SetActive(false);
            Bus[2].SetActive(true);
        }


        // Unlocks group-1 buttons 0 to Level1 minus 1, but only while button 5 is still locked.
        // Once index 5 is turned on, the check fails for every later index. Example: Level1 = 3
        // unlocks buttons 0, 1 and 2, while Level1 = 8 unlocks 0 to 5 and then sets nothing more.
        // If button 5 starts interactable, nothing here changes.
        for (int a = 0; a < PlayerPrefs.GetInt("Level1"); a++)
        {
            if (!S_gameUIManager.LevelButtons1[5].interactable)
            {
                S_gameUIManager.LevelButtons1[a].interactable = true;
            }
        }
        // Same pattern for group 2, with button 3 as the stop marker. Level2 = 2 unlocks buttons 0
        // and 1, and a missing key reads 0, so the loop body never runs.
        for (int a = 0; a < PlayerPrefs.GetInt("Level2"); a++)
        {
            if (!S_gameUIManager.LevelButtons2[3].interactable)
            {
                S_gameUIManager.LevelButtons2[a].interactable = true;
            }
        }
        // Group 3 stops at button 4. Level3 = 5 unlocks buttons 0 to 4.
        for (int a = 0; a < PlayerPrefs.GetInt("Level3"); a++)
        {
            if (!S_gameUIManager.LevelButtons3[4].interactable)
            {
                S_gameUIManager.LevelButtons3[a].interactable = true;
            }
        }

        // masterTextureLimit drops top mipmap levels: 2 shows textures at a quarter of their size
        // per side, 1 at half and 0 at full. An unrecognized QualityControl value keeps the
        // current setting.
        if (GlobalValues.QualityControl == "Low")
        {
            QualitySettings.masterTextureLimit = 2;
        }
        else if (GlobalValues.QualityControl == "Medium")
        {
            QualitySettings.masterTextureLimit = 1;
        }
        else if (GlobalValues.QualityControl == "High")
        {
            QualitySettings.masterTextureLimit = 0;
        }



        // Reload path: starts the level named in GlobalValues.Level immediately and skips the
        // selection panel. levelReset runs first so no flag or map from an earlier start stays on,
        // because Update obeys the lowest set LevelCheck. Closing the pause menu also lets Update
        // re-enable the audio listener. A name outside Level1 to Level15 only resets.
        if (PlayerPrefs.GetString("levelReload") == "Yes")
        {
            levelReset();
            if (GlobalValues.Level == "Level1")
            {
                Level1();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level2")
            {
                Level2();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);
            }
            else if (GlobalValues.Level == "Level3")
            {
                Level3();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level4")
            {
                Level4();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level5")
            {
                Level5();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level6")
            {
                Level6();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level7")
            {
                Level7();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level8")
            {
                Level8();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level9")
            {
                Level9();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level10")
            {
                Level10();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level11")
            {
                Level11();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);


            }
            else if (GlobalValues.Level == "Level12")
            {
                Level12();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);


            }
            else if (GlobalValues.Level == "Level13")
            {
                Level13();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level14")
            {
                Level14();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);

            }
            else if (GlobalValues.Level == "Level15")
            {
                Level15();
                rccControlPanel.SetActive(true);
                S_gameUIManager.pauseMenu.SetActive(false);
            }

        }
        // Hidden unconditionally. The Carrior branch below shows it again when there is no reload.
        levelPanel.SetActive(false);
        // Mode dispatch, run after any reload start. Carrior with reload "No" clears all levels
        // and opens the selection panel on its first area. Carrior with reload "Yes" keeps the
        // level started above. Free, MiniMap and Tutorial do not look at the reload flag.
        if (GlobalValues.GameMode == "Carrior")
        {
            if (PlayerPrefs.GetString("levelReload") == "No")
            {
                // Clearing here leaves every LevelCheck flag off, so Update checks no completion
                // rule until a level method runs.
                levelReset();
                GameOverPanel.SetActive(false);
                levelPanel.SetActive(true);
                // Only the first of the three level areas is shown, along with the panel.
                levelAreas[0].SetActive(true);
                levelAreas[1].SetActive(false);
                levelAreas[2].SetActive(false);
                TollPanel.SetActive(false);
                rccControlPanel.SetActive(false);
            }

        }
        else if (GlobalValues.GameMode == "Free")
        {
            FreeMode();
        }
        else if (GlobalValues.GameMode == "MiniMap")
        {
            // Silences the scene by disabling the first AudioListener found. Update skips
            // re-enabling the listener while the mode is MiniMap, so it stays off.
            FindObjectOfType<AudioListener>().enabled = false;
            S_gameUIManager.MiniMapPanel.SetActive(true);
        }
        else if (GlobalValues.GameMode == "Tutorial")
        {
            // Starts the one-stop tutorial and switches the traffic spawner object off for the
            // rest of the session.
            Tutorial();
            S_gameUIManager.trafficSpawner.SetActive(false);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Builds a one-stop route at trigger 12 and shows the first tutorial step, map and collider.
    /// busStopB is cleared so that Update's final tutorial check waits for the bus controller to
    /// raise it again. Unlike the level starts, it does not call RainSound or CheckPointReset and
    /// does not restart the player or show the driving panels.
    /// </summary>
    public void Tutorial()
    {
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 1;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        // The bus goes 4.5 units toward negative x and 0.75 below BusInsPointS. The rotation
        // passes raw quaternion components in x, y, z, w order with y forced to 0; they are not
        // Euler angles. Levels 1, 3, 5, 7, 9 and 11 use the same form.
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointS.transform.position.x - 4.5f, BusInsPointS.transform.position.y - 0.75f, BusInsPointS.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointS.transform.rotation.x, 0, BusInsPointS.transform.rotation.z, BusInsPointS.transform.rotation.w);
        busStopInspoint[12].SetActive(true);


        Instantiate(BusStopMesh, busStopInspoint[12].transform.position, busStopInspoint[12].transform.rotation);

        TutorialsSteps[0].SetActive(true);
        tutorialMaps[0].SetActive(true);
        tutorialColliders[0].SetActive(true);
        // Update shows the last tutorial screen only after this counter has reached 6.
        TutorialSteps = 1;
        S_busController[GlobalValues.activebus].busStopB = false;
    }
    /// <summary>
    /// Free driving with no route. No LevelCheck flag is set, so none of Update's completion rules
    /// can fire. Unlike the level starts, the bus takes the spawn point's full rotation.
    /// </summary>
    public void FreeMode()
    {
        RainSound();
        Time.timeScale = 1;
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        rccControlPanel.SetActive(true);
        RccPanel.SetActive(true);
        // Off then on, so the player's components re-run OnDisable and OnEnable. Every level start
        // repeats this pair.
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointS.transform.position.x - 4.5f, BusInsPointS.transform.position.y - 0.75f, BusInsPointS.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = BusInsPointS.transform.rotation;
    }
    /// <summary>
    /// Switches the active bus's rain audio object on in DRain and NRain and off in Sunny and
    /// Night. When the Audio preference is not "On", the object is left as it is.
    /// </summary>
    public void RainSound()
    {
        if (PlayerPrefs.GetString("Audio") == "On")
        {
            if (GlobalValues.SeasonMode == "DRain" || GlobalValues.SeasonMode == "NRain")
            {
                // Indexed by activebus, so RainAudioSource needs one entry per bus in Bus order.
                S_gameUIManager.RainAudioSource[GlobalValues.activebus].SetActive(true);
            }
            else if (GlobalValues.SeasonMode == "Sunny" || GlobalValues.SeasonMode == "Night")
            {
                S_gameUIManager.RainAudioSource[GlobalValues.activebus].SetActive(false);
            }

        }

    }

    /// <summary>
    /// Each LevelN follows this shape: rain audio, zero XP, coins and completed stops, set the stop
    /// count, set timeScale to 1, reset the bus controller's checkpoints, show gas and hide brake,
    /// restart the player, place the bus, show the map and driving panels, enable the route's
    /// triggers, clone a mesh onto each one, and raise the level's LevelCheck flag.
    /// </summary>
    public void Level1()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        // Eight stops: triggers 12, 11, 37, 47, 4, 45, 6 and 34. Update checks exactly these
        // indices in totalStops, so the two lists must change together.
        L_TotalStops = 8;
        L_CompletedStops = 0;
        // Set back to 1 because the completion rules and the final tutorial screen set it to 0.
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointS.transform.position.x - 4.5f, BusInsPointS.transform.position.y - 0.75f, BusInsPointS.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointS.transform.rotation.x, 0, BusInsPointS.transform.rotation.z, BusInsPointS.transform.rotation.w);
        LevelMaps[0].SetActive(true);
        levelPanel.SetActive(false);
        rccControlPanel.SetActive(true);
        RccPanel.SetActive(true);

        // Each enabled trigger gets a clone below. The activation list, the Instantiate list,
        // L_TotalStops and Update's rule for this level must all hold the same indices and count.
        busStopInspoint[12].SetActive(true);
        busStopInspoint[11].SetActive(true);
        busStopInspoint[37].SetActive(true);
        busStopInspoint[47].SetActive(true);
        busStopInspoint[4].SetActive(true);
        busStopInspoint[45].SetActive(true);
        busStopInspoint[6].SetActive(true);
        busStopInspoint[34].SetActive(true);

        // Instantiate copies the trigger's current world position and rotation.
        Instantiate(BusStopMesh, busStopInspoint[12].transform.position, busStopInspoint[12].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[11].transform.position, busStopInspoint[11].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[37].transform.position, busStopInspoint[37].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[47].transform.position, busStopInspoint[47].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[4].transform.position, busStopInspoint[4].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[45].transform.position, busStopInspoint[45].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[6].transform.position, busStopInspoint[6].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[34].transform.position, busStopInspoint[34].transform.rotation);
        // Raised last. Update then checks the Level1 rule: 8 completed stops, busStopS, busStopB
        // and all eight totalStops entries.
        LevelCheck[0] = true;
        
    }
    /// <summary>
    /// Spawns at BusInsPointB and enables nine stops: 17, 16, 1, 3, 45, 6, 34, 35 and 38, matching
    /// L_TotalStops 9 and the LevelCheck[1] rule.
    /// </summary>
    public void Level2()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 9;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointB.transform.position.x + 4f, BusInsPointB.transform.position.y - 0.75f, BusInsPointB.transform.position.z);
        // 170 is the raw y component passed to the Quaternion constructor, not a heading in
        // degrees. Levels 4, 6, 8 and 10 use the same value.
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointB.transform.rotation.x, 170, BusInsPointB.transform.rotation.z, BusInsPointB.transform.rotation.w);
        LevelMaps[1].SetActive(true);
        rccControlPanel.SetActive(true);
        levelPanel.SetActive(false);
        RccPanel.SetActive(true);

        busStopInspoint[17].SetActive(true);
        busStopInspoint[16].SetActive(true);
        busStopInspoint[1].SetActive(true);
        busStopInspoint[3].SetActive(true);
        busStopInspoint[45].SetActive(true);
        busStopInspoint[6].SetActive(true);
        busStopInspoint[34].SetActive(true);
        busStopInspoint[35].SetActive(true);
        busStopInspoint[38].SetActive(true);

        Instantiate(BusStopMesh, busStopInspoint[17].transform.position, busStopInspoint[17].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[16].transform.position, busStopInspoint[16].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[1].transform.position, busStopInspoint[1].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[3].transform.position, busStopInspoint[3].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[45].transform.position, busStopInspoint[45].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[6].transform.position, busStopInspoint[6].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[34].transform.position, busStopInspoint[34].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[35].transform.position, busStopInspoint[35].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[38].transform.position, busStopInspoint[38].transform.rotation);
        LevelCheck[1] = true;
    }
    /// <summary>
    /// Twelve stops from BusInsPointS: 1, 31, 20, 46, 5, 7, 17, 16, 14, 13, 47 and 4. The panel and
    /// map steps come in a different order than in Level1, with the same result because they all
    /// happen in one call.
    /// </summary>
    public void Level3()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 12;
        L_CompletedStops = 0;
        Time.timeScale = 1;

        S_busController[GlobalValues.activebus].CheckPointReset();
        player.SetActive(false);
        player.SetActive(true);
        LevelMaps[2].SetActive(true);
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointS.transform.position.x - 4.5f, BusInsPointS.transform.position.y - 0.75f, BusInsPointS.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointS.transform.rotation.x, 0, BusInsPointS.transform.rotation.z, BusInsPointS.transform.rotation.w);

        RccPanel.SetActive(true);
        levelPanel.SetActive(false);
        rccControlPanel.SetActive(true);

        busStopInspoint[1].SetActive(true);
        busStopInspoint[31].SetActive(true);
        busStopInspoint[20].SetActive(true);
        busStopInspoint[46].SetActive(true);
        busStopInspoint[5].SetActive(true);
        busStopInspoint[7].SetActive(true);
        busStopInspoint[17].SetActive(true);
        busStopInspoint[16].SetActive(true);
        busStopInspoint[14].SetActive(true);
        busStopInspoint[13].SetActive(true);
        busStopInspoint[47].SetActive(true);
        busStopInspoint[4].SetActive(true);

        Instantiate(BusStopMesh, busStopInspoint[1].transform.position, busStopInspoint[1].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[31].transform.position, busStopInspoint[31].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[20].transform.position, busStopInspoint[20].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[46].transform.position, busStopInspoint[46].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[5].transform.position, busStopInspoint[5].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[7].transform.position, busStopInspoint[7].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[17].transform.position, busStopInspoint[17].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[16].transform.position, busStopInspoint[16].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[14].transform.position, busStopInspoint[14].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[13].transform.position, busStopInspoint[13].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[47].transform.position, busStopInspoint[47].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[4].transform.position, busStopInspoint[4].transform.rotation);
        LevelCheck[2] = true;
    }
    /// <summary>
    /// Eight stops from BusInsPointB: 34, 5, 31, 20, 10, 38, 27 and 39.
    /// </summary>
    public void Level4()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 8;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointB.transform.position.x + 4f, BusInsPointB.transform.position.y - 0.75f, BusInsPointB.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointB.transform.rotation.x, 170, BusInsPointB.transform.rotation.z, BusInsPointB.transform.rotation.w);
        LevelMaps[3].SetActive(true);
        RccPanel.SetActive(true);
        rccControlPanel.SetActive(true);
        levelPanel.SetActive(false);

        busStopInspoint[34].SetActive(true);
        busStopInspoint[5].SetActive(true);
        busStopInspoint[31].SetActive(true);
        busStopInspoint[20].SetActive(true);
        busStopInspoint[10].SetActive(true);
        busStopInspoint[38].SetActive(true);
        busStopInspoint[27].SetActive(true);
        busStopInspoint[39].SetActive(true);

        Instantiate(BusStopMesh, busStopInspoint[34].transform.position, busStopInspoint[34].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[5].transform.position, busStopInspoint[5].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[31].transform.position, busStopInspoint[31].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[20].transform.position, busStopInspoint[20].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[10].transform.position, busStopInspoint[10].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[38].transform.position, busStopInspoint[38].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[27].transform.position, busStopInspoint[27].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[39].transform.position, busStopInspoint[39].transform.rotation);
        LevelCheck[3] = true;
    }
    /// <summary>
    /// Eleven stops from BusInsPointS: 42, 43, 31, 20, 29, 11, 36, 46, 5, 45 and 6.
    /// </summary>
    public void Level5()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 11;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointS.transform.position.x - 4.5f, BusInsPointS.transform.position.y - 0.75f, BusInsPointS.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointS.transform.rotation.x, 0, BusInsPointS.transform.rotation.z, BusInsPointS.transform.rotation.w);
        LevelMaps[4].SetActive(true);
        RccPanel.SetActive(true);
        levelPanel.SetActive(false);
        rccControlPanel.SetActive(true);

        busStopInspoint[42].SetActive(true);
        busStopInspoint[43].SetActive(true);
        busStopInspoint[31].SetActive(true);
        busStopInspoint[20].SetActive(true);
        busStopInspoint[29].SetActive(true);
        busStopInspoint[11].SetActive(true);
        busStopInspoint[36].SetActive(true);
        busStopInspoint[46].SetActive(true);
        busStopInspoint[5].SetActive(true);
        busStopInspoint[45].SetActive(true);
        busStopInspoint[6].SetActive(true);

        Instantiate(BusStopMesh, busStopInspoint[42].transform.position, busStopInspoint[42].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[43].transform.position, busStopInspoint[43].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[31].transform.position, busStopInspoint[31].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[20].transform.position, busStopInspoint[20].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[29].transform.position, busStopInspoint[29].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[11].transform.position, busStopInspoint[11].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[36].transform.position, busStopInspoint[36].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[46].transform.position, busStopInspoint[46].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[5].transform.position, busStopInspoint[5].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[45].transform.position, busStopInspoint[45].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[6].transform.position, busStopInspoint[6].transform.rotation);
        LevelCheck[4] = true;
    }

    /// <summary>
    /// Twelve stops from BusInsPointB: 17, 33, 34, 32, 19, 9, 38, 40, 41, 43, 44 and 28.
    /// </summary>
    public void Level6()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 12;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointB.transform.position.x + 4f, BusInsPointB.transform.position.y - 0.75f, BusInsPointB.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointB.transform.rotation.x, 170, BusInsPointB.transform.rotation.z, BusInsPointB.transform.rotation.w);
        LevelMaps[5].SetActive(true);
        RccPanel.SetActive(true);
        rccControlPanel.SetActive(true);
        levelPanel.SetActive(false);

        busStopInspoint[17].SetActive(true);
        busStopInspoint[33].SetActive(true);
        busStopInspoint[34].SetActive(true);
        busStopInspoint[32].SetActive(true);
        busStopInspoint[19].SetActive(true);
        busStopInspoint[9].SetActive(true);
        busStopInspoint[38].SetActive(true);
        busStopInspoint[40].SetActive(true);
        busStopInspoint[41].SetActive(true);
        busStopInspoint[43].SetActive(true);
        busStopInspoint[44].SetActive(true);
        busStopInspoint[28].SetActive(true);

        Instantiate(BusStopMesh, busStopInspoint[17].transform.position, busStopInspoint[17].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[33].transform.position, busStopInspoint[33].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[34].transform.position, busStopInspoint[34].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[32].transform.position, busStopInspoint[32].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[19].transform.position, busStopInspoint[19].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[9].transform.position, busStopInspoint[9].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[38].transform.position, busStopInspoint[38].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[40].transform.position, busStopInspoint[40].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[41].transform.position, busStopInspoint[41].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[43].transform.position, busStopInspoint[43].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[44].transform.position, busStopInspoint[44].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[28].transform.position, busStopInspoint[28].transform.rotation);

        LevelCheck[5] = true;
    }
    /// <summary>
    /// Eleven stops from BusInsPointS. Triggers 21 to 25 get the stand mesh instead of the plain
    /// stop mesh, but Update still counts them through totalStops like any other stop.
    /// </summary>
    public void Level7()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 11;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointS.transform.position.x - 4.5f, BusInsPointS.transform.position.y - 0.75f, BusInsPointS.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointS.transform.rotation.x, 0, BusInsPointS.transform.rotation.z, BusInsPointS.transform.rotation.w);
        LevelMaps[6].SetActive(true);
        RccPanel.SetActive(true);
        levelPanel.SetActive(false);
        rccControlPanel.SetActive(true);

        busStopInspoint[11].SetActive(true);
        busStopInspoint[26].SetActive(true);
        busStopInspoint[21].SetActive(true);
        busStopInspoint[22].SetActive(true);
        busStopInspoint[23].SetActive(true);
        busStopInspoint[24].SetActive(true);
        busStopInspoint[25].SetActive(true);
        busStopInspoint[53].SetActive(true);
        busStopInspoint[36].SetActive(true);
        busStopInspoint[47].SetActive(true);
        busStopInspoint[4].SetActive(true);

        Instantiate(BusStopMesh, busStopInspoint[11].transform.position, busStopInspoint[11].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[26].transform.position, busStopInspoint[26].transform.rotation);
        // Stand-mesh clones on triggers 21 to 25 use the trigger's own position, with no vertical
        // offset, unlike the BusStandPoints clones in levels 11 to 15.
        Instantiate(busStandStopMesh, busStopInspoint[21].transform.position, busStopInspoint[21].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[22].transform.position, busStopInspoint[22].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[23].transform.position, busStopInspoint[23].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[24].transform.position, busStopInspoint[24].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[25].transform.position, busStopInspoint[25].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[53].transform.position, busStopInspoint[53].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[36].transform.position, busStopInspoint[36].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[47].transform.position, busStopInspoint[47].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[4].transform.position, busStopInspoint[4].transform.rotation);
        LevelCheck[6] = true;
    }
    /// <summary>
    /// Eleven stops from BusInsPointB, including stand triggers 21 to 25. This start places the bus
    /// after showing the map, with the same result.
    /// </summary>
    public void Level8()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 11;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        LevelMaps[7].SetActive(true);
        RccPanel.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointB.transform.position.x + 4f, BusInsPointB.transform.position.y - 0.75f, BusInsPointB.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointB.transform.rotation.x, 170, BusInsPointB.transform.rotation.z, BusInsPointB.transform.rotation.w);
        rccControlPanel.SetActive(true);
        levelPanel.SetActive(false);

        busStopInspoint[32].SetActive(true);
        busStopInspoint[35].SetActive(true);
        busStopInspoint[26].SetActive(true);
        busStopInspoint[21].SetActive(true);
        busStopInspoint[22].SetActive(true);
        busStopInspoint[23].SetActive(true);
        busStopInspoint[24].SetActive(true);
        busStopInspoint[25].SetActive(true);
        busStopInspoint[53].SetActive(true);
        busStopInspoint[36].SetActive(true);
        busStopInspoint[27].SetActive(true);


        Instantiate(BusStopMesh, busStopInspoint[32].transform.position, busStopInspoint[32].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[35].transform.position, busStopInspoint[35].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[26].transform.position, busStopInspoint[26].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[21].transform.position, busStopInspoint[21].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[22].transform.position, busStopInspoint[22].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[23].transform.position, busStopInspoint[23].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[24].transform.position, busStopInspoint[24].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[25].transform.position, busStopInspoint[25].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[53].transform.position, busStopInspoint[53].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[36].transform.position, busStopInspoint[36].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[27].transform.position, busStopInspoint[27].transform.rotation);
        LevelCheck[7] = true;
    }

    /// <summary>
    /// Sixteen stops from BusInsPointS, the longest route started from that anchor. It includes
    /// stand triggers 21 to 25 and ends with 37, 47 and 4.
    /// </summary>
    public void Level9()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 16;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointS.transform.position.x - 4.5f, BusInsPointS.transform.position.y - 0.75f, BusInsPointS.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointS.transform.rotation.x, 0, BusInsPointS.transform.rotation.z, BusInsPointS.transform.rotation.w);
        levelPanel.SetActive(false);
        RccPanel.SetActive(true);
        LevelMaps[8].SetActive(true);
        rccControlPanel.SetActive(true);

        busStopInspoint[0].SetActive(true);
        busStopInspoint[2].SetActive(true);
        busStopInspoint[44].SetActive(true);
        busStopInspoint[33].SetActive(true);
        busStopInspoint[18].SetActive(true);
        busStopInspoint[35].SetActive(true);
        busStopInspoint[26].SetActive(true);
        busStopInspoint[21].SetActive(true);
        busStopInspoint[22].SetActive(true);
        busStopInspoint[23].SetActive(true);
        busStopInspoint[24].SetActive(true);
        busStopInspoint[25].SetActive(true);
        busStopInspoint[53].SetActive(true);
        busStopInspoint[37].SetActive(true);
        busStopInspoint[47].SetActive(true);
        busStopInspoint[4].SetActive(true);

        Instantiate(BusStopMesh, busStopInspoint[0].transform.position, busStopInspoint[0].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[2].transform.position, busStopInspoint[2].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[44].transform.position, busStopInspoint[44].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[33].transform.position, busStopInspoint[33].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[18].transform.position, busStopInspoint[18].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[35].transform.position, busStopInspoint[35].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[26].transform.position, busStopInspoint[26].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[21].transform.position, busStopInspoint[21].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[22].transform.position, busStopInspoint[22].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[23].transform.position, busStopInspoint[23].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[24].transform.position, busStopInspoint[24].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[25].transform.position, busStopInspoint[25].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[53].transform.position, busStopInspoint[53].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[37].transform.position, busStopInspoint[37].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[47].transform.position, busStopInspoint[47].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[4].transform.position, busStopInspoint[4].transform.rotation);
        LevelCheck[8] = true;
    }
    /// <summary>
    /// Eighteen stops from BusInsPointB, the largest count of any level. The last three, 30, 29 and
    /// 27, are cloned after the others.
    /// </summary>
    public void Level10()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 18;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointB.transform.position.x + 4f, BusInsPointB.transform.position.y - 0.75f, BusInsPointB.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointB.transform.rotation.x, 170, BusInsPointB.transform.rotation.z, BusInsPointB.transform.rotation.w);
        RccPanel.SetActive(true);
        LevelMaps[9].SetActive(true);
        levelPanel.SetActive(false);
        rccControlPanel.SetActive(true);

        busStopInspoint[33].SetActive(true);
        busStopInspoint[18].SetActive(true);
        busStopInspoint[32].SetActive(true);
        busStopInspoint[19].SetActive(true);
        busStopInspoint[9].SetActive(true);
        busStopInspoint[26].SetActive(true);
        busStopInspoint[21].SetActive(true);
        busStopInspoint[22].SetActive(true);
        busStopInspoint[23].SetActive(true);
        busStopInspoint[24].SetActive(true);
        busStopInspoint[25].SetActive(true);
        busStopInspoint[53].SetActive(true);
        busStopInspoint[37].SetActive(true);
        busStopInspoint[47].SetActive(true);
        busStopInspoint[4].SetActive(true);
        busStopInspoint[30].SetActive(true);
        busStopInspoint[29].SetActive(true);
        busStopInspoint[27].SetActive(true);

        Instantiate(BusStopMesh, busStopInspoint[33].transform.position, busStopInspoint[33].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[18].transform.position, busStopInspoint[18].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[32].transform.position, busStopInspoint[32].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[19].transform.position, busStopInspoint[19].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[9].transform.position, busStopInspoint[9].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[26].transform.position, busStopInspoint[26].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[21].transform.position, busStopInspoint[21].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[22].transform.position, busStopInspoint[22].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[23].transform.position, busStopInspoint[23].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[24].transform.position, busStopInspoint[24].transform.rotation);
        Instantiate(busStandStopMesh, busStopInspoint[25].transform.position, busStopInspoint[25].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[53].transform.position, busStopInspoint[53].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[37].transform.position, busStopInspoint[37].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[47].transform.position, busStopInspoint[47].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[4].transform.position, busStopInspoint[4].transform.rotation);

        // These three clones complete the 18 that L_TotalStops expects.
        Instantiate(BusStopMesh, busStopInspoint[30].transform.position, busStopInspoint[30].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[29].transform.position, busStopInspoint[29].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[27].transform.position, busStopInspoint[27].transform.rotation);
        LevelCheck[9] = true;
    }
    /// <summary>
    /// Seven counted stops: five triggers (42, 14, 13, 11 and 54) plus the stand meshes at stand
    /// points 0 and 1. Update's rule for this level needs busStopS but not busStopB.
    /// </summary>
    public void Level11()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 7;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusInsPointS.transform.position.x - 4.5f, BusInsPointS.transform.position.y - 0.75f, BusInsPointS.transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = new Quaternion(BusInsPointS.transform.rotation.x, 0, BusInsPointS.transform.rotation.z, BusInsPointS.transform.rotation.w);
        RccPanel.SetActive(true);
        LevelMaps[10].SetActive(true);
        levelPanel.SetActive(false);
        rccControlPanel.SetActive(true);

        busStopInspoint[42].SetActive(true);
        busStopInspoint[14].SetActive(true);
        busStopInspoint[13].SetActive(true);
        busStopInspoint[11].SetActive(true);
        busStopInspoint[54].SetActive(true);
        // Stand points 0 to 2 are enabled while meshes are placed at stands 0 and 1. Completion
        // checks stand flags 0 and 1.
        BusStandPoints[0].SetActive(true);
        BusStandPoints[1].SetActive(true);
        BusStandPoints[2].SetActive(true);


        Instantiate(BusStopMesh, busStopInspoint[42].transform.position, busStopInspoint[42].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[14].transform.position, busStopInspoint[14].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[13].transform.position, busStopInspoint[13].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[11].transform.position, busStopInspoint[11].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[54].transform.position, busStopInspoint[54].transform.rotation);

        // Stand meshes sit 3 units below their stand point and take its rotation. Levels 12 to 15
        // use the same offset.
        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[0].transform.position.x, BusStandPoints[0].transform.position.y - 3, BusStandPoints[0].transform.position.z), BusStandPoints[0].transform.rotation);
        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[1].transform.position.x, BusStandPoints[1].transform.position.y - 3, BusStandPoints[1].transform.position.z), BusStandPoints[1].transform.rotation);
        LevelCheck[10] = true;
    }
    /// <summary>
    /// Stand-only route. Stands 1 to 3 are enabled, but meshes go only on 2 and 3, matching
    /// L_TotalStops 2. Completion needs totalBusStands 1, 2 and 3 and checks neither busStop flag.
    /// </summary>
    public void Level12()
    {
        RainSound();
        CurrentCoins = 0;
        currentXp = 0;
        L_TotalStops = 2;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        // The bus starts 8 units toward negative x of stand 1, at the stand's height and with its
        // rotation. There is no 0.75 drop here.
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusStandPoints[1].transform.position.x - 8f, BusStandPoints[1].transform.position.y, BusStandPoints[1].transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = BusStandPoints[1].transform.rotation;
        RccPanel.SetActive(true);
        LevelMaps[11].SetActive(true);
        levelPanel.SetActive(false);
        rccControlPanel.SetActive(true);

        BusStandPoints[1].SetActive(true);
        BusStandPoints[2].SetActive(true);
        BusStandPoints[3].SetActive(true);

        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[2].transform.position.x, BusStandPoints[2].transform.position.y - 3, BusStandPoints[2].transform.position.z), BusStandPoints[2].transform.rotation);
        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[3].transform.position.x, BusStandPoints[3].transform.position.y - 3, BusStandPoints[3].transform.position.z), BusStandPoints[3].transform.rotation);
        LevelCheck[11] = true;

    }
    /// <summary>
    /// Stands 3 to 6 are enabled and meshes go on 4, 5 and 6, for a count of 3. The bus starts 5
    /// units toward positive x of stand 3, which has no mesh.
    /// </summary>
    public void Level13()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 3;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusStandPoints[3].transform.position.x + 5f, BusStandPoints[3].transform.position.y, BusStandPoints[3].transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = BusStandPoints[3].transform.rotation;
        RccPanel.SetActive(true);
        LevelMaps[12].SetActive(true);
        levelPanel.SetActive(false);
        rccControlPanel.SetActive(true);

        BusStandPoints[3].SetActive(true);
        BusStandPoints[4].SetActive(true);
        BusStandPoints[5].SetActive(true);
        BusStandPoints[6].SetActive(true);
        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[4].transform.position.x, BusStandPoints[4].transform.position.y - 3, BusStandPoints[4].transform.position.z), BusStandPoints[4].transform.rotation);
        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[5].transform.position.x, BusStandPoints[5].transform.position.y - 3, BusStandPoints[5].transform.position.z), BusStandPoints[5].transform.rotation);
        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[6].transform.position.x, BusStandPoints[6].transform.position.y - 3, BusStandPoints[6].transform.position.z), BusStandPoints[6].transform.rotation);
        LevelCheck[12] = true;
    }
    /// <summary>
    /// Runs stands 6 down to 2. Meshes go on 5, 4, 3 and 2, for a count of 4, and completion needs
    /// stand flags 2 to 6.
    /// </summary>
    public void Level14()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 4;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        // Offset on two axes: 1 unit toward positive x and 5 toward positive z of stand 6, with
        // stand 6's rotation.
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusStandPoints[6].transform.position.x + 1f, BusStandPoints[6].transform.position.y, BusStandPoints[6].transform.position.z + 5);
        Bus[GlobalValues.activebus].transform.rotation = BusStandPoints[6].transform.rotation;
        RccPanel.SetActive(true);
        LevelMaps[13].SetActive(true);
        levelPanel.SetActive(false);
        rccControlPanel.SetActive(true);

        BusStandPoints[6].SetActive(true);
        BusStandPoints[5].SetActive(true);
        BusStandPoints[4].SetActive(true);
        BusStandPoints[3].SetActive(true);
        BusStandPoints[2].SetActive(true);

        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[5].transform.position.x, BusStandPoints[5].transform.position.y - 3, BusStandPoints[5].transform.position.z), BusStandPoints[5].transform.rotation);
        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[4].transform.position.x, BusStandPoints[4].transform.position.y - 3, BusStandPoints[4].transform.position.z), BusStandPoints[4].transform.rotation);
        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[3].transform.position.x, BusStandPoints[3].transform.position.y - 3, BusStandPoints[3].transform.position.z), BusStandPoints[3].transform.rotation);
        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[2].transform.position.x, BusStandPoints[2].transform.position.y - 3, BusStandPoints[2].transform.position.z), BusStandPoints[2].transform.rotation);

        LevelCheck[13] = true;
    }
    /// <summary>
    /// Mixed route starting 5 units toward positive x of stand 2. Stands 2, 1 and 0 are enabled
    /// with meshes on 1 and 0, plus nine stop triggers, which gives 2 + 9 = 11. Completion needs
    /// busStopB, stands 0 to 2 and the nine totalStops entries, but not busStopS.
    /// </summary>
    public void Level15()
    {
        RainSound();
        currentXp = 0;
        CurrentCoins = 0;
        L_TotalStops = 11;
        L_CompletedStops = 0;
        Time.timeScale = 1;
        S_busController[GlobalValues.activebus].CheckPointReset();
        S_gameUIManager.gasButton.SetActive(true);
        S_gameUIManager.breakebutton.SetActive(false);
        player.SetActive(false);
        player.SetActive(true);
        Bus[GlobalValues.activebus].transform.position = new Vector3(BusStandPoints[2].transform.position.x + 5f, BusStandPoints[2].transform.position.y, BusStandPoints[2].transform.position.z);
        Bus[GlobalValues.activebus].transform.rotation = BusStandPoints[2].transform.rotation;
        RccPanel.SetActive(true);
        LevelMaps[14].SetActive(true);
        levelPanel.SetActive(false);
        rccControlPanel.SetActive(true);

        BusStandPoints[2].SetActive(true);
        BusStandPoints[1].SetActive(true);
        BusStandPoints[0].SetActive(true);
        busStopInspoint[37].SetActive(true);
        busStopInspoint[47].SetActive(true);
        busStopInspoint[5].SetActive(true);
        busStopInspoint[45].SetActive(true);
        busStopInspoint[6].SetActive(true);
        busStopInspoint[17].SetActive(true);
        busStopInspoint[16].SetActive(true);
        busStopInspoint[1].SetActive(true);
        busStopInspoint[3].SetActive(true);

        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[1].transform.position.x, BusStandPoints[1].transform.position.y - 3, BusStandPoints[1].transform.position.z), BusStandPoints[1].transform.rotation);
        Instantiate(busStandStopMesh, new Vector3(BusStandPoints[0].transform.position.x, BusStandPoints[0].transform.position.y - 3, BusStandPoints[0].transform.position.z), BusStandPoints[0].transform.rotation);

        Instantiate(BusStopMesh, busStopInspoint[37].transform.position, busStopInspoint[37].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[47].transform.position, busStopInspoint[47].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[5].transform.position, busStopInspoint[5].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[45].transform.position, busStopInspoint[45].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[6].transform.position, busStopInspoint[6].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[17].transform.position, busStopInspoint[17].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[16].transform.position, busStopInspoint[16].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[1].transform.position, busStopInspoint[1].transform.rotation);
        Instantiate(BusStopMesh, busStopInspoint[3].transform.position, busStopInspoint[3].transform.rotation);
        LevelCheck[14] = true;
    }

    /// <summary>
    /// Clears all 15 LevelCheck flags and hides maps 0 to 14. Counters, triggers, meshes and the
    /// bus are set by the LevelN call that follows. Both arrays need at least 15 entries, or the
    /// loops throw IndexOutOfRangeException.
    /// </summary>
    public void levelReset()
    {
        for (int y = 0; y < 15; y++)
        {
            LevelCheck[y] = false;
        }
        for (int i = 0; i < 15; i++)
        {
            LevelMaps[i].SetActive(false);
        }
    }
    /// <summary>
    /// Only for bus 2: each physics step, the RCC controller steers both EFront colliders, aligns
    /// each mesh with its collider and stored spin, and then stores the spin that WheelRotation
    /// returns. Alignment uses the spin from the previous step, and the new value is used on the
    /// next step.
    /// </summary>
    private void FixedUpdate()
    {
        if (GlobalValues.activebus == 2)
        {
            s_rcccarcontroller[2].ApplySteering(EFrontWheelCollider[0]);
            s_rcccarcontroller[2].ApplySteering(EFrontWheelCollider[1]);
            s_rcccarcontroller[2].WheelAlign(EFrontWheelCollider[0], EFrontTransfrom[0], rotationValueFL);
            s_rcccarcontroller[2].WheelAlign(EFrontWheelCollider[1], EFrontTransfrom[1], rotationValueFR);

            // The returned value replaces the stored spin, so the fields must not be reset between
            // steps.
            rotationValueFL = s_rcccarcontroller[2].WheelRotation(EFrontWheelCollider[0], rotationValueFL);
            rotationValueFR = s_rcccarcontroller[2].WheelRotation(EFrontWheelCollider[1], rotationValueFR);
        }
    }
    /// <summary>
    /// Hides the ROS panel and moves the active bus to the nearest safe point closer than 100
    /// units. Distances are measured from the position saved before the loop, and the bus moves
    /// each time a closer point is found, so it ends on the nearest one. Example: points at 80, 30
    /// and 50 units move it to the 80 point, then the 30 point, and skip the 50 point. With no
    /// point under 100, the bus stays where it was.
    /// </summary>
    public void ResetBus()
    {
        S_gameUIManager.ROSPanel.SetActive(false);
        Transform closestSafePoint;
        float closestDistance = 100f;
        Vector3 currentPosition = Bus[GlobalValues.activebus].transform.position;
        foreach (Transform t in safepoints)
        {
            float distance = Vector3.Distance(currentPosition, t.position);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestSafePoint = t;
                Bus[GlobalValues.activebus].transform.position = closestSafePoint.position;
                Bus[GlobalValues.activebus].transform.rotation = closestSafePoint.rotation;
            }
        }

    }
    /// <summary>
    /// Disables the first AudioListener found and every AudioSource that FindObjectsOfType returns,
    /// which by default covers only active objects. The completion rules call this on every frame
    /// they hold, because Update keeps running at timeScale 0.
    /// </summary>
    public void DisAbleAudioSource()
    {
        FindObjectOfType<AudioListener>().enabled = false;
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].enabled = false;
        }

    }
    /// <summary>
    /// Mirror of DisAbleAudioSource. Sources on objects that are inactive at the time of the call
    /// are left as they are.
    /// </summary>
    public void EnAbleAudioSource()
    {
        FindObjectOfType<AudioListener>().enabled = true;
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].enabled = true;
        }

    }

    /// <summary>
    /// Adds a health bonus to currentXp: above 0.8 gives 200, between 0.6 and 0.8 gives 100,
    /// between 0.4 and 0.6 gives 50, and below 0.4 gives 0. Only the bonus is written to
    /// GOBusHealth. Example: health 0.7 with currentXp 40 gives GOTotalXP 140 and the label "100".
    /// A health of exactly 0.8, 0.6 or 0.4 matches no branch and leaves both values as they were.
    /// </summary>
    public void HealthXPCounter()
    {
        if (S_busController[GlobalValues.activebus].BusHealth > 0.8f)
        {
            // Example: health 0.95 with currentXp 120 gives 320.
            GOTotalXP = 200 + currentXp;
            S_gameUIManager.GOBusHealth.text = 200 + string.Empty;
        }
        else if (S_busController[GlobalValues.activebus].BusHealth < 0.8f && S_busController[GlobalValues.activebus].BusHealth > 0.6f)
        {
            GOTotalXP = 100 + currentXp;
            S_gameUIManager.GOBusHealth.text = 100 + string.Empty;
        }
        else if (S_busController[GlobalValues.activebus].BusHealth < 0.6f && S_busController[GlobalValues.activebus].BusHealth > 0.4f)
        {
            GOTotalXP = 50 + currentXp;
            S_gameUIManager.GOBusHealth.text = 50 + string.Empty;
        }
        else if (S_busController[GlobalValues.activebus].BusHealth < 0.4f)
        {
            GOTotalXP = 0 + currentXp;
            S_gameUIManager.GOBusHealth.text = 0 + string.Empty;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplies Awake's light choice every frame, so tagged lights switched by other code are
        // corrected on the next frame. As in Awake, only active tagged objects are found.
        if (GlobalValues.SeasonMode == "Sunny")
        {
            GameObject[] Lights = GameObject.FindGameObjectsWithTag("THLight");
            for (int z = 0; z < Lights.Length; z++)
            {
                Lights[z].SetActive(false);
            }


        }
        else if (GlobalValues.SeasonMode == "Night")
        {
            GameObject[] Lights = GameObject.FindGameObjectsWithTag("THLight");
            for (int z = 0; z < Lights.Length; z++)
            {
                Lights[z].SetActive(true);
            }

        }
        else if (GlobalValues.SeasonMode == "DRain")
        {
            GameObject[] Lights = GameObject.FindGameObjectsWithTag("THLight");
            for (int z = 0; z < Lights.Length; z++)
            {
                Lights[z].SetActive(false);
            }
        }
        else if (GlobalValues.SeasonMode == "NRain")
        {
            GameObject[] Lights = GameObject.FindGameObjectsWithTag("THLight");
            for (int z = 0; z < Lights.Length; z++)
            {
                Lights[z].SetActive(true);
            }
        }
        // The listener is re-enabled every frame while audio is On, the pause menu is closed and
        // the mode is not MiniMap. A listener disabled elsewhere stays off only while the pause
        // menu is open, in MiniMap mode or while the setting is Off.
        if (PlayerPrefs.GetString("Audio") == "On")
        {
            if (!S_gameUIManager.pauseMenu.activeSelf && GlobalValues.GameMode != "MiniMap")
            {
                FindObjectOfType<AudioListener>().enabled = true;
            }
        }
        else if (PlayerPrefs.GetString("Audio") == "Off")
        {
            FindObjectOfType<AudioListener>().enabled = false;
        }
        // While C is held, the GameCash preference is overwritten with 100000 on every frame.
        if (Input.GetKey(KeyCode.C))
        {
            PlayerPrefs.SetFloat("GameCash", 100000f);
        }

        // Sets GlobalValues.activebus to the first active bus in index order. If none is active,
        // the stored value is kept. Every array lookup below uses this index.
        if (Bus[0].activeSelf)
        {
            GlobalValues.activebus = 0;
        }
        else if (Bus[1].activeSelf)
        {
            GlobalValues.activebus = 1;
        }
        else if (Bus[2].activeSelf)
        {
            GlobalValues.activebus = 2;
        }

        // Final tutorial screen: after one completed stop, once TutorialSteps is 6 and busStopB
        // has been raised, it shows step 6, freezes time and mutes audio. It repeats on each frame
        // while these hold.
        if (GlobalValues.GameMode == "Tutorial")
        {
            if (L_CompletedStops == 1)
            {
                if (TutorialSteps == 6)
                {
                    if (S_busController[GlobalValues.activebus].busStopB == true)
                    {
                        TutorialsSteps[6].SetActive(true);
                        Time.timeScale = 0f;
                        DisAbleAudioSource();
                    }
                }
            }
        }
        // Completion rules, one per level, chosen by the lowest set LevelCheck flag. Each needs
        // L_CompletedStops to equal the level's count and every stop or stand flag the level
        // enabled to be set in the bus controller; levels 1 to 10 also need busStopS and busStopB.
        // When a rule holds, the engine stops, time freezes, audio mutes, XP is computed and the
        // game-over labels are filled.
        if (LevelCheck[0] == true)
        {
            if (L_CompletedStops == 8 && S_busController[GlobalValues.activebus].busStopS && S_busController[GlobalValues.activebus].totalStops[12] && S_busController[GlobalValues.activebus].totalStops[11]
                && S_busController[GlobalValues.activebus].totalStops[37] && S_busController[GlobalValues.activebus].totalStops[47] && S_busController[GlobalValues.activebus].totalStops[4]
                && S_busController[GlobalValues.activebus].totalStops[45] && S_busController[GlobalValues.activebus].totalStops[6] && S_busController[GlobalValues.activebus].totalStops[34] && S_busController[GlobalValues.activebus].busStopB == true)
            {
                // KillOrStartEngine is called only while the engine runs, so repeating this block
                // on later frozen frames does not start the engine again.
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                // Time stays at 0 until a LevelN, FreeMode or Tutorial call sets it back to 1.
                Time.timeScale = 0;
                // This runs after the listener re-enable near the top of Update, so each frame
                // ends with the scene silent while the rule holds.
                DisAbleAudioSource();
                GameOverPanel.SetActive(true);
                // Must run before GOTotalXp is written, because it computes GOTotalXP from the bus
                // health.
                HealthXPCounter();
                // Concatenating with string.Empty turns the numbers into label text. CurrentCoins
                // is a float, so a fractional amount would show decimals.
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }


        }
        else if (LevelCheck[1] == true)
        {
            // Level 2 rule: count 9 and stops 17, 16, 1, 3, 45, 6, 34, 35 and 38, the same list
            // Level2 enables. Changing the route means editing both lists.
            if (L_CompletedStops == 9 && S_busController[GlobalValues.activebus].busStopB && S_busController[GlobalValues.activebus].busStopS && S_busController[GlobalValues.activebus].totalStops[17]
                && S_busController[GlobalValues.activebus].totalStops[16] && S_busController[GlobalValues.activebus].totalStops[1] && S_busController[GlobalValues.activebus].totalStops[3]
                && S_busController[GlobalValues.activebus].totalStops[45] && S_busController[GlobalValues.activebus].totalStops[6] && S_busController[GlobalValues.activebus].totalStops[34]
                && S_busController[GlobalValues.activebus].totalStops[35] && S_busController[GlobalValues.activebus].totalStops[38])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                GameOverPanel.SetActive(true);
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
        else if (LevelCheck[2] == true)
        {
            // Level 3 rule: count 12 and the twelve triggers Level3 enables. Here HealthXPCounter
            // runs before the panel is shown; the order does not matter within a single frame.
            if (L_CompletedStops == 12 && S_busController[GlobalValues.activebus].busStopB && S_busController[GlobalValues.activebus].busStopS && S_busController[GlobalValues.activebus].totalStops[1]
                && S_busController[GlobalValues.activebus].totalStops[31] && S_busController[GlobalValues.activebus].totalStops[20] && S_busController[GlobalValues.activebus].totalStops[46]
                && S_busController[GlobalValues.activebus].totalStops[5] && S_busController[GlobalValues.activebus].totalStops[7] && S_busController[GlobalValues.activebus].totalStops[17]
                && S_busController[GlobalValues.activebus].totalStops[16] && S_busController[GlobalValues.activebus].totalStops[14] && S_busController[GlobalValues.activebus].totalStops[13]
                && S_busController[GlobalValues.activebus].totalStops[47] && S_busController[GlobalValues.activebus].totalStops[4])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
        else if (LevelCheck[3] == true)
        {
            // Level 4 rule: count 8 with stops 34, 5, 31, 20, 10, 38, 27 and 39.
            if (L_CompletedStops == 8 && S_busController[GlobalValues.activebus].busStopB && S_busController[GlobalValues.activebus].busStopS && S_busController[GlobalValues.activebus].totalStops[34]
                && S_busController[GlobalValues.activebus].totalStops[5] && S_busController[GlobalValues.activebus].totalStops[31] && S_busController[GlobalValues.activebus].totalStops[20]
                && S_busController[GlobalValues.activebus].totalStops[10] && S_busController[GlobalValues.activebus].totalStops[38] && S_busController[GlobalValues.activebus].totalStops[27]
                && S_busController[GlobalValues.activebus].totalStops[39])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
        else if (LevelCheck[4] == true)
        {
            // Level 5 rule: count 11 with the eleven stops from Level5, including 42 and 43.
            if (L_CompletedStops == 11 && S_busController[GlobalValues.activebus].busStopB && S_busController[GlobalValues.activebus].busStopS && S_busController[GlobalValues.activebus].totalStops[42]
                && S_busController[GlobalValues.activebus].totalStops[43] && S_busController[GlobalValues.activebus].totalStops[31] && S_busController[GlobalValues.activebus].totalStops[20] && S_busController[GlobalValues.activebus].totalStops[29]
                && S_busController[GlobalValues.activebus].totalStops[11] && S_busController[GlobalValues.activebus].totalStops[36] && S_busController[GlobalValues.activebus].totalStops[46]
                && S_busController[GlobalValues.activebus].totalStops[5] && S_busController[GlobalValues.activebus].totalStops[45] && S_busController[GlobalValues.activebus].totalStops[6])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
        else if (LevelCheck[5] == true)
        {
            // Level 6 rule: count 12 with stops 17, 33, 34, 32, 19, 9, 38, 40, 41, 43, 44 and 28.
            if (L_CompletedStops == 12 && S_busController[GlobalValues.activebus].busStopB && S_busController[GlobalValues.activebus].busStopS && S_busController[GlobalValues.activebus].totalStops[17]
                && S_busController[GlobalValues.activebus].totalStops[33] && S_busController[GlobalValues.activebus].totalStops[34] && S_busController[GlobalValues.activebus].totalStops[32]
                && S_busController[GlobalValues.activebus].totalStops[19] && S_busController[GlobalValues.activebus].totalStops[9] && S_busController[GlobalValues.activebus].totalStops[38]
                && S_busController[GlobalValues.activebus].totalStops[40] && S_busController[GlobalValues.activebus].totalStops[41] && S_busController[GlobalValues.activebus].totalStops[43]
                && S_busController[GlobalValues.activebus].totalStops[44] && S_busController[GlobalValues.activebus].totalStops[28])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }

        else if (LevelCheck[6] == true)
        {
            // Level 7 rule: count 11. Stand triggers 21 to 25 are checked through totalStops, not
            // totalBusStands.
            if (L_CompletedStops == 11 && S_busController[GlobalValues.activebus].busStopB && S_busController[GlobalValues.activebus].busStopS && S_busController[GlobalValues.activebus].totalStops[11]
                && S_busController[GlobalValues.activebus].totalStops[26] && S_busController[GlobalValues.activebus].totalStops[21] && S_busController[GlobalValues.activebus].totalStops[22]
                && S_busController[GlobalValues.activebus].totalStops[23] && S_busController[GlobalValues.activebus].totalStops[24] && S_busController[GlobalValues.activebus].totalStops[25]
                && S_busController[GlobalValues.activebus].totalStops[53] && S_busController[GlobalValues.activebus].totalStops[36] && S_busController[GlobalValues.activebus].totalStops[47]
                && S_busController[GlobalValues.activebus].totalStops[4])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
        else if (LevelCheck[7] == true)
        {
            // Level 8 rule: count 11 with stand triggers 21 to 25 and stops 32, 35, 26, 53, 36 and
            // 27.
            if (L_CompletedStops == 11 && S_busController[GlobalValues.activebus].busStopB && S_busController[GlobalValues.activebus].busStopS && S_busController[GlobalValues.activebus].totalStops[32]
                && S_busController[GlobalValues.activebus].totalStops[35] && S_busController[GlobalValues.activebus].totalStops[26] && S_busController[GlobalValues.activebus].totalStops[21]
                && S_busController[GlobalValues.activebus].totalStops[22] && S_busController[GlobalValues.activebus].totalStops[23] && S_busController[GlobalValues.activebus].totalStops[24]
                && S_busController[GlobalValues.activebus].totalStops[25] && S_busController[GlobalValues.activebus].totalStops[53] && S_busController[GlobalValues.activebus].totalStops[36]
                && S_busController[GlobalValues.activebus].totalStops[27])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
        else if (LevelCheck[8] == true)
        {
            // Level 9 rule: count 16. All sixteen triggers that Level9 enables must be set.
            if (L_CompletedStops == 16 && S_busController[GlobalValues.activebus].busStopB && S_busController[GlobalValues.activebus].busStopS && S_busController[GlobalValues.activebus].totalStops[0]
                && S_busController[GlobalValues.activebus].totalStops[2] && S_busController[GlobalValues.activebus].totalStops[44] && S_busController[GlobalValues.activebus].totalStops[33]
                && S_busController[GlobalValues.activebus].totalStops[18] && S_busController[GlobalValues.activebus].totalStops[35] && S_busController[GlobalValues.activebus].totalStops[26]
                && S_busController[GlobalValues.activebus].totalStops[21] && S_busController[GlobalValues.activebus].totalStops[22] && S_busController[GlobalValues.activebus].totalStops[23]
                && S_busController[GlobalValues.activebus].totalStops[24] && S_busController[GlobalValues.activebus].totalStops[25] && S_busController[GlobalValues.activebus].totalStops[53]
                && S_busController[GlobalValues.activebus].totalStops[37] && S_busController[GlobalValues.activebus].totalStops[47] && S_busController[GlobalValues.activebus].totalStops[4])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
        else if (LevelCheck[9] == true)
        {
            // Level 10 rule: count 18, including the last three triggers 30, 29 and 27.
            if (L_CompletedStops == 18 && S_busController[GlobalValues.activebus].busStopB && S_busController[GlobalValues.activebus].busStopS && S_busController[GlobalValues.activebus].totalStops[33]
                && S_busController[GlobalValues.activebus].totalStops[18] && S_busController[GlobalValues.activebus].totalStops[32] && S_busController[GlobalValues.activebus].totalStops[19]
                && S_busController[GlobalValues.activebus].totalStops[9] && S_busController[GlobalValues.activebus].totalStops[26] && S_busController[GlobalValues.activebus].totalStops[21]
                && S_busController[GlobalValues.activebus].totalStops[22] && S_busController[GlobalValues.activebus].totalStops[23] && S_busController[GlobalValues.activebus].totalStops[24]
                && S_busController[GlobalValues.activebus].totalStops[25] && S_busController[GlobalValues.activebus].totalStops[53] && S_busController[GlobalValues.activebus].totalStops[37]
                && S_busController[GlobalValues.activebus].totalStops[47] && S_busController[GlobalValues.activebus].totalStops[4] && S_busController[GlobalValues.activebus].totalStops[30]
                && S_busController[GlobalValues.activebus].totalStops[29] && S_busController[GlobalValues.activebus].totalStops[27])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
        else if (LevelCheck[10] == true)
        {
            // Level 11 rule: only busStopS is required here. Stand flags 0 and 1 count for the two
            // stand meshes, giving 5 + 2 = 7.
            if (L_CompletedStops == 7 && S_busController[GlobalValues.activebus].busStopS
                && S_busController[GlobalValues.activebus].totalStops[42] && S_busController[GlobalValues.activebus].totalStops[14] && S_busController[GlobalValues.activebus].totalStops[13] &&
                S_busController[GlobalValues.activebus].totalStops[11] && S_busController[GlobalValues.activebus].totalStops[54] && S_busController[GlobalValues.activebus].totalBusStands[0] && S_busController[GlobalValues.activebus].totalBusStands[1])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }

        else if (LevelCheck[11] == true)
        {
            // Level 12 rule: no busStop flag is checked. It needs three stand flags with a count
            // of only 2, because stand 1, where the bus starts, gets no mesh.
            if (L_CompletedStops == 2 && S_busController[GlobalValues.activebus].totalBusStands[1] && S_busController[GlobalValues.activebus].totalBusStands[2] && S_busController[GlobalValues.activebus].totalBusStands[3])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
        else if (LevelCheck[12] == true)
        {
            // Level 13 rule: stand flags 3 to 6 with a count of 3. Stand 3 is the start point.
            if (L_CompletedStops == 3 && S_busController[GlobalValues.activebus].totalBusStands[3] && S_busController[GlobalValues.activebus].totalBusStands[4] && S_busController[GlobalValues.activebus].totalBusStands[5] && S_busController[GlobalValues.activebus].totalBusStands[6])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                // Here audio is muted before time is frozen, while the other rules freeze first;
                // both happen in the same frame, so the result is the same.
                DisAbleAudioSource();
                Time.timeScale = 0;
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;

            }
        }
        else if (LevelCheck[13] == true)
        {
            // Level 14 rule: five stand flags, 2 to 6, with a count of 4. Stand 6 is the start
            // point.
            if (L_CompletedStops == 4 && S_busController[GlobalValues.activebus].totalBusStands[2] && S_busController[GlobalValues.activebus].totalBusStands[3] && S_busController[GlobalValues.activebus].totalBusStands[4] && S_busController[GlobalValues.activebus].totalBusStands[5] && S_busController[GlobalValues.activebus].totalBusStands[6])
            {


                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
        else if (LevelCheck[14] == true)
        {
            // Level 15 rule: busStopB only, stands 0 to 2 and the nine stop triggers, with a count
            // of 11.
            if (L_CompletedStops == 11 && S_busController[GlobalValues.activebus].busStopB
                && S_busController[GlobalValues.activebus].totalBusStands[0] && S_busController[GlobalValues.activebus].totalBusStands[1]
                && S_busController[GlobalValues.activebus].totalBusStands[2] && S_busController[GlobalValues.activebus].totalStops[37] && S_busController[GlobalValues.activebus].totalStops[47] &&
                S_busController[GlobalValues.activebus].totalStops[5] && S_busController[GlobalValues.activebus].totalStops[45] && S_busController[GlobalValues.activebus].totalStops[6] &&
                S_busController[GlobalValues.activebus].totalStops[17] && S_busController[GlobalValues.activebus].totalStops[16] && S_busController[GlobalValues.activebus].totalStops[1] && S_busController[GlobalValues.activebus].totalStops[3])
            {
                if (s_rcccarcontroller[GlobalValues.activebus].engineRunning)
                {
                    s_rcccarcontroller[GlobalValues.activebus].KillOrStartEngine();
                }
                Time.timeScale = 0;
                DisAbleAudioSource();
                HealthXPCounter();
                S_gameUIManager.GOTotalCoins.text = CurrentCoins + string.Empty;
                S_gameUIManager.GOTotalXp.text = GOTotalXP + string.Empty;
                GameOverPanel.SetActive(true);
                S_gameUIManager.GOXP.text = currentXp + string.Empty;
                S_gameUIManager.GOTrafficViolation.text = S_busController[GlobalValues.activebus].TrafficViolation + string.Empty;
            }
        }
    }
}
