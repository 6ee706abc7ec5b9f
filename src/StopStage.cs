using UnityEngine;

/// <summary>
/// One bus stop, made of the StopCubes whose stage it is. Once the bus has stayed in all of them
/// for 2 seconds, the door toggle is enabled.
/// </summary>
public class StopStage : MonoBehaviour
{
    public StopCube[] stopCubes = null;
    public bool winOver = false;

    void Update()
    {
        if (winOver)
        {
            return;
        }
        foreach (StopCube stopCube in stopCubes)
        {
            // The same 2 seconds as in StopCube.Update.
            if (stopCube.time <= 2)
            {
                return;
            }
        }
        // StopCube clears winOver when the bus leaves, so this runs once a stay.
        winOver = true;
        GameMain.GetInstance().SetDoorToggleEnable(true);
    }
}
