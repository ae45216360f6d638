/*
 * Loads the Menu scene on a new device, with an optional system language, and checks first-start
 * defaults, language choice, audio toggles, panel buttons, gift codes and the car selector. Menu
 * wipes PlayerPrefs and sets LANG before loading, so each test sees a first start unless it stores
 * values and loads the scene again. Button presses go through Click, which runs the same click
 * command a button would. Timed panels are checked by running the engine past their delay.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestGame;

public class MenuTests
{
    static MenuManager Menu(string lang = "en_US.UTF-8")
    {
        TestGame.NewDevice(lang);
        TestGame.Load("Menu");
        return TestGame.Find<MenuManager>();
    }

    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, so Shown checks whether the panel
    /// can actually be seen, while activeSelf checks only the object's own flag.
    /// </summary>
    static bool Shown(GameObject panel) => panel.activeInHierarchy;

    [Fact]
    public void TheFirstStartStoresTheDefaultsShowsThemAndPlaysMenuMusic()
    {
        MenuManager menu = Menu();
        // A first start stores 0 coins, rank 1, 0 XP, no gift, car 0, the inventory string "0,"
        // (car 0 followed by a comma) and noads 0.
        Assert.Equal((0, 1, 0, 0, 0, "0,", 0), (PlayerPrefs.GetInt("coinKey"), PlayerPrefs.GetInt("levelKey"), PlayerPrefs.GetInt("xpKey"),
            PlayerPrefs.GetInt("giftKey"), PlayerPrefs.GetInt("activeCar"), PlayerPrefs.GetString("carIventory"), PlayerPrefs.GetInt("noadsKey")));
        Assert.Equal(("0", "1"), (menu.coinText.text, menu.rankText.text));
        Assert.True(Playing("menu2"));
        Assert.True(menu.noadsPackbutton.activeSelf);
    }

    /// <summary>
    /// The system LANG picks langKey: English, German, Russian and Spanish give 0 to 3. A Turkish
    /// system falls back to 0, even though the menu can store 4 for Turkish.
    /// </summary>
    [Theory]
    [InlineData("en_GB.UTF-8", 0, "RANK")]
    [InlineData("de_DE.UTF-8", 1, "RANG")]
    [InlineData("ru_RU.UTF-8", 2, "РАНГ")]
    [InlineData("es_ES.UTF-8", 3, "RANGO")]
    [InlineData("tr_TR.UTF-8", 0, "RANK")]
    public void TheFirstStartTakesTheSystemLanguage(string lang, int langKey, string rank)
    {
        Menu(lang);
        Assert.Equal(langKey, PlayerPrefs.GetInt("langKey"));
        Assert.Equal(rank, TestGame.Find<LangMenu>().rankTitle.text);
    }

    [Fact]
    public void ALaterStartKeepsTheStoredValuesMusicChoiceAndNoAds()
    {
        Menu();
        // The first load stored the defaults. Changing values and loading again without a wipe
        // makes this a later start.
        PlayerPrefs.SetInt("coinKey", 700);
        PlayerPrefs.SetInt("menuActive", 1);
        PlayerPrefs.SetInt("noadsKey", 1);
        PlayerPrefs.SetInt("langKey", 4);
        TestGame.Load("Menu");
        MenuManager menu = TestGame.Find<MenuManager>();
        Assert.Equal("700", menu.coinText.text);
        // menuActive 1 keeps the menu music off and menuOn hidden, and noadsKey 1 hides the no-ads
        // button.
        Assert.False(Playing("menu2"));
        Assert.False(Shown(menu.menuOn));
        Assert.False(menu.noadsPackbutton.activeSelf);
        Assert.Equal("RÜTBE", TestGame.Find<LangMenu>().rankTitle.text);
    }

    [Fact]
    public void ChoosingALanguageStoresItAndRelabelsTheMenuAndTheTicks()
    {
        Menu();
        LangMenu lang = TestGame.Find<LangMenu>();
        // The choice is stored and the labels change at once. The English tick turns off and the
        // German one turns on.
        Click("LangMenu.LangDEget");
        Assert.Equal(1, PlayerPrefs.GetInt("langKey"));
        Assert.Equal(("RANG", "ABSPIELEN", "Deutsch"), (lang.rankTitle.text, lang.carplayText.text, lang.deText.text));
        Assert.Equal((false, true), (lang.enCheck.gameObject.activeSelf, lang.deCheck.gameObject.activeSelf));
        // Choosing Turkish moves the tick from German to Turkish.
        Click("LangMenu.LangTRget");
        Assert.Equal(("RÜTBE", "Türkçe", true, false), (lang.rankTitle.text, lang.trText.text, lang.trCheck.gameObject.activeSelf, lang.deCheck.gameObject.activeSelf));
    }

    [Fact]
    public void AudioOptionsFlipTheirKeysMarksAndMusic()
    {
        MenuManager menu = Menu();
        // Each closeMunu click flips menuActive: 1 hides menuOn and stops menu2, and 0 shows it
        // and plays menu2 again.
        Click("MenuManager.closeMunu");
        Assert.Equal((1, false, false), (PlayerPrefs.GetInt("menuActive"), menu.menuOn.activeSelf, Playing("menu2")));
        Click("MenuManager.closeMunu");
        Assert.Equal((0, true, true), (PlayerPrefs.GetInt("menuActive"), menu.menuOn.activeSelf, Playing("menu2")));

        // closeRadio flips radioActive and its mark in the same way.
        Click("MenuManager.closeRadio");
        Assert.Equal((1, false), (PlayerPrefs.GetInt("radioActive"), menu.radioOn.activeSelf));
        Click("MenuManager.closeRadio");
        Assert.Equal((0, true), (PlayerPrefs.GetInt("radioActive"), menu.radioOn.activeSelf));

        // Every sound is stopped first, so a playing button1 can only come from the click. With
        // sfxActive 1 the click is silent, and with 0 it plays.
        Array.ForEach(TestGame.Find<AudioManager>().listSounds, s => s.soundSource.Stop());
        Click("MenuManager.closeSfx");
        Assert.Equal((1, false), (PlayerPrefs.GetInt("sfxActive"), menu.sfxOn.activeSelf));
        Assert.False(Playing("button1"));
        Click("MenuManager.closeSfx");
        Assert.Equal((0, true, true), (PlayerPrefs.GetInt("sfxActive"), menu.sfxOn.activeSelf, Playing("button1")));
    }

    [Fact]
    public void TheMenuButtonsSwitchThePanelsAndQuitEndsTheGame()
    {
        MenuManager menu = Menu();
        // Each open button hides mainMenu. The shop shows menuBg but the car panel hides it, and
        // BackToMenu brings back mainMenu with menuBg.
        Click("MenuManager.shopOpenMenu");
        Assert.Equal((false, true, true), (Shown(menu.mainMenu), Shown(menu.shopMenu), Shown(menu.menuBg)));
        Click("MenuManager.BackToMenu");
        Click("MenuManager.carOpenMenu");
        Assert.Equal((false, false, true, false), (Shown(menu.mainMenu), Shown(menu.shopMenu), Shown(menu.carMenu), Shown(menu.menuBg)));
        Click("MenuManager.BackToMenu");
        Click("MenuManager.optionOpenMenu");
        Assert.Equal((false, true, false), (Shown(menu.mainMenu), Shown(menu.optionMenu), Shown(menu.carMenu)));
        Click("MenuManager.BackToMenu");
        Assert.Equal((true, false, true), (Shown(menu.mainMenu), Shown(menu.optionMenu), Shown(menu.menuBg)));
        Click("MenuManager.quitMenu");
        // quitMenu sets Engine.quit, and NewDevice clears it for the next test.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AListedGiftCodeInAnyCaseGivesCoinsOnce()
    {
        MenuManager menu = Menu();
        Click("MenuManager.optionOpenMenu");
        // The code is typed as "Welcome" and still accepted, so matching ignores letter case.
        Commands.Run("type giftField Welcome");
        Click("MenuManager.GiftSend");
        // The gift adds 15000 coins and sets giftKey to 1.
        Assert.Equal((15000, 1), (PlayerPrefs.GetInt("coinKey"), PlayerPrefs.GetInt("giftKey")));
        Assert.Equal("15000", menu.coinText.text);
        Assert.Equal("TEAM give you +15,000 P coin.", menu.codeMessage.text);
        // The success canvases appear, and the input field and its button are hidden.
        Assert.Equal((true, true, false, false), (Shown(menu.okcCanvas), Shown(menu.gcdCanvas), Shown(menu.codeInput), Shown(menu.codebutton)));

        // After the first gift, a further code adds no coins and the invalid-code canvas shows.
        Commands.Run("type giftField PARKING2019");
        Click("MenuManager.GiftSend");
        Assert.Equal(15000, PlayerPrefs.GetInt("coinKey"));
        Assert.True(Shown(menu.icCanvas));
    }

    /// <summary>
    /// An unlisted code, a two-letter code and a code with an apostrophe are all rejected. Each
    /// shows INVALID CODE, gives no coins, and the message hides after three seconds.
    /// </summary>
    [Theory]
    [InlineData("NOSUCHCODE")]
    [InlineData("WE")]
    [InlineData("WEL'COME")]
    public void AnUnknownOrShortCodeShowsInvalidCodeForThreeSeconds(string code)
    {
        MenuManager menu = Menu();
        Click("MenuManager.optionOpenMenu");
        Commands.Run("type giftField " + code);
        Click("MenuManager.GiftSend");
        Assert.Equal((0, true, false), (PlayerPrefs.GetInt("coinKey"), Shown(menu.icCanvas), Shown(menu.gcdCanvas)));
        Assert.Equal("INVALID CODE", TestGame.Find<LangMenu>().codeStatustext.text);
        Engine.Run(3.1f);
        Assert.False(Shown(menu.icCanvas));
    }

    [Fact]
    public void AnUnreachableCodeListShowsTheFailureAndGivesNothing()
    {
        MenuManager menu = Menu();
        // With giftUrl pointing at port 1 on localhost, the code list cannot be reached. Even the
        // code accepted above then gives no coins or gift flag, and the invalid panel shows for
        // three seconds.
        menu.giftUrl = "http://localhost:1/giftcode.xml";
        Click("MenuManager.optionOpenMenu");
        Commands.Run("type giftField WELCOME");
        Click("MenuManager.GiftSend");
        Assert.Equal((0, 0, true, false), (PlayerPrefs.GetInt("coinKey"), PlayerPrefs.GetInt("giftKey"), Shown(menu.icCanvas), Shown(menu.gcdCanvas)));
        Engine.Run(3.1f);
        Assert.False(Shown(menu.icCanvas));
    }

    [Fact]
    public void TheArrowsWalkThroughTheCarsWithTheirLocksAndButtons()
    {
        Menu();
        CarSelect select = TestGame.Find<CarSelect>();
        Click("MenuManager.carOpenMenu");
        // Car 0 is owned from the start (inventory "0,"), so Play shows and Buy is hidden. The
        // left arrow is hidden at the first car, and the buy text is only " P".
        Assert.Equal(("ROOKIE", " P", false, true, true, false), (select.carSelectTitle.text, select.buycarText.text,
            select.leftAr.activeSelf, select.rightAr.activeSelf, select.PlayCar.activeSelf, select.BuyCar.activeSelf));
        Click("CarSelect.rightArrow");
        // Car 1 costs 25,000 P and is not owned, so Buy shows, Play is hidden, and the camera
        // moves to camPoints[1].
        Assert.Equal(("CITY", "25,000 P", "carSprite1", true, false, true), (select.carSelectTitle.text, select.buycarText.text,
            select.carImage.sprite.name, select.leftAr.activeSelf, select.PlayCar.activeSelf, select.BuyCar.activeSelf));
        Assert.Equal(select.camPoints[1].position, select.carCamera.position);
        // Three more clicks reach car 4. It is locked until rank 20 and shows neither Buy nor
        // Play.
        for (int i = 0; i < 3; i++)
            Click("CarSelect.rightArrow");
        Assert.Equal(("LOCKED (RANK 20)", true, false, false), (select.lockedCarText.text, select.lockedCar.activeSelf, select.BuyCar.activeSelf, select.PlayCar.activeSelf));
        // Car 5 is open to a rank-1 player and offers Buy.
        Click("CarSelect.rightArrow");
        Assert.Equal((false, true), (select.lockedCar.activeSelf, select.BuyCar.activeSelf));
        // Three more clicks reach car 8, SUPER, the last car: the right arrow is hidden and the
        // car is locked.
        for (int i = 0; i < 3; i++)
            Click("CarSelect.rightArrow");
        Assert.Equal(("SUPER", false, true), (select.carSelectTitle.text, select.rightAr.activeSelf, select.lockedCar.activeSelf));
        Click("CarSelect.leftArrow");
        Assert.True(select.rightAr.activeSelf);
    }

    /// <summary>
    /// Car 4 stays locked at rank 20 and opens at 21, and car 8 does the same at 70 and 71. The
    /// lock holds while the rank is at or below the number shown.
    /// </summary>
    [Theory]
    [InlineData(20, 4, true)]
    [InlineData(21, 4, false)]
    [InlineData(70, 8, true)]
    [InlineData(71, 8, false)]
    public void CarsFourAndEightStayLockedUpToTheirRank(int rank, int car, bool locked)
    {
        Menu();
        // Rank and language are set after load and the arrows are called directly, so the selector
        // reads levelKey and langKey when it changes cars.
        PlayerPrefs.SetInt("levelKey", rank);
        PlayerPrefs.SetInt("langKey", 3);
        CarSelect select = TestGame.Find<CarSelect>();
        for (int i = 0; i < car; i++)
            select.rightArrow();
        Assert.Equal(locked, select.lockedCar.activeSelf);
        Assert.Equal(!locked, select.BuyCar.activeSelf);
        if (locked)
            Assert.Equal("BLOQUEADO (RANGO " + (car == 4 ? 20 : 70) + ")", select.lockedCarText.text);
    }

    [Fact]
    public void BuyingACarTakesItsPriceWhenTheCoinsAreEnough()
    {
        MenuManager menu = Menu();
        CarSelect select = TestGame.Find<CarSelect>();
        Click("MenuManager.carOpenMenu");
        Click("CarSelect.rightArrow");
        // With 0 coins, buying car 1 changes nothing, and buyFalse shows for about five seconds.
        Click("CarSelect.goBuyCar");
        Assert.Equal((0, "0,", true), (PlayerPrefs.GetInt("coinKey"), PlayerPrefs.GetString("carIventory"), Shown(menu.buyFalse)));
        Engine.Run(5.1f);
        Assert.False(Shown(menu.buyFalse));

        // With exactly 25,000 coins, the purchase leaves 0 coins, appends "1," to the inventory
        // and swaps Buy for Play.
        PlayerPrefs.SetInt("coinKey", 25000);
        Click("CarSelect.goBuyCar");
        Assert.Equal((0, "0,1,", "0"), (PlayerPrefs.GetInt("coinKey"), PlayerPrefs.GetString("carIventory"), menu.coinText.text));
        Assert.Equal((true, false, true), (select.PlayCar.activeSelf, select.BuyCar.activeSelf, Shown(menu.buyTrue)));
        // Moving away and back still shows Play, so car 1 stays owned.
        Click("CarSelect.leftArrow");
        Click("CarSelect.rightArrow");
        Assert.True(select.PlayCar.activeSelf);
        Engine.Run(5.1f);
        Assert.False(Shown(menu.buyTrue));
    }

    [Fact]
    public void PlayingACarStoresItAndTheGameSceneDrivesItsModel()
    {
        Menu();
        // The stored inventory "0,2," makes car 2 owned without buying it. Two arrow clicks select
        // it, and goPlayCar loads the Game scene.
        PlayerPrefs.SetString("carIventory", "0,2,");
        Click("CarSelect.rightArrow");
        Click("CarSelect.rightArrow");
        Click("CarSelect.goPlayCar");
        // Two frames let the scene load and run its start before the checks.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(("Game", 2), (SceneManager.GetActiveScene().name, PlayerPrefs.GetInt("activeCar")));
        GameManager game = TestGame.Find<GameManager>();
        Assert.True(game.carModels[2].activeSelf);
        Assert.False(game.carModels[0].activeSelf);
    }
}
