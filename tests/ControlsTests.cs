/*
 * Scene tests of what the player uses while driving a route: the rescue panel with its paid and
 * rewarded options, the HUD, cameras, indicators, lights and wiper, pause and audio, language, the
 * stop shed marker, the third bus's extra wheels and developer keys. Also tests round trips
 * through the XML helpers. Most tests load career mode, start route 1, act on the UI and let
 * frames or seconds pass before asserting, since video rewards, key releases and per-frame updates
 * only show on a later frame.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using Xunit;

public class RescueTests : SceneTest
{
    /// <summary>
    /// Costs traced from the asserts: repair takes 50 (100 to 50) and sets health to 0.5. Reset
    /// moves the bus 40 along z (20 to 60) for 10, and refuel sets gas to 0.5 for 20.
    /// </summary>
    [Fact]
    public void TheRescuePanelRepairsResetsAndRefuelsForCash()
    {
        Load();
        Route(1);
        bus.BusHealth = 0;
        Frames(1);
        ui.ROSButton();
        Assert.True(ui.ROSPanel.activeSelf && !ui.BusProblemPanel[0].activeSelf);
        Cash = 100;
        ui.ROSRepairButton();
        Assert.Equal(0.5f, bus.BusHealth);
        Assert.Equal(50, Cash);
        Assert.False(ui.ROSPanel.activeSelf);

        game.Bus[0].transform.position = new Vector3(0, 0, 20);
        ui.ROSResetBus();
        Assert.Equal(new Vector3(0, 0, 60), game.Bus[0].transform.position);
        Assert.Equal(40, Cash);

        bus.gas = 0;
        ui.ROSButton();
        ui.ROSGasRefill();
        Assert.Equal(0.5f, bus.gas);
        Assert.Equal(20, Cash);
        ui.ROSButton();
        ui.RosCloseButton();
        Assert.False(ui.ROSPanel.activeSelf);
    }

    [Fact]
    public void WithoutTheCashOrTheProblemTheRescueDoesNothing()
    {
        Load();
        Route(1);
        // Repair costs 50, so 49 leaves health at 0. Refill does nothing while gas is still full
        // at 1.
        Cash = 49;
        bus.BusHealth = 0;
        ui.ROSRepairButton();
        Assert.Equal(0, bus.BusHealth);
        ui.ROSGasRefill();
        Assert.Equal(1, bus.gas);
        Assert.Equal(49, Cash);

        // At z 300, a cash of 9 refuses the reset. With 10 the cash is spent, yet the bus stays
        // where it was.
        game.Bus[0].transform.position = new Vector3(0, 0, 300);
        Cash = 9;
        ui.ROSResetBus();
        Cash = 10;
        ui.ROSResetBus();
        Assert.Equal(new Vector3(0, 0, 300), game.Bus[0].transform.position);
        Assert.Equal(0, Cash);
    }
}

public class RewardedVideoTests : SceneTest
{
    /// <summary>
    /// The reward comes through a callback that runs at the end of a frame. Health is therefore
    /// still 0 right after the call and 0.5 after one frame.
    /// </summary>
    [Fact]
    public void AWatchedVideoRepairsTheBusOnALaterFrameAndTheNextVideoLoads()
    {
        Load();
        Route(1);
        bus.BusHealth = 0;
        ui.ROSRepairRV();
        Assert.Equal(0, bus.BusHealth);
        Frames(1);
        Assert.Equal(0.5f, bus.BusHealth);
        Assert.False(ui.ROS[2] || ui.RVButton[0].interactable);
        Frames(1);
        Assert.True(ui.RVButton[2].interactable);
    }

    [Fact]
    public void RewardsRescueAndRefuelOnlyWhileTheProblemLasts()
    {
        Load();
        Route(1);
        // A rescue video moves the bus 10 along z (80 to 90), where the paid reset moved it 40.
        game.Bus[0].transform.position = new Vector3(0, 0, 80);
        ui.ROSRescueRV();
        Frames(1);
        Assert.Equal(new Vector3(0, 0, 90), game.Bus[0].transform.position);
        Assert.False(ui.ROS[0]);

        bus.gas = 0;
        ui.ROSGasRV();
        // Gas rises to 0.3 before the callback runs, so the reward leaves it at 0.3. A second
        // request with gas above 0 does not set ROS[1].
        bus.gas = 0.3f;
        Frames(1);
        Assert.Equal(0.3f, bus.gas, 2);
        Assert.False(ui.ROS[1]);

        ui.ROSGasRV();
        Assert.False(ui.ROS[1]);

        // closeNextEarly ends the next video, the rescue, early. The gas video after it must still
        // refuel to 0.5.
        GoogleMobileAd.controller.closeNextEarly = true;
        ui.ROSRescueRV();
        Frames(1);
        bus.gas = 0;
        ui.ROSGasRV();
        Frames(1);
        Assert.Equal(0.5f, bus.gas);
    }

    [Fact]
    public void VideosStillPayAfterASceneReload()
    {
        Load();
        Route(3);
        ui.RestartButton();
        // Two frames cover the reload after the restart. A gas video in the new scene still
        // refuels, and two more videos are counted as requested.
        Frames(2);
        int requested = GoogleMobileAd.controller.VideosRequested;
        bus.gas = 0;
        ui.ROSGasRV();
        Frames(1);
        Assert.Equal(0.5f, bus.gas);
        Assert.Equal(requested + 2, GoogleMobileAd.controller.VideosRequested);
    }
}

public class HudTests : SceneTest
{
    /// <summary>
    /// Gas of 0.75 shows as a 0.75 fill, and the start button is green until KillOrStartEngine,
    /// then red. Each gear call swaps gas and brake, and GearCheck follows.
    /// </summary>
    [Fact]
    public void TheHudShowsXpStopsCashBarsIgnitionAndPedals()
    {
        Load();
        Route(1);
        game.currentXp = 120;
        Cash = 33;
        bus.gas = 0.75f;
        Frames(1);
        Assert.Equal("120", ui.CurrentXp.text);
        Assert.Equal("0", ui.U_CompletedStops.text);
        Assert.Equal("33", ui.C_currentCash.text);
        Assert.Equal("33", ui.F_TotalInGameCash.text);
        Assert.Equal(0.75f, ui.GasBar.fillAmount, 2);
        Assert.Equal(1, ui.busHealth.fillAmount);
        Assert.Equal(Color.green, ui.StartButton.color);
        car.KillOrStartEngine();
        Frames(1);
        Assert.Equal(Color.red, ui.StartButton.color);

        ui.gear();
        Frames(1);
        Assert.True(ui.breakebutton.activeSelf && !ui.gasButton.activeSelf);
        Assert.Equal("break", GameUIManager.GearCheck);
        ui.gear();
        Assert.True(ui.gasButton.activeSelf && ui.GearUp.activeSelf);
        Assert.Equal("gas", GameUIManager.GearCheck);
    }
}

public class CameraTests : SceneTest
{
    [Fact]
    public void TheCameraButtonCyclesTheViewsAndTheCockpitHidesTheDriver()
    {
        // With SeasonMode set to DRain, CameraControl steps from follow to cockpit, top,
        // down-facing and back to follow. Only the cockpit view hides the driver and shows
        // ScreenDrops.
        Load("Carrior", () => GlobalValues.SeasonMode = "DRain");
        Route(1);
        ui.CameraControl();
        Frames(1);
        Assert.True(ui.cockPitcam[0].activeSelf && !ui.followCam[0].activeSelf);
        Assert.False(ui.Drivers[0].activeSelf);
        Assert.True(game.ScreenDrops[0].activeSelf);
        ui.CameraControl();
        Frames(1);
        Assert.True(ui.topCam[0].activeSelf && ui.Drivers[0].activeSelf && !game.ScreenDrops[0].activeSelf);
        ui.CameraControl();
        Assert.True(ui.downFacingCam[0].activeSelf && ui.camStatus[2]);
        ui.CameraControl();
        Assert.True(ui.followCam[0].activeSelf && !ui.downFacingCam[0].activeSelf);

        // The follow camera takes the bus position on the next frame, here exactly (7, 8, 9).
        game.Bus[0].transform.position = new Vector3(7, 8, 9);
        Frames(1);
        Assert.Equal(new Vector3(7, 8, 9), Object.FindObjectOfType<CamFollow>().transform.position);
    }
}

public class IndicatorTests : SceneTest
{
    [Fact]
    public void AnIndicatorBlinksItsLightWithItsSoundUntilPressedAgain()
    {
        // With Audio On saved, the indicator plays its looping clip. The light is off at the
        // press, on 0.22 s later and off again 0.2 s after that. rightIndicatorSts reads false
        // while blinking and true when stopped.
        Load("Carrior", () => PlayerPrefs.SetString("Audio", "On"));
        Route(1);
        ui.rightIndicator();
        var sound = ui.audiolistener[0].GetComponent<AudioSource>();
        Assert.True(sound.enabled && sound.loop && sound.clip == ui.IndicatorLR);
        Assert.False(ui.rightIndicatorSts);
        Assert.Equal(ui.rightGearDownImage, ui.IndicatorRightButton.image.overrideSprite);
        Assert.Equal(0, ui.rightLight[0].intensity);
        Seconds(0.22f);
        Assert.Equal(1, ui.rightLight[0].intensity);
        Assert.Equal(new Color(253 / 255f, 141 / 255f, 6 / 255f, 1), ui.rightIndicatorImage.color);
        Seconds(0.2f);
        Assert.Equal(0, ui.rightLight[0].intensity);

        // A second press stops the blinking: the image goes white, the sound stops and the light
        // stays off.
        ui.rightIndicator();
        Assert.True(ui.rightIndicatorSts);
        Assert.Equal(Color.white, ui.rightIndicatorImage.color);
        Assert.False(sound.enabled);
        Seconds(0.5f);
        Assert.Equal(0, ui.rightLight[0].intensity);
    }

    [Fact]
    public void TurningOneSideOnTurnsTheOtherOff()
    {
        Load();
        Route(1);
        ui.rightIndicator();
        Seconds(0.22f);
        // Pressing left while right blinks stops right, which gets its flag, white image and up
        // sprite back. Left starts, and its light comes on 0.22 s later.
        ui.LeftIndicatorButton();
        Assert.True(ui.rightIndicatorSts && !ui.leftIndicatorSts);
        Assert.Equal(Color.white, ui.rightIndicatorImage.color);
        Assert.Equal(ui.rightGearUpImage, ui.IndicatorRightButton.image.overrideSprite);
        Assert.Equal(ui.leftGearDownImage, ui.IndicatorLeftButton.image.overrideSprite);
        Assert.Equal(0, ui.leftLight[0].intensity + ui.rightLight[0].intensity);
        Seconds(0.22f);
        Assert.Equal(1, ui.leftLight[0].intensity);
        Assert.Equal(0, ui.rightLight[0].intensity);
    }
}

public class LightsAndWiperTests : SceneTest
{
    [Fact]
    public void HeadlightsCycleLowHighOffAndTheWiperToggles()
    {
        Load();
        Route(1);
        var left = ui.leftHeadLight[0];
        // Each HeadLight press goes from low (range 30, spot angle 80) to high (range 80,
        // intensity 7) to off, and then GlobalValues.HeadLight is Low again.
        ui.HeadLight();
        Assert.True(left.enabled);
        Assert.Equal(30, left.range);
        Assert.Equal(80, ui.rightHeadLight[0].spotAngle);
        ui.HeadLight();
        Assert.Equal(80, left.range);
        Assert.Equal(7, left.intensity);
        ui.HeadLight();
        Assert.False(left.enabled || ui.rightHeadLight[0].enabled);
        Assert.Equal("Low", GlobalValues.HeadLight);

        // The wiper button toggles WipperOn and turns its image green, then white again.
        ui.WipeerFuction();
        Assert.True(game.GreenBusWipper.GetBool("WipperOn"));
        Assert.Equal(Color.green, ui.viperButton.GetComponent<UnityEngine.UI.Image>().color);
        ui.WipeerFuction();
        Assert.False(game.GreenBusWipper.GetBool("WipperOn"));
        Assert.Equal(Color.white, ui.viperButton.GetComponent<UnityEngine.UI.Image>().color);
    }

    [Fact]
    public void TheYellowBusSwitchesItsWiperOffThroughItsOwnParameter()
    {
        Load("Carrior", () => GlobalValues.activebus = 1);
        // With activebus 1, the second press sets ViperOff instead of clearing ViperOn, so both
        // read true.
        ui.WipeerFuction();
        ui.WipeerFuction();
        Assert.True(game.yellowBusWipper.GetBool("ViperOn") && game.yellowBusWipper.GetBool("ViperOff"));
    }
}

public class PauseAndAudioTests : SceneTest
{
    [Fact]
    public void PauseStopsTimeControlsAndAudioAndResumeBringsThemBack()
    {
        Load("Carrior", () => PlayerPrefs.SetString("Audio", "On"));
        Route(1);
        var source = ui.audiolistener[1].GetComponent<AudioSource>();
        var listener = Object.FindObjectOfType<AudioListener>();
        ui.DashDown();
        Assert.False(ui.Dash.GetBool("DashUp"));
        Assert.True(ui.DashButtons[0].activeSelf && !ui.DashButtons[1].activeSelf);
        ui.DashUp();
        Assert.True(ui.Dash.GetBool("DashUp"));

        // Pause stops time and turns off the controls, listener and bus sound, and resume brings
        // them all back. Each Escape release, read on the next frame, toggles the same menu.
        ui.PausemenuClicked();
        Frames(1);
        Assert.True(ui.pauseMenu.activeSelf && GlobalValues.pausemenu);
        Assert.Equal(0, Time.timeScale);
        Assert.False(game.rccControlPanel.activeSelf || listener.enabled || source.enabled);
        ui.resumeButton();
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.rccControlPanel.activeSelf && listener.enabled && source.enabled);

        Engine.KeyUp(KeyCode.Escape);
        Frames(1);
        Assert.True(ui.pauseMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(listener.enabled || source.enabled);
        Engine.KeyUp(KeyCode.Escape);
        Frames(1);
        Assert.False(ui.pauseMenu.activeSelf);
        Assert.True(game.rccControlPanel.activeSelf && listener.enabled && source.enabled);
    }

    [Fact]
    public void TheListenerFollowsTheAudioSettingEveryFrame()
    {
        Load();
        Route(1);
        var listener = Object.FindObjectOfType<AudioListener>();
        game.DisAbleAudioSource();
        Frames(1);
        Assert.False(listener.enabled);
        game.EnAbleAudioSource();
        Assert.True(listener.enabled && ui.audiolistener[2].GetComponent<AudioSource>().enabled);
        // The listener follows the saved Audio setting on every frame, so each change shows after
        // one frame.
        PlayerPrefs.SetString("Audio", "Off");
        Frames(1);
        Assert.False(listener.enabled);
        PlayerPrefs.SetString("Audio", "On");
        Frames(1);
        Assert.True(listener.enabled);
    }
}

public class LanguageTests : SceneTest
{
    [Fact]
    public void TheChosenLanguageIsWrittenEveryFrame()
    {
        // Lang 3 is already written into the texts when the scene has loaded. Switching to Lang 1
        // shows on the next frame.
        Load("Carrior", () => PlayerPrefs.SetInt("Lang", 3));
        Assert.Equal("Fertig", ui.L_finish.text);
        Assert.Equal("Route", ui.L_route[2].text);
        PlayerPrefs.SetInt("Lang", 1);
        Frames(1);
        Assert.Equal("FINISH", ui.L_finish.text);
        Assert.Equal("CONTINUE", ui.L_continue[1].text);
    }

    [Fact]
    public void NoLanguageSetWritesNothing()
    {
        // No Lang is saved, so GetInt gives 0 and the texts stay empty.
        Load();
        Assert.Equal("", ui.L_finish.text);
    }
}

public class ShedTests : SceneTest
{
    [Fact]
    public void ARedShedAtAStopShowsTheKnobsAndAClosedDoorTurnsItGreen()
    {
        Load();
        Route(1);
        var marker = Find("ShedMarker").GetComponent<SpriteRenderer>();
        // With the bus placed at (1200, 0, 200), BS12 sets BusSide and shows knob [1]. After
        // boarding and closing, DoorSts is Close. The next frame turns the shed marker green, sets
        // DoorSts to Move and clears BusSide.
        game.Bus[0].transform.position = new Vector3(1200, 0, 200);
        Enter("BS12");
        Frames(1);
        Assert.True(bus.BusSide && ui.BusDoorKnob[1].activeSelf);

        ui.DoorFunction();
        Seconds(2);
        ui.DoorFunction();
        Assert.Equal("Close", ui.DoorSts);
        Frames(1);
        Assert.Equal(Color.green, marker.color);
        Assert.Equal("Move", ui.DoorSts);
        Assert.False(bus.BusSide);
    }
}

public class ExtraWheelsTests : SceneTest
{
    [Fact]
    public void TheThirdBusSteersAlignsAndSpinsItsExtraFrontWheels()
    {
        Load("Carrior", () => GlobalValues.activebus = 2);
        Route(1);
        // The third bus is activebus 2. Full steer input turns the extra front collider to 45 and
        // its transform with it. 100 rpm is 600 degrees a second, so 100 × 6 / 60 = 10 per 1/60 s
        // frame on the left wheel, which reaches its x angle on the next frame.
        car.steerInput = 1;
        game.EFrontWheelCollider[0].rpm = 100;
        Frames(1);
        Assert.Equal(45, game.EFrontWheelCollider[0].steerAngle);
        Assert.Equal(45, game.EFrontTransfrom[1].eulerAngles.y, 2);
        Assert.Equal(100 * 6 / 60f, game.rotationValueFL, 2);
        Assert.Equal(0, game.rotationValueFR);
        Frames(1);
        Assert.Equal(10, game.EFrontTransfrom[0].eulerAngles.x, 2);
    }
}

public class DeveloperKeyTests : SceneTest
{
    [Fact]
    public void DeveloperKeysRaiseProgressMarkStopsAndSetCash()
    {
        Load();
        Route(1);
        // Releasing A and B raises Level1 to 2 and opens Level2. Holding Q and C marks every stop
        // and sets cash to 100000, and releasing C opens Level3.
        Engine.KeyUp(KeyCode.A);
        Engine.KeyUp(KeyCode.B);
        Frames(1);
        Assert.Equal(2, PlayerPrefs.GetInt("Level1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));

        Engine.KeyDown(KeyCode.Q);
        Engine.KeyDown(KeyCode.C);
        Frames(1);
        Assert.True(Array.TrueForAll(bus.totalStops, s => s));
        Assert.Equal(100000, Cash);
        Engine.KeyUp(KeyCode.C);
        Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
    }

    [Fact]
    public void HoldingTheMiniMapGButtonLongEnoughAddsCashOnce()
    {
        Load("Free");
        var g = Array.Find(Object.FindObjectsOfType<Buttons>(), b => b.MMB == Buttons.MiniMapButtons.G);
        g.OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
        // Holding G in free mode gives nothing through 100000 frames, about 1667 s at 1/60 s, then
        // 1000 once within ten more. Release sets GAdder to 0.
        Frames(100000);
        Assert.Equal(0, Cash);
        Frames(10);
        Assert.Equal(1000, Cash);
        g.OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
        Assert.Equal(0, GameManageR.GAdder);
    }
}

public class XmlHelperTests
{
    public class Saved { public int Level; public string Bus; }

    [Fact]
    public void AnObjectRoundTripsThroughXml()
    {
        // Serialize gives XML text that Desrialize, called on a string, turns back into a Saved.
        var back = new Saved { Level = 7, Bus = "yellow" }.Serialize().Desrialize<Saved>();
        Assert.Equal(7, back.Level);
        Assert.Equal("yellow", back.Bus);
    }

    [Fact]
    public void TextOfAnotherTypeOrWithADtdIsRefused()
    {
        // The XML of an int has another root, so XmlSerializer throws InvalidOperationException
        // for it. Text with a DTD is refused too, with an XmlException inside.
        Assert.Throws<InvalidOperationException>(() => 5.Serialize().Desrialize<Saved>());
        var dtd = "<?xml version=\"1.0\"?><!DOCTYPE Saved [<!ENTITY x \"7\">]><Saved><Level>&x;</Level></Saved>";
        var e = Assert.Throws<InvalidOperationException>(() => dtd.Desrialize<Saved>());
        Assert.IsType<System.Xml.XmlException>(e.InnerException);
    }
}
