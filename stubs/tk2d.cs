// Stand-in for the 2D Toolkit's sprite, UI button and text mesh: only the members the scripts and
// the host call. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public int spriteId = 0;

    /// <summary>
    /// The sprite names of its collection, as the scene gives them.
    /// </summary>
    public string[] spriteNames = null;

    public int GetSpriteIdByName(string name)
    {
        return System.Array.IndexOf(spriteNames, name);
    }
}

public class tk2dUIItem : MonoBehaviour
{
    public event System.Action OnClick;

    /// <summary>
    /// A player's click, passed on by the host; only an enabled button answers it.
    /// </summary>
    public void Click()
    {
        if (enabled && OnClick != null)
        {
            OnClick();
        }
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
