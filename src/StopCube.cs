/*
 * Times how long the car's parking collider stays inside this trigger. The time accumulates while
 * the collider overlaps and returns to 0 when it leaves. At that point the door toggle is disabled
 * and the stage's winOver flag is cleared.
 */
using UnityEngine;

public class StopCube : MonoBehaviour
{
    public float time = 0;
    public GameObject hitObject = null;
    public StopStage stage = null;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (time > 0 && time <= 2)
        {
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "CarParkingCollider")
        {
            hitObject = other.attachedRigidbody.gameObject;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "CarParkingCollider")
        {
            // OnTriggerStay runs on the physics step, so adding fixedDeltaTime keeps the time in
            // seconds.
            time += Time.fixedDeltaTime;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "CarParkingCollider")
        {
            time = 0;
            GameMain.GetInstance().SetDoorToggleEnable(false);
            stage.winOver = false;
        }
    }
}
