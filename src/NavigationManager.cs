using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class NavigationManager : MonoBehaviour {

	[SerializeField]
	public UnityEngine.NavMeshAgent agentPos; // arac const ulasma
	public LineRenderer lineRender; // cizgi cekme
 
	private Transform targetPark;

	private Vector3[] cornerPoints;
	public int CornerLength; // corneri integer tutmak cizgide kombo olusmamas icin
	private Vector3[] CornerArrays;

	[HideInInspector]
	public MissionManager MManager;
	[HideInInspector]
	public GameManager GManager;

	public float timerLimit = 3;

	public Vector3 newTarget;

	public float timer;


	void Start () {
		// The player car is found by tag four seconds in. Update uses agentPos only while a
		// mission target is active.
		Invoke ("callAgent", 4f); // araca ulastirma daha sonra arac uyanıyor
		lineRender = GetComponent<LineRenderer>(); // cizgi cekme
		MManager = GetComponent<MissionManager> (); // script ulasma
	}
		

	void Update () {

		if (MManager.targetActive) { // eger park hedefi aktifse, ceceksek
			agentPos.destination = MManager.targetPark.position; // verilen park noktasini arac hedef ver
			pathDraw (); // path ciz


			// The mission countdown advances only here, and only while a target is active.
			MManager.missionTimer -= Time.deltaTime; // arac hedefe doguru gider iken timer gerileyecek = 1s 

		 }
		
	}

	void callAgent(){
		agentPos = GameObject.FindGameObjectWithTag ("playerCar").GetComponent<UnityEngine.NavMeshAgent> ();
	}

	void pathDraw(){

		if (agentPos.hasPath == true) { // eger ajanin yolu varsa
			timer += Time.deltaTime; // time.deltatime = 1s
			// While a path exists, the agent is restarted toward newTarget every timerLimit
			// seconds. Update sets the park destination again on the next frame.
			if (timer >= timerLimit) { //eger path dogru cizilmediyse arac hedef degistir
				agentPos.enabled = false; // ajani kapat
				agentPos.enabled = true; // ajani tekrar ac
				agentPos.destination = newTarget; // hedef degistir
				timer = 0; 
			}
			lineRender.SetVertexCount (agentPos.path.corners.Length); // yolu belirle
			CornerLength = agentPos.path.corners.Length; //corneri integer tutmak cizgide kombo olusmamas icin

			CornerArrays = agentPos.path.corners;
			cornerPoints = new Vector3[CornerLength]; // uzunlugu belirle
			for (int cnt = 0; cnt < CornerLength; cnt++) { // gerekli  x,z.posları aliziyoruz array uzun kadar
				// Corners keep their x and z, but the line is drawn at a fixed height of 25.
				cornerPoints[cnt]  = new Vector3 (CornerArrays[cnt].x,25f, CornerArrays[cnt].z);
			}
			lineRender.SetPositions (cornerPoints); // and we create positions

			lineRender.enabled = true; // cizgi ciz
		} 
		else {
			lineRender.enabled = false; // cizgiyi kapat
		}
	}
}
