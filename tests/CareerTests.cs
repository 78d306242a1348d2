/*
 * Scene tests of career mode: the level picker and its area unlocks, starting a route, the
 * triggers along it, serving a stop, the results and the buttons after them. Each test loads the
 * scene, often with progress or a global value set first, and acts on the game and UI objects. It
 * lets frames or seconds pass where an effect arrives later, then asserts what is shown and what
 * is saved in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class CareerTests : SceneTest
{
    /// <summary>
    /// With Level2 saved at 2 and Level1 never set, the picker opens on area one. Level2 at 2 makes
    /// routes 1 and 2 of area two playable, and area three, with no progress saved, stays shut.
    /// </summary>
    [Fact]
    public void CareerStartOpensTheLevelPickerOnAreaOneWithRoutesUnlockedFromProgress()
    {
        Load("Carrior", () => PlayerPrefs.SetInt("Level2", 2));

        Assert.True(game.levelPanel.activeSelf);
        Assert.True(game.levelAreas[0].activeSelf);
        Assert.False(game.levelAreas[1].activeSelf || game.levelAreas[2].activeSelf);
        Assert.False(game.rccControlPanel.activeSelf || game.TollPanel.activeSelf);
        Assert.True(ui.CarriorModeDamageBar.activeSelf && !ui.FreModeDamageBar.activeSelf);
        // Starting career writes Level1 as 1, so route 1 of area one is open even when nothing was
        // saved.
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Assert.True(ui.LevelButtons1[0].interactable && !ui.LevelButtons1[1].interactable);
        Assert.True(ui.LevelButtons2[1].interactable && !ui.LevelButtons2[2].interactable);
        Assert.False(ui.LevelButtons3[0].interactable);
        Assert.False(game.BlockS[0].activeSelf || ui.AreaButton[0].activeSelf || ui.AreaButton[2].activeSelf);
        Assert.True(game.BlockS[1].activeSelf && ui.AreaButton[1].activeSelf && ui.AreaButton[3].activeSelf);
        // The follow camera is the view a route starts in, with the cockpit camera off.
        Assert.True(ui.followCam[0].activeSelf && !ui.cockPitcam[0].activeSelf);
    }
}

public class StopAndRouteTests : SceneTest
{
    /// <summary>
    /// The door knob shows one frame after the BS12 trigger. The first DoorFunction counts the stop
    /// at once, hides the driving controls, turns off the wheel colliders and puts 3 or 4
    /// passengers on show.
    /// </summary>
    [Fact]
    public void ServingAStopBoardsPassengersThenClosingPaysAndGivesTheBusBack()
    {
        Load();
        Route(1);
        Enter("BS12");
        Frames(1);
        Assert.True(ui.BusDoorKnob[0].activeSelf);

        ui.DoorFunction();
        Assert.Equal(1, game.L_CompletedStops);
        Assert.False(game.rccControlPanel.activeSelf);
        Assert.False(ui.Wheels1[0].GetComponent<WheelCollider>().enabled);
        Assert.True(game.greenBusDoor.GetBool("DoorOpen"));
        Assert.InRange(System.Array.FindAll(ui.passengers1, p => p.activeSelf).Length, 3, 4);
        Frames(1);
        // A press one frame later, before boarding is over, pays no XP.
        ui.DoorFunction();
        Assert.Equal(0, game.currentXp);

        // After 2 s the passengers are gone from view. The next press pays 250 XP and 20 coins and
        // gives back the controls and wheel colliders.
        Seconds(2);
        Assert.False(ui.passengers1[0].activeSelf);
        ui.DoorFunction();
        Assert.Equal(250, game.currentXp);
        Assert.Equal(20, Cash);
        Assert.Equal(20, game.CurrentCoins);
        Assert.True(game.rccControlPanel.activeSelf);
        Assert.True(ui.Wheels1[3].GetComponent<WheelCollider>().enabled);
    }

    /// <summary>
    /// Route 1 finishes only from the end point, after the start point and all eight of its stops.
    /// </summary>
    [Fact]
    public void FinishingRouteOneShowsTheResults()
    {
        Load();
        Route(1);
        Enter("BusInsPointS");
        // Only seven of route 1's eight stops are served, so reaching the end point does not
        // finish the route yet.
        foreach (var stop in new[] { 12, 11, 37, 47, 4, 45, 6 }) Serve("BS" + stop);
        Enter("BusInsPointB");
        Frames(1);
        Assert.False(game.GameOverPanel.activeSelf);

        // BS34 is the eighth stop, so the end point now finishes the route. Time stops and the
        // totals are 8 × 20 = 160 coins and 8 × 250 = 2000 XP, plus a 200 bonus at full health,
        // 2200 in all.
        Serve("BS34");
        Enter("BusInsPointB");
        Frames(1);
        Assert.True(game.GameOverPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(car.engineRunning);
        Assert.False(Object.FindObjectOfType<AudioListener>().enabled);
        Assert.Equal("160", ui.GOTotalCoins.text);
        Assert.Equal("2000", ui.GOXP.text);
        Assert.Equal("200", ui.GOBusHealth.text);
        Assert.Equal("2200", ui.GOTotalXp.text);
        Assert.Equal("0", ui.GOTrafficViolation.text);
    }

    /// <summary>
    /// Each case starts from 2000 XP, and the total is always 2000 plus the bonus. A health of 0.9
    /// gives 200, 0.7 gives 100, 0.5 gives 50 and 0.3 gives nothing.
    /// </summary>
    [Theory]
    [InlineData(0.9f, "200", 2200)]
    [InlineData(0.7f, "100", 2100)]
    [InlineData(0.5f, "50", 2050)]
    [InlineData(0.3f, "0", 2000)]
    public void TheHealthBonusFollowsTheBusHealth(float health, string bonus, int total)
    {
        Load();
        Route(1);
        game.currentXp = 2000;
        bus.BusHealth = health;
        game.HealthXPCounter();
        Assert.Equal(bonus, ui.GOBusHealth.text);
        Assert.Equal(total, game.GOTotalXP);
    }
}

public class AfterResultsTests : SceneTest
{
    [Fact]
    public void RestartReloadsTheSceneIntoTheSameRoute()
    {
        Load();
        Route(10);
        // The engine loads a pending scene only at the end of a frame, so one frame must pass
        // before the restarted route 10 can be checked.
        ui.RestartButton();
        Frames(1);

        Assert.Equal("Level10", GlobalValues.Level);
        Assert.True(game.LevelCheck[9]);
        Assert.Equal(18, game.L_TotalStops);
        Assert.True(game.LevelMaps[9].activeSelf && game.busStopInspoint[33].activeSelf);
        Assert.True(game.rccControlPanel.activeSelf);
        Assert.False(game.levelPanel.activeSelf);
    }

    [Fact]
    public void NextUnlocksTheNextRouteSavesAndReturnsToThePicker()
    {
        // NoAds is saved as False before load, and the interstitial count is taken before the
        // route, so the assert below sees the one shown on Next.
        Load("Carrior", () => PlayerPrefs.SetString("NoAds", "False"));
        int ads = GoogleMobileAd.controller.InterstitialsShown;
        Route(1);
        // Next saves the XP total and bus health set here, and raises Level1 from 1 to 2. That
        // opens route 2 of area one but not route 3.
        game.GOTotalXP = 300;
        bus.BusHealth = 0.5f;
        ui.ReloadSameLevel();
        Frames(1);

        Assert.Equal(2, PlayerPrefs.GetInt("Level1"));
        Assert.Equal(1 / 15f, PlayerPrefs.GetFloat("Route"), 4);
        Assert.Equal(300, PlayerPrefs.GetFloat("PlayerXp"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("BusHealth"));
        Assert.Equal(ads + 1, GoogleMobileAd.controller.InterstitialsShown);
        Assert.True(game.levelPanel.activeSelf);
        Assert.True(ui.LevelButtons1[1].interactable && !ui.LevelButtons1[2].interactable);
    }

    [Fact]
    public void TheLastRouteOfAnAreaUnlocksTheNextAreaAndHomeLoadsTheMenu()
    {
        // With Level1 at 6, Home after route 6 opens area two at route 1 (Level2 becomes 1) and
        // loads the menu scene.
        Load("Carrior", () => PlayerPrefs.SetInt("Level1", 6));
        Route(6);
        ui.GameOverHomeButton();
        Frames(1);

        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
        Assert.Equal(1 / 15f, PlayerPrefs.GetFloat("Route"), 4);
        Assert.Equal(GameScene.MenuName, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}

public class RouteStartTests : SceneTest
{
    [Fact]
    public void StartingARoutePlacesTheBusAndOpensItsStops()
    {
        Load();
        // The XP and the stop mark here are left over from before the route, and starting route 2
        // must clear both.
        game.currentXp = 99;
        bus.totalStops[17] = true;
        game.Level2();
        Frames(1);

        Assert.Equal(0, game.currentXp);
        Assert.False(bus.totalStops[17]);
        Assert.Equal(9, game.L_TotalStops);
        Assert.True(game.LevelCheck[1]);
        Assert.Equal(504f, game.Bus[0].transform.position.x);
        Assert.Equal(170f, game.Bus[0].transform.rotation.y);
        Assert.True(game.LevelMaps[1].activeSelf && game.busStopInspoint[38].activeSelf);
        Assert.False(game.busStopInspoint[12].activeSelf);
        // Starting route 2 spawns one stop mesh for each of its 9 stops.
        Assert.Equal(9, System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "BusStopMesh(Clone)").Length);
        Assert.True(game.rccControlPanel.activeSelf && !game.levelPanel.activeSelf);
        Assert.Equal("9", ui.U_TotalStops.text);
    }

    [Fact]
    public void StandRoutesStartAtTheirStandWithStandMeshes()
    {
        // Route 13 puts the bus 5 along x from stand 3, opens stand 6 and spawns 3 stand meshes.
        Load();
        game.Level13();

        Assert.Equal(game.BusStandPoints[3].transform.position.x + 5, game.Bus[0].transform.position.x);
        Assert.True(game.BusStandPoints[6].activeSelf && game.LevelCheck[12]);
        Assert.Equal(3, System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "busStandStopMesh(Clone)").Length);

        Load();
        game.Level11();
        Assert.True(game.BusStandPoints[0].activeSelf && game.BusStandPoints[2].activeSelf);
    }
}

public class RouteProgressTests : SceneTest
{
    [Fact]
    public void StopTriggersMarkTheStopAndTheBusAtIt()
    {
        Load();
        Route(1);
        // A stop trigger marks its stop in totalStops and makes it the current stop. Leaving the
        // trigger clears busStopCol.
        Enter("BS37");
        Assert.True(bus.totalStops[37] && bus.busStopCol);
        Assert.Equal(37, bus.CurrentStop);
        Exit("BS37");
        Assert.False(bus.busStopCol);
    }

    [Fact]
    public void EndPointsAndStandsCountOnlyAfterWhatTheRouteNeeds()
    {
        Load();
        Route(1);
        // Points count only in order. Route 1's end point counts after its start point and all
        // eight stops. Route 2's end counts at once, though its start never does. Route 12's stand
        // 4 counts after stands 2 and 3, and route 11 never counts stand 2.
        Enter("BusInsPointB");
        Assert.False(bus.busStopB);
        Enter("BusInsPointS");
        foreach (var stop in new[] { 12, 11, 37, 47, 4, 45, 6, 34 }) Enter("BS" + stop);
        Enter("BusInsPointB");
        Assert.True(bus.busStopS && bus.busStopB);

        Load();
        Route(2);
        Enter("BusInsPointS");
        Assert.False(bus.busStopS);
        Enter("BusInsPointB");
        Assert.True(bus.busStopB);

        Load();
        Route(12);
        Enter("BusStand4");
        Assert.False(bus.totalBusStands[3]);
        Enter("BusStand2");
        Enter("BusStand3");
        Enter("BusStand4");
        Assert.True(bus.totalBusStands[3]);

        Load();
        Route(11);
        Enter("BusStand2");
        Assert.False(bus.totalBusStands[1]);
    }
}

public class LevelPickerTests : SceneTest
{
    [Fact]
    public void SideButtonsMoveThroughTheAreas()
    {
        Load();
        // RouteMode holds the area as One, Two or Three. A press past the last area stays on it,
        // and levelSideButtons[0] is hidden on the first area and [1] on the last.
        ui.LevelRightButton();
        ui.LevelRightButton();
        Assert.Equal("Three", GlobalValues.RouteMode);
        Assert.True(game.levelAreas[2].activeSelf && !game.levelAreas[1].activeSelf);
        Assert.True(ui.levelSideButtons[0].activeSelf && !ui.levelSideButtons[1].activeSelf);
        ui.LevelRightButton();
        Assert.True(game.levelAreas[2].activeSelf);

        ui.LevelLeftButton();
        Assert.Equal("Two", GlobalValues.RouteMode);
        ui.LevelLeftButton();
        Assert.Equal("One", GlobalValues.RouteMode);
        Assert.True(game.levelAreas[0].activeSelf && !ui.levelSideButtons[0].activeSelf);
    }

    [Fact]
    public void AreasUnlockForTheirPriceAndNotWithoutIt()
    {
        Load();
        // With 2999 cash, Area2Unlock leaves Level3 at 0, so its price is above 2999. Area1Unlock
        // takes 2000 (2999 to 999) and opens Level2 at route 1, and a second call takes nothing.
        Cash = 2999;
        ui.Area2Unlock();
        Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
        Assert.True(game.BlockS[1].activeSelf);

        ui.Area1Unlock();
        Assert.Equal(999, Cash);
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
        Assert.False(game.BlockS[0].activeSelf || ui.AreaButton[0].activeSelf || ui.AreaButton[2].activeSelf);
        Assert.True(ui.LevelButtons2[0].interactable && !ui.LevelButtons2[1].interactable);
        ui.Area1Unlock();
        Assert.Equal(999, Cash);
    }
}
