/*
 * Configures one level-select button whenever it is enabled. The level number comes from the
 * button's name, and the saved grade for that level decides how many of three stars light up. For
 * an unplayed level, the previous level's record decides whether it is locked. Reachable levels
 * get LoadLevel attached to the click event, and OnDisable detaches it again. In debug builds
 * every button ends up unlocked and clickable.
 */
using UnityEngine;

public class LevelButtonControl : MonoBehaviour
{
    public tk2dUIItem button = null;
    public tk2dSprite lockLevel = null;
    public tk2dSprite one = null;
    public tk2dSprite ten = null;
    public tk2dSprite star1 = null;
    public tk2dSprite star2 = null;
    public tk2dSprite star3 = null;

    private int level = -1;
    /// <summary>
    /// Saved grade: -1 when nothing is stored, otherwise 0 to 3 lit stars; any other value matches
    /// no case and leaves the sprites unchanged.
    /// </summary>
    private int grade = -1;

    void OnEnable()
    {
        // Takes everything after the first seven characters of the name, so a seven-character
        // prefix followed by 12 gives level 12; shorter names make Substring throw.
        level = System.Convert.ToInt32(button.name.Substring(7));
        if (GameData.isDebugVersion)
        {
            grade = PlayerPrefs.GetInt("DebugLevel" + level.ToString(), -1);
        }
        else
        {
            grade = PlayerPrefs.GetInt("Level" + level.ToString(), -1);
        }
        switch (grade)
        {
            case -1:
                star1.spriteId = star1.GetSpriteIdByName("DarkStar");
                star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                // Level 1 is always open; for level 5, a stored Level4 grade above 0 unlocks it,
                // while a grade of 0 or no record keeps it locked.
                if (level == 1 || PlayerPrefs.GetInt("Level" + (level - 1).ToString(), -1) > 0)
                {
                    lockLevel.gameObject.transform.localScale = Vector3.zero;
                    button.OnClick += LoadLevel;
                    button.enabled = true;
                }
                else
                {
                    // Locked buttons hide their digits; ten is optional and may be left
                    // unassigned.
                    one.renderer.enabled = false;
                    if (ten != null)
                    {
                        ten.renderer.enabled = false;
                    }
                    lockLevel.gameObject.transform.localScale = Vector3.one;
                    button.enabled = false;
                }
                break;
            case 0:
                lockLevel.gameObject.transform.localScale = Vector3.zero;
                star1.spriteId = star1.GetSpriteIdByName("DarkStar");
                star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                button.OnClick += LoadLevel;
                break;
            case 1:
                lockLevel.gameObject.transform.localScale = Vector3.zero;
                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                button.OnClick += LoadLevel;
                break;
            case 2:
                lockLevel.gameObject.transform.localScale = Vector3.zero;
                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                star2.spriteId = star2.GetSpriteIdByName("LightStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                button.OnClick += LoadLevel;
                break;
            case 3:
                lockLevel.gameObject.transform.localScale = Vector3.zero;
                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                star2.spriteId = star2.GetSpriteIdByName("LightStar");
                star3.spriteId = star3.GetSpriteIdByName("LightStar");
                button.OnClick += LoadLevel;
                break;
        }

        // Removing before adding leaves exactly one LoadLevel subscription whether or not a case
        // above already added it.
        if (GameData.isDebugVersion)
        {
            one.renderer.enabled = true;
            if (ten != null)
            {
                ten.renderer.enabled = true;
            }
            lockLevel.gameObject.transform.localScale = Vector3.zero;
            button.OnClick -= LoadLevel;
            button.OnClick += LoadLevel;
            button.enabled = true;
        }
    }

    void OnDisable()
    {
        // Removing a handler that was never added leaves a C# event unchanged, so locked buttons
        // need no special case here.
        button.OnClick -= LoadLevel;
    }

    void LoadLevel()
    {
        // The level is stored before the load starts; the coroutine runs on this component, so
        // deactivating it stops the load.
        GameData.currentLevel = level;
        GameData.InstantiateLoading();
        StartCoroutine(GameData.WaitAndLoadLevel(2));
    }
}
