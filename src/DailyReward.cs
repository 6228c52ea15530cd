using UnityEngine;

/// <summary>
/// One day of the daily gift. Days 1 to 4 give coins, day 5 unlocks a character.
/// </summary>
public class DailyReward : MonoBehaviour
{
	public GameObject CoolBg;
	public GameObject ParticleGlow;
	public GameObject CollectedMark;

	public void Initialize(bool isCollected)
	{
		CollectedMark.SetActive(isCollected);
		ParticleGlow.SetActive(false);
	}

	/// <summary>
	/// PopupDailyGift calls this only on today's reward, so the saved index is this reward's day.
	/// </summary>
	public void CollectReward()
	{
		GameSaveData data = Game.Manager.Data;
		DailyRewardData design = Game.Constants.BalancingData.DailyTasksDesign;
		int[] coins = { design.Day1, design.Day2, design.Day3, design.Day4 };
		int index = data.DailyRewardContainer.Index;
		if (index < coins.Length)
		{
			Game.Manager.AddCoins(coins[index]);
		}
		else
		{
			data.GetCharacter(design.Day5).isAvailable = true;
		}
		data.DailyRewardContainer.isCollected = true;
		Game.Save(data);

		LeanTween.cancel(gameObject);
		transform.localScale = Vector3.one;
		CoolBg.SetActive(false);
		Initialize(true);
	}
}
