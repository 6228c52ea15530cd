using System;

/// <summary>
/// Position in the run: 5 rooms make a stage and 5 stages a floor, so roomInFloor runs 1 to 25.
/// </summary>
[Serializable]
public class ActiveGameRoomIndexing
{
	public const int RoomsInStage = 5;
	public const int StagesInFloor = 5;

	public int roomIndexing;
	public int stageIndexing;
	public int floorIndexing;
	public int roomInFloor;
	public int totalRoomNumber;
	public bool isTutorialIndexing;

	public void Reset(int startValue)
	{
		roomIndexing = startValue;
		stageIndexing = startValue;
		floorIndexing = startValue;
		roomInFloor = startValue;
		totalRoomNumber = startValue;
		isTutorialIndexing = false;
	}

	public void IncreaseIndex()
	{
		totalRoomNumber++;
		roomInFloor++;
		roomIndexing++;

		if (roomIndexing > RoomsInStage)
		{
			roomIndexing = 1;
			stageIndexing++;

			if (stageIndexing > StagesInFloor)
			{
				stageIndexing = 1;
				floorIndexing++;
				roomInFloor = 1;
			}
		}
	}
}
