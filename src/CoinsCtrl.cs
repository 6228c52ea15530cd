/*
 * Shows the player's total coins in the HUD, counting up toward Game.Manager.Data.coins each
 * frame. Each whole-number step gives the coin image a quick scale bump. Counting only ever goes
 * up. A CoinsChanged event with a negative change snaps the display straight to the stored total.
 * OnEnable fires that snap with -1 so the display starts in sync.
 */
using UnityEngine;
using TMPro;

public class CoinsCtrl : MonoBehaviour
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
    public GameObject CoinImage;

    [Header("Active data")]
    private int currentVisualPoints;
    public float pointCounter;

    private void Awake()
    {
        this.currentVisualPoints = 0;
        this.pointCounter = 0f;
    }

    private void Update()
    {
        // A zero total shows "0" and skips counting, without touching pointCounter.
        if (this.CurrentGameCoins == 0)
        {
            this.CoinsText.text = "0";
            return;
        }
        if (this.currentVisualPoints < this.CurrentGameCoins)
        {
            // The speed is twice the remaining gap per second, clamped to 5..100000. Example: a
            // gap of 50 runs at 100/s and slows down, but never below 5/s.
            this.pointCounter += Time.deltaTime * Mathf.Clamp((this.CurrentGameCoins - this.pointCounter) * 2f, 5f, 100000f);
            if (this.pointCounter > this.CurrentGameCoins)
            {
                this.pointCounter = this.CurrentGameCoins;
            }
            int wholeCoins = Mathf.FloorToInt(this.pointCounter);
            if (wholeCoins != this.currentVisualPoints)
            {
                this.currentVisualPoints = wholeCoins;
                this.CoinsText.text = this.currentVisualPoints.ToString();
                this.ScaleBump();
            }
        }
    }
    private void ScaleBump()
    {
        // Cancelling an unfinished bump restarts it from 1.3 instead of stacking tweens.
        if (LeanTween.isTweening(CoinImage))
        {
            LeanTween.cancel(this.CoinImage);
        }
        this.CoinImage.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        LeanTween.scale(this.CoinImage, Vector3.one, 0.1f);
    }

    private void OnEnable()
    {
        Game.Events.CoinsChanged += new GameValueEvent(this.OnCoinsChanged);
        // A change of -1 takes the snap branch, so the text matches the saved total right away.
        this.OnCoinsChanged(-1, 0);
    }

    private void OnDisable()
    {
        // A new delegate for the same instance method compares equal, so this removes the one
        // added in OnEnable.
        Game.Events.CoinsChanged -= new GameValueEvent(this.OnCoinsChanged);
    }

    private void OnCoinsChanged(int change, int total)
    {
        if (change < 0)
        {
            this.currentVisualPoints = this.CurrentGameCoins;
            this.CoinsText.text = this.currentVisualPoints.ToString();
            this.pointCounter = this.currentVisualPoints;
        }
    }
}
