/*
 * Shows the current coin total on the continuation popup, with a 1 s fade-in. It only appears when
 * that popup's active template is Coins; otherwise the object is deactivated. Disabling it cancels
 * any fade still running on this object.
 */
using UnityEngine;
using TMPro;

public class CoinsCtrlContinuation : MonoBehaviour
{
    public int CurrentGameCoins
    {
        get
        {
            return Game.Manager.Data.coins;
        }
    }

    [Header("References")]
    public TextMeshProUGUI CoinsText;

    public void Initialize()
    {
        if (Game.Popups.GetPopup<PopupContinuation>().activeTempalte == PopupContinuation.ActiveTemplate.Coins)
        {
            base.gameObject.SetActive(true);
            this.CoinsText.text = this.CurrentGameCoins.ToString();
            // Alpha is forced to 0 before the tween, so the fade always starts from invisible.
            base.GetComponent<CanvasGroup>().alpha = 0f;
            LeanTween.alphaCanvas(base.GetComponent<CanvasGroup>(), 1f, 1f);
            return;
        }
        base.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        if (LeanTween.isTweening(base.gameObject))
        {
            LeanTween.cancel(base.gameObject);
        }
    }
}
