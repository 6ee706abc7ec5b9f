/*
 * Turns the car's position into overall route progress every frame. The route is two splines: the
 * get-on spline while Car.emptyBus is true, the get-off spline otherwise. Each spline is weighted
 * by its share of the total length, and the result goes to GameMain.FreshTargetPosition.
 */
using UnityEngine;

public class LevelPathFreshControl : MonoBehaviour
{
    private static LevelPathFreshControl instance = null;

    public CountSplineLength getOnStationPath = null;
    public CountSplineLength getOffStationPath = null;
    public float[] splinePercents = null;

    public float currentPercent = 0;

    public static LevelPathFreshControl GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;

    }

	// Use this for initialization
	void Start ()
    {
        float getOnLength = getOnStationPath.GetLength();
        float getOffLength = getOffStationPath.GetLength();

        // Each path's share of the total length; with lengths 30 and 70 this stores 0.3 and 0.7.
        splinePercents[0] = getOnLength / (getOnLength + getOffLength);
        splinePercents[1] = getOffLength / (getOnLength + getOffLength);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Car.GetInstance().emptyBus)
        {
            currentPercent = getOnStationPath.spline.GetClosestPointParam(Car.GetInstance().transform.position, 5, 0, 1, 0.01f);
            currentPercent = currentPercent * splinePercents[0];
        }
        else
        {
            currentPercent = getOffStationPath.spline.GetClosestPointParam(Car.GetInstance().transform.position, 5, 0, 1, 0.01f);
            // The get-off segment starts where the get-on share ends: parameter 0.5 with shares
            // 0.3 and 0.7 gives 0.5 × 0.7 + 0.3 = 0.65.
            currentPercent = currentPercent * splinePercents[1] + splinePercents[0];
        }

        GameMain.GetInstance().FreshTargetPosition(currentPercent);
	}
}
