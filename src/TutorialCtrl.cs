using UnityEngine;

/// <summary>
/// The swipe hint of the game tutorial; it shows only while the run's tutorial is active.
/// </summary>
public class TutorialCtrl : MonoBehaviour
{
	public GameObject TutorialHint;
	public bool tutorialIsActive;

	public void TryShowTutorial()
	{
		if (!Game.EnvironmentGame.tutorialIsActive)
		{
			return;
		}
		tutorialIsActive = true;
		TutorialHint.SetActive(true);
	}

	public void HideTutorial()
	{
		tutorialIsActive = false;
		TutorialHint.SetActive(false);
	}
}
