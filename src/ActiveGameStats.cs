/*
 * Holds the stats of the current run as shared variable assets. Reset returns them to zero and
 * sets the death reason to None, going through each Value setter, so any attached events fire.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "[Container]GameStats", menuName = "Data/Containers/ActiveGameStats", order = 0)]
public class ActiveGameStats : ScriptableObject
{  
    public DeathReason ReasonForDeath;
    public IntVariable Rooms;
    public IntVariable Points;
    public IntVariable Coins;
    public IntVariable Deaths;
    public FloatVariable GameTime;
    public FloatVariable RoomTime;

    public IntVariable RoomTutorialResets;

    public void Reset()
    {
        ReasonForDeath = DeathReason.None;
        Rooms.Value = 0;
        Points.Value = 0;
        Coins.Value = 0;
        Deaths.Value = 0;
        GameTime.Value = 0;
        RoomTime.Value = 0;
        RoomTutorialResets.Value = 0;
    }
}
