/*
 * Drives the car-selection menu, where one index picks the car shown and reads from parallel
 * arrays of sprites, camera points, names and prices. The arrows step that index, and the
 * owned-car list in PlayerPrefs decides whether Buy or Play shows. Ownership is stored as a
 * comma-separated string of indices, and buying a car appends to it. changeEdits refreshes the
 * display and then applies the rank locks, so it must run after the arrows set Buy and Play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

public class CarSelect : MonoBehaviour
{
    public Transform carCamera;
    public MenuManager MManager;
    public CarsInfo carInfoManager;
    public Transform [] camPoints;
    public int activeCarPref;
    public int carPrefIndex;
    public Image carImage;
    public Text carSelectTitle;
    public Text buycarText;
    public Sprite [] carSprites;
    public GameObject lockedCar;
    public Text lockedCarText;
    public int rankControl;
    public GameObject leftAr;
    public GameObject rightAr;
    public int countRightcar;
    public GameObject BuyCar;
    public GameObject PlayCar;
    public string carInv;
    public List<string> carCheck;
    public LangMenu lMenu;

    void Start()
    {
        carInfoManager = GameObject.Find("CarManager").GetComponent<CarsInfo>();
        MManager = GetComponent<MenuManager>();
        lMenu = GetComponent<LangMenu>();
        // The menu starts on the car last played, saved under MManager.activeCar; a missing key
        // reads as 0, the first car.
        activeCarPref = PlayerPrefs.GetInt(MManager.activeCar);
        carCamera.transform.position = camPoints[activeCarPref].transform.position;
        carPrefIndex = activeCarPref;
        carImage.sprite = carSprites[carPrefIndex];
        carSelectTitle.text = carInfoManager.carNames[carPrefIndex].ToUpper();
        // The "#,#" format adds group separators, so 25000 shows as "25,000 P" in a culture that
        // uses commas, and a price of 0 formats as an empty string, leaving " P".
        buycarText.text = carInfoManager.carPrices[carPrefIndex].ToString("#,#") + " P";
        // countRightcar is the last valid index, so with 9 sprites it is 8 and the right arrow
        // hides there.
        countRightcar = carSprites.Length -1;
        if (carPrefIndex == 0)
        {
            leftAr.gameObject.SetActive(false);
        }
        else
        {
            leftAr.gameObject.SetActive(true);
        }
        if (carPrefIndex == countRightcar)
        {
            rightAr.gameObject.SetActive(false);
        }
        else
        {
            rightAr.gameObject.SetActive(true);
        }
        carInv = PlayerPrefs.GetString(MManager.carIventory);
        // Splitting "0,3," gives "0", "3" and a trailing empty entry, and membership is checked
        // against the index as text.
        carCheck = carInv.Split(',').ToList();
        if (carCheck.Contains(carPrefIndex.ToString()))
        {
            PlayCar.gameObject.SetActive(true);
        }
        else
        {
            BuyCar.gameObject.SetActive(true);
        }
    }
    public void leftArrow()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");
        carPrefIndex--;
        if (carCheck.Contains(carPrefIndex.ToString()))
        {
            PlayCar.gameObject.SetActive(true);
            BuyCar.gameObject.SetActive(false);
        }
        else
        {
            BuyCar.gameObject.SetActive(true);
            PlayCar.gameObject.SetActive(false);
        }
        // A step left always leaves the right end, so the right arrow is shown again; the left
        // arrow hides only at index 0.
        if (carPrefIndex == 0)
        {
            leftAr.gameObject.SetActive(false);
        }
        else
        {
            leftAr.gameObject.SetActive(true);
            rightAr.gameObject.SetActive(true);
        }
        changeEdits();
    }
    public void rightArrow()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");
        carPrefIndex ++;
        if (carCheck.Contains(carPrefIndex.ToString()))
        {
            PlayCar.gameObject.SetActive(true);
            BuyCar.gameObject.SetActive(false);
        }
        else
        {
            BuyCar.gameObject.SetActive(true);
            PlayCar.gameObject.SetActive(false);
        }
        // In the mirror of leftArrow, the left arrow is shown again unless the new index is the
        // last one.
        if (carPrefIndex == countRightcar)
        {
             rightAr.gameObject.SetActive(false);
        }
        else
        {
            rightAr.gameObject.SetActive(true);
            leftAr.gameObject.SetActive(true);
        }
        changeEdits();
    }
    public void changeEdits()
    {
        string[] languageSelect = new string[] { "LOCKED (RANK ", "VERSCHLOSSEN (RANG ", "ЗАПЕРТЫЙ (РАНГ ", "BLOQUEADO (RANGO ", "KİTLİ (RÜTBE " };
       
        // langKey selects the locked-text language by its position in languageSelect, from 0 to 4.
        int getLangId = PlayerPrefs.GetInt("langKey");
        carImage.sprite = carSprites[carPrefIndex];
        carCamera.transform.position = camPoints[carPrefIndex].transform.position;
        carSelectTitle.text = carInfoManager.carNames[carPrefIndex].ToUpper();
        buycarText.text = carInfoManager.carPrices[carPrefIndex].ToString("#,#") + " P";
        // The lock panel is cleared first, so a car the player has moved away from does not pass
        // its lock on to the next one.
        lockedCar.gameObject.SetActive(false);
        rankControl = PlayerPrefs.GetInt(MManager.levelKey);
        // Car 8 stays locked through rank 70 and car 4 through rank 20, because the checks use <=.
        // A lock hides both buttons whatever ownership says; for example, rank 20 on car 4 shows
        // locked text ending "20)".
        if (carPrefIndex == 8 && rankControl <= 70)
        {
            BuyCar.gameObject.SetActive(false);
            PlayCar.gameObject.SetActive(false);
            lockedCar.gameObject.SetActive(true);
            lockedCarText.text = languageSelect[getLangId] + "70)" ;
        }
        if (carPrefIndex == 4 && rankControl <= 20)
        {
            BuyCar.gameObject.SetActive(false);
            PlayCar.gameObject.SetActive(false);
            lockedCar.gameObject.SetActive(true);
            lockedCarText.text = languageSelect[getLangId] + "20)";
        }
    }
    public void goPlayCar()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");
        // The chosen index is saved so this menu's Start opens on it the next time it runs.
        PlayerPrefs.SetInt(MManager.activeCar, carPrefIndex);
        SceneManager.LoadScene("Game");
    }
    public void goBuyCar()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");
        // With 5000 coins and a price of 3000, coinsLeft is 2000. A balance of exactly the price is
        // enough, leaving 0.
        int coinsLeft = PlayerPrefs.GetInt(MManager.coinKey)- carInfoManager.carPrices[carPrefIndex];
        if (coinsLeft >= 0)
        {
            carInv = PlayerPrefs.GetString(MManager.carIventory);
            // The index and a trailing comma are appended, keeping the format Start splits, and
            // carCheck is rebuilt so the arrows see the purchase at once.
            string newInv = carInv + carPrefIndex.ToString() + ",";
            PlayerPrefs.SetString(MManager.carIventory, newInv);
            carCheck = newInv.Split(',').ToList();
            PlayerPrefs.SetInt(MManager.coinKey, coinsLeft);
            MManager.coinText.text = coinsLeft.ToString();
            BuyCar.gameObject.SetActive(false);
            PlayCar.gameObject.SetActive(true);
            FindObjectOfType<AudioManager>().soundSfx("gasfx");
            MManager.buyTrue.SetActive(true);
            // Both the success and failure banners close after 5 seconds through closebuyCanvas,
            // which is invoked by name.
            Invoke("closebuyCanvas", 5);
        }
        else
        {
            FindObjectOfType<AudioManager>().soundSfx("failfx");
            MManager.buyFalse.SetActive(true);
            Invoke("closebuyCanvas", 5);
        }
        
    }
    public void closebuyCanvas()
    {
        // Both banners are hidden, since either one may be the one showing.
        MManager.buyTrue.SetActive(false);
        MManager.buyFalse.SetActive(false);
    }
}
