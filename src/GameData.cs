using System.Collections;
using UnityEngine;

/// <summary>
/// State shared by every screen, kept across scene loads, and the scene changes the screens ask
/// for.
/// </summary>
public static class GameData
{
    public static bool isPC = true;
    public static bool isEnglishVersion = false;
    public static bool isDebugVersion = false;

    public static bool isOnSound = true;
    public static float soundValue = 1;
    public static bool isOnBgm = true;
    public static float bgmValue = 1;

    public static int currentLevel = 1;
    public static bool isStop = false;
    public static bool isWin = false;
    public static bool isGameOver = false;

    /// <summary>
    /// [0] is a general game-over message and [1] the one for hitting the dog.
    /// </summary>
    public static string[] gameOverMsg = { "Game over!", "You hit the dog!" };

    /// <summary>
    /// The loading-screen prefab, handed over by the main menu.
    /// </summary>
    public static GameObject loadingPlayerPrefs = null;

    public static void SetSound(bool on)
    {
        isOnSound = on;
    }

    public static void InstantiateLoading()
    {
        Object.Instantiate(loadingPlayerPrefs);
    }

    /// <summary>
    /// Loads the loading scene after sec seconds; its JSON script then loads the level itself.
    /// </summary>
    public static IEnumerator WaitAndLoadLevel(float sec)
    {
        yield return new WaitForSeconds(sec);
        Application.LoadLevel("Loading");
    }

    public static void LoadStartSurface()
    {
        Application.LoadLevel("StartSurface");
    }

    /// <summary>
    /// Opens the store's search page for more bus games.
    /// </summary>
    public static void MoreGames()
    {
        Application.OpenURL("market://search?q=bus");
    }
}
