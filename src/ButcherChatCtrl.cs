/*
 * Shows the butcher's speech bubble with a line of text, plays his voice and triggers an Animator
 * state, then hides the bubble on its own. Awake stores the image's and text box's starting local
 * positions, which every later slide-in or snap-back returns to. ShowMessage either slides both
 * pieces in from the left or snaps them into place. It then starts a 3 s tween on this object that
 * ends in DisableChatWindow. That method slides both pieces off to the right and deactivates the
 * container when the image's slide finishes. The Christmas theme swaps in a different voice clip.
 */
using UnityEngine;
using TMPro;


public class ButcherChatCtrl : MonoBehaviour
{
    public TextMeshProUGUI text;
    public GameObject textContaienr;
    public GameObject butcherImage;
    public GameObject container;
    public Animator butcherAnimator;

    private Vector3 originImagePos;
    private Vector3 originTextPos;

    /// <summary>
    /// Must run before any tween moves these RectTransforms, or the stored origins would be
    /// mid-slide positions.
    /// </summary>
    void Awake()
    {
        this.originImagePos = this.butcherImage.GetComponent<RectTransform>().localPosition;
        this.originTextPos = this.textContaienr.GetComponent<RectTransform>().localPosition;
    }

    public void ShowWhileCatch()
    {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length-1. The texts array needs at least one entry, or indexing throws.
        this.ShowMessage(Game.Manager.CustomAssets.butcherChatTexts[Random.Range(0, Game.Manager.CustomAssets.butcherChatTexts.Length)], true, "Angry");
    }
    public void ShowCatchedByButcher()
    {
        this.ShowMessage("HAHA! Got you now!", false, "Angry");
    }
    public void ShowWhoDidThis()
    {
        this.ShowMessage("Who did this!", false, "Suprised");
    }
    public void ShowCatchedByObstacle()
    {
        this.ShowMessage("That was foolish of you!", false, "Angry");
    }

    public void ShowStartMessage()
    {
        ShowMessage("Darn, one of my pigs is missing!", true, "Suprised");
    }

    public void ShowFirstAppearanceMessage()
    {
        ShowMessage("Here you are!", true, "Angry");
    }

    public void ShowObstacleMessage()
    {
        ShowMessage("You will never defeat this trap!", true, "Angry");
    }

    public void ShowObstacleDefeatedMessage()
    {
        ShowMessage("Impossible!", true, "Suprised");
    }

    /// <summary>
    /// Cancels this object's pending tweens, meaning the 3 s hide timer, so a new message restarts
    /// its own timer, and the image's and text's slides, so an earlier slide-out cannot hide it.
    /// </summary>
    private void ShowMessage(string txt, bool showAnim, string animButcher)
    {
        LeanTween.cancel(gameObject);
        LeanTween.cancel(butcherImage);
        LeanTween.cancel(textContaienr);
        this.text.text = txt;
        container.SetActive(true);

        if (showAnim)
        {
            // The start position keeps the origin's y and z and only moves x to -400, left of the
            // resting spot.
            Vector3 v = this.originImagePos;
            v.x = -400;
            this.butcherImage.GetComponent<RectTransform>().localPosition = v;
            // The image starts 0.2 s after the text and takes 0.4 s, so it lands at 0.6 s while
            // the text lands at 0.4 s.
            LeanTween.moveX(this.butcherImage.GetComponent<RectTransform>(), originImagePos.x, 0.4f).setEaseInCirc().setDelay(0.2f);
            v = this.originTextPos;
            v.x = -400;
            this.textContaienr.GetComponent<RectTransform>().localPosition = v;
            LeanTween.moveX(this.textContaienr.GetComponent<RectTransform>(), originTextPos.x, 0.4f).setEaseInCirc();
            // The 0.4 s matches the text's slide, so the voice and the expression start as the
            // text box arrives.
            LeanTween.delayedCall(0.4f, obj =>
            {
                if (Game.Manager.Session.gameTheme != GameTheme.Christmas)
                {
                    Game.Audio.PlayAudio("ButcherVoice");
                }
                else
                {
                    Game.Audio.PlayAudio("ButcherVoiceChristmas");
                }
                
                // Rebind returns the Animator to its default state, so the trigger plays from the
                // start even if an earlier expression was still running.
                butcherAnimator.Rebind();
                butcherAnimator.SetTrigger(animButcher);
            });
        }
        else
        {
            if (Game.Manager.Session.gameTheme != GameTheme.Christmas)
            {
                Game.Audio.PlayAudio("ButcherVoice");
            }
            else
            {
                Game.Audio.PlayAudio("ButcherVoiceChristmas");
            }
            
            // Without the slide, both pieces snap to their origins, because a previous
            // DisableChatWindow may have left them at x = 1500.
            butcherImage.GetComponent<RectTransform>().localPosition = originImagePos;
            textContaienr.GetComponent<RectTransform>().localPosition = originTextPos;
            butcherAnimator.Rebind();
            butcherAnimator.SetTrigger(animButcher);

        }

        // A 0-to-3 value tween over 3 s serves only as a timer. Because it is registered on
        // gameObject, the cancel at the top of ShowMessage removes it when a newer message
        // arrives.
        LeanTween.value(gameObject, 0, 3, 3).setOnComplete(() =>
        {
            this.DisableChatWindow();
        });
    }

    private void DisableChatWindow()
    {
        // Only the image's tween calls disable, after its 0.2 s delay plus 0.45 s, so the
        // container turns off about 0.65 s after hiding starts, once both pieces are off screen.
        LeanTween.moveX(butcherImage.GetComponent<RectTransform>(), 1500, 0.45f).setEaseInBack().setDelay(0.2f) .setOnComplete(this.disable);
        LeanTween.moveX(textContaienr.GetComponent<RectTransform>(), 1500, 0.45f).setEaseInBack();
    }

    void disable()
    {
        this.container.SetActive(false);
    }
}
