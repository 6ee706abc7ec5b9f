/*
 * Holds the bus's wheel colliders, lights and driving settings, and runs the boarding and
 * alighting sequence one passenger at a time. Passengers are the objects tagged "Passager",
 * gathered in Start. OpenDoor starts boarding when the bus is empty and alighting otherwise.
 * NextPassagerGetOn and NextPassagerGetOff then advance currentPassagerIndex and start the next
 * passenger's PassagerControl. After the last passenger leaves, the game is won.
 */
using UnityEngine;

public class Car : MonoBehaviour {


	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider wbl;
	public WheelCollider wbr;
	public tk2dSprite rightLight;
	public tk2dSprite leftLight;

	public float maxSteer = 30;
	public float maxMoto = 10;


	/// <summary>
	/// Set in Awake, so GetInstance returns null until a Car has awoken, and returns the most
	/// recently awoken Car after that.
	/// </summary>
	private static Car instance;
	public float carBreakToque = 5;
	public float nowCarBreakToque;
	public AudioSource motoSound;
	public  GameObject godPoint;
	public Camera fistCamera;
	public int trafficLightState = 0;
	public GameObject[] passagers;
	public int currentPassagerIndex;
	public bool emptyBus = true;
	public bool inGetOffArea = false;
	public static Car GetInstance(){

		return instance;
	}

	void Awake(){
		instance = this;
		// DogControl compares collision objects against this exact name to end the game.
		name = "Car";
		fistCamera.gameObject.SetActive(false);
	}

	void Start () {
		nowCarBreakToque = carBreakToque;
		// The array order sets the order in which passengers board and leave.
		passagers = GameObject.FindGameObjectsWithTag("Passager");
	}
	
	void Update () {
	
	}

	public void OpenDoor(){
		if (emptyBus) {
			BeginGetOnCar();
		} else {
			BeginGetOffCar();
		}
	}

	public void CloseDoor(){
	}

	public void BeginGetOnCar(){
		currentPassagerIndex = 0;
		// Only the first passenger is started here; each later one is started from
		// NextPassagerGetOn.
		passagers [currentPassagerIndex].GetComponent<PassagerControl>().BeginGetOnCar();
	}

	public void NextPassagerGetOn(){
		emptyBus = false;
		// Moves the passenger's parent object under the car so it rides along while hidden.
		passagers [currentPassagerIndex].transform.parent.parent = transform;
		passagers [currentPassagerIndex].SetActive(false);
		currentPassagerIndex++;
		// With three passengers, the index reaches 3 after the third boards, and the door toggle
		// is re-enabled.
		if (currentPassagerIndex < passagers.Length) {
			passagers [currentPassagerIndex].GetComponent<PassagerControl> ().BeginGetOnCar ();
		} 
		else {
			GameMain.GetInstance().SetDoorToggleEnable(true);
		}
	}

	public void BeginGetOffCar(){
		currentPassagerIndex = 0;
		passagers [currentPassagerIndex].SetActive(true);
		// Detaches the passenger's parent from the car so it stays in the world while the bus
		// moves on.
		passagers [currentPassagerIndex].transform.parent.parent = null;
		passagers [currentPassagerIndex].GetComponent<PassagerControl>().BeginGetOffCar();
	}

	public void NextPassagerGetOff(){
		passagers [currentPassagerIndex].transform.parent.parent = null;
		currentPassagerIndex++;
		if (currentPassagerIndex < passagers.Length) {
			passagers [currentPassagerIndex].SetActive(true);
			passagers [currentPassagerIndex].GetComponent<PassagerControl>().BeginGetOffCar();
		} 
		else {
			// The last passenger is off, so the game stops, is marked won, and the WinMenu prefab
			// is parented under tk2dUIManager.
			GameData.isStop = true;
			GameData.isWin = true;
			GameObject tk2dUIManager= GameObject.Find("tk2dUIManager");
			GameObject winMenu = (GameObject)Instantiate(Resources.Load("Prefab/WinMenu"));
			winMenu.transform.parent = tk2dUIManager.transform;
		}
	}
}
