/*
 * Pooled flying-coin animations for the UI. Awake fills a stack with 10 inactive coins; GetCoin
 * pops one or creates a new coin when the stack is empty, and ReturnCoin resets a coin and pushes
 * it back. Both spawn coroutines launch between 5 and 25 coins 0.075 s apart and give each one a
 * start offset in [0,1). DelayedSpawn can also add the real coin amount after 1 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAnimationCoins : MonoBehaviour
{
	public GameObject CoinPrefab;

	public Transform CenteredTransform;

	public Transform CenterStart;

	public Stack<CoinAnimationItem> PrefabCollection;

	private AudioSourcePlayer specialSound;

	private void Awake ()
	{
		PrefabCollection = new Stack<CoinAnimationItem>();
		for (int i = 0; i < 10; i++)
		{
			GameObject coinObject = UnityEngine.Object.Instantiate(CoinPrefab);
			coinObject.transform.SetParent(base.transform);
			CoinAnimationItem coin = coinObject.GetComponent<CoinAnimationItem>();
			// hasReturnedToPapa is true while a coin is in the pool and false while it is out.
			coin.hasReturnedToPapa = true;
			coinObject.SetActive(false);
			PrefabCollection.Push(coin);
		}
	}

	public void ReturnCoin (CoinAnimationItem item)
	{
		item.Reset();
		item.hasReturnedToPapa = true;
		// A returned coin goes back on the stack, so the pool can grow past 10 when extra coins
		// were created.
		item.gameObject.SetActive(false);
		PrefabCollection.Push(item);
	}

	public CoinAnimationItem GetCoin ()
	{
		if (PrefabCollection.Count > 0)
		{
			// A popped coin stays inactive, while a freshly created coin is activated here.
			CoinAnimationItem coinAnimationItem = PrefabCollection.Pop();
			coinAnimationItem.hasReturnedToPapa = false;
			return coinAnimationItem;
		}
		CoinAnimationItem coin = UnityEngine.Object.Instantiate(CoinPrefab).GetComponent<CoinAnimationItem>();
		coin.hasReturnedToPapa = false;
		coin.transform.SetParent(base.transform);
		coin.gameObject.SetActive(true);
		return coin;
	}

	public void RunCoinAnimation (int coinAmount)
	{
		StartCoroutine(DelayedSpawn(coinAmount, null, true));
	}

	public void RunNewCoinAnimation (int coins, Transform parent, Vector3 startPos, Vector3 endPos)
	{
		StartCoroutine(DelayedSpawnNew(coins, parent, startPos, endPos));
	}

	private void Start ()
	{
		specialSound = Game.Audio.GetAudioSourcePlayer("CoinUi");
	}

	private IEnumerator DelayedSpawnNew (int coinAmount, Transform parent, Vector3 startPos, Vector3 endPos)
	{
		// Example: 120 coins gives 12 flying coins; 30 gives the minimum 5; 400 gives the maximum
		// 25.
		int totalToRun = (int)Mathf.Clamp(coinAmount / 10f, 5f, 25f);
		for (int i = 0; i < totalToRun; i++)
		{
			// Offset i/total: with 5 coins it is 0, 0.2, 0.4, 0.6, 0.8.
			float koeficent = 1f / totalToRun * i;
			specialSound.Play();
			// Coins come from the shared Game.Overlay.CoinAnimations pool, not necessarily this
			// instance.
			CoinAnimationItem coin = Game.Overlay.CoinAnimations.GetCoin();
			coin.RunAchievementCollectLogic(parent, startPos, endPos, koeficent);
			yield return new WaitForSeconds(0.075f);
		}
	}

	public void RunCoinAnimation (int coinAmount, Transform startingPoint, bool addRealValue = true)
	{
		StartCoroutine(DelayedSpawn(coinAmount, startingPoint, addRealValue));
	}

	private IEnumerator DelayedSpawn (int coinAmount, Transform startingPoint, bool addRealValue = true)
	{
		if (addRealValue)
		{
			// The real coins are added after 1 s, separately from the animation.
			LeanTween.delayedCall(1f, new Action(delegate
			{
				Game.Manager.AddCoins(coinAmount);
			}));
		}
		if (startingPoint == null)
		{
			// A null start point falls back to CenterStart; the coins always fly to
			// CenteredTransform.
			startingPoint = CenterStart;
		}
		int totalToRun = (int)Mathf.Clamp(coinAmount / 10f, 5f, 25f);
		for (int i = 0; i < totalToRun; i++)
		{
			float koeficent = 1f / totalToRun * i;
			specialSound.Play();
			CoinAnimationItem coin = Game.Overlay.CoinAnimations.GetCoin();
			coin.RunAchievementCollectLogic(base.transform, startingPoint.position, CenteredTransform.position, koeficent);
			yield return new WaitForSeconds(0.075f);
		}
	}
}
