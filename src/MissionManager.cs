using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the mission loop. It waits MtimerLimit seconds, picks a random park point with a 40 to 59
/// second limit, then rewards or fails the run.
/// </summary>
public class MissionManager : MonoBehaviour {

	public Transform parkPointsParent;
	public Transform[] parkPoints;	
	private float Mtimer;
	public float MtimerLimit = 20f;

	private int parkCount;
	public InterstitialAds InterAds;

	[HideInInspector]
	public NavigationManager navManager; // arama motoru
	private int targetParkpoint;

	public Transform targetPark;
	public GameManager gameManager;

	[HideInInspector]
	public GameManager GManager;

	public bool targetActive;
	private string parkPointSearch;

	private GameObject targetVisible;

	public float missionTimer;
	public int mteCount;

	public int mXp = 1000;
	public Slider xpSlider;
	public Image fillImage;
	public Text timeText;

	public Image mainBg;
	public Text passedText;
	public Text passedCoin;

	public Image failBg;
	public Text failText;

	public Text passedXp;
	public Text mStext;

	public bool mcControl;

	public int mWonCoin;
	public int mWonXp;

	public int MMtriCont;

	public int gmCoin;
	public int gmLevel;
	public int gmXp;

	public GameObject rankUp;
	public Text newRank;

	public GameObject carPlayer;
	public bool failedControl;
	public bool failJlock;

	public bool resTri;
	public bool pIcontrol;

	public string[] newmArray;
	public string[] tleftArray;
	public string[] scndArray;

	public int langIndex;


	void Start () {
		// Update does nothing until callPlayercar sets pIcontrol, two seconds in.
		Invoke ("callPlayercar", 2f);
		InterAds = GetComponent<InterstitialAds> (); // script ulasma
		navManager = GetComponent<NavigationManager> (); // script ulasma
		gameManager = GetComponent<GameManager> (); // script ulasma
		getParkPoints (); // noktalari diz
		parkCount = parkPoints.Length; // noktalari ol
		langIndex = PlayerPrefs.GetInt ("langKey");
	}

	void callPlayercar(){
		carPlayer = GameObject.FindGameObjectWithTag ("playerCar"); // callPlayer car
		pIcontrol = true;
	}


	void Update () {
		

		if (pIcontrol) { // oyuncu araci bulunduysa

			if (!targetActive) { // eger aktif olmadiysa

				Mtimer += Time.deltaTime; // time.deltatime = 1s
				mcControl = false; // bitirme bu default olmalidir (default Bool means means that there must be at the beginning.)
				if (Mtimer >= MtimerLimit) {// sure limitine ulasildiysa yeni gorev
					// The int overload excludes the upper bound, so the index is 0 to parkCount-1.
					targetParkpoint = Random.Range (0, parkCount); // random park noktalarini sec, 0 den parkın number kadar sec
					targetPark = parkPoints[targetParkpoint]; // park index al
					targetVisible = parkPoints[targetParkpoint].gameObject;// hedeflenen park visible ol
					targetVisible.SetActive (true); //mesela missionpoint 0 visible aktif
					// The int overload gives 40 to 59 seconds. Example: 45 gives 60 coins and 100
					// XP.
					missionTimer = Random.Range (40, 60); // arama motoru zamani 40-60 sn random veri
					mWonCoin = (int)missionTimer + 15; // mission timere gore kazanılacak coin degeri
					mWonXp = ((int)missionTimer*2) + 10; // mission timere gore kazanılacak Xp degeri
					targetActive = true; // mission targe aktif
					// resTri tells ParkControl to clear its wheel count. getResti zeroes Mtimer a
					// second later; scanning has already stopped because targetActive is true.
					resTri = true;
					Invoke ("getResti", 1f);
				}

				// inputa gore yazi duzenlenir
				string[] texts = new string[]{"New Mission Scanning...","Neue Mission Scanning...",
					"Новое сканирование миссии...","Nueva misión de escaneo...","Yeni Görev Aranıyor..."
				};
				// langIndex must be 0 to 4 to index these five-entry arrays.
				mStext.text = texts[langIndex];

				}



			if (targetActive) {
				mteCount = (int)missionTimer; // missionTimer int olarak degistirip yaziya veriyom
				// The cast truncates toward zero, so the mission fails only once missionTimer
				// reaches -1. A car with all four wheels parked is not failed, and the display
				// holds at 0.
				if (mteCount < 0 && MMtriCont != 4) { // sure bitiminde arac parkta degilse mission failed olur
					notCompletedMission ();
				} else {

					// inputa gore text duzenlenir
					string[] mtexts = new string[]{ "Mission Time: ", "Missionszeit: ", "Время миссии: ", "Tiempo de la misión: ", "Görev Süresi: " };
					string[] ntexts = new string[]{ " Second left", " Sekunden links", " Секунд осталось", " Segundos restantes", " Saniye kaldı" };
					if (mteCount < 0) {
						mStext.text = mtexts[langIndex] + 0 + ntexts[langIndex];
					} else {
						mStext.text = mtexts[langIndex] + mteCount + ntexts[langIndex];
					}
				}
			}

			// mission passed ise
			if (mcControl) {
				
				// interads canvasi goster
				if (InterAds.adtimeControl) {
					InterAds.getInterAds ();
					// adtimeControl is consumed here, so one result shows at most one
					// interstitial.
					InterAds.adtimeControl = false;
				}

				// ParkControl sets mcControl. The scanning branch clears it on the next frame,
				// after CompletedMission has dropped targetActive, so the reward is paid once.
				FindObjectOfType<AudioManager> ().soundPlay ("missionend"); // mission bitirme sesi				
				passedCoin.text = "+" + mWonCoin.ToString () + " P"; // passedCoin text value
				passedXp.text = mWonXp.ToString () + " XP"; // passedXp text value
				CompletedMission (); // nav manager ve diger islemler duzenlenir
				CompletePrefs (); // prefs bitirme
				Invoke ("disableMui", 3f); // ui mission passed ekranı kapatma

			}

			// fail ise
			if (failedControl) {

				if (InterAds.adtimeControl) {
					InterAds.getInterAds ();
					InterAds.adtimeControl = false;
				}

				if(timeText.gameObject.activeSelf){ // eger timertext cu butonun uzerinde ise
					fillImage.gameObject.SetActive (false); // pasiflestir
					timeText.gameObject.SetActive (false);// pasiflestir
				}
				if (passedText.gameObject.activeSelf) {
					disableMui ();// mission passed bulundugun UI pasiflestir
				}

				MMtriCont = 0; // park control scripteki triggerin sifirlamasi icin choklandi
				FindObjectOfType<AudioManager> ().soundSfx ("gamefail"); // fail fx play

				gameManager.failCanvas.gameObject.SetActive (true); // fail ekranı cagirma

				failJlock = true;

				// arac koordinatları
				// x 22.67
				// y 2.093
				// z 60.86

				Time.timeScale = 0;
				gameManager.carHealth = 10;
				// The car is disabled while it is moved back to the fixed spawn pose and rotation,
				// then re-enabled.
				carPlayer.gameObject.SetActive (false);
				carPlayer.transform.localPosition = new Vector3 (22.670f, 2.093f, 60.860f);
				carPlayer.transform.rotation = Quaternion.Euler (0, -90, 0);
				carPlayer.gameObject.SetActive (true);
				gameManager.carHealth = 1;
				Time.timeScale = 1;


				if (mcControl) {
					disableMui ();
				}

				// With an active mission, the target and path line are cleared as well. Without
				// one, only the timers are reset.
				if (targetActive) {
					CompletedMission ();// target mission ve navigasyon reset olur
				} else {
					missionTimer = 0;
					mteCount = 0;
					navManager.timer = 0;
					Mtimer = 0;
				}


				// Cleared so this block runs once per failure. PlayerControl raises it again only
				// after health drops below zero.
				failedControl = false;

				gameManager.carHealth = 1;
				gameManager.carHealthSlider.value = 1;

				// failJlock blocks driving in PlayerControl until failMm runs three seconds later.
				Invoke ("failMm", 3f); //failUi kapat
			}
				





		
		
	}
	}

	void getResti(){ // hedef aktifse ve sure limiti gecildiyse reset
		if (targetActive) {
			if (Mtimer >= MtimerLimit) {
				resTri = false;
				Mtimer = 0; // park aktarma bitirildikten sonra sure sifirlama
			}
		}
	}

	void failMm(){ // failUi bitirme
		failJlock = false;
		gameManager.failCanvas.gameObject.SetActive (false);
	}

	void CompletePrefs(){ // PasssedData kaydetme
		
		FindObjectOfType<AudioManager> ().soundSfx ("gasfx"); // login fx play

		gmCoin = PlayerPrefs.GetInt(gameManager.coinKey); // gamemanager coin value play i
		gmCoin = gmCoin + mWonCoin; // gamemanager coin value play and the passed park reward coin
		PlayerPrefs.SetInt (gameManager.coinKey, gmCoin); // coin value set an save
		gameManager.coinText.text = gmCoin.ToString (); // game info coin value
		xpSlider.gameObject.SetActive (true);

		gmXp = PlayerPrefs.GetInt (gameManager.xpKey); // gamemanager xp value play i
		gmXp = gmXp + mWonXp; // gamemanager xp value play and the passed park reward xp
		// One subtraction is enough, because a mission gives at most 59*2+10 = 128 XP, below the
		// 1000 threshold. Example: 950 + 100 = 1050 levels up and leaves 50 XP.
		if (gmXp >= mXp) { 
			gmXp = gmXp - mXp;
			gmLevel = PlayerPrefs.GetInt (gameManager.levelKey); // gamemanager level value play i
			gmLevel += 1; // gamemanager level value play and level + 1
			PlayerPrefs.SetInt (gameManager.levelKey, gmLevel); // level value set an save

			rankUp.gameObject.SetActive (true); // rankup canvas ui ac
			gameManager.levelText.text = gmLevel.ToString (); // game info level value
			newRank.text = gmLevel.ToString ();
			FindObjectOfType<AudioManager> ().soundSfx ("gasfx2");
		}



		PlayerPrefs.SetInt (gameManager.xpKey, gmXp); // xp value set an save

		xpSlider.value = gmXp;
	}

	/// <summary>
	/// The same resets as CompletedMission, used when the time runs out.
	/// </summary>
	public void notCompletedMission(){ // mission failed ise resetlenen degerler
		targetVisible.SetActive (false);
		targetActive = false;
		missionTimer = 0;
		mteCount = 0;

		navManager.timer = 0;
		Mtimer = 0;

		navManager.lineRender.enabled = false;
	}

	void CompletedMission(){ // mission bitti ise resetlenen degerler
		targetVisible.SetActive (false);
		targetActive = false;
		missionTimer = 0;
		mteCount = 0;

		navManager.timer = 0;
		Mtimer = 0;

		navManager.lineRender.enabled = false;

	}

	void disableMui(){ // mission passed ise ui passif et
		mainBg.gameObject.SetActive (false);
		passedCoin.gameObject.SetActive (false);
		passedText.gameObject.SetActive (false);
		passedXp.gameObject.SetActive (false);
		xpSlider.gameObject.SetActive (false);
		rankUp.gameObject.SetActive (false);
	}

	void getParkPoints(){ // park noktalarini parent altindan topla
		int parkLength = parkPointsParent.childCount;
		// Child order under parkPointsParent defines the park indices that Update picks from.
		parkPoints = new Transform[parkLength];
		for(int cnt =0; cnt < parkPoints.Length; cnt++){
			parkPoints[cnt] = parkPointsParent.GetChild (cnt);
		}
	}
}
