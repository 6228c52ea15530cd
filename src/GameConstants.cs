/*
 * Makes the scene's balance settings reachable through a static instance assigned in Awake. Awake
 * also gathers the CoinSpot components under two parent transforms into a short list and a long
 * list. Character price, display name and ability description are looked up by character type.
 * Each lookup scans the balance data's price list and uses the first entry whose type matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameConstants : MonoBehaviour
{
    public static GameConstants Instance;


    public GameBalanceData BalancingData;

    public GamePrefabDatabase PrefabDatabase;

    /// <summary>
    /// Both lists are filled in Awake rather than in the Inspector.
    /// </summary>
    [HideInInspector] public List<CoinSpot> CoinsSpotsShort;
    [HideInInspector] public List<CoinSpot> CoinsSpotsLong;

    public Transform CoinSpotParentLong;
    public Transform CoinSpotParentShort;

    public AnimationCurve achievementCoinCurve;


    public int maxPointsPerRoom = 100;

    public int maxAdsPerGame = 3;

    [Header("Starting ease percentage of total speed")] [Range(0f, 1f)]
    public float minStartValue = 0.25f;

    public float startAccerlation = 0.025f;

    [Header("Slowest possible speed percentage of total speed")] [Range(0f, 1f)]
    public float minEndValue = 0.35f;

    public float endAccerlation = 0.015f;

    public float curveCoeficent = 1f;

    private void Awake()
    {
        // The instance is assigned only when this component wakes, so code reading it earlier sees
        // null, and a later instance replaces it.
        Instance = this;
        CoinsSpotsShort = new List<CoinSpot>();
        CoinsSpotsLong = new List<CoinSpot>();

        // Only direct children are checked, and children without a CoinSpot are skipped, so list
        // positions need not match child positions.
        for (int i = 0; i < CoinSpotParentShort.childCount; i++)
        {
            var coinSpot = CoinSpotParentShort.transform.GetChild(i).GetComponent<CoinSpot>();

            if (coinSpot != null)
            {
                CoinsSpotsShort.Add(coinSpot);
            }
        }

        for (int i = 0; i < CoinSpotParentLong.childCount; i++)
        {
            var coinSpot = CoinSpotParentLong.transform.GetChild(i).GetComponent<CoinSpot>();

            if (coinSpot != null)
            {
                CoinsSpotsLong.Add(coinSpot);
            }
        }
    }

    public int GetPriceByCharType(CharacterType t)
    {
        for (int i = 0; i < BalancingData.CharacterPrices.Count; i++)
        {
            if (BalancingData.CharacterPrices[i].type == t)
            {
                return BalancingData.CharacterPrices[i].price;
            }
        }

        // An unmatched type gets a very large price instead of an error.
        return 99999999;
    }

    public string GetNameByCharType(CharacterType t)
    {
        for (int i = 0; i < BalancingData.CharacterPrices.Count; i++)
        {
            if (BalancingData.CharacterPrices[i].type == t)
            {

                // The Christmas theme swaps in a separate name from the same entry, and every
                // other theme uses the standard name.
                if (Game.Manager.Session.gameTheme == GameTheme.Christmas)
                {
                    return BalancingData.CharacterPrices[i].christmasName;
                }
                
                return BalancingData.CharacterPrices[i].characterName;
            }
        }

        // An unmatched type yields an empty string.
        return string.Empty;
    }

    public string GetDescriptionByCharType(CharacterType t)
    {
        for (int i = 0; i < BalancingData.CharacterPrices.Count; i++)
        {
            if (BalancingData.CharacterPrices[i].type == t)
            {
                return BalancingData.CharacterPrices[i].abilityDescription;
            }
        }

        // An unmatched type yields an empty string.
        return string.Empty;
    }
}
