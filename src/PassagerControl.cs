using UnityEngine;

/// <summary>
/// One passenger: walks to the bus's door to get on, and back to its spot to get off.
/// </summary>
public class PassagerControl : MonoBehaviour
{
    public float walkSpeed = 2;

    private Vector3 standPosition;
    private bool gettingOn = false;
    private bool gettingOff = false;

    void Awake()
    {
        // The spot it stands on under its parent, which it walks back to after the ride.
        standPosition = transform.localPosition;
    }

    void Update()
    {
        if (gettingOn && WalkTo(Car.GetInstance().godPoint.transform.position))
        {
            gettingOn = false;
            Car.GetInstance().NextPassagerGetOn();
        }
        else if (gettingOff && WalkTo(transform.parent.position + standPosition))
        {
            gettingOff = false;
            Car.GetInstance().NextPassagerGetOff();
        }
    }

    public void BeginGetOnCar()
    {
        gettingOn = true;
    }

    public void BeginGetOffCar()
    {
        transform.position = Car.GetInstance().godPoint.transform.position;
        gettingOff = true;
    }

    /// <summary>
    /// Walks one frame towards target; true once it stands there.
    /// </summary>
    bool WalkTo(Vector3 target)
    {
        transform.position = Vector3.MoveTowards(transform.position, target, walkSpeed * Time.deltaTime);
        return Vector3.Distance(transform.position, target) < 0.001f;
    }
}
