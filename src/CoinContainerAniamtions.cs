/*
 * Drives the result screen's "+N" coin counter. Initialize resets the Animator, stores the target
 * and, for doubled coins, pops in the double-coin markers after 0.3 s. Counting only begins after
 * StartCountingCoins. Update then eases pointCounter up to the target and shows each new whole
 * value. When it reaches the target, it calls PopupResult.RunCollect once. Initialize does not
 * clear the shown count; Reset does.
 */
using UnityEngine;
using TMPro;

public class CoinContainerAniamtions : MonoBehaviour
{
    public TextMeshProUGUI coinsText;

    public GameObject coinObj;

    public GameObject[] doubleCoinsContainer;

    private int _coins;

    private bool countIt;

    private int currentVisualPoints;

    public float pointCounter;

    public void Reset()
    {
        _coins = 0;
        pointCounter = 0;
        currentVisualPoints = 0;
        coinsText.text = string.Empty;
        countIt = false;
    }

    /// <summary>
    /// Every enable starts with the markers hidden, so they appear only through
    /// ShowDoubleCoinsAnim.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < doubleCoinsContainer.Length; i++)
        {
            doubleCoinsContainer[i].SetActive(false);
        }
    }

    public void Initialize(int coins, bool isDoubleCoins)
    {
        this.gameObject.SetActive(true);
        this.GetComponent<Animator>().Rebind();
        this._coins = coins;
        this.countIt = false;

        if (isDoubleCoins)
        {
            LeanTween.delayedCall(0.3f, ShowDoubleCoinsAnim);
        }
        else
        {
            for (int i = 0; i < doubleCoinsContainer.Length; i++)
            {
                doubleCoinsContainer[i].SetActive(false);
            }
        }
    }

    private void ShowDoubleCoinsAnim()
    {
        for (int i = 0; i < doubleCoinsContainer.Length; i++)
        {
            // Cancelling a running scale tween lets a replay start cleanly from zero scale.
            if (LeanTween.isTweening(doubleCoinsContainer[i]))
            {
                LeanTween.cancel(doubleCoinsContainer[i]);
            }
            doubleCoinsContainer[i].transform.localScale = Vector3.zero;
            doubleCoinsContainer[i].SetActive(true);
            LeanTween.scale(doubleCoinsContainer[i], Vector3.one, 1f).setEaseOutBack();
        }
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
        // With a zero target, "0" is shown and the else branch below ends counting in the same
        // frame.
        if (this._coins == 0)
        {
            this.coinsText.text = "0";
        }
        if (this.currentVisualPoints < this._coins)
        {
            // The speed is four times the remaining amount per second, clamped to 5..150000.
            // Example: target 100 from 0 starts at 400/s and slows near the end, but never below
            // 5/s, so the last coins still arrive.
            this.pointCounter += Time.deltaTime * Mathf.Clamp((this._coins - this.pointCounter) * 4f, 5f, 150000f);
            if (this.pointCounter > this._coins)
            {
                this.pointCounter = this._coins;
            }
            if (Mathf.FloorToInt(this.pointCounter) != this.currentVisualPoints)
            {
                this.currentVisualPoints = Mathf.FloorToInt(this.pointCounter);
                this.coinsText.text = string.Format("+{0}", this.currentVisualPoints);
                return;
            }
        }
        else
        {
            // Clearing countIt makes RunCollect fire only once per StartCountingCoins.
            this.countIt = false;
            Game.Popups.GetPopup<PopupResult>().RunCollect();
        }
    }

    public void StartCountingCoins()
    {
        this.countIt = true;
    }
}
