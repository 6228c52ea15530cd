/*
 * Achievements popup that, on Start, instantiates one Achievement view under a parent for each
 * configured AchievementData and keeps the views in a list. It forwards the base popup's
 * open-started and open-finished hooks to every child view.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PopupAchievements : Popup 
{
#pragma warning disable 0649

	public Transform AchievementParent;
	public GameObject AchievementPrefab;

	[Header("Achievement data")]
	public List<AchievementData> AllAchievements;
	public List<Achievement> AllVisualAchievements;

	protected override void Awake()
	{
		base.Awake();
		AllVisualAchievements = new List<Achievement>();
	}

	void Start() 
	{
		Initialize();
	}

	// Initialize & Instantiates achievements
	public void Initialize()
	{
		// Views are created in the order of AllAchievements, and each gets its data before being
		// added to the list.
		for (int i = 0; i < AllAchievements.Count; i++)
		{
			GameObject NewAchievement = Instantiate(AchievementPrefab);
			NewAchievement.transform.SetParent(AchievementParent, false);
			Achievement achievement = NewAchievement.GetComponent<Achievement>();
			achievement.Initialize(AllAchievements[i]);
			AllVisualAchievements.Add(achievement);
		}
	}

	public AchievementData GetById(int id)
	{
        // First throws InvalidOperationException when no entry has the id; with duplicate ids the
        // earliest entry wins.
        return AllAchievements.First(m => m.id == id);
	}

	protected override void OnOpenStarted()
    {
        base.OnOpenStarted();

		// Walks the parent's children rather than the list, so every child under the parent must
		// have an Achievement component.
		for (int i = 0; i < AchievementParent.childCount; i++)
		{
			AchievementParent.GetChild(i).GetComponent<Achievement>().OnOpenStarted();
		}
	}

	protected override void OnOpenFinished()
	{
		base.OnOpenFinished();

		for (int i = 0; i < AchievementParent.childCount; i++)
		{
			AchievementParent.GetChild(i).GetComponent<Achievement>().OnOpenFinished();
		}
	}

	public void CloseThisWind()
	{
		Game.Popups.CloseAchievements();
	}
}
