/*
 * At Start, sets this object's Image sprite to match the session theme. Themes other than Standard
 * and Christmas leave the sprite as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComicThemeImageHandler : MonoBehaviour
{
    public Sprite Default;
    public Sprite Christmas;

    void Start()
    {
        if (Game.Manager.Session.gameTheme == GameTheme.Standard)
        {
            GetComponent<Image>().sprite = this.Default;
        }
        else if (Game.Manager.Session.gameTheme == GameTheme.Christmas)
        {
            GetComponent<Image>().sprite = this.Christmas;
        }
    }
}
