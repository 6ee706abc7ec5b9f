/*
 * Runs the start screen. On startup it loads the saved audio choices into GameData and applies the
 * music setting. Its four buttons lead to the level chooser, more games, settings and help.
 * Starting a game with sound on stops the music, plays the button's click and waits 1.5 seconds
 * before loading ChooseLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartSurfaceControl : MonoBehaviour
{
    public tk2dUIItem b_StartGame = null;
    public tk2dUIItem b_MoreGame = null;
    public tk2dUIItem b_Setting = null;
    public tk2dUIItem b_Help = null;

    public GameObject loadingPlayerPrefs = null;

    void Start()
    {
        print("load game ");
        GameData.loadingPlayerPrefs = loadingPlayerPrefs;
        ReadPlayerPrefs();
        StartCoroutine(ShowMovie());
        // OnEnable has already attached StartGame before Start runs, so removing it first keeps it
        // attached only once.
        b_StartGame.OnClick -= StartGame;
        b_StartGame.OnClick += StartGame;
    }

    void Update()
    {
    }

    void OnEnable()
    {
        b_StartGame.OnClick += StartGame;
        b_MoreGame.OnClick += GameData.MoreGames;
        b_Setting.OnClick += Setting;
        b_Help.OnClick += OnHelp;
    }

    void OnDisable()
    {
        b_StartGame.OnClick -= StartGame;
        b_MoreGame.OnClick -= GameData.MoreGames;
        b_Setting.OnClick -= Setting;
        b_Help.OnClick -= OnHelp;
    }

    void StartGame()
    {
        print("start game ");
        if (GameData.isOnSound)
        {
            Camera.main.audio.Stop();
            // The click plays at the volume read into GameData, which ReadPlayerPrefs sets to 1.
            b_StartGame.audio.volume = GameData.soundValue;
            b_StartGame.audio.Play();

            StartCoroutine(WaitAndLoadChooseLevel(1.5f));

        }
        else
        {
            StartCoroutine(WaitAndLoadChooseLevel(0));
        }
    }

    public IEnumerator WaitAndLoadChooseLevel(float sec)
    {
        yield return new WaitForSeconds(sec);
        Application.LoadLevel("ChooseLevel");
    }

    void Setting()
    {
        Application.LoadLevel("Setting");
        Debug.Log("Setting");
    }

    void OnHelp()
    {
        Debug.Log("Help");
        Application.LoadLevel("Help");
    }

    void Quit()
    {
        Application.Quit();
    }

    void ReadPlayerPrefs()
    {
        // Only Android clears isPC; other platforms keep GameData's existing value.
        if (Application.platform == RuntimePlatform.Android)
        {
            GameData.isPC = false;
        }
        if (Application.systemLanguage == SystemLanguage.English)
        {
            GameData.isEnglishVersion = true;
        }
        else
        {
            GameData.isEnglishVersion = true;
        }

        // The default of 2 makes a first run start with sound on; values above 1.001 mean on, so a
        // stored 2 reads as on and a stored 1 as off.
        float savedSound = PlayerPrefs.GetFloat("SoundValue", 2);
        if (savedSound > 1.001f)
        {
            GameData.isOnSound = true;
        }
        else
        {
            GameData.isOnSound = false;
        }
        // The volume is not restored from the saved value; it is reset to full.
        GameData.soundValue = 1;

        float savedBgm = PlayerPrefs.GetFloat("BgmValue", 2);
        if (savedBgm > 1.001f)
        {
            GameData.isOnBgm = true;
        }
        else
        {
            GameData.isOnBgm = false;
        }
        GameData.bgmValue = 1;

        // Applied here so the menu music matches the saved choice before any button is pressed.
        Camera.main.audio.mute = !GameData.isOnBgm;
        Camera.main.audio.volume = GameData.bgmValue;
    }

    IEnumerator ShowMovie()
    {
        yield return new WaitForSeconds(0.0f);
    }
}
