/*
 * Scene tests that load a game mode, drive the running scene through triggers, button handlers and
 * simulated frames or seconds, and then check the shared game, bus, car and interface state. Each
 * test calls Load, and some pass a callback that sets GlobalValues and PlayerPrefs which the
 * following assertions show are already applied. Many tests also call Route(1) before driving.
 * Together the tests pin down concrete rules: season and quality effects, per-bus upgrade stats,
 * fuel burn and damage amounts, prices at the fuel station, service bay and toll, timed doors and
 * gates, mini-map panning limits and the tutorial's step order.
 */
using UnityEngine;
using Xunit;

public class SeasonTests : SceneTest
{
    [Fact]
    public void NightRainBringsRainDropsLightsNightSkyAndTheRainSound()
    {
        Load("Carrior", () =>
        {
            // With this season and Low quality, the texture limit is expected to be 2; Audio On is
            // what lets the rain sound below become active.
            GlobalValues.SeasonMode = "NRain";
            GlobalValues.QualityControl = "Low";
            PlayerPrefs.SetString("Audio", "On");
        });
        // The light is captured right after Load because FindGameObjectsWithTag returns only
        // active objects, so [0] requires at least one tagged light to be on.
        var light = GameObject.FindGameObjectsWithTag("THLight")[0];
        Route(1);

        Assert.True(game.rain.activeSelf && game.ScreenDrops[2].activeSelf);
        Assert.True(light.activeSelf);
        Assert.Equal(game.NightSkyBox, RenderSettings.skybox);
        // In this season the ambient ground color is taken from the second SkyboxColor entry.
        Assert.Equal(game.SkyboxColor[1].color, RenderSettings.ambientGroundColor);
        Assert.Equal(2, QualitySettings.masterTextureLimit);
        Assert.True(ui.RainAudioSource[0].activeSelf);
    }

    /// <summary>
    /// Quality maps to masterTextureLimit as Low 2, Medium 1 and High 0; in Unity each step halves
    /// texture resolution.
    /// </summary>
    [Theory]
    [InlineData("Sunny", "Medium", 1)]
    [InlineData("DRain", "High", 0)]
    public void DaySeasonsKeepTheSkyAndSwitchTheLightsOff(string season, string quality, int textureLimit)
    {
        Load("Carrior", () => { GlobalValues.SeasonMode = season; GlobalValues.QualityControl = quality; });
        Assert.Equal(season == "DRain", game.rain.activeSelf);
        // Because the tag search skips inactive objects, an empty result means every THLight was
        // switched off.
        Assert.Empty(GameObject.FindGameObjectsWithTag("THLight"));
        Assert.NotEqual(game.NightSkyBox, RenderSettings.skybox);
        Assert.Equal(textureLimit, QualitySettings.masterTextureLimit);
    }

    [Fact]
    public void LightsSwitchedOnLaterFollowTheSeasonEveryFrame()
    {
        Load("Carrior");
        // The new light starts active and must be off one frame later, so the season code
        // reapplies the light state every frame, not only at load.
        var light = new GameObject("NewLight") { tag = "THLight" };
        Frames(1);
        Assert.False(light.activeSelf);
    }
}

public class BusChoiceTests : SceneTest
{
    [Fact]
    public void TheChosenBusGetsItsUpgradeAndIsTheOnlyOneActive()
    {
        // Bus 2 reads Upgrade3, so each bus reads the key numbered index + 1. Level 1 on that bus
        // gives speed 125, steer 50 and wear 0.055.
        Load("Carrior", () => { GlobalValues.activebus = 2; PlayerPrefs.SetInt("Upgrade3", 1); });
        Assert.Equal(125, car.maxspeed);
        Assert.Equal(50, car.steerAngle);
        Assert.Equal(0.055f, bus.healthConsum);
        Assert.True(game.Bus[2].activeSelf && !game.Bus[0].activeSelf && !game.Bus[1].activeSelf);
        Assert.True(ui.followCam[2].activeSelf && !ui.followCam[0].activeSelf);

        // Swapping which bus object is active is enough for activebus to follow on the next frame.
        game.Bus[2].SetActive(false);
        game.Bus[1].SetActive(true);
        Frames(1);
        Assert.Equal(1, GlobalValues.activebus);
    }

    /// <summary>
    /// Level 0 on bus 0 gives 100, 40 and 0.08 wear. Level 3 on bus 1 drops steerAngle to 0, turns
    /// steeringHelper on and gives 0.04 wear.
    /// </summary>
    [Theory]
    [InlineData(0, "Upgrade1", 0, 100, 40f, 0.08f)]
    [InlineData(1, "Upgrade2", 3, 135, 0f, 0.04f)]
    public void UpgradeLevelsSetSpeedSteeringAndWear(int busIndex, string key, int level, float maxspeed, float steer, float wear)
    {
        Load("Carrior", () => { GlobalValues.activebus = busIndex; PlayerPrefs.SetInt(key, level); });
        Assert.Equal(maxspeed, car.maxspeed);
        Assert.Equal(steer, car.steerAngle);
        Assert.Equal(level == 3, car.steeringHelper);
        Assert.Equal(wear, bus.healthConsum);
    }
}

public class FreeModeTests : SceneTest
{
    [Fact]
    public void FreeModeDrivesFromSWithTheFreeHudAndNoRoute()
    {
        // PlayerXp is stored as a float, yet the HUD must show it as the plain text "500".
        Load("Free", () => PlayerPrefs.SetFloat("PlayerXp", 500));
        Frames(1);
        Assert.Equal(new Vector3(-4.5f, -0.75f, 0), game.Bus[0].transform.position);
        Assert.True(game.rccControlPanel.activeSelf && ui.FreModeDamageBar.activeSelf && !ui.CarriorModeDamageBar.activeSelf);
        Assert.Equal("500", ui.TotalXp.text);
        Assert.False(game.levelPanel.activeSelf);

        bus.BusHealth = 0.4f;
        Frames(1);
        Assert.Equal(0.4f, ui.freeBusHealthBar.fillAmount);
        // Passing the S and then the B point must neither end the run nor set busStopB.
        Enter("BusInsPointS");
        Enter("BusInsPointB");
        Frames(1);
        Assert.False(game.GameOverPanel.activeSelf || bus.busStopB);
    }
}

public class TutorialTests : SceneTest
{
    [Fact]
    public void TheTutorialWalksFromTheIgnitionToTheLastStep()
    {
        // TutorialSteps counts from 1 while the TutorialsSteps panels index from 0, so step n
        // shows panel n - 1; for example, step 6 shows panel 5.
        Load("Tutorial");
        Assert.True(game.TutorialsSteps[0].activeSelf && game.busStopInspoint[12].activeSelf);
        Assert.Equal(1, game.TutorialSteps);
        Assert.False(ui.trafficSpawner.activeSelf);
        ui.TOkButton();
        Assert.False(game.TutorialsSteps[0].activeSelf);

        Enter("Trig2");
        Assert.True(game.TutorialsSteps[1].activeSelf);
        // An open tutorial panel holds timeScale at 0 until its OK button sets it back to 1.
        Assert.Equal(0, Time.timeScale);
        ui.TOkButton();
        Assert.Equal(1, Time.timeScale);
        Enter("Trig3");
        Assert.Equal(3, game.TutorialSteps);
        ui.TOkButton();

        // The repair step needs both the Garage and Service triggers. Leaving the garage then
        // shows panel 3 together with the second tutorial map.
        Enter("Garage");
        Enter("Service");
        Assert.True(ui.RepairPanel.activeSelf);
        ui.repairButton();
        Assert.Equal(1, bus.BusHealth);
        Assert.Equal(0, Cash);
        Exit("Garage");
        Assert.True(game.TutorialsSteps[3].activeSelf && game.tutorialMaps[1].activeSelf);
        ui.TOkButton();

        Enter("Trig5");
        Assert.True(game.TutorialsSteps[4].activeSelf);
        ui.TOkButton();
        Enter("Gas");
        // Here a purchase adds 0.1 fuel but leaves cash at 5, whereas FuelStationTests shows the
        // same purchase costing 1.
        bus.gas = 0.5f;
        Cash = 5;
        ui.GasStationFunction();
        Assert.Equal(0.6f, bus.gas, 4);
        Assert.Equal(5, Cash);
        Exit("Gas");
        Assert.True(game.TutorialsSteps[5].activeSelf && game.tutorialColliders[2].activeSelf);
        Assert.Equal(6, game.TutorialSteps);
        ui.TOkButton();

        // Serving stop BS12 and then reaching point B shows the final panel with time paused.
        Serve("BS12");
        Enter("BusInsPointB");
        Frames(1);
        Assert.True(game.TutorialsSteps[6].activeSelf);
        Assert.Equal(0, Time.timeScale);

        // Closing the final panel stores Tutorial = "No" and loads the menu scene one frame later.
        ui.LevelUIClose();
        Frames(1);
        Assert.Equal("No", PlayerPrefs.GetString("Tutorial"));
        Assert.Equal(GameScene.MenuName, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}

public class MiniMapTests : SceneTest
{
    /// <summary>
    /// Finds the first Buttons component with the requested mini-map role and sends it a
    /// pointer-down. The button is returned so a test can release it later. If no button matches,
    /// Array.Find returns null and the next line throws.
    /// </summary>
    Buttons Pressed(Buttons.MiniMapButtons kind)
    {
        var button = System.Array.Find(Object.FindObjectsOfType<Buttons>(), b => b.MMB == kind);
        button.OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
        return button;
    }

    [Fact]
    public void MiniMapModeShowsOnlyTheMapAndItsCloseButtonLoadsTheMenu()
    {
        Load("MiniMap");
        Assert.True(ui.MiniMapPanel.activeSelf);
        // In this mode the scene's audio listener is disabled and the level panel stays hidden.
        Assert.False(Object.FindObjectOfType<AudioListener>().enabled);
        Assert.False(game.levelPanel.activeSelf);

        ui.MiniMapCloseButton();
        Assert.True(ui.loadingScreen.activeSelf);
        // The loading bar is already full when the call returns, and the scene switch lands one
        // frame later.
        Assert.Equal(1, ui.loadingBar.value);
        Frames(1);
        Assert.Equal(GameScene.MenuName, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheExpandedMapFollowsTheBusAndItsButtonsPanAndZoomWhileHeld()
    {
        Load("Free");
        ui.MiniMapExpand();
        var cam = ui.MiniMapExpandCam.transform;
        Assert.True(ui.MiniMapPanel.activeSelf);
        // The expanded camera sits 140 units up, over the bus spawn's x and z. Time runs at half
        // speed while the map is open.
        Assert.Equal(new Vector3(-4.5f, 140, 0), cam.position);
        Assert.Equal(0.5f, Time.timeScale);

        var up = Pressed(Buttons.MiniMapButtons.up);
        Frames(10);
        // Holding up for 10 frames moves z from 0 to 62.5, which is 6.25 per frame, with x
        // unchanged. After release z stays at 62.5, so panning lasts only while a button is held.
        Assert.Equal(62.5f, cam.position.z, 2);
        Assert.Equal(-4.5f, cam.position.x, 2);
        up.OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
        Frames(10);
        Assert.Equal(62.5f, cam.position.z, 2);

        Pressed(Buttons.MiniMapButtons.right);
        Pressed(Buttons.MiniMapButtons.zoomIn);
        Frames(10);
        // Right and zoom in can be held together. After 10 frames x is past 50 and the
        // orthographic size is 110.
        Assert.True(cam.position.x > 50);
        Assert.Equal(110, ui.MiniMapExpandCam.GetComponent<Camera>().orthographicSize);

        ui.MiniMapCloseButton();
        Assert.False(ui.MiniMapPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PanningStopsAtTheMapsEdge()
    {
        Load("Free");
        ui.MiniMapExpand();
        Pressed(Buttons.MiniMapButtons.up);
        Pressed(Buttons.MiniMapButtons.zoomOut);
        // At 6.25 per frame, 400 frames would carry z to 2500, so the limit must be 2300, with up
        // to one step of overshoot allowed. Zoom out stops at size 380.
        Frames(400);
        Assert.InRange(ui.MiniMapExpandCam.transform.position.z, 2300, 2300 + 6.26f);
        Assert.Equal(380, ui.MiniMapExpandCam.GetComponent<Camera>().orthographicSize);
    }
}

public class EngineAndFuelTests : SceneTest
{
    [Fact]
    public void FuelBurnsBySpeedNeedlesTurnAndAnEmptyTankStopsTheBus()
    {
        Load("Carrior", () => PlayerPrefs.SetString("Audio", "On"));
        // At speed 120, one second burns 0.008 of the tank; at 50 it burns 0.005.
        Route(1);
        car.speed = 120;
        Seconds(1);
        Assert.Equal(1 - 0.008f, bus.gas, 3);
        // The needle angle is 360 - 120 / 360 × 470 ≈ 203.33 degrees.
        Assert.Equal(360 - 120 / 360f * 470, game.S_busController[0].KMHNeedleMesh[0].transform.eulerAngles.z, 2);

        car.speed = 50;
        bus.gas = 0.5f;
        Seconds(1);
        Assert.Equal(0.5f - 0.005f, bus.gas, 3);

        // At 0.1 fuel, the warning clip plays in a loop on the first audiolistener entry's
        // AudioSource.
        bus.gas = 0.1f;
        Frames(1);
        var warning = ui.audiolistener[0].GetComponent<AudioSource>();
        Assert.True(warning.enabled && warning.loop && warning.clip == ui.warningSound);

        // An empty tank shows problem panel 1, stops the engine and disables the wheel colliders.
        // The extra frame checks that the engine stays off and gas stays at exactly 0.
        bus.gas = 0;
        Frames(1);
        Assert.True(ui.BusProblemPanel[1].activeSelf);
        Assert.False(car.engineRunning || ui.Wheels1[0].GetComponent<WheelCollider>().enabled);
        Frames(1);
        Assert.False(car.engineRunning);
        Assert.Equal(0, bus.gas);
    }

    [Fact]
    public void AWreckedBusStallsWithItsWheelsOff()
    {
        Load();
        Route(1);
        // Zero health shows panel 0 rather than the fuel panel 1, and also stops the engine and
        // the wheels, within two frames.
        bus.BusHealth = 0;
        Frames(2);
        Assert.True(ui.BusProblemPanel[0].activeSelf && !ui.BusProblemPanel[1].activeSelf);
        Assert.False(car.engineRunning || ui.Wheels1[2].GetComponent<WheelCollider>().enabled);
    }
}

public class DamageTests : SceneTest
{
    /// <summary>
    /// Sets the car's speed and calls the bus's collision handler directly with a Collision built
    /// from the named object, so the damage rules run without any physics contact.
    /// </summary>
    void Hit(string name, float speed)
    {
        car.speed = speed;
        bus.OnCollisionEnter(new Collision(Find(name)));
    }

    [Fact]
    public void CrashesCostHealthAndXpAndBlocksShowTheirInfo()
    {
        Load();
        Route(1);
        // On the default bus, Block1 at speed 20 takes health from 1 to 0.92 and XP from 0 to -50.
        // Its info panel hides again after about 5 seconds.
        Hit("Block1", 20);
        Assert.Equal(0.92f, bus.BusHealth, 4);
        Assert.Equal(-50, game.currentXp);
        Assert.True(ui.blockInfo[0].activeSelf);
        Seconds(5.1f);
        Assert.False(ui.blockInfo[0].activeSelf);

        // A red light costs 25 XP (-50 to -75), counts one violation and shows the signal text for
        // about 1 second.
        Enter("Red");
        Assert.Equal(-75, game.currentXp);
        Assert.Equal(1, bus.TrafficViolation);
        Assert.True(ui.signalVText.activeSelf);
        Seconds(1.1f);
        Assert.False(ui.signalVText.activeSelf);
    }

    [Fact]
    public void OnlyHardCrashesCountAndSomeCostNoXp()
    {
        Load("Carrior", () => { GlobalValues.activebus = 2; });
        Route(1);
        // On bus 2, a Building hit at 30 costs 0.06 health and no XP. Environ at 30 and Block2 at
        // 14 cost no health, although Block2 still shows its info panel. Block1 at 15 then costs
        // 30 XP.
        Hit("Building", 30);
        Assert.Equal(1 - 0.06f, bus.BusHealth, 4);
        Assert.Equal(0, game.currentXp);
        Hit("Environ", 30);
        Hit("Block2", 14);
        Assert.Equal(1 - 0.06f, bus.BusHealth, 4);
        Assert.True(ui.blockInfo[1].activeSelf);
        Hit("Block1", 15);
        Assert.Equal(-30, game.currentXp);
    }

    [Fact]
    public void FreeModeCrashesCostHealthOnlyAndRedLightsNothing()
    {
        Load("Free");
        // In free mode, Block1 at 40 still costs 0.08 health, while XP and violations stay at 0.
        Hit("Block1", 40);
        Enter("Red");
        Assert.Equal(0.92f, bus.BusHealth, 4);
        Assert.Equal(0, game.currentXp);
        Assert.Equal(0, bus.TrafficViolation);
    }
}

public class FuelStationTests : SceneTest
{
    [Fact]
    public void TheFuelStationSellsFuelWithTheEngineOff()
    {
        Load();
        Route(1);
        bus.gas = 0.5f;
        Cash = 5;
        Enter("Gas");
        Assert.True(ui.gasStationPanel.activeSelf);
        Assert.False(game.fuelStationArrows[0].activeSelf);

        // The first purchase is refused because the engine is running; KillOrStartEngine turns it
        // off. After that, each purchase adds 0.1 fuel for 1 cash and lowers CurrentCoins by 1.
        ui.GasStationFunction();
        Assert.Equal(0.5f, bus.gas);
        car.KillOrStartEngine();
        ui.GasStationFunction();
        Assert.Equal(0.6f, bus.gas, 4);
        Assert.Equal(4, Cash);
        Assert.Equal(-1, game.CurrentCoins);

        // Staying in the trigger at 0.95 fuel hides the panel. The next purchase stops at a full
        // tank of 1, and across these two calls only one cash is taken (4 to 3).
        bus.gas = 0.95f;
        bus.OnTriggerStay(Find("Gas").GetComponent<Collider>());
        Assert.False(ui.gasStationPanel.activeSelf);
        ui.GasStationFunction();
        Assert.Equal(1, bus.gas);
        ui.GasStationFunction();
        Assert.Equal(3, Cash);

        // Leaving the station brings its arrow back and keeps the panel closed.
        Exit("Gas");
        Assert.True(game.fuelStationArrows[0].activeSelf);
        Assert.False(ui.gasStationPanel.activeSelf);
    }
}

public class GarageTests : SceneTest
{
    [Fact]
    public void TheGarageOpensForTheBusAndClosesAfterItLeaves()
    {
        Load();
        Route(1);
        // Entering sets OpenG on the door animators and hides the garage arrow.
        Enter("Garage");
        Assert.True(game.GarageDoor[2].GetBool("OpenG"));
        Assert.False(game.garageArrows[0].activeSelf);
        Exit("Garage");
        // After the bus leaves, CloseG is still false at 2.9 s and is set by 3.1 s, with OpenG
        // cleared.
        Seconds(2.9f);
        Assert.False(game.GarageDoor[0].GetBool("CloseG"));
        Seconds(0.2f);
        Assert.True(game.GarageDoor[0].GetBool("CloseG") && !game.GarageDoor[0].GetBool("OpenG"));
        ui.GarageDoorOpenFunction();
        Assert.True(game.GarageDoor[1].GetBool("OpenG"));
    }

    [Fact]
    public void TheServiceBayRepairsForCashWithTheEngineOff()
    {
        Load();
        Route(1);
        // At full health the service trigger does not open the repair panel.
        Enter("Service");
        Assert.False(ui.RepairPanel.activeSelf);
        bus.BusHealth = 0.5f;
        Enter("Service");
        Assert.True(ui.RepairPanel.activeSelf);

        // With the engine on, the repair is refused. With it off, health returns to 1 for 30 cash
        // (40 to 10) and the panel closes. A later repair with only 10 cash changes nothing.
        Cash = 40;
        ui.repairButton();
        Assert.Equal(0.5f, bus.BusHealth);
        car.KillOrStartEngine();
        ui.repairButton();
        Assert.Equal(1, bus.BusHealth);
        Assert.Equal(10, Cash);
        Assert.False(ui.RepairPanel.activeSelf);

        bus.BusHealth = 0.5f;
        ui.repairButton();
        Assert.Equal(0.5f, bus.BusHealth);
        Assert.Equal(10, Cash);
    }
}

public class TollTests : SceneTest
{
    [Fact]
    public void PayingTheTollOpensThatSidesGatesForFifteenSeconds()
    {
        Load();
        Route(1);
        // The right collider sets TollGateSide to "Right". Paying costs 10 (15 to 5) and opens
        // only the right-side gates, which get RightDoorC after 15 s.
        Enter("RightTollCollider");
        Assert.True(game.TollPanel.activeSelf);
        Assert.Equal("Right", bus.TollGateSide);
        Cash = 15;
        ui.TollPay();
        Assert.Equal(5, Cash);
        Assert.False(game.TollPanel.activeSelf);
        Assert.True(game.TollGateRight[2].GetBool("RightDoorO"));
        Assert.False(game.TollGateLeft[0].GetBool("gateOpen"));
        Seconds(15.1f);
        Assert.True(game.TollGateRight[0].GetBool("RightDoorC"));
    }

    [Fact]
    public void WithoutTheTollTheGatesStayShut()
    {
        Load();
        Route(1);
        Enter("LeftTollCollider");
        // Nine cash is less than the 10 toll, so nothing is charged, the panel stays open and the
        // left gate stays shut.
        Cash = 9;
        ui.TollPay();
        Assert.Equal(9, Cash);
        Assert.True(game.TollPanel.activeSelf);
        Assert.False(game.TollGateLeft[0].GetBool("gateOpen"));
    }
}
