/*
 * Queues on-screen messages and plays them one at a time, on either a plain text panel or an
 * achievement panel with an image. DoCompletedAchievement, DoTutorialText, DoRoomRatingText,
 * DoSpeedUpText and PowerupActivated only append TextAnimation entries. Whenever no animation is
 * running, Update hands the head of the queue to DoAnimation, which sets the text and restarts the
 * panel's Animator. animationIsRunning stays true until OnCompleted is called, so the queue waits
 * until then. The Go and Try Again animators are played directly, outside the queue.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GameNotificationCtrl : MonoBehaviour
{
    public TextMeshProUGUI normalText;
    public GameObject normalTextPivot;

    public TextMeshProUGUI achievementText;
    public Image achiementImage;
    public GameObject achievementPivot;

    public List<TextAnimation> listOfMessages;

    /// <summary>
    /// Gate for Update: set by DoAnimation and cleared only by OnCompleted.
    /// </summary>
    private bool animationIsRunning = false;
    private bool lastAnimIsAchievement = false;

    public Animator GoAnimation;
    public Animator TryAgainAnimation;

    private void OnEnable()
    {
        // Clearing on enable drops messages queued while the object was inactive, when Update was
        // not running. Both panels then start hidden until DoAnimation shows one.
        if (listOfMessages != null)
        {
            listOfMessages.Clear();
        }

        normalTextPivot.SetActive(false);
        achievementPivot.SetActive(false);


    }
    private void Update()
    {
        if (!animationIsRunning)
        {
            // At most one message starts per frame, and only after the previous one reported
            // completion. The head is read before it is removed.
            if (listOfMessages != null && listOfMessages.Count > 0)
            {
                Debug.Log("Starting new in update loop");
                DoAnimation(listOfMessages[0].text, listOfMessages[0].color, listOfMessages[0].isAchievement, listOfMessages[0].img);
                listOfMessages.RemoveAt(0);
            }
        }
    }

    private void Awake()
    {
        listOfMessages = new List<TextAnimation>();
    }

    public void DoCompletedAchievement(AchievementSingleData achievement)
    {
        Debug.Log("Adding completion notif");

        // A null result here, from an id with no matching achievement data, throws on
        // achievementData.Name.
        AchievementData achievementData = Game.Popups.GetPopup<PopupAchievements>().GetById(achievement.Id);

        string text = string.Format("{0}", achievementData.Name);

        listOfMessages.Add(new TextAnimation(text, Color.white, true, achievementData.image));
    }

    public void DoTutorialText(string text, Color color)
    {
        listOfMessages.Add(new TextAnimation(text, color, false));
    }
    /// <summary>
    /// Queues a message and returns 0.35 only for 95 points or more; below that nothing is queued
    /// and 0 is returned. Example: 96 picks one random rating template and returns 0.35.
    /// </summary>
    public float DoRoomRatingText(int points)
    {
        float durationChange = 0.0f;

        string text = string.Empty;
        Color col = Color.white;

        if (points >= 95)
        {
            // Random.Range with int bounds excludes the upper bound, so the index stays within the
            // template array.
            int randomIndex = UnityEngine.Random.Range(0, Game.Manager.CustomAssets.RatingTemplates.Length);
            text = Game.Manager.CustomAssets.RatingTemplates[randomIndex].Text;
            col = Game.Manager.CustomAssets.RatingTemplates[randomIndex].color;
            durationChange += 0.35f;
            Debug.Log("Adding rating notif");
            listOfMessages.Add(new TextAnimation(text, col, false, null));
        }

        return durationChange;

    }

    public void DoSpeedUpText()
    {
        Debug.Log("Adding speedup notif");

        listOfMessages.Add(new TextAnimation("Speed Up!", Color.red, false, null));
    }

    public void PowerupActivated(PowerupType type)
    {
        switch (type)
        {
            case PowerupType.Magnet:
                Debug.Log("Adding activation notif");

                listOfMessages.Add(new TextAnimation("MAGNET ACTIVATED!", new Color(1.0f, 1.0f, 0.25f, 1.0f), false));
                break;
            case PowerupType.Shield:
                Debug.Log("Adding activation notif");


                listOfMessages.Add(new TextAnimation("SHIELD ACTIVATED!", new Color(0.0f, 0.95f, 0.0f, 1.0f), false));
                break;
            case PowerupType.IceBlock:
                Debug.Log("Adding activation notif");


                listOfMessages.Add(new TextAnimation("ICE BLOCK ACTIVATED!", new Color(0.0f, 0.5f, 1.0f, 1.0f), false));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Update calls this for queued entries. Calling it directly bypasses the queue and restarts
    /// whichever panel it uses.
    /// </summary>
    public void DoAnimation(string text, Color textColor, bool isAchievment,Sprite img = null)
    {
        animationIsRunning = true;
        lastAnimIsAchievement = isAchievment;

        GameObject transformToUse = null;
        TextMeshProUGUI textToUse = null;

        // Only the achievement panel takes the sprite; img is ignored for plain text.
        if(isAchievment)
        {
            textToUse = achievementText;
            transformToUse = achievementPivot;
            achiementImage.sprite = img;
        }
        else
        {
            textToUse = normalText;
            transformToUse = normalTextPivot;
        }

        textToUse.text = text;
        textToUse.color = textColor;

        Vector3 temp = transformToUse.transform.localPosition;
        // x is reset to 1000 each time, so every message starts from the same position before its
        // Animator restarts.
        temp.x = 1000;
        transformToUse.transform.localPosition = temp;

        if (!transformToUse.activeSelf)
        {
            transformToUse.SetActive(true);
        }
        if (!textToUse.gameObject.activeSelf)
        {
            textToUse.gameObject.SetActive(true);
        }

        // Rebind resets the panel's Animator to its default state, which replays the message
        // animation.
        transformToUse.GetComponent<Animator>().Rebind();
    }

    public void OnCompleted()
    {
        animationIsRunning = false;
    }

    public void DoGoAniamtion()
    {
        print("DoingGO");

        if (!GoAnimation.gameObject.activeSelf)
        {
            GoAnimation.gameObject.SetActive(true);
        }
        GoAnimation.Rebind();
        GoAnimation.Play("GameGo");
        Game.Audio.PlayGoText();

    }
    /// <summary>
    /// Uses the GameGo state name on its own animator and plays no sound.
    /// </summary>
    public void DoTryAgainAniamtion()
    {

        if (!TryAgainAnimation.gameObject.activeSelf)
        {
            TryAgainAnimation.gameObject.SetActive(true);
        }
        TryAgainAnimation.Rebind();
        TryAgainAnimation.Play("GameGo");


    }
}

/// <summary>
/// One queued message; img is used only when isAchievement is true.
/// </summary>
[System.Serializable]
public class TextAnimation
{
    public string text;
    public Color color;
    public bool isAchievement;
    public Sprite img;

    public TextAnimation(string t,Color c, bool achievment, Sprite i = null)
    {
        this.text = t;
        this.color = c;
        isAchievement = achievment;
        img = i;
    }
}
