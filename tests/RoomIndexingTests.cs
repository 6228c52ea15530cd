/*
 * Checks how ActiveGameRoomIndexing counts rooms, stages and floors from its reset onward.
 */
using Xunit;

public class RoomIndexingTests
{
	[Fact]
	public void FiveRoomsMakeAStageAndFiveStagesAFloor()
	{
		ActiveGameRoomIndexing indexing = new ActiveGameRoomIndexing();
		indexing.Reset(1);
		// Twenty-four steps after Reset(1) reach the 25th room. One more step rolls over to floor
		// 2, while the total keeps counting to 26.
		for (int i = 0; i < 24; i++)
			indexing.IncreaseIndex();
		Assert.Equal((1, 5, 5, 25, 25), (indexing.floorIndexing, indexing.stageIndexing, indexing.roomIndexing, indexing.roomInFloor, indexing.totalRoomNumber));

		indexing.IncreaseIndex();
		Assert.Equal((2, 1, 1, 1, 26), (indexing.floorIndexing, indexing.stageIndexing, indexing.roomIndexing, indexing.roomInFloor, indexing.totalRoomNumber));
	}
}
