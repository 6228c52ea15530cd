/*
 * At Start, sets this object's TextMeshPro text to the string for the session theme. Themes other
 * than Standard and Christmas keep the current text.
 */
using UnityEngine;
using TMPro;

public class ComicsThemeTextHandler : MonoBehaviour
{
    public string Default;
    public string Christmas;

    void Start()
    {
        if (Game.Manager.Session.gameTheme == GameTheme.Standard)
        {
            GetComponent<TextMeshProUGUI>().text = this.Default;
        }
        else if (Game.Manager.Session.gameTheme == GameTheme.Christmas)
        {
            GetComponent<TextMeshProUGUI>().text = this.Christmas;
        }
    }
}
