using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestGame;

public class GameExtrasTests
{
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.1f, expected + " != " + actual);

    [Fact]
    public void ThePauseMenuHoldsTheCarAndLeadsBackToTheMenuOrOut()
    {
        MissionManager mission = GameTests.Game(2);
        GameMenuManager pause = TestGame.Find<GameMenuManager>();
        Engine.Run(0.1f);
        Click("GameMenuManager.goOpenMenu");
        Assert.Equal((true, true), (pause.gameMenuCanvas.activeSelf, mission.failJlock));
        Assert.Equal("ПРОДОЛЖИТЬ", TestGame.Find<LangGame>().resumeText.text);
        Vector3 before = Car.transform.position;
        Input.axes["Vertical"] = 1;
        Engine.Run(1);
        Assert.Equal(before, Car.transform.position);
        Click("GameMenuManager.goOpenMenu");
        Assert.Equal((false, true), (pause.gameMenuCanvas.activeSelf, mission.failJlock));
        Click("GameMenuManager.goOpenMenu");
        Click("GameMenuManager.goResume");
        Assert.Equal((false, false), (pause.gameMenuCanvas.activeSelf, mission.failJlock));
        Engine.Run(1);
        Assert.NotEqual(before, Car.transform.position);
        Click("GameMenuManager.goExit");
        Assert.True(Engine.quit);
        Click("GameMenuManager.goMainMenu");
        Engine.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DrivingIntoTheGarageOffersItAndGoLoadsTheMenu()
    {
        GameTests.Game();
        HomeManager garage = TestGame.Find<HomeManager>();
        Engine.Run(0.1f);
        Input.axes["Vertical"] = 1;
        Input.axes["Horizontal"] = -1;
        Engine.Run(1);
        Input.axes["Horizontal"] = 0;
        Engine.Run(4);
        Input.axes["Vertical"] = 0;
        Engine.Run(1);
        Assert.True(garage.homeCanvas.activeSelf);
        Assert.Equal(("DO YOU WANT TO GO TO THE GARAGE?", "GO"), (TestGame.Find<LangGame>().gargTitle.text, TestGame.Find<LangGame>().garaGotext.text));
        Input.axes["Vertical"] = -1;
        Engine.Run(4);
        Assert.False(garage.homeCanvas.activeSelf);
        Click("HomeManager.goHome");
        Engine.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    static List<Sound> Radio => TestGame.Find<AudioManager>().listSounds.Where(s => s.soundName.StartsWith("radio") && s.soundSource.isPlaying).ToList();

    [Fact]
    public void TheRadioFadesInARandomTrackWithItsStationAndChangesItAbout55SecondsLater()
    {
        GameTests.Game(4);
        PlayerPrefs.SetInt("radioActive", 0);
        RadioManager radio = TestGame.Find<RadioManager>();
        Engine.Run(7.9f);
        Assert.Empty(Radio);
        Engine.Run(0.2f);
        Sound first = Assert.Single(Radio);
        Assert.Equal("radio" + radio.radioTrack, first.soundName);
        Assert.True(radio.radioCanvas.activeSelf && first.soundSource.volume < 0.1f);
        Assert.Matches("^RADYO (XPARKING|SOWHEELS|LUCKYDAY|WELNEREL)$", radio.radioTitle.text);
        Assert.Equal(new[] { "My Big Head", "Easy Life", "Whats Up Wheels", "Club On Today", "Rhythm Forever", "Dance Time", "EDM King" }[radio.radioTrack - 1], radio.radioText.text);
        Engine.Run(5);
        Assert.False(radio.radioCanvas.activeSelf);
        Assert.InRange(first.soundSource.volume, 0.75f, 0.85f);
        Engine.Run(43);
        Assert.True(first.soundSource.volume < 0.8f);
        Engine.Run(5);
        Assert.Empty(Radio);
        Engine.Run(3);
        Assert.NotSame(first, Assert.Single(Radio));
    }

    [Fact]
    public void TheRadioNeverPlaysOneTrackTwiceInARowAndIsSilentWhenOff()
    {
        GameTests.Game();
        PlayerPrefs.SetInt("radioActive", 0);
        RadioManager radio = TestGame.Find<RadioManager>();
        List<int> tracks = new List<int>();
        for (int frame = 0; frame < 60 * 600; frame++)
        {
            bool shown = radio.radioCanvas.activeSelf;
            Engine.Frame();
            if (!shown && radio.radioCanvas.activeSelf)
                tracks.Add(radio.radioTrack);
        }
        Assert.InRange(tracks.Count, 10, 11);
        Assert.All(tracks.Zip(tracks.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));

        GameTests.Game();
        Engine.Run(70);
        Assert.Empty(Radio);
    }

    static string AdsWhenTheCarFails()
    {
        Input.axes["Vertical"] = -1;
        return ShopTests.Output(() => Engine.Run(2.5f));
    }

    [Fact]
    public void AnAdShowsAtTheFirstFailedOrPassedMissionSixtySecondsOnAndThenEverySixty()
    {
        GameTests.Game();
        InterstitialAds ads = TestGame.Find<InterstitialAds>();
        Engine.Run(56);
        Assert.DoesNotContain("interstitial ad shown", AdsWhenTheCarFails());
        Input.axes["Vertical"] = 0;
        Engine.Run(3);
        Assert.True(ads.adtimeControl);
        Assert.Contains("interstitial ad shown", AdsWhenTheCarFails());
        Assert.False(ads.adtimeControl);
        Input.axes["Vertical"] = 0;
        Engine.Run(52);
        Assert.DoesNotContain("interstitial ad shown", AdsWhenTheCarFails());
        Input.axes["Vertical"] = 0;
        Engine.Run(5);
        Assert.Contains("interstitial ad shown", AdsWhenTheCarFails());
    }

    [Fact]
    public void AfterRemoveAdsWasBoughtNoAdLoadsOrShows()
    {
        TestGame.NewDevice();
        TestGame.Load("Menu");
        TestGame.Find<IapManager>().ProcessPurchase(new UnityEngine.Purchasing.PurchaseEventArgs(new UnityEngine.Purchasing.Product("removeads")));
        Click("CarSelect.goPlayCar");
        Engine.Frame();
        Engine.Run(61);
        Assert.False(TestGame.Find<InterstitialAds>().adtimeControl);
        Assert.DoesNotContain("interstitial ad shown", AdsWhenTheCarFails());
    }

    [Fact]
    public void TrafficLoopsItsWaypointsWithTurningWheelsAndStopsForWhatIsAhead()
    {
        GameTests.Game();
        VehicleWaypoint traffic = TestGame.Find<VehicleWaypoint>();
        Transform route = traffic.VehicleWaypointsParent;
        Engine.Run(2);
        Near(new Vector3(-10, 2.093f, 43), traffic.transform.position);
        Assert.NotEqual(Quaternion.identity.w, traffic.wheelRl.transform.localRotation.w);
        Car.transform.position = traffic.transform.position + new Vector3(0, 0, 4);
        Quaternion wheel = traffic.wheelRl.transform.localRotation;
        Engine.Run(2);
        Near(new Vector3(-10, 2.093f, 43), traffic.transform.position);
        Assert.Equal(wheel.w, traffic.wheelRl.transform.localRotation.w);
        Car.transform.position = Scenes.carStart;
        Engine.Run(1);
        Near(new Vector3(-10, 2.093f, 44.5f), traffic.transform.position);
        Engine.Run(23.7f);
        Near(route.GetChild(1).position, traffic.transform.position);
        Engine.Run(53.4f);
        Near(route.GetChild(0).position, traffic.transform.position);
        Engine.Run(2);
        Near(new Vector3(-10, 2.093f, 43), traffic.transform.position);
    }

    [Fact]
    public void AWalkerFollowsItsWaypointsAndLoops()
    {
        GameTests.Game();
        CharWaypoint walker = TestGame.Find<CharWaypoint>();
        List<int> targets = new List<int>();
        for (int frame = 0; frame < 60 * 30; frame++)
        {
            Engine.Frame();
            if (targets.Count == 0 || targets.Last() != walker.CharIndex)
                targets.Add(walker.CharIndex);
        }
        Assert.Equal(new[] { 1, 2, 0, 1, 2 }, targets.Take(5));
        Assert.True(Vector3.Distance(walker.transform.position, walker.CharTarget.position) < 12);
    }
}
