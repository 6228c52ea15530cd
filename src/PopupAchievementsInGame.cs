/*
 * In-game popup that, as it starts opening, fades the game HUD out and queues achievement entries
 * that are collected but not claimed, sorted by id and then level. Once opened it waits half a
 * second and hands entries one at a time to two alternating templates. When the queue is empty it
 * closes itself and opens the results popup.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class PopupAchievementsInGame : Popup 
{
#pragma warning disable 0649

	[Space]
	public Transform			AniamationParent;
	public Transform			CoinAnimationFinish;

	// Achievements waiting to be processed
	private List<AchievementSingleData> dataToProcess;

	public 			AchievementAfterGame[]	Templates;

	private 		int 					templatesIndex = 0;

	protected override void OnOpenFinished()
    {
        base.OnOpenFinished();

        // Only the first entry is started here; each further entry needs another
        // StartNewAchievement call.
        templatesIndex = 0;

		//give time to show latest modification
		LeanTween.delayedCall(.5f, StartNewAchievement);
    }

	public void StartNewAchievement()
	{
		if (dataToProcess.Count > 0)
		{
			Templates[templatesIndex].StartStatAnim(dataToProcess[0]);
			templatesIndex++;
			// The index cycles 0, 1, 0, 1, so only the first two templates receive entries.
			if (templatesIndex >= 2) templatesIndex = 0;
			dataToProcess.RemoveAt(0);
		}
		else
		{
			LeanTween.delayedCall(.5f, ReturnAway);
		}
	}

	private void ReturnAway()
	{
		Game.Popups.CloseAchievementsInGame();
		Game.Popups.OpenResult();
	}
	
	protected override void OnOpenStarted()
    {
        base.OnOpenStarted();

		Game.HUD.GameHud.SetAlphaSlowly(0);

		for(int i = 0; i < Templates.Length; i++)
        {
			Templates[i].gameObject.SetActive(false);
        }

		if (dataToProcess == null)
			dataToProcess = new List<AchievementSingleData>();
        else
         	dataToProcess.Clear ();

		// The query result replaces the list, so the queue holds exactly the current unclaimed
		// entries in id, then level order.
		dataToProcess = Game.Manager.Data.AchievementData.data.Where(m => m.state == AchievementState.CollectedButNotClaimed).OrderBy(n => n.Id).ThenBy(n => n.Level).ToList();
    }

	/// <summary>
	/// Checks the same state the queue uses, so true means opening will have at least one entry to
	/// show.
	/// </summary>
	public bool HasSomethingNew() => Game.Manager.Data.AchievementData.data.Count(m => m.state == AchievementState.CollectedButNotClaimed) > 0;
}
