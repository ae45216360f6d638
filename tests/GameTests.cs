/*
 * Drives the Game scene with timed engine runs and checks the mission cycle, driving, steering,
 * parking rewards, rank-up, timeouts and wall failure. Game clears the device and seeds
 * PlayerPrefs before loading the scene, so each test starts from a known language, XP, rank and
 * radio value. Parked builds on Game: it runs until the first mission's spot is active and puts
 * the car there. Each test then advances time with Engine.Run and reads state from MissionManager,
 * GameManager, NavigationManager and the car found by its tag, so the assertions depend on the
 * order and length of those runs.
 */
using UnityEngine;
using Xunit;
using static TestGame;

public class GameTests
{
    /// <summary>
    /// The device is wiped first, so the keys set here and what the scene writes on load are the
    /// only stored values. They must be set before Load, as the HUD test shows for values stored
    /// before the scene starts. Every game test begins at rank 1 with radioActive set to 1.
    /// </summary>
    public static MissionManager Game(int langKey = 0, int xp = 0)
    {
        TestGame.NewDevice();
        PlayerPrefs.SetInt("langKey", langKey);
        PlayerPrefs.SetInt("xpKey", xp);
        PlayerPrefs.SetInt("levelKey", 1);
        PlayerPrefs.SetInt("radioActive", 1);
        TestGame.Load("Game");
        return TestGame.Find<MissionManager>();
    }

    /// <summary>Runs until the first mission has started and puts the car's wheels in its spot.</summary>
    static MissionManager Parked(int xp = 0)
    {
        MissionManager mission = Game(0, xp);
        // In the mission test, targetActive is still false after 22.0 s of play and true at 22.2
        // s, so 22.1 s lands just after the spot appears.
        Engine.Run(22.1f);
        // Putting the car on the spot's position is what these tests count as all four wheels
        // inside, and the five-second count starts from here.
        Car.transform.position = mission.targetPark.position;
        return mission;
    }

    [Fact]
    public void TheHudShowsTheStoredCoinsRankCarAndLanguage()
    {
        TestGame.NewDevice();
        PlayerPrefs.SetInt("coinKey", 1234);
        PlayerPrefs.SetInt("levelKey", 7);
        PlayerPrefs.SetInt("activeCar", 3);
        PlayerPrefs.SetInt("langKey", 3);
        TestGame.Load("Game");
        GameManager game = TestGame.Find<GameManager>();
        LangGame lang = TestGame.Find<LangGame>();
        // A tuple compares all four values in one assertion; car 3 active and car 0 inactive shows
        // that activeCar selects the model at its index instead of the default 0.
        Assert.Equal(("1234", "7", true, false), (game.coinText.text, game.levelText.text, game.carModels[3].activeSelf, game.carModels[0].activeSelf));
        // langKey 3 gives the Spanish texts, matching the es_ES row in MenuTests.
        Assert.Equal(("RANGO", "¿QUIERES IR AL GARAJE?", "MISIÓN CUMPLIDA"), (lang.GameLeveltext.text, lang.gargTitle.text, lang.passedTitle.text));
    }

    [Fact]
    public void AMissionStartsAfterTheScanWithASpotATimerAndAGuideLine()
    {
        MissionManager mission = Game(1);
        NavigationManager navigation = TestGame.Find<NavigationManager>();
        // The car becomes the mission's carPlayer between 1.9 s and 2.1 s after load, and these
        // two runs bracket that moment.
        Engine.Run(1.9f);
        Assert.NotSame(Car, mission.carPlayer);
        Engine.Run(0.2f);
        Assert.Same(Car, mission.carPlayer);
        // Game(1) stored langKey 1, so the scan text is German.
        Assert.Equal("Neue Mission Scanning...", mission.mStext.text);
        Engine.Run(2);
        Assert.Same(Car.GetComponent<NavMeshAgent>(), navigation.agentPos);
        Engine.Run(17.9f);
        Assert.False(mission.targetActive);
        Engine.Run(0.2f);
        Assert.True(mission.targetActive && mission.targetPark.gameObject.activeSelf);
        // The starting timer is not fixed, only kept between 39 and 60, so the later checks work
        // from the value read here.
        Assert.InRange(mission.missionTimer, 39, 60);
        // The text shows the timer truncated by the int cast; 45.7 seconds would read as 45.
        Assert.Equal("Missionszeit: " + (int)mission.missionTimer + " Sekunden links", mission.mStext.text);
        Assert.True(navigation.lineRender.enabled);
        Vector3 spot = mission.targetPark.position;
        // The guide line is drawn at height 25. Its last point has the spot's x and z, and its
        // first point has the car's.
        Assert.Equal(new Vector3(spot.x, 25, spot.z), navigation.lineRender.GetPosition(navigation.lineRender.positionCount - 1));
        Assert.Equal(new Vector3(Car.transform.position.x, 25, Car.transform.position.z), navigation.lineRender.GetPosition(0));
        float timer = mission.missionTimer;
        Engine.Run(1);
        // One second later the timer has dropped by 1, compared to two decimal places.
        Assert.Equal(timer - 1, mission.missionTimer, 2);
    }

    [Fact]
    public void TheJoystickDrivesTheCarForwardFasterUpToItsTopSpeedAndItSlowsWhenLetGo()
    {
        Game();
        PlayerControl player = TestGame.Find<PlayerControl>();
        Engine.Run(0.1f);
        // The touch holds the joystick at that screen point until the release command below.
        Commands.Run("touch 180 140");
        Engine.Run(5);
        // After 5 s the car has moved 3.5 to 4 units toward negative x from 22.67, and z stays at
        // 60.86, so it drives straight along -x.
        Assert.InRange(22.67f - Car.transform.position.x, 3.5f, 4);
        Assert.Equal(60.86f, Car.transform.position.z, 2);
        Assert.InRange(player.moveSpeed, 1.4f, 1.6f);
        Engine.Run(10);
        // moveSpeed is about 1.5 after 5 s and has reached its cap of 3 after 15 s, so the speed
        // builds up gradually.
        Assert.InRange(player.moveSpeed, 3, 3.01f);
        Commands.Run("release");
        Engine.Run(1);
        float stopped = Car.transform.position.x;
        // Within a second of release the speed is at most 1, and in the next second the position
        // no longer changes.
        Assert.True(player.moveSpeed <= 1);
        Engine.Run(1);
        Assert.Equal(stopped, Car.transform.position.x);
    }

    [Fact]
    public void SteeringTurnsTheCarOnlyWhileItMovesAndIsReversedBackwards()
    {
        Game();
        Engine.Run(0.1f);
        // Steering alone, with the car at rest, leaves its forward direction at (-1, 0, 0).
        Input.axes["Horizontal"] = 1;
        Engine.Run(1);
        Assert.Equal(new Vector3(-1, 0, 0), Car.transform.TransformDirection(Vector3.forward));
        Input.axes["Vertical"] = 1;
        Engine.Run(0.5f);
        // With forward throttle and the same steer, the car turns until its forward direction has
        // a z above 0.4.
        Assert.True(Car.transform.TransformDirection(Vector3.forward).z > 0.4f);
        Input.axes["Vertical"] = -1;
        Engine.Run(1);
        // Reversing with the same steer turns it back below 0.4, so steering works the opposite
        // way when moving backwards.
        Assert.True(Car.transform.TransformDirection(Vector3.forward).z < 0.4f);
        Vector3 before = Car.transform.position;
        // With failJlock set, the car's position stays the same for a second even while reverse
        // input is held.
        TestGame.Find<MissionManager>().failJlock = true;
        Engine.Run(1);
        Assert.Equal(before, Car.transform.position);
    }

    [Fact]
    public void FiveSecondsWithAllFourWheelsInTheSpotPassTheMission()
    {
        MissionManager mission = Parked();
        Engine.Run(2.1f);
        // After 2.1 s in the spot, the countdown shows 2 and the fill image is a little over half
        // full.
        Assert.Equal(("2", true), (mission.timeText.text, mission.fillImage.gameObject.activeSelf));
        Assert.InRange(mission.fillImage.fillAmount, 0.55f, 0.65f);
        Engine.Run(3.1f);
        // mWonCoin is the remaining mission time plus 15, so subtracting 15 gives that time back.
        // With 45 s left the player gets 60 coins and 2·45+10 = 100 XP.
        int timer = mission.mWonCoin - 15;
        Assert.InRange(timer, 39, 59);
        Assert.Equal((timer + 15, 2 * timer + 10), (PlayerPrefs.GetInt("coinKey"), PlayerPrefs.GetInt("xpKey")));
        Assert.Equal(((timer + 15).ToString(), "+" + (timer + 15) + " P", 2 * timer + 10 + " XP"),
            (TestGame.Find<GameManager>().coinText.text, mission.passedCoin.text, mission.passedXp.text));
        // Passing shows the end panel and plays missionend and gasfx, and the next scan starts in
        // English because langKey is 0.
        Assert.True(mission.mainBg.gameObject.activeSelf && Playing("missionend") && Playing("gasfx"));
        Assert.False(mission.targetActive || mission.targetPark.gameObject.activeSelf || mission.rankUp.activeSelf);
        Assert.Equal("New Mission Scanning...", mission.mStext.text);
        Engine.Run(3.1f);
        // 3.1 s later the end panel and the coin line are hidden again.
        Assert.False(mission.mainBg.gameObject.activeSelf || mission.passedCoin.gameObject.activeSelf);
    }

    [Fact]
    public void PassingAt1000XpRaisesTheRankAndCarriesTheRestOver()
    {
        MissionManager mission = Parked(950);
        Engine.Run(5.1f);
        // From 950 XP, the smallest possible reward (2·39+10 = 88) already crosses 1000. The rank
        // goes to 2 and XP keeps the excess: 950 + 100 − 1000 = 50.
        Assert.Equal((2, 950 + mission.mWonXp - 1000), (PlayerPrefs.GetInt("levelKey"), PlayerPrefs.GetInt("xpKey")));
        Assert.Equal(("2", "2", true), (TestGame.Find<GameManager>().levelText.text, mission.newRank.text, mission.rankUp.activeSelf));
    }

    [Fact]
    public void TheCountStartsOnlyWithFourWheelsInAndLeavingResetsIt()
    {
        MissionManager mission = Parked();
        ParkControl spot = mission.targetPark.GetComponent<ParkControl>();
        Engine.Run(2);
        // Moving 3 units along -x after 2 s in the spot drops triCont to 2. The countdown text
        // resets to 5 and is hidden.
        Car.transform.position += new Vector3(-3, 0, 0);
        Engine.Run(0.1f);
        Assert.Equal((2, "5", false), (spot.triCont, mission.timeText.text, mission.timeText.gameObject.activeSelf));
        // Four more seconds half out pay nothing.
        Engine.Run(4);
        Assert.Equal(0, PlayerPrefs.GetInt("coinKey"));
        Car.transform.position = mission.targetPark.position;
        // Back in the spot, four seconds still pay nothing and the reward comes at 5.1 s, so the
        // count started again from zero instead of carrying on.
        Engine.Run(4);
        Assert.Equal(0, PlayerPrefs.GetInt("coinKey"));
        Engine.Run(1.1f);
        Assert.NotEqual(0, PlayerPrefs.GetInt("coinKey"));
    }

    [Fact]
    public void TheMissionIsDroppedASecondAfterItsTimeRunsOut()
    {
        MissionManager mission = Game();
        Engine.Run(22.1f);
        // Setting the timer to 0.5 s skips the wait. After 0.6 s the mission is still active and
        // shows 0 seconds, and it is dropped one second later with no coins.
        mission.missionTimer = 0.5f;
        Engine.Run(0.6f);
        Assert.Equal((true, "Mission Time: 0 Second left"), (mission.targetActive, mission.mStext.text));
        Engine.Run(1);
        Assert.False(mission.targetActive || mission.targetPark.gameObject.activeSelf || TestGame.Find<NavigationManager>().lineRender.enabled);
        Assert.Equal(("New Mission Scanning...", 0), (mission.mStext.text, PlayerPrefs.GetInt("coinKey")));
        // The next mission appears 20 to 21.1 s after the drop.
        Engine.Run(19);
        Assert.False(mission.targetActive);
        Engine.Run(1.1f);
        Assert.True(mission.targetActive);
    }

    [Fact]
    public void StayingAgainstAWallFailsPutsTheCarBackAndResetsTheMission()
    {
        MissionManager mission = Game();
        GameManager game = TestGame.Find<GameManager>();
        Engine.Run(22.1f);
        // Backing up from the start position for 1.5 s pushes the car against a wall, and its
        // health falls to between 0.5 and 0.99.
        Input.axes["Vertical"] = -1;
        Engine.Run(1.5f);
        Assert.InRange(game.carHealthSlider.value, 0.5f, 0.99f);
        Input.axes["Vertical"] = 0;
        // Staying there a second longer with no input triggers the failure: the fail canvas, the
        // gamefail sound and the failJlock lock.
        Engine.Run(1);
        Assert.Equal((true, true, true), (game.failCanvas.activeSelf, Playing("gamefail"), mission.failJlock));
        // The car goes back to Scenes.carStart, facing -x, with full health, and the mission is
        // cleared.
        Assert.Equal(Scenes.carStart, Car.transform.position);
        Assert.Equal(new Vector3(-1, 0, 0), Car.transform.TransformDirection(Vector3.forward));
        Assert.Equal((1f, 1f), (game.carHealth, game.carHealthSlider.value));
        Assert.False(mission.targetActive || mission.targetPark.gameObject.activeSelf);
        // After 3.1 s the canvas is hidden and the lock is lifted.
        Engine.Run(3.1f);
        Assert.False(game.failCanvas.activeSelf || mission.failJlock);
    }
}
