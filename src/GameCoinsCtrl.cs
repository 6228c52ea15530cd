/*
 * Refreshes the coin text from GameCoins when notified, passing the double flag to the text
 * runner. ToggleDoubleIndicator sets that flag and shows or hides its label at the same time.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class GameCoinsCtrl : MonoBehaviour
{
    public IntVariable GameCoins;
    public IntTextValue TextUpdator;
    public TextMeshProUGUI doubleIndicator;
    bool DoDouble = false;

    public void OnCoinsChanged()
    {
        TextUpdator.Run(GameCoins.Value, 0.0f, true, !DoDouble, DoDouble);
    }

    public void ToggleDoubleIndicator(bool state)
    {
        DoDouble = state;
        doubleIndicator.gameObject.SetActive(state);
    }

}
