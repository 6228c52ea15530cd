/*
 * Turns the Escape key and touch gestures into game events. Each frame a released Escape key
 * raises AndroidBackButtonPressed, and only after that is touch input ignored while the pointer is
 * over UI. A touch that begins records its start position and time in fields kept across frames.
 * All touches in a frame share that single start record. When a touch ends or holds still, a quick
 * enough and long enough move is reduced to its dominant axis and raised once through OnSwipe as
 * Right, Left, Up or Bottom.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// Control system
public class InputCtrl : MonoBehaviour
{
    private Vector2 fingerStartPos = Vector2.zero;  //Screen position of first touch
    private float fingerStartTime;                  //Time of first touch
    /// <summary>
    /// Set when a touch begins and cleared on cancel or once a swipe fires, so one gesture raises
    /// at most one OnSwipe.
    /// </summary>
    private bool isSwipe;

    /// <summary>
    /// Screen pixels, compared with the distance between touch positions.
    /// </summary>
    private float minSwipeDist = 50f;
    /// <summary>
    /// Seconds, compared with the Time.time difference since the touch began.
    /// </summary>
    private float maxSwipeTime = 0.5f;

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Game.Events.AndroidBackButtonPressed != null)
                Game.Events.AndroidBackButtonPressed();
        }

        // Checked after Escape so the back button still works while the pointer is over UI.
        if (EventSystem.current.IsPointerOverUIObject())
            return; //prevent input throught-UI-click

        if (Input.touchCount > 0)
        {
            foreach (var touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        this.isSwipe = true;
                        this.fingerStartTime = Time.time;
                        this.fingerStartPos = touch.position;
                        break;

                    case TouchPhase.Canceled:
                        this.isSwipe = false;
                        break;

                    case TouchPhase.Ended:
                    // Stationary is handled like Ended, so a fast move can fire while the finger
                    // is still down.
                    case TouchPhase.Stationary:
                        var gestureTime = Time.time - this.fingerStartTime;
                        var gestureDist = (touch.position - this.fingerStartPos).magnitude;

                        // For example, a touch from (100,100) to (180,120) after 0.3 s moves about
                        // 82.5 px in under 0.5 s, so it counts as a swipe.
                        if (this.isSwipe && gestureTime < this.maxSwipeTime && gestureDist > this.minSwipeDist)
                        {
                            this.isSwipe = false;
                            Vector2 direction = touch.position - this.fingerStartPos;
                            Vector2 swipeType = Vector2.zero;

                            // Direction (80,20) has the larger x, giving (1,0) and Right. Equal x
                            // and y fall to the vertical branch.
                            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                swipeType = Vector2.right * Mathf.Sign(direction.x);
                            }
                            else
                            {
                                swipeType = Vector2.up * Mathf.Sign(direction.y);
                            }

                            // Mathf.Sign never returns zero, so swipeType is a unit axis vector
                            // and exactly one of the two blocks below raises an event.
                            if (swipeType.x != 0.0f)
                            {
                                if (swipeType.x > 0.0f)
                                {
                                    if (Game.Events.OnSwipe != null)
                                        Game.Events.OnSwipe(Direction.Right);
                                }
                                else
                                {
                                    if (Game.Events.OnSwipe != null)
                                        Game.Events.OnSwipe(Direction.Left);
                                }
                            }

                            if (swipeType.y != 0.0f)
                            {
                                if (swipeType.y > 0.0f)
                                {
                                    if (Game.Events.OnSwipe != null)
                                        Game.Events.OnSwipe(Direction.Up);
                                }
                                else
                                {
                                    if (Game.Events.OnSwipe != null)
                                        Game.Events.OnSwipe(Direction.Bottom);
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
}
