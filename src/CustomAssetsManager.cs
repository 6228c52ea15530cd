/*
 * Asset holding shared UI materials, sprites, texts and timing values, with helpers that pick a
 * random tip or animation start time and look up powerup icons.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "[Container]CustomAssets", menuName = "Data/Containers/CustomAssets", order = 7)]
public class CustomAssetsManager : ScriptableObject
{
    public Material UiGrayscale;
    public RatingTemplate[] RatingTemplates;

    public string[] butcherChatTexts;

    public float[] CustomAnimationStartTimes;

    public string[] UsefullLoadingTips;
    public PowerupIconContainer[] PowerupIcons;
    public Sprite SoundGreen;
    public Sprite SoundGray;
    public Sprite MusicGreen;
    public Sprite MusicGray;
    public List<string> ContinuationTexts;


    /// <summary>
    /// Random.Range with ints excludes the maximum, so the index always falls between 0 and
    /// Length-1. An empty array makes the index access throw.
    /// </summary>
    public string GetRandomUsefullTip()
    {
        return UsefullLoadingTips[Random.Range(0, UsefullLoadingTips.Length)];
    }

    
    public float GetRandomAnimationStartTime()
    {
        return CustomAnimationStartTimes[Random.Range(0, CustomAnimationStartTimes.Length)];
    }

    /// <summary>
    /// Returns the first entry whose type matches. With no match it falls back to the first entry,
    /// which throws on an empty array.
    /// </summary>
    public PowerupIconContainer GetPowerupContainer(PowerupType type)
    {
        for (int i = 0; i < PowerupIcons.Length; i++)
        {
            if (PowerupIcons[i].type == type)
            {
                return PowerupIcons[i];
            }
        }
        return PowerupIcons[0];
    }
}
