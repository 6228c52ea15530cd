/*
 * On start, sets this object's Image sprite to Default or Christmas to match the session theme;
 * any other theme leaves the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeAssetSpriteHandler : MonoBehaviour
{
    public Sprite Default;
    public Sprite Christmas;

    void Start()
    {
        if (Game.Manager.Session.gameTheme == GameTheme.Standard)
        {
            GetComponent<Image>().sprite = Default;
        }
        else if (Game.Manager.Session.gameTheme == GameTheme.Christmas)
        {
            GetComponent<Image>().sprite = Christmas;
        }
    }
}
