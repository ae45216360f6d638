/*
 * Shows the car picked in the menu by enabling the matching model, and loads the coin, level and
 * xp values from PlayerPrefs into fields and text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public Text coinText;
    public Text levelText;
    public string coinKey = "coinKey";
    public string levelKey = "levelKey";
    public string xpKey = "xpKey";
    public int coinGet;
    public int levelGet;
    public int xpGet;

    public GameObject failCanvas;
    public Text failText;

    public Slider carHealthSlider;
    public float carHealth = 1;
    public float carMaxHealth = 1;
    public GameObject[] carModels;
    public int carId;
    public bool carReady;

    void Start()
    {
        // The stored number indexes carModels directly, so model order follows the car numbering
        // saved by the menu.
        carId = PlayerPrefs.GetInt("activeCar");
        carModels[carId].gameObject.SetActive(true);
        // carReady is set only after the model has been enabled.
        carReady = true;
        coinGet = PlayerPrefs.GetInt(coinKey);
        levelGet = PlayerPrefs.GetInt(levelKey);
        xpGet = PlayerPrefs.GetInt(xpKey);
        coinText.text = coinGet.ToString();
        levelText.text = levelGet.ToString();
    }

    void Update()
    {

    }
}
