/*
 * Animates one pooled coin flying from a start point to an end point in world space, then hands it
 * back to Game.Overlay.CoinAnimations. RunAchievementCollectLogic sets up the flight and starts
 * it. Update then advances a 0-to-1 timer, moves along a straight line bent sideways by a curve,
 * spins and shrinks the coin. At the end it plays the "CoinUi" sound and returns the coin.
 * Disabling a coin whose hasReturnedToPapa is false also returns it to the pool.
 */
using UnityEngine;

public class CoinAnimationItem : MonoBehaviour
{
    private void Awake()
    {
        this.runAchievementCoinCollect = false;
    }

    private void Start()
    {
        this.specialSound = Game.Audio.GetAudioSourcePlayer("CoinUi");
    }

    private void Update()
    {
        if (this.runAchievementCoinCollect)
        {
            // The timer moves at 0.85 per second until 0.75, then at 1.25. Example: 0.75 / 0.85 ≈
            // 0.88 s, plus 0.25 / 1.25 = 0.2 s, makes about 1.08 s per flight.
            this._timer += Time.deltaTime * ((this._timer <= 0.75f) ? 0.85f : 1.25f);
            if (this._timer >= 1f)
            {
                this.specialSound.Play();
                this.runAchievementCoinCollect = false;
                Game.Overlay.CoinAnimations.ReturnCoin(this);
                return;
            }
            Vector3 position = Vector3.Lerp(this._startPos, this._endPos, this._timer);
            // The curve value at the current timer, times the flight's coefficient, pushes the
            // coin left of the straight path.
            position.x -= Game.Constants.achievementCoinCurve.Evaluate(this._timer) * this.koeficentNew;
            base.transform.position = position;
            // Spin and shrink use fixed amounts per frame, not per second.
            base.transform.RotateAround(Vector3.forward, -0.1f);
            // Shrinks by 0.001 each frame but never below 0.5.
            if (base.transform.localScale.x > 0.5f)
            {
                float scale = base.transform.localScale.x - 0.001f;
                base.gameObject.transform.localScale = new Vector3(scale, scale, scale);
            }
        }
    }

    public void RunAchievementCollectLogic(Transform parent, Vector3 startPos, Vector3 endPos, float koeficent)
    {
        // koeficent picks a point between 0.25 and Game.Constants.curveCoeficent. Mathf.Lerp
        // clamps it to 0..1, so 0 gives 0.25 and 1 gives the constant.
        this.koeficentNew = Mathf.Lerp(0.25f, Game.Constants.curveCoeficent, koeficent);
        base.transform.localEulerAngles = Vector3.zero;
        // worldPositionStays is false, and the next line then places the coin at startPos in world
        // space.
        base.transform.SetParent(parent, false);
        base.transform.position = startPos;
        base.transform.localScale = Vector3.one;
        base.gameObject.SetActive(true);
        this._endPos = endPos;
        this._startPos = startPos;
        this.runAchievementCoinCollect = true;
        this._timer = 0f;
    }

    public void Reset()
    {
        this.runAchievementCoinCollect = false;
        base.transform.localScale = Vector3.one;
    }

    private void OnDisable()
    {
        if (!this.hasReturnedToPapa)
        {
            Game.Overlay.CoinAnimations.ReturnCoin(this);
        }
    }

    public bool runAchievementCoinCollect;

    public bool hasReturnedToPapa;

    private AudioSourcePlayer specialSound;
    private Vector3 _endPos;
    private Vector3 _startPos;
    private float _timer;
    private float koeficentNew;
}
