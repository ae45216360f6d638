using UnityEngine;
using UnityEngine.UI;

public class RadioManager : MonoBehaviour {
	
	private float mtotalTime;
	public string musicName;
	public int radioTrack;
	public int lastTrack;
	public float timeFloat;
	public float timeFloatstop;
	public GameObject radioCanvas;
	public Text radioTitle;
	public Text radioText;
	public AudioManager aManager;

	void Start () {
		aManager = GameObject.Find ("AudioManager").GetComponent<AudioManager>();
	}
	
	void Update () {

		// The countdown runs only while the radio is on, where a stored 1 means off.
		if (PlayerPrefs.GetInt (aManager.radioActive) != 1) { // eger radio key aktifse 
			mtotalTime -= Time.deltaTime; // time.deltatime = 1s
			UpdateGMTimer (mtotalTime);
		}

	}

	void GameMusic(){
		if (musicName != null) { // eger onceki muzik varsa


			// The previous track starts fading out at once, and the next one starts 8 seconds
			// later.
			Invoke ("nowMusicstop", 0f);

		}
		Invoke ("nowMusicplay", 8f);
	}

	public void UpdateGMTimer(float totalSeconds)
	{
		// This rounds to 0 while the time is within half a second of a multiple of 60. The first
		// frame starts at 0, so a track is chosen at once, then the timer restarts from 55.
		int seconds = Mathf.RoundToInt(totalSeconds % 60f); // Mathf matematiksel cekme yapar (% islemi integer cekimi icin kullanilir)
		if (seconds == 0) {// eger 0 ile karsilasilirsa yeni bir totalseconds degisim
			GameMusic ();
			mtotalTime = 55;
		}
	}

	void nowMusicplay(){ // model 2 radio track
		// The int range gives 1 to 7. A repeat of the last track is moved up for 1 to 4 and down
		// for 5 to 7, so it stays within the seven radio lines.
		radioTrack = Random.Range(1, 8); // random integer cekme
		if (radioTrack == lastTrack) { // eger random ile lastTrack esitse
			if (radioTrack == 4 || radioTrack < 4) { // eger 4 veya 4 tan kucukse
				radioTrack = radioTrack + 1; // radioTrack +1 olur
			} 
			else {
				radioTrack = radioTrack - 1; // veya -1
			}
		}

		musicName = "radio" + radioTrack.ToString();
		FindObjectOfType<AudioManager> ().soundPlay (musicName); // cagri
		radioTexts (); // radio text cagir
		lastTrack = radioTrack; // lastTrack atama daha sonra islemler disinda bitirilecek

		InvokeRepeating ("volAdd", 0f, 0.1f); // son track volume kontrol

	}

	void nowMusicstop(){ // un sesin durdurulmasi
		FindObjectOfType<AudioManager> ().soundVol (musicName, timeFloat);

		InvokeRepeating ("volStop", 0f, 0.1f);// otekini kapatma

	}

	void volAdd(){
		// Fades in with elapsed time up to 0.8, then snaps to full volume and hides the track
		// caption.
		if (timeFloat < 0.8f) {
			timeFloat = timeFloat + Time.deltaTime; // zaman ilerleye bildigi icin volume basamak ve normal dusummus hali inceltebiliyoruz
			FindObjectOfType<AudioManager> ().soundVol (musicName, timeFloat);
		} else {
			timeFloat = 1;
			radioTitle.text = string.Empty;
			radioText.text = string.Empty;
			radioCanvas.gameObject.SetActive (false);
			CancelInvoke ("volAdd");
		}

		
	}

	void volStop(){
		// Fades out down to 0.1, then stops the track and cancels the repeat.
		if(timeFloat > 0.1f){
			timeFloat = timeFloat - Time.deltaTime; // zaman ilerleye bildigi icin volume basamak ve normal dusummus hali inceltebiliyoruz
		FindObjectOfType<AudioManager>().soundVol(musicName, timeFloat);
		 }
		else {
			FindObjectOfType<AudioManager> ().soundStop (musicName);
			timeFloatstop = 0f;
			CancelInvoke ("volStop");
		}

	}

	void radioTexts(){ // radioText in alinmasi
		int langIndex = PlayerPrefs.GetInt ("langKey");
		string[] radioTitles = new string[]{ "XPARKING", "SOWHEELS", "LUCKYDAY", "WELNEREL" };
		string[] radioUUs = new string[]{"RADIO ","RADIO ","РАДИО ","RADIO ","RADYO "};
		string[] radioLines = new string[]{"My Big Head", "Easy Life", "Whats Up Wheels", "Club On Today", "Rhythm Forever", "Dance Time", "EDM King"  };

		int randomTitle = Random.Range (0, radioTitles.Length);
		int trackTitle = radioTrack -1;
		// langKey must index the five-entry prefix array. The station name is random and
		// independent of the track.
		radioTitle.text = radioUUs[langIndex] + radioTitles [randomTitle];


		radioText.text = radioLines [trackTitle];

		radioCanvas.gameObject.SetActive (true);
	}


}
