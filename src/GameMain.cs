using UnityEngine;

/// <summary>
/// Runs a level: the door toggle and the route marker in the HUD.
/// </summary>
public class GameMain : MonoBehaviour
{
    private static GameMain instance = null;

    public tk2dUIItem doorToggle = null;
    public tk2dSprite targetSprite = null;
    public Vector3 pathStartPosition;
    public Vector3 pathEndPosition;

    private bool doorOpen = false;

    public static GameMain GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        // GameData outlives a lost or won level, so each level starts afresh.
        GameData.isStop = false;
        GameData.isWin = false;
        GameData.isGameOver = false;
        // The door opens only at a stop, once StopStage enables the toggle.
        doorToggle.enabled = false;
    }

    void OnEnable()
    {
        doorToggle.OnClick += ToggleDoor;
    }

    void OnDisable()
    {
        doorToggle.OnClick -= ToggleDoor;
    }

    /// <summary>
    /// Opening disables the toggle until Car enables it again after the last passenger is on.
    /// </summary>
    void ToggleDoor()
    {
        doorOpen = !doorOpen;
        if (doorOpen)
        {
            doorToggle.enabled = false;
            Car.GetInstance().OpenDoor();
        }
        else
        {
            Car.GetInstance().CloseDoor();
        }
    }

    public void SetDoorToggleEnable(bool enable)
    {
        doorToggle.enabled = enable;
    }

    /// <summary>
    /// Puts the marker at percent of the way from the bar's start to its end.
    /// </summary>
    public void FreshTargetPosition(float percent)
    {
        targetSprite.transform.localPosition = pathStartPosition + (pathEndPosition - pathStartPosition) * percent;
    }
}
