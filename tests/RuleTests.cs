/*
 * Checks game rules by driving the running game: stars earned per click count against a best
 * score, what a first clear and a replay of a tenth level save, and TrainLogic's way check on a
 * grid with tunnels. Each test resets static state and a temporary save folder through Levels,
 * then acts through Host buttons, drags and waits.
 */
using System.Linq;
using Xunit;
using J = TileEntity.TileJoint;

/// <summary>
/// The rules that the jobs rest on: stars, the save of a clear, and the way to the finish.
/// </summary>
public class RuleTests
{
	[Fact]
	public void StarsFallAtBestScoreAndAtSeventyFivePercentMore()
	{
		Levels.Play(Levels.Gap);
		LevelInitializer.levelInitializer.BestScore = 8;
		ClickCounter.ClickCountReset();
		int[] stars = new int[16];
		// Clicks are added only after each read, so stars[n] holds the score at exactly n clicks.
		for (int clicks = 0; clicks < 16; clicks++, ClickCounter.AddClicks())
			stars[clicks] = LevelInitializer.totalScoreCount();
		// With best 8, the fall to one star comes past 8 × 1.75 = 14 clicks.
		Assert.Equal(new[] { 3, 2, 1 }, new[] { stars[8], stars[14], stars[15] });
		Assert.Equal(2, stars[9]);
	}

	[Fact]
	public void ATenthLevelGivesAHintOnTheFirstClearAndAReplayKeepsTheBetterResult()
	{
		string[] levels = Enumerable.Repeat(Levels.Gap, 10).ToArray();
		Levels.Start(levels);
		// Nine cleared levels in the save make Continue open level 10.
		DataSave.ds.ProgressData.AddRange(Enumerable.Repeat(3, 9));
		DataSave.ds.bestScores.AddRange(Enumerable.Repeat(1, 9));
		DataSave.Save();
		Host.Button("Continue");
		Host.Wait(1);
		Assert.Equal("10", LevelInitializer.levelInitializer.thisLevel);
		Host.Drag(1, 1, 1, 0);
		Host.Wait(2);
		Assert.Equal(1, DataSave.ds.hints);
		Assert.Equal(10, DataSave.ds.ProgressData.Count);

		// Host.Start alone keeps the same save folder, so the replay sees the first clear.
		Host.Start(levels);
		Host.Button("Continue");
		Host.Wait(1);
		Host.Drag(0, 2, 1, 2);
		Host.Drag(1, 1, 1, 0);
		Host.Wait(2);
		// The save is reloaded so the asserts check what was written to disk.
		DataSave.Load();
		Assert.Equal(1, DataSave.ds.hints);
		Assert.Equal(3, DataSave.ds.ProgressData[9]);
		Assert.Equal(1, DataSave.ds.bestScores[9]);
	}

	[Fact]
	public void TheWayNeedsFacingJointsAnObjectiveOnItAndAnEndAndFollowsTunnels()
	{
		Levels.Play("size 5 3\ntime 30\ntrain 0 0 L\ntunnel 1 0 1 L\ntunnel 3 0 1 R\n. I0 . L1 L2\n. I0 . L0 L3\nI1S I1O . I1 I1F");
		TileEntity[,] web = LevelInitializer.tileWeb;
		Assert.False(TrainLogic.isWayBuilded(web[3, 0], J.L, 3, 0, 4, 0));
		Assert.True(TrainLogic.isWayBuilded(web[0, 0], J.L, 0, 0, 1, 0));
		// Turning the tile at 4 0 changes its joints, so the way that held before now fails.
		web[4, 0].Rotation = TileEntity.TileRotation.Rotation_0;
		Assert.False(TrainLogic.isWayBuilded(web[0, 0], J.L, 0, 0, 1, 0));
		Assert.False(TrainLogic.isWayBuilded(web[3, 1], J.T, 3, 1, 4, 1));
		Assert.False(TrainLogic.isWayBuilded(web[1, 1], J.B, 1, 1, 1, 2));
	}
}
