/*
 * Moves the player car from a virtual joystick each frame unless MissionManager's failJlock holds
 * it still, and drains GameManager's shared car health while it touches "crashtag" objects,
 * raising MissionManager's failure flag once health falls below zero.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	public float moveSpeed;
	public VirtualJoystick joystick;
	private float hpos;
	private float vpos;
	private float rotateSpeed;
	public GameManager gameManager;
	public MissionManager MManager;



	void Start () {
		moveSpeed = 0;
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		MManager = GameObject.Find ("GameManager").GetComponent<MissionManager> ();
		joystick = GameObject.Find ("JoystickButton").GetComponent<VirtualJoystick> ();
	}

	void Update () {
		if (!MManager.failJlock) {
			Move ();
		} 
		else{
			moveSpeed = 0;
		}
	}

	private void OnCollisionStay(Collision crashCol) {
		if (crashCol.gameObject.tag == "crashtag") {
			if (gameManager.carHealth > 0) {
				gameManager.carHealth -= 1 * Time.deltaTime;
				gameManager.carHealthSlider.value = gameManager.carHealth;
			}

			// Health must go strictly below zero, and the flag is only set while it is clear, so
			// MissionManager sees one failure.
			if (gameManager.carHealth < 0 && MManager.failedControl == false) {
				MManager.failedControl = true;
			}


		}
	}

	void Move(){
		hpos = joystick.Horizontal ();
		vpos = joystick.Vertical ();
		// With the stick released, speed coasts down 0.2 per frame while above 1, so 3 falls to
		// about 1 in ten frames.
		if (moveSpeed > 1f && vpos == 0) {

			moveSpeed -= 0.2f;
			transform.Translate(0f * moveSpeed * Time.deltaTime, 0f, 1f * moveSpeed * Time.deltaTime);
		}


		transform.Translate(0f * moveSpeed * Time.deltaTime, 0f, vpos * moveSpeed * Time.deltaTime);// virtual joystic ile arac yonetimi


		rotateSpeed = 1f; // alttaki kodlarda donerken hizi duzenlemek 

		// Reversing forces speed 1, halves the turn rate and flips the sign of hpos, mirroring the
		// steering.
		if (vpos < 0) {
			rotateSpeed = 0.5f;
			moveSpeed = 1f;
			if (hpos > 0) {
				hpos = -Mathf.Abs (hpos);
			} else {
				hpos = Mathf.Abs (hpos);
			}
		}

		// Forward input adds 0.005 per frame, so going from 0 to 3 takes about 600 frames.
		if (vpos > 0 && moveSpeed < 3) {
			moveSpeed += 0.005f;
		}

		if (vpos > 0.2f || vpos < -0.2f) {
			transform.Rotate (0f, hpos * rotateSpeed, 0.0f); // arac donusu
		}
	}
}
