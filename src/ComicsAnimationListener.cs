/*
 * Receives Animator events from the comic animation. It closes the comic through PopupComics when
 * the finish event fires and plays the tutorial swipe and bump sounds. Two handlers have empty
 * bodies.
 */
using UnityEngine;


public class ComicsAnimationListener : MonoBehaviour
{
    public PopupComics comic;

    public void OnComicsFinished()
    {
        this.comic.CloseComicByAnimator();
    }

    public void OnComicsMainFinished()
    {
    }

    private void OnDisable()
    {
        this.StopButtonAnim();
    }

    public void StopButtonAnim()
    {
    }

    public void PlaySwoosh()
    {
        Game.Audio.PlayTutorialSwipe1();
    }

    public void PlaySwoosh2()
    {
        Game.Audio.PlayTutorialSwipe2();
    }

    public void PlayButtonBump()
    {
        Game.Audio.PlayTutorialBump();
    }
}
