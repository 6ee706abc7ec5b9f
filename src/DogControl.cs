/*
 * Drives a dog obstacle's idle behaviour. While the game runs, every stateChangeSpeedTime seconds
 * it picks a random value and switches between looking right, looking left, walking and standing.
 * Each choice is written to the animator's "DogWalkState" float and to the ObstacleDogControl's
 * inWalking flag. Trigger contacts with non-trigger colliders count stopMoving up and down, and
 * the dog walks only while that count is zero. A collision with an object named "Car" or "Carrier"
 * ends the game with a message, a bark and a vibration.
 */
using UnityEngine;
using System.Collections;

public class DogControl : MonoBehaviour {
	public GameObject dogGameobject;
	public Animator dogAnimator;
	public float currentState;
	public bool inWalkState = false;
	public float stateLeftTime;
	public float stateChangeSpeedTime = 5;
	public ObstacleDogControl dotSplineAnimator;
	void Start () {
		dotSplineAnimator.inWalking = false;
		// Zero makes the first running Update pick a state at once.
		stateLeftTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameData.isStop && !GameData.isGameOver) {
			stateLeftTime -= Time.deltaTime;
			if (stateLeftTime <= 0) {
				// Adding keeps the interval steady when a frame overshoots: at -0.02 with 5 it
				// becomes 4.98.
				stateLeftTime += stateChangeSpeedTime;
				// From -1 to -0.4 looks right, up to -0.1 looks left, up to 0 stands, and above 0
				// walks, so walking is picked about half the time.
				currentState = Random.Range (-1.0f, 1.0f);
				if (currentState <= -0.4f) {
					SetLookRightState ();
				} else if (currentState <= -0.1f) {
					SetLookLeftState ();
				} else if (currentState > 0) {
					SetWalkState();
				} else {
					SetStandState ();
				}
			}
		} else {
			// A walking dog is switched to standing once when the game stops or ends.
			if(inWalkState)
				SetStandState();
		}
	}

	public void SetWalkState(){
		// A nonzero count means something is blocking the dog, so it stands instead.
		if (dotSplineAnimator.stopMoving == 0) {
			inWalkState = true;
			dotSplineAnimator.inWalking = true;
			Debug.Log ("SetWalkState");
			currentState = 1;
			dogAnimator.SetFloat ("DogWalkState", currentState);
		}
		else {
			SetStandState();
		}
	}

	public void SetStandState(){
		inWalkState = false;
		dotSplineAnimator.inWalking = false;
		Debug.Log ("SetStandState");
		currentState = 0;
		dogAnimator.SetFloat ("DogWalkState", currentState);
	}

	public void SetLookRightState(){
		inWalkState = false;
		dotSplineAnimator.inWalking = false;
		currentState = 0;
		dogAnimator.SetFloat ("DogWalkState", currentState);
		Debug.Log ("SetLookRightState");
		StartCoroutine (StartSetLookRightState ());
	}
	/// <summary>
	/// The stand value set first stays for 0.1 seconds before the look-right value replaces it.
	/// </summary>
	IEnumerator StartSetLookRightState(){
		yield return new WaitForSeconds(0.1f);
		currentState = -0.5f;
		dogAnimator.SetFloat ("DogWalkState", currentState);
	}

	public void SetLookLeftState(){
		inWalkState = false;
		dotSplineAnimator.inWalking = false;
		currentState = 0;
		dogAnimator.SetFloat ("DogWalkState", currentState);
		Debug.Log ("SetLookLeftState");
		currentState = -0.2f;
		dogAnimator.SetFloat ("DogWalkState", currentState);
	}

	//dotSplineAnimator calculate the collision of the dog. moving or not. 
	void  OnTriggerEnter ( Collider other)
	{
		Debug.Log("form : "+gameObject.name+" On Trigger :" + other.gameObject.name);
		if(!other.isTrigger)
		{
			// Counting lets overlapping obstacles stack, so walking resumes only after the last
			// one leaves.
			dotSplineAnimator.stopMoving +=1;
			SetStandState();
		}
	}
	
	void OnTriggerExit ( Collider other)
	{
		if(!other.isTrigger)
		{
			dotSplineAnimator.stopMoving -=1;
			if(dotSplineAnimator.stopMoving == 0)
			{
				SetWalkState();
			}
			
		}
	}

	void OnCollisionEnter (Collision collision) {
		Debug.Log("On COllision Enter "+collision.gameObject.name);
		if (collision.gameObject.name == "Car" || collision.gameObject.name == "Carrier") {
			GameData.isGameOver = true;
			// Shows the second game-over message from GameData.
			GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[1]);
			if(GameData.isOnSound)
			{
				dotSplineAnimator.barkSound.volume = GameData.soundValue;
				dotSplineAnimator.barkSound.Play();
			}
			Handheld.Vibrate();
		}
	}
}
