/*
 * Builds the three scenes in code and starts the first. Start registers each builder with
 * SceneManager and runs one frame, at whose end the load takes effect. Each builder creates
 * objects with Add, Place and Box, lets Fill create placeholder objects for the scripts' unset
 * public fields, then uses Hide to deactivate panels and Under to nest objects. Fill must come
 * before Hide and Under, which read those fields, and after any field set by hand, because it only
 * fills nulls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The three scenes, each built in code with what its scene file would hold: the objects under the
/// names and tags that the scripts look up, the scripts on them and their fields as the Inspector sets
/// them. Clips and sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    public static readonly Vector3 carStart = new Vector3(22.67f, 2.093f, 60.86f);

    /// <summary>Registers the scenes in build order and loads scene 0.</summary>
    public static void Start()
    {
        // Registration order gives the build index: Loading 0, Menu 1, Game 2, the numbers that
        // LoadSceneAsync takes.
        SceneManager.Register("Loading", Loading);
        SceneManager.Register("Menu", Menu);
        SceneManager.Register("Game", Game);
        SceneManager.LoadScene("Loading");
        // SceneManager applies a load only at the end of a frame, so without this frame no scene
        // objects would exist before the first command.
        Engine.Frame();
    }

    static void Loading()
    {
        LoadManager load = Add<LoadManager>("LoadManager");
        // Fill runs first, so loadText and loadSlider exist before they are set and hidden.
        Fill(load);
        load.loadText.text = "LOADING";
        Hide(load.loadSlider);
    }

    static void Menu()
    {
        Add<AudioManager>("AudioManager").listSounds = Sounds("button1", "gasfx", "failfx", "gasfx2", "menu2");
        LangMenu lang = Add<LangMenu>("LangMenu");
        CarsInfo cars = Add<CarsInfo>("CarManager");
        cars.carNames = new[] { "Rookie", "City", "Sedan", "Pickup", "Rally", "Van", "Coupe", "Offroad", "Super" };
        // The car arrays line up by index: car 2 is Sedan, with model "sedan" and price 40000.
        cars.carModels = cars.carNames.Select(n => n.ToLower()).ToArray();
        cars.carPrices = new[] { 0, 25000, 40000, 60000, 90000, 120000, 160000, 200000, 300000 };

        MenuManager menu = Add<MenuManager>("MenuManager");
        CarSelect select = menu.gameObject.AddComponent<CarSelect>();
        IapManager iap = menu.gameObject.AddComponent<IapManager>();
        Fill(lang);
        // This is set after Fill(lang) creates okmessageText and before Fill(menu), which skips
        // the field because it is no longer null, so both scripts hold the same object.
        menu.codeMessage = lang.okmessageText;
        // The gift file is looked for next to the program.
        menu.giftUrl = Path.Combine(AppContext.BaseDirectory, "giftcode.xml");
        Fill(menu);
        select.carCamera = new GameObject("carCamera").transform;
        // Nine camera points, one per car, at x = 10·i: point 3 sits at (30, 2, -5).
        select.camPoints = Enumerable.Range(0, 9).Select(i => Place(new GameObject("camPoint" + i), null, i * 10, 2, -5).transform).ToArray();
        select.carSprites = Enumerable.Range(0, 9).Select(i => new Sprite { name = "carSprite" + i }).ToArray();
        Fill(select);
        Fill(iap);
        // Hide runs after every Fill, so each field it reads is already set.
        Hide(menu.optionMenu, menu.shopMenu, menu.carMenu, menu.icCanvas, menu.okcCanvas, menu.gcdCanvas,
            menu.buyTrue, menu.buyFalse, select.lockedCar, select.BuyCar, select.PlayCar, iap.buypackCanvas,
            lang.buyPackfailText);

        // Nesting makes a hidden panel count as inactive in hierarchy for everything under it.
        Under(menu.mainMenu, lang.carSelectText, lang.shopSelectText, lang.settingsSelectText);
        Under(menu.optionMenu, lang.optitleText, lang.opbMenu, lang.opMStitle, menu.radioOn, lang.rcText, menu.sfxOn,
            lang.sfxcText, menu.menuOn, lang.mmcText, lang.opCodetitle, menu.codeInput, menu.codebutton, menu.icCanvas,
            menu.okcCanvas, menu.gcdCanvas, lang.opLangTitle, lang.enCheck, lang.enText, lang.deCheck, lang.deText,
            lang.ruCheck, lang.ruText, lang.esCheck, lang.esText, lang.trCheck, lang.trText);
        Under(menu.codeInput, menu.giftField);
        Under(menu.codebutton, lang.codebutText);
        Under(menu.icCanvas, lang.codeStatustext);
        Under(menu.okcCanvas, lang.okmessageText);
        Under(menu.gcdCanvas, lang.codeMessage);
        Under(menu.shopMenu, lang.shopbackMenu, lang.bronzepackText, iap.bronzeText, lang.silverpackText, iap.silverText,
            lang.goldpackText, iap.goldText, menu.noadsPackbutton, iap.buypackCanvas);
        Under(menu.noadsPackbutton, lang.noadspackText, iap.noadsText);
        Under(iap.buypackCanvas, iap.buypackText, iap.buypackEarn);
        Under(menu.carMenu, lang.csbackText, select.carImage, select.carSelectTitle, select.leftAr, select.rightAr,
            select.BuyCar, select.PlayCar, select.lockedCar, menu.buyTrue, menu.buyFalse);
        Under(select.BuyCar, select.buycarText);
        Under(select.PlayCar, lang.carplayText);
        Under(select.lockedCar, select.lockedCarText);
        Under(menu.buyTrue, lang.carBuytruetext);
        Under(menu.buyFalse, lang.carBuyfalsetext, lang.buyShopcarText);
    }

    static void Game()
    {
        // The game scene's sound list adds the fail and mission-end sounds and seven radio sounds.
        Add<AudioManager>("AudioManager").listSounds = Sounds("button1", "gasfx", "failfx", "gasfx2", "menu2", "gamefail",
            "missionend", "radio1", "radio2", "radio3", "radio4", "radio5", "radio6", "radio7");
        GameManager game = Add<GameManager>("GameManager");
        MissionManager mission = game.gameObject.AddComponent<MissionManager>();
        NavigationManager navigation = game.gameObject.AddComponent<NavigationManager>();
        game.gameObject.AddComponent<InterstitialAds>();
        // The guide line starts off, so show leaves it out.
        navigation.GetComponent<LineRenderer>().enabled = false;

        GameObject car = Place(new GameObject("PlayerCar"), null, carStart.x, carStart.y, carStart.z);
        car.tag = "playerCar";
        // Turning -90° about Y points the car's forward at -X, so the park points lie ahead of it
        // and the wall behind.
        car.transform.rotation = Quaternion.Euler(0, -90, 0);
        car.AddComponent<PlayerControl>();
        car.AddComponent<NavMeshAgent>();
        Box(car, 2, 1.5f, 2, false);
        foreach ((string wheel, float x, float z) in new[] { ("Wheel_FL", -0.8f, 1.3f), ("Wheel_FR", 0.8f, 1.3f), ("Wheel_RL", -0.8f, -1.3f), ("Wheel_RR", 0.8f, -1.3f) })
            Box(Place(new GameObject(wheel), car, x, -0.5f, z), 0.4f, 0.4f, 0.4f, false).tag = wheel;
        game.carModels = Enumerable.Range(0, 9).Select(i => Place(new GameObject("carModel" + i), car, 0, 0, 0)).ToArray();
        Hide(game.carModels);

        GameObject spots = new GameObject("ParkPoints");
        for (int i = 0; i < 2; i++)
        {
            // With carStart.x 22.67 the spots sit at x 12.67 and 0.67, 10 and 22 units ahead of
            // the car.
            GameObject spot = Place(new GameObject("ParkPoint" + i), spots, carStart.x - 10 - 12 * i, carStart.y, carStart.z);
            spot.AddComponent<ParkControl>();
            Box(spot, 5, 4, 4, true);
            Hide(spot);
        }
        mission.parkPointsParent = spots.transform;
        // A solid box tagged crashtag at x 27, 4.33 units behind the car's start.
        Box(Place(new GameObject("Wall"), null, 27, carStart.y, carStart.z), 4, 4, 8, false).tag = "crashtag";
        // A trigger box placed 4 units along -X and 5 along -Z from the start.
        HomeManager home = Box(Place(new GameObject("Garage"), null, carStart.x - 4, carStart.y, carStart.z - 5), 4, 4, 4, true).AddComponent<HomeManager>();

        GameObject route = new GameObject("TrafficRoute");
        // Four corners of a 20 by 40 rectangle; the traffic car starts on the first.
        foreach ((float x, float z) in new[] { (-10f, 40f), (-10f, 80f), (-30f, 80f), (-30f, 40f) })
            Place(new GameObject("waypoint"), route, x, carStart.y, z);
        VehicleWaypoint traffic = Box(Place(new GameObject("TrafficCar"), null, -10, carStart.y, 40), 2, 1.5f, 2, false).AddComponent<VehicleWaypoint>();
        traffic.VehicleWaypointsParent = route.transform;
        // Children of the traffic car: a point 0.9 ahead of its centre and four wheels below it.
        traffic.raycastObject = Place(new GameObject("raycastPoint"), traffic.gameObject, 0, 0, 0.9f);
        traffic.wheelFl = Place(new GameObject("wheelFl"), traffic.gameObject, -0.8f, -0.5f, 0.8f);
        traffic.wheelFr = Place(new GameObject("wheelFr"), traffic.gameObject, 0.8f, -0.5f, 0.8f);
        traffic.wheelRl = Place(new GameObject("wheelRl"), traffic.gameObject, -0.8f, -0.5f, -0.8f);
        traffic.wheelRr = Place(new GameObject("wheelRr"), traffic.gameObject, 0.8f, -0.5f, -0.8f);

        GameObject walk = new GameObject("WalkRoute");
        foreach ((float x, float z) in new[] { (0f, 30f), (10f, 30f), (10f, 36f) })
            Place(new GameObject("waypoint"), walk, x, carStart.y, z);
        CharWaypoint walker = Place(new GameObject("Walker"), null, 0, carStart.y, 30).AddComponent<CharWaypoint>();
        walker.CharWaypointsParent = walk.transform;
        // Three waypoints; the walker starts on the first.
        walker.CharSpeed = 0.5f;

        GameObject stick = Place(new GameObject("JoystickButton"), null, 200, 100, 0);
        // A 200 by 200 image at (200, 100), with the knob as a child at its centre.
        stick.AddComponent<Image>().rectTransform.sizeDelta = new Vector2(200, 200);
        stick.AddComponent<VirtualJoystick>();
        Place(new GameObject("JoystickKnob"), stick, 0, 0, 0).AddComponent<Image>();

        LangGame lang = Add<LangGame>("LangGame");
        GameMenuManager gameMenu = Add<GameMenuManager>("GameMenuManager");
        RadioManager radio = Add<RadioManager>("RadioManager");
        // Fill runs after all six scripts exist and before the Hide and Under calls below, which
        // read their fields.
        foreach (object script in new object[] { game, mission, home, lang, gameMenu, radio })
            Fill(script);
        // A new Slider holds 0, so this makes the health bar start full.
        game.carHealthSlider.value = 1;
        Hide(game.failCanvas, mission.mainBg, mission.passedText, mission.passedCoin, mission.passedXp, mission.xpSlider,
            mission.rankUp, mission.fillImage, mission.timeText, home.homeCanvas, gameMenu.gameMenuCanvas, radio.radioCanvas);
        Under(game.failCanvas, mission.failBg, lang.failedTitle, lang.failedText, mission.failText, game.failText);
        Under(mission.mainBg, lang.passedTitle);
        Under(mission.rankUp, lang.rankUp, mission.newRank);
        Under(home.homeCanvas, lang.gargTitle, lang.garaGotext);
        Under(gameMenu.gameMenuCanvas, lang.resumeText, lang.menubackText, lang.exitText);
        Under(radio.radioCanvas, radio.radioTitle, radio.radioText);
    }

    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static GameObject Place(GameObject thing, GameObject parent, float x, float y, float z)
    {
        // SetParent with false keeps local values, so the position set next is local to the
        // parent, or in world space when there is no parent.
        thing.transform.SetParent(parent?.transform, false);
        thing.transform.localPosition = new Vector3(x, y, z);
        return thing;
    }

    static GameObject Box(GameObject thing, float x, float y, float z, bool trigger)
    {
        Collider box = thing.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return thing;
    }

    static Sound[] Sounds(params string[] names)
    {
        // Each sound gets a blank clip named after it at volume and pitch 1; only menu2 loops.
        return names.Select(n => new Sound { soundName = n, soundClip = new AudioClip { name = n }, soundVolume = 1, soundPitch = 1, soundLoop = n == "menu2" }).ToArray();
    }

    /// <summary>Gives each unset Text, Image, Slider, InputField or GameObject field a new object named after the field.</summary>
    static void Fill(object script)
    {
        // Only public instance fields holding null are filled; value-type fields never hold null,
        // and fields of other types, such as Transform or Sprite arrays, are left alone and set by
        // hand.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, new GameObject(field.Name));
            else if (new[] { typeof(Text), typeof(Image), typeof(Slider), typeof(InputField) }.Contains(field.FieldType))
                field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
        }
    }

    /// <summary>Panels that the code switches on start inactive.</summary>
    static void Hide(params UnityEngine.Object[] things)
    {
        foreach (UnityEngine.Object thing in things)
            Of(thing).SetActive(false);
    }

    static void Under(UnityEngine.Object parent, params UnityEngine.Object[] children)
    {
        foreach (UnityEngine.Object child in children)
            Of(child).transform.SetParent(Of(parent).transform, false);
    }

    /// <summary>
    /// A component gives its own object; any other Object is cast to GameObject, so a Sprite would
    /// throw InvalidCastException.
    /// </summary>
    static GameObject Of(UnityEngine.Object thing) => (thing as Component)?.gameObject ?? (GameObject)thing;
}
