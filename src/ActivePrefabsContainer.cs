using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instances of the session's characters and pools of the pieces rooms borrow: obstacles, coins,
/// pickups, corner props, exit signs, the cage drop and the meat pieces. A returned piece is
/// deactivated and parented back here.
/// </summary>
public class ActivePrefabsContainer : MonoBehaviour
{
	public PrefabManager Prefabs;

	public List<Character> AllCharacters;
	public List<Obstacle> AllObstacles;
	public Dictionary<string, ParticleEffect> AllParticleEffects;
	public List<GameObject> AllShortProps;

	private List<ElementCoin> coins = new List<ElementCoin>();
	private List<Element> elements = new List<Element>();
	private List<GameObject> exitSigns = new List<GameObject>();
	private List<GameObject> meat;
	private GameObject cageDrop;

	/// <summary>
	/// Creates one instance of each character of the session's theme and of each effect.
	/// </summary>
	public void Initialize()
	{
		AllCharacters = new List<Character>();
		AllObstacles = new List<Obstacle>();
		AllShortProps = new List<GameObject>();
		AllParticleEffects = new Dictionary<string, ParticleEffect>();

		foreach (Character character in Prefabs.GetCharacterDataByTheme(Game.Manager.Session.gameTheme).Prefabs.Characters)
			AllCharacters.Add(Instantiate(character, transform));

		foreach (EffectContainer effect in Prefabs.GameEffects)
			AllParticleEffects[effect.name] = Instantiate(effect.effectPrefab, transform);
	}

	/// <summary>
	/// Finds a free obstacle of type T, or creates one from the first floor prefab that has it; it
	/// stays in the pool until TakeObstacle.
	/// </summary>
	public T GetObstacle<T>() where T : Obstacle
	{
		T obstacle = AllObstacles.Find(m => m is T) as T;
		if (obstacle != null)
			return obstacle;

		foreach (FloorData floor in Game.Constants.PrefabDatabase.Floors)
		{
			foreach (GameObject prefab in floor.RoomObstacles)
			{
				if (prefab.GetComponent<T>() != null)
					return Instantiate(prefab, transform).GetComponent<T>();
			}
		}
		return null;
	}

	public void TakeObstacle(Obstacle obstacle)
	{
		AllObstacles.Remove(obstacle);
	}

	public ElementCoin GetCoin()
	{
		if (coins.Count == 0)
			return Instantiate(Prefabs.CoinPrefab, transform).GetComponent<ElementCoin>();

		ElementCoin coin = coins[coins.Count - 1];
		coins.RemoveAt(coins.Count - 1);
		return coin;
	}

	public void DisableCoin(ElementCoin coin)
	{
		PutBack(coin.gameObject);
		coins.Add(coin);
	}

	public Element GetMagnet()
	{
		return GetElement(Prefabs.MagnetPrefab);
	}

	public Element GetShield()
	{
		return GetElement(Prefabs.ShieldPrefab);
	}

	public Element GetCage()
	{
		return GetElement(Prefabs.CagePrefab);
	}

	private Element GetElement(GameObject prefab)
	{
		System.Type type = prefab.GetComponent<Element>().GetType();
		Element element = elements.Find(m => m.GetType() == type);
		if (element == null)
			return Instantiate(prefab, transform).GetComponent<Element>();

		elements.Remove(element);
		return element;
	}

	public void ReturnElement(Element element)
	{
		PutBack(element.gameObject);
		elements.Add(element);
	}

	/// <summary>
	/// Takes a random free prop; RoomShort.ReturnCorners adds it back to AllShortProps.
	/// </summary>
	public GameObject GetRandomCornersShort()
	{
		if (AllShortProps.Count == 0)
			return Instantiate(Prefabs.ShortRoomProps[Random.Range(0, Prefabs.ShortRoomProps.Count)], transform);

		int index = Random.Range(0, AllShortProps.Count);
		GameObject prop = AllShortProps[index];
		AllShortProps.RemoveAt(index);
		return prop;
	}

	/// <summary>
	/// Room.Reset deactivates the sign it used, so an inactive sign is free.
	/// </summary>
	public GameObject GetExitSign()
	{
		GameObject sign = exitSigns.Find(m => !m.activeSelf);
		if (sign == null)
		{
			sign = Instantiate(Prefabs.ExitSignPrefab, transform);
			exitSigns.Add(sign);
		}
		return sign;
	}

	public GameObject GetCageDrop()
	{
		if (cageDrop == null)
			cageDrop = Instantiate(Prefabs.CageVisualObjectPrefab, transform);

		return cageDrop;
	}

	/// <summary>
	/// The meat, wurst and bacon pieces, shown for the caller to throw.
	/// </summary>
	public List<GameObject> GetCharacterPork()
	{
		if (meat == null)
		{
			meat = new List<GameObject>();
			meat.Add(Instantiate(Prefabs.DeathMeatPrefab, transform));
			meat.Add(Instantiate(Prefabs.DeathWurstPrefab, transform));
			meat.Add(Instantiate(Prefabs.DeathBakonPrefab, transform));
		}

		for (int i = 0; i < meat.Count; i++)
			meat[i].SetActive(true);

		return meat;
	}

	public List<GameObject> GetRandomPort(int count)
	{
		List<GameObject> pieces = GetCharacterPork();
		return pieces.GetRange(0, Mathf.Min(count, pieces.Count));
	}

	public void ReturnTheMeat()
	{
		if (meat == null)
			return;

		for (int i = 0; i < meat.Count; i++)
		{
			PutBack(meat[i]);
			meat[i].GetComponent<Rigidbody>().isKinematic = true;
		}
	}

	private void PutBack(GameObject piece)
	{
		piece.SetActive(false);
		piece.transform.SetParent(transform);
	}
}
