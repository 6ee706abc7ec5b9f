// Stand-in for the spline path component: straight lines between its nodes, with the members the
// scripts call.
using UnityEngine;

public class Spline : MonoBehaviour
{
    public Vector3[] nodes = null;

    /// <summary>
    /// The point at param, from 0 (first node) to 1 (last node), each segment an equal share.
    /// </summary>
    public Vector3 GetPositionOnSpline(float param)
    {
        float segment = System.Math.Clamp(param, 0, 1) * (nodes.Length - 1);
        int index = System.Math.Min((int)segment, nodes.Length - 2);
        return nodes[index] + (nodes[index + 1] - nodes[index]) * (segment - index);
    }

    /// <summary>
    /// The param in [start, end] of the point nearest to point: a search in steps of step, then
    /// refined iterations times around the best, each time with a step ten times finer.
    /// </summary>
    public float GetClosestPointParam(Vector3 point, int iterations, float start, float end, float step)
    {
        float best = start;
        float bestDistance = Vector3.Distance(GetPositionOnSpline(start), point);
        float from = start;
        float to = end;
        for (int i = 0; i <= iterations; i++)
        {
            int count = System.Math.Max(1, (int)System.Math.Round((to - from) / step));
            for (int k = 0; k <= count; k++)
            {
                float param = from + (to - from) * k / count;
                float distance = Vector3.Distance(GetPositionOnSpline(param), point);
                if (distance < bestDistance)
                {
                    best = param;
                    bestDistance = distance;
                }
            }
            from = System.Math.Max(start, best - step);
            to = System.Math.Min(end, best + step);
            step /= 10;
        }
        return best;
    }
}
