using UnityEngine;

/// <summary>
/// The game-over panel, hidden until SetGameOverTip shows it with its tip.
/// </summary>
public class GameOverMenu : MonoBehaviour
{
    private static GameOverMenu instance = null;

    public GameObject panel = null;
    public tk2dTextMesh tip = null;

    public static GameOverMenu GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        panel.SetActive(false);
    }

    public void SetGameOverTip(string msg)
    {
        tip.text = msg;
        panel.SetActive(true);
    }
}
