using UnityEngine;

/// <summary>
/// Measures a route spline, so each leg gets its share of the route marker.
/// </summary>
public class CountSplineLength : MonoBehaviour
{
    public Spline spline = null;

    /// <summary>
    /// Adds up the straight distances between 101 points taken at even steps of the parameter.
    /// </summary>
    public float GetLength()
    {
        float length = 0;
        Vector3 last = spline.GetPositionOnSpline(0);
        for (int i = 1; i <= 100; i++)
        {
            Vector3 next = spline.GetPositionOnSpline(i / 100f);
            length += Vector3.Distance(last, next);
            last = next;
        }
        return length;
    }
}
