/*
 * Holds one daily-reward slot, storing its collection time as a string and converting it to and
 * from DateTime through a property.
 */
using System;

[Serializable]
public class DailyRewardDataContainer
{
    public int Index;

    public string collectedDate;

    public bool isCollected;

    public DailyRewardDataContainer()
    {
        Index = 0;
        CollectedDate = DateTime.Now;
        isCollected = false;
    }

    public DateTime? CollectedDate
    {
        get => Convert.ToDateTime(collectedDate);

        set => collectedDate = value.ToString();
    }
}
