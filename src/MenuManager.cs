using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System.Linq;
using System.Xml;

/// <summary>
/// Main menu controller. It seeds saved progress on first launch, routes the menu buttons and the
/// three audio toggles, and redeems the one-time gift code.
/// </summary>
public class MenuManager : MonoBehaviour {

	// Countinue coin key tanimlamalari
	public string coinKey = "coinKey"; //keyword
	public string levelKey = "levelKey";
	public string xpKey = "xpKey";
	public string giftKey = "giftKey";
	public string activeCar = "activeCar";
	public string carIventory = "carIventory";
    public string noadsKey = "noadsKey";
    // Countinue coin key tanimlamalari

    public Text coinText;
	public Text rankText;

	public InputField giftField;
	private string giftPath;
	private string codeUpper;

	public int giftCoin;

	public GameObject mainMenu;
	public GameObject optionMenu;
	public GameObject shopMenu;
	public GameObject carMenu;

	public GameObject radioOn;
	public GameObject sfxOn;
	public GameObject menuOn;

	public GameObject menuBg;

	public GameObject icCanvas;
	public GameObject okcCanvas;
	public GameObject gcdCanvas;

	public GameObject codebutton;
	public GameObject codeInput;


	public Text codeMessage;

	public GameObject buyTrue;
	public GameObject buyFalse;

	private int coinCalc;

	public AudioManager aManager;
	public LangMenu laMenu;

	public GameObject noadsPackbutton;

	public List<string> mesCheck;

	public string giftUrl = "http://welnerel.example/giftcode.xml"; // promosyon kod listesi

	void Start () {
		aManager = GameObject.Find ("AudioManager").GetComponent<AudioManager>();
		laMenu = GameObject.Find ("LangMenu").GetComponent<LangMenu>();
		// Each default is written only when its key is absent, so values already saved on the
		// device are never overwritten. The car inventory starts as the comma-terminated string
		// "0,".
		if(!PlayerPrefs.HasKey(coinKey)){ // eger coinKey yoksa PlayerPrefs(it can save data direct phone as int,string, etc... often used option and settings save) string olustur
			PlayerPrefs.SetInt (coinKey, 0);
		}

		if(!PlayerPrefs.HasKey(levelKey)){ // eger levelKey yoksa PlayerPrefs(it can save data direct phone as int,string, etc... often used option and settings save) string olustur
			PlayerPrefs.SetInt (levelKey, 1);
		}

		if(!PlayerPrefs.HasKey(xpKey)){ // eger xpKey yoksa PlayerPrefs(it can save data direct phone as int,string, etc... often used option and settings save) string olustur
			PlayerPrefs.SetInt (xpKey, 0);
		}

		if(!PlayerPrefs.HasKey(giftKey)){ // eger giftKey yoksa PlayerPrefs(it can save data direct phone as int,string, etc... often used option and settings save) string olustur
			PlayerPrefs.SetInt (giftKey, 0);
		}

		if(!PlayerPrefs.HasKey(activeCar)){ // eger activeCar yoksa PlayerPrefs(it can save data direct phone as int,string, etc... often used option and settings save) string olustur
			PlayerPrefs.SetInt (activeCar, 0);
		}

		if(!PlayerPrefs.HasKey(carIventory)){ // eger carIventory yoksa PlayerPrefs(it can save data direct phone as int,string, etc... often used option and settings save) string olustur
			PlayerPrefs.SetString (carIventory, "0,");
		}

		if(!PlayerPrefs.HasKey(noadsKey)){ // eger noadsKey yoksa PlayerPrefs(it can save data direct phone as int,string, etc... often used option and settings save) string olustur
			PlayerPrefs.SetInt (noadsKey, 0);
		}



		// text verilerini degistir
		coinText.text = PlayerPrefs.GetInt(coinKey).ToString();
		rankText.text = PlayerPrefs.GetInt(levelKey).ToString();

		// eger dil key yoksa PlayerPrefs olustur, oyun ilk acildiginda telefon dilli cekiyor ornek : english, turkce...
		if(!PlayerPrefs.HasKey("langKey")){ 
			
			if(Application.systemLanguage == SystemLanguage.English){ 
				PlayerPrefs.SetInt("langKey", 0);
			}
			else if(Application.systemLanguage == SystemLanguage.German){
				PlayerPrefs.SetInt("langKey", 1);
			}
			else if(Application.systemLanguage == SystemLanguage.Russian){
				PlayerPrefs.SetInt("langKey", 2);
			}
			else if(Application.systemLanguage == SystemLanguage.Spanish){
				PlayerPrefs.SetInt("langKey", 3);
			}
			else{
				PlayerPrefs.SetInt("langKey", 0);
			}

			laMenu.getMenulang();
		}

		// Once no-ads is stored as 1, the purchase button stays hidden on every launch.
		if (PlayerPrefs.GetInt (noadsKey) == 1) {
			noadsPackbutton.gameObject.SetActive (false);
		}




		// ses, muzik, menu otoplay aktif mi degil mi
		if (PlayerPrefs.GetInt (aManager.sfxActive) != 1) { 
			// A stored 1 means off. A 0, or a missing key (GetInt returns 0), shows the "on"
			// marker.
			sfxOn.gameObject.SetActive (true);
		}
		else{
			sfxOn.gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt (aManager.radioActive) != 1) {
			radioOn.gameObject.SetActive (true);
		}
		else{
			radioOn.gameObject.SetActive (false);
		}

		if (PlayerPrefs.GetInt (aManager.menuActive) != 1) {
			menuOn.gameObject.SetActive (true);
			FindObjectOfType<AudioManager>().soundPlay("menu2");
		}
		else{
			menuOn.gameObject.SetActive (false);
			FindObjectOfType<AudioManager>().soundStop("menu2");
		}


		// This runs last, so an already redeemed code keeps the entry hidden on every launch.
		GiftArea (); // // eger giftKey 0 ise gifkod ekrani kapali, 1 ise acik
	}
		
	/// <summary>
	/// Redeems a gift code once per device. It looks up the upper-cased code in the remote XML list
	/// and, if the code is found and giftKey is still 0, grants 15000 coins.
	/// </summary>
	public void GiftSend(){ // promosyon kodu gonderme
		FindObjectOfType<AudioManager>().soundSfx("button1"); // buton sese fx cagri

		codeUpper = giftField.text.ToUpper();

		// The code goes inside a single-quoted XPath literal. The check below rejects any code
		// containing an apostrophe before this path is used.
		giftPath = "//gift[@name='" + codeUpper + "']/message";

		// Codes shorter than 3 characters, or containing an apostrophe, go straight to the
		// invalid-code canvas without reading the list.
		if (giftField.text != null && giftField.text.Length >= 3 && codeUpper.IndexOf ('\'') < 0) { // promosyon kod textbox kontrol islemi, input 3 poziston azsa uyari
			XmlDocument docu = new XmlDocument(); 
			XmlReaderSettings readerSettings = new XmlReaderSettings();
			// The reader refuses documents that carry a DTD, and that case ends up in the catch
			// below.
			readerSettings.ProhibitDtd = true;
			try {
				using (XmlReader reader = XmlReader.Create(giftUrl, readerSettings)) {
					docu.Load(reader); // API
				}
			}
			catch (System.Exception) { // baglanti yoksa veya liste okunamazsa bos liste, kod bulunmaz uyarisi
				// Any load failure leaves an empty document, so the lookup finds nothing and the
				// invalid-code canvas is shown.
				docu = new XmlDocument();
			}

			XmlNode giftNode = docu.SelectSingleNode(giftPath); // giftcode cagri


			// A code that exists but was already redeemed on this device is treated the same as an
			// unknown code.
			if (giftNode != null && PlayerPrefs.GetInt (giftKey) == 0) { // eger gifit kod varsa ve daha once alinmadiginda

				// There is one flag for all codes, so only one code can ever be redeemed. The flag
				// is set before the coins are added.
				PlayerPrefs.SetInt (giftKey, 1); // giftKey degerini degistir SetInt (kaydetme islemi direct phone) 


			
				FindObjectOfType<AudioManager>().soundSfx("gasfx"); // altin sesi

				// Example: 2500 saved coins become 17500.
				coinCalc = PlayerPrefs.GetInt (coinKey) + 15000; // coinKey cagir ve 15000 ekle ardindan yeni coinKey kaydet
				PlayerPrefs.SetInt (coinKey, coinCalc);
				coinText.text = PlayerPrefs.GetInt (coinKey).ToString();// skordaki text cektin





				// gift area degerlerini degistir
				GiftArea ();


				// mes filitre parse ciktiyi
				mesCheck = giftNode.InnerText.Split (' ').ToList ();
				// Only the first space-separated word of the node text is prepended to the message
				// already shown.
				codeMessage.text = mesCheck [0] + codeMessage.text; // promosyon kod tipine gore mesaj yazdir

				// canvas okey aktif
				okcCanvas.gameObject.SetActive (true);
				// gcdCanvas stays visible, because closeOpCanvas only hides the ok and invalid
				// canvases.
				gcdCanvas.gameObject.SetActive (true);


				// closeOpCanvas uzerinden kapat
				Invoke ("closeOpCanvas", 5f);
			} 
			else { // eger kod bilgisi yanlissa veya daha once alindiysa
				icCanvas.gameObject.SetActive (true);
				Invoke ("closeOpCanvas", 3f);
			}
		}
		else{ // eger textbox 3 poziston azsa veya kod bilgisi yanlissa
			icCanvas.gameObject.SetActive (true);
			Invoke ("closeOpCanvas", 3f);
		}



	}

	public void closeSfx(){ // esi kapat acalltma sfx icindi radio ile cakisma oluyor
		
		// A stored 1 means sound effects are off. The marker is shown only while they are on.
		if (PlayerPrefs.GetInt (aManager.sfxActive) != 1) {// ses degeri 1 ise kapali
			PlayerPrefs.SetInt (aManager.sfxActive, 1);
			sfxOn.gameObject.SetActive (false);
		} else {// ses degeri 0 ise acik
			PlayerPrefs.SetInt (aManager.sfxActive, 0);
			sfxOn.gameObject.SetActive (true);
		}

		FindObjectOfType<AudioManager>().soundSfx("button1"); // buton sese fx cagri
	}
	public void closeRadio(){ // radio kapat

		FindObjectOfType<AudioManager>().soundSfx("button1"); // buton sese fx cagri

		// Same 1-means-off rule as closeSfx, but here the button sound plays before the toggle.
		if (PlayerPrefs.GetInt (aManager.radioActive) != 1) {// ses degeri 1 ise kapali
			PlayerPrefs.SetInt (aManager.radioActive, 1);
			radioOn.gameObject.SetActive (false);
		} else {// ses degeri 0 ise acik
			PlayerPrefs.SetInt (aManager.radioActive, 0);
			radioOn.gameObject.SetActive (true);
		}
	}
	public void closeMunu(){ // menu otoplay kapat

		FindObjectOfType<AudioManager>().soundSfx("button1"); // buton sese fx cagri

		// Besides flipping the marker, this toggle starts or stops the menu2 track right away.
		if (PlayerPrefs.GetInt (aManager.menuActive) != 1) {// ses degeri 1 ise kapali
			PlayerPrefs.SetInt (aManager.menuActive, 1);
			menuOn.gameObject.SetActive (false);
			FindObjectOfType<AudioManager>().soundStop("menu2");
		} else {// ses degeri 0 ise acik
			PlayerPrefs.SetInt (aManager.menuActive, 0);
			menuOn.gameObject.SetActive (true);
			FindObjectOfType<AudioManager>().soundPlay("menu2");
		}

	}
	/// <summary>
	/// This only hides the code button and input. Nothing here shows them again once giftKey is 1.
	/// </summary>
	public void GiftArea(){ // eger giftKey 0 ise gifkod ekrani kapali, 1 ise acik
		if (PlayerPrefs.GetInt (giftKey) == 1) {
			codebutton.gameObject.SetActive (false);
			codeInput.gameObject.SetActive (false);
			gcdCanvas.gameObject.SetActive (true);
		}
	}

	public void BackToMenu(){ // buttonlar icinde donus mainmenu
		FindObjectOfType<AudioManager>().soundSfx("button1"); // buton sese fx cagri

		optionMenu.gameObject.SetActive (false);
		shopMenu.gameObject.SetActive (false);
		carMenu.gameObject.SetActive (false);
		mainMenu.gameObject.SetActive (true);
		menuBg.gameObject.SetActive (true);
	}

	public void closeOpCanvas(){ // giftcode, failedcode canvas close
		icCanvas.gameObject.SetActive (false);
		okcCanvas.gameObject.SetActive (false);
	}

	public void shopOpenMenu(){
		FindObjectOfType<AudioManager>().soundSfx("button1");// buton sese fx cagri
		optionMenu.gameObject.SetActive (false);
		mainMenu.gameObject.SetActive (false);
		carMenu.gameObject.SetActive (false);
		shopMenu.gameObject.SetActive (true);
		buyFalse.SetActive (false);
		menuBg.gameObject.SetActive (true);

	}

	/// <summary>
	/// The car menu is the only view that hides the menu background.
	/// </summary>
	public void carOpenMenu(){
		FindObjectOfType<AudioManager>().soundSfx("button1");// buton sese fx cagri
		mainMenu.gameObject.SetActive (false);
		carMenu.gameObject.SetActive (true);

		menuBg.gameObject.SetActive (false);
	}

	public void optionOpenMenu(){
		FindObjectOfType<AudioManager>().soundSfx("button1");// buton sese fx cagri
		mainMenu.gameObject.SetActive (false);
		shopMenu.gameObject.SetActive (false);
		optionMenu.gameObject.SetActive (true);
		menuBg.gameObject.SetActive (true);
	}

	public void quitMenu(){
		FindObjectOfType<AudioManager>().soundSfx("button1");// buton sese fx cagri
		Application.Quit ();
	}
}
