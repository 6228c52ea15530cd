/*
 * Counts coins up on the result screen. Show displays a starting amount and fades in over 0.5 s.
 * StartAdd sets the target to the shown amount plus the award and starts counting. Update eases
 * toward the target, bumping TargetObj's scale on each whole step. On arrival it calls Hide, which
 * waits 0.5 s, fades out over 0.5 s and then deactivates.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CoinsCtrlResult : MonoBehaviour
{
    public TextMeshProUGUI coinsText;

    public Image TargetObj;

    private int _coins;

    private bool countIt;

    private int currentVisualPoints;

    public float pointCounter;

    public void Show(int exCoins)
    {
        this.coinsText.text = exCoins.ToString();
        base.gameObject.SetActive(true);
        base.GetComponent<CanvasGroup>().alpha = 0f;
        LeanTween.alphaCanvas(base.GetComponent<CanvasGroup>(), 1f, 0.5f);
        this.currentVisualPoints = exCoins;
        // The counter starts at the shown value, so counting continues from exCoins instead of
        // from 0.
        this.pointCounter = exCoins;
        this.countIt = false;
    }

    public void StartAdd(int amount)
    {
        this.countIt = true;
        // Example: after Show(120), StartAdd(30) sets the target to 150.
        this._coins = amount + this.currentVisualPoints;
    }

    public void HideInstant()
    {
        base.gameObject.SetActive(false);
    }

    public void Hide()
    {
        LeanTween.alphaCanvas(base.GetComponent<CanvasGroup>(), 0f, 0.5f).setOnComplete(this.HideInstant).setDelay(0.5f);
    }

    private void Awake()
    {
        this.currentVisualPoints = 0;
        this.pointCounter = 0f;
    }

    private void Update()
    {
        if (!this.countIt)
        {
            return;
        }
        // A zero target shows "0" and goes on to Hide.
        if (this._coins == 0)
        {
            this.coinsText.text = "0";
        }
        if (this.currentVisualPoints < this._coins)
        {
            // The speed is twice the remaining gap per second, clamped to 5..450000.
            this.pointCounter += Time.deltaTime * Mathf.Clamp((this._coins - this.pointCounter) * 2f, 5f, 450000f);
            if (this.pointCounter > this._coins)
            {
                this.pointCounter = this._coins;
            }
            if (Mathf.FloorToInt(this.pointCounter) != this.currentVisualPoints)
            {
                this.currentVisualPoints = Mathf.FloorToInt(this.pointCounter);
                this.coinsText.text = this.currentVisualPoints.ToString();
                this.ScaleBump();
                return;
            }
        }
        else
        {
            // Clearing countIt means Hide is started only once per count.
            this.countIt = false;
            this.Hide();
        }
    }

    private void ScaleBump()
    {

        if (LeanTween.isTweening(TargetObj.gameObject))
        {
            LeanTween.cancel(this.TargetObj.gameObject);
        }
        this.TargetObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        LeanTween.scale(TargetObj.gameObject, Vector3.one, 0.1f);
    }
    
    public void StartCountingCoins()
    {
        this.countIt = true;
    }

}
