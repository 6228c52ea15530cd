using UnityEngine;

/// <summary>
/// The swipe hint of the game tutorial, pointing the way out of the current room; it shows only
/// while the run's tutorial is active.
/// </summary>
public class TutorialCtrl : MonoBehaviour
{
	public GameObject TutorialHint;
	public DirectionArrowCtrl Arrow;
	public bool tutorialIsActive;

	public void TryShowTutorial()
	{
		if (!Game.EnvironmentGame.tutorialIsActive)
		{
			return;
		}
		tutorialIsActive = true;
		TutorialHint.SetActive(true);
		Arrow.ChangedDirection(Game.EnvironmentGame.RoomController.PrimaryRoom.NextDirection);
	}

	public void HideTutorial()
	{
		tutorialIsActive = false;
		TutorialHint.SetActive(false);
	}
}
