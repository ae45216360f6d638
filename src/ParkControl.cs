using UnityEngine;

/// <summary>
/// Trigger on a park point. It counts the player's wheels inside it and, once they stay through the
/// countdown, marks the mission passed.
/// </summary>
public class ParkControl : MonoBehaviour {

	public int triCont = 0;
	private float Ptimer = 5;
	public float progLim = 5;
	public float PtimerLimit;
	public int textPtimer;
	public bool ifSetCont;
	public bool mConte;
	public MissionManager MManager;
	public GameManager gameManager;

	public int countTrires;



	void Start () {
		MManager = GameObject.Find ("GameManager").GetComponent<MissionManager> (); // mission manager yoluyla gerekli data cekme
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	
	void Update () {

		// The trigger callbacks raise and lower triCont for the four wheel tags. A value of 4
		// means every wheel is inside.
		if (triCont == 4) { // arabanin 4 tekerleginin track icinde olmasi
			
			MManager.MMtriCont = 4; // mission manager uzerinden trirescont rakamını (aktif park icin) gonder
			MManager.fillImage.gameObject.SetActive (true); // image aktif
			MManager.timeText.gameObject.SetActive (true); // timer aktif
			Ptimer -= Time.deltaTime; // saniyede 1 azalma
			ifSetCont = true; // muhtelif bir value ifadesi
			// Ptimer counts down from 5, and while it is above PtimerLimit the countdown and fill
			// are shown. Example: 2.5 / progLim 5 gives a half fill.
			if (Ptimer > PtimerLimit) {
				mConte = true; // eger tekrar Ptimer arttirma olursa fail alerti icin
				textPtimer = (int)Ptimer; // texttimer yaz
				MManager.timeText.text = textPtimer.ToString ();
				MManager.fillImage.fillAmount = Ptimer / progLim; // timer aninda bitiriliyor texler her yerde ozellesiryor

			}

			// mConte requires at least one frame above the limit first. Setting Ptimer to -1 stops
			// this from firing again while the car stays.
			if (Ptimer < PtimerLimit && mConte) { // tamla bittiyse
				Ptimer = -1; // alert fail icin -1
				MManager.fillImage.gameObject.SetActive(false); // bilgi fill ekranı kapat
				MManager.timeText.gameObject.SetActive(false);// bilgi text ekranı kapat
				MManager.passedText.gameObject.SetActive(true); // passed UI ac
				MManager.passedCoin.gameObject.SetActive(true); // passed UI ac
				MManager.mainBg.gameObject.SetActive(true); // passed UI ac
				MManager.passedXp.gameObject.SetActive (true); // passed UI ac
				MManager.mcControl = true; // mission end control true et
				mConte = false; // mission end control false et
				triCont = 0; // tricont 0 resetle
			}

		
		} else { // eger tekerlek 4 den az ise
			// Any wheel leaving restarts the countdown at 5 and hides the countdown and passed UI
			// if they were shown.
			Ptimer = 5; // timer sifirla
			textPtimer = (int)Ptimer;
			if (ifSetCont) {
				MManager.fillImage.gameObject.SetActive (false);
				MManager.timeText.gameObject.SetActive (false);
				MManager.timeText.text = textPtimer.ToString ();
				MManager.passedText.gameObject.SetActive (false);
				MManager.passedCoin.gameObject.SetActive (false);
				MManager.mainBg.gameObject.SetActive (false);
				MManager.passedXp.gameObject.SetActive (false);
				mConte = false;
				Ptimer = 5;
				ifSetCont = false;
			}
			ifSetCont = false; // mission end control false et
			mConte = false; // mission end control false et
		}

		// MissionManager raises resTri for each new mission. It is consumed here after the wheel
		// count is cleared.
		if (MManager.resTri) { // targetin geregi gibi bitirilmesi icin triReset 
			triReset ();
			MManager.resTri = false;
			if (MManager.timeText.gameObject.activeSelf) { // eger timeText aktifse
				MManager.fillImage.gameObject.SetActive (false); // false et
				MManager.timeText.gameObject.SetActive (false); // false et
			}
		}


	}
	void triReset(){ //sifirlamalar
		mConte = false;
		ifSetCont = false;
		triCont = 0;
		Ptimer = 5;
		textPtimer = (int)Ptimer;
		MManager.MMtriCont = 0;
	}

	void OnTriggerEnter (Collider enterCol) { // rigidbody trigger 
		if (enterCol.transform.tag == "Wheel_FL") { // araclarda tekerlek nesnelerinin tagleri
			triCont++; // on sol teker girunce tricont arttırma
		}
		if (enterCol.transform.tag == "Wheel_FR") { // triger control
			triCont++;
		}

		if (enterCol.transform.tag == "Wheel_RL") { // triger control
			triCont++;
		}

		if (enterCol.transform.tag == "Wheel_RR") { // triger control
			triCont++;
		}


	}

	void OnTriggerExit (Collider exitCol) { // rigidbody trigger 
		if (exitCol.transform.tag == "Wheel_FL") { // araclarda tekerlek nesnelerinin tagleri
			triCont--; // eger sol teker tricont isaretleme icinde degilse geri gitme
		}
		if (exitCol.transform.tag == "Wheel_FR") { // triger control
			triCont--;
		}
		if (exitCol.transform.tag == "Wheel_RL") { // triger control
			triCont--;
		}
		if (exitCol.transform.tag == "Wheel_RR") { // triger control
			triCont--;
		}
	}
}
