/*
 * Runs the settings screen, where two tk2d buttons toggle sound effects and background music, and
 * a third button or the Escape key returns to the start surface. Each toggle flips its flag in
 * GameData and slides its pointer sprite to match. It then writes the choice to PlayerPrefs in the
 * encoding that StartSurfaceControl reads back.
 */
using UnityEngine;

public class SettingControl : MonoBehaviour
{
    public tk2dSprite sound = null;
    public tk2dUIItem b_sound = null;
    public tk2dSprite Bgm = null;
    public tk2dUIItem b_bgm = null;
    public tk2dUIItem b_Goback = null;
    /// <summary>
    /// Shared scratch position: only x is overwritten, so both pointer sprites take y and z from
    /// this serialized value.
    /// </summary>
    public Vector3 temPosition;

    void OnEnable()
    {
        b_Goback.OnClick += GameData.LoadStartSurface;
        b_sound.OnClick += SetSoundState;
        b_bgm.OnClick += SetBGMState;
    }

    void OnDisable()
    {
        b_Goback.OnClick -= GameData.LoadStartSurface;
        b_sound.OnClick -= SetSoundState;
        b_bgm.OnClick -= SetBGMState;
    }

	// Use this for initialization
	void Start ()
    {
        SetPointer(true);
        SetPointer(false);

        // The music volume is reset to full each time this screen starts.
        GameData.bgmValue = 1f;

        Camera.main.audio.mute = !GameData.isOnBgm;
        Camera.main.audio.volume = GameData.bgmValue;
	}

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameData.LoadStartSurface();
        }
    }

    void OnGUI()
    {
    }

    void SetPointer(bool isSound)
    {
        if (isSound)
        {
            if (GameData.isOnSound)
            {
                // On places the pointer at x = -0.27, and off places it at 0.27.
                temPosition.x = -0.27f;
                sound.gameObject.transform.localPosition = temPosition;
            }
            else
            {
                temPosition.x = 0.27f;
                sound.gameObject.transform.localPosition = temPosition;
            }
        }
        else
        {
            if (GameData.isOnBgm)
            {
                temPosition.x = -0.27f;
                Bgm.gameObject.transform.localPosition = temPosition;
            }
            else
            {
                temPosition.x = 0.27f;
                Bgm.gameObject.transform.localPosition = temPosition;
            }
            // The music branch also reapplies mute and volume to the main camera's AudioSource.
            Camera.main.audio.mute = !GameData.isOnBgm;
            Camera.main.audio.volume = GameData.bgmValue;
        }
    }

    void SaveBgmSetting()
    {
        if (GameData.isOnBgm)
        {
            // The saved value is the volume plus 1 when on: volume 1 is saved as 2 when on and as
            // 1 when off, which ReadPlayerPrefs splits at 1.001.
            PlayerPrefs.SetFloat("BgmValue", GameData.bgmValue + 1);
        }
        else
        {
            PlayerPrefs.SetFloat("BgmValue", GameData.bgmValue);
        }
    }

    void SaveSoundSetting()
    {
        if (GameData.isOnSound)
        {
            PlayerPrefs.SetFloat("SoundValue", GameData.soundValue + 1);
        }
        else
        {
            PlayerPrefs.SetFloat("SoundValue", GameData.soundValue);
        }
    }

    void SetSoundState()
    {
        // Sound goes through GameData.SetSound, while music is flipped directly in SetBGMState.
        GameData.SetSound(!GameData.isOnSound);
        SetPointer(true);
        SaveSoundSetting();
    }

    void SetBGMState()
    {
        GameData.isOnBgm = !GameData.isOnBgm;
        Camera.main.audio.mute = !GameData.isOnBgm;
        SetPointer(false);
        SaveBgmSetting();
    }
}
