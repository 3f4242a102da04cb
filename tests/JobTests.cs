using System.Linq;
using UnityEngine;
using Xunit;
using PT.UI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, played through the example host.
/// </summary>
public class JobTests
{
	static LevelInitializer.GameState State { get { return LevelInitializer.gameState; } }

	[Fact]
	public void StartShowsTheMenuAndKeepsItsObjectsAcrossLoads()
	{
		Levels.Start(Levels.Gap);
		Assert.Contains("button NewGame: New Game", Host.Screen());
		Assert.Contains("banner: loaded 0, hidden", Host.Screen());
		Assert.Empty(DataSave.ds.ProgressData);
		Host.Button("NewGame");
		Host.Wait(1);
		Assert.Equal("1", Application.loadedLevelName);
		Assert.NotNull(Camera.main);
		// After the load there is exactly one of each of these active, so the menu's kept objects
		// come through into level 1 without being built a second time.
		Assert.Single(Object.FindObjectsOfType<BackgroundPos>());
		Assert.Single(Object.FindObjectsOfType<MyAdMob>());
	}

	[Fact]
	public void ContinueLoadsTheFirstLevelNotCleared()
	{
		Levels.Start(Levels.Gap, Levels.Gap);
		// A single ProgressData entry marks level 1 as cleared, so Continue should load scene "2".
		// The win test stores three stars in such an entry. AddClicks leaves a count here that the
		// load must bring back to 0.
		DataSave.ds.ProgressData.Add(3);
		ClickCounter.AddClicks();
		Host.Button("Continue");
		// 0.2 s is still inside the 0.3 s fade of UIBlackoutManager, so the overlay is up and the
		// level has not loaded yet.
		Host.Wait(0.2f);
		Assert.True(UIBlackoutManager.Instance.overlay.activeSelf);
		Host.Wait(1);
		Assert.Equal("2", Application.loadedLevelName);
		Assert.Equal(0, ClickCounter.ClicksCountIntReturn());
		Assert.True(LevelsManager.saveEnabled);
	}

	[Fact]
	public void BriefingPagesThenCountdownThenPlay()
	{
		// With time 2 the countdown starts at "Starts in: 2". After three taps and a frame the
		// briefing gives way to it, and a wait of 2.1 s brings play.
		Levels.Play("size 3 1\ntime 2\nbriefing\ntrain 0 0 L\nI1S I1 I1F");
		Assert.Equal(LevelInitializer.GameState.Briefing, State);
		Assert.Contains(TextContainer.level1start[0], Host.Screen());
		Host.Tap(9, 9);
		Assert.Contains(TextContainer.level1start[1], Host.Screen());
		Host.Tap(9, 9);
		Host.Tap(9, 9);
		Host.Step();
		Assert.Equal(LevelInitializer.GameState.StartingTimer, State);
		Assert.Contains("Starts in: 2", Host.Screen());
		Host.Wait(2.1f);
		Assert.Equal(LevelInitializer.GameState.Played, State);
		Assert.Contains("sound: train", Host.Screen());
	}

	[Fact]
	public void TapTurnsARotatingTileClockwise()
	{
		Levels.Play("size 3 1\ntime 30\ntrain 0 0 L\nI1S I0R I1F");
		// The 0.3 s wait lets the turn finish before Rotation is read. A tap counts as one action.
		Host.Tap(1, 0);
		Host.Wait(0.3f);
		Assert.Equal(TileEntity.TileRotation.Rotation_90, LevelInitializer.tileWeb[1, 0].Rotation);
		Assert.Equal(1, ClickCounter.ClicksCountIntReturn());
	}

	[Fact]
	public void DragMovesATileCellByCellIntoEmptyCellsOnly()
	{
		Levels.Play("size 3 3\ntime 30\ntrain 0 0 L\n. I1M I0\n. . .\nI1SM . I1F");
		TileEntity tile = LevelInitializer.tileWeb[1, 2];
		// These three drags are all refused and count nothing: onto the occupied cell (2, 2), off
		// the 3 by 3 grid, and the start tile at (0, 0), which stays put even though (0, 1) is
		// empty.
		Host.Drag(1, 2, 2, 2);
		Host.Drag(1, 2, 1, 3);
		Host.Drag(0, 0, 0, 1);
		Assert.Same(tile, LevelInitializer.tileWeb[1, 2]);
		Assert.NotNull(LevelInitializer.tileWeb[0, 0]);
		Assert.Equal(0, ClickCounter.ClicksCountIntReturn());
		// Going from y 2 to y 0 crosses two empty cells, and the move counts 2, one for each cell.
		Host.Drag(1, 2, 1, 0);
		Assert.Same(tile, LevelInitializer.tileWeb[1, 0]);
		Assert.Equal(2, ClickCounter.ClicksCountIntReturn());
	}

	[Fact]
	public void SwipeSlidesToTheLastFreeCellInOneMove()
	{
		Levels.Play(Levels.Gap);
		TileEntity tile = LevelInitializer.tileWeb[0, 2];
		// A swipe of one cell carries the tile to (2, 2), the last free cell in that direction,
		// and counts as a single action.
		Host.Swipe(0, 2, 1, 2);
		Host.Wait(0.5f);
		Assert.Same(tile, LevelInitializer.tileWeb[2, 2]);
		Assert.Equal(1, ClickCounter.ClicksCountIntReturn());
	}

	[Fact]
	public void TheTrainRidesADraggedTileAndTurnsWithARotatedOne()
	{
		// With "withtrain" the start tile can be dragged, and the train goes along: its x follows
		// to 1 and its parent becomes the tile. A tap then turns it, and its joint changes with
		// the tile.
		Levels.Play("size 3 2\ntime 30\nwithtrain\ntrain 0 1 L\nI1SMR . .\n. . I1F");
		Host.Drag(0, 1, 1, 1);
		Assert.Equal(1, Train.train.x);
		Assert.Same(LevelInitializer.tileWeb[1, 1], Train.train.transform.parent.GetComponent<TileEntity>());
		Host.Tap(1, 1);
		Host.Wait(0.3f);
		Assert.Equal(TileEntity.TileJoint.T, Train.train.joint);
	}

	[Fact]
	public void ABuiltTrackSpeedsTheTrainAndBringsBanishedTilesBack()
	{
		Levels.Play("size 3 2\ntime 30\ntrain 0 0 L\nspeed 1 4\n. I1M I0B\nI1S . I1F");
		// Moving (1, 1) down fills the gap between S and F. At once the state becomes
		// LevelBuilded, the speed takes the second number of "speed 1 4", and the countdown stops.
		Host.Drag(1, 1, 1, 0);
		Assert.Equal(LevelInitializer.GameState.LevelBuilded, State);
		Assert.Equal(4, Train.train.speed);
		Assert.False(Timer.timer.isRunning);
		Host.Wait(1);
		Assert.Contains("landed", Host.Screen());
	}

	[Fact]
	public void WinSavesStarsShowsTheDebriefingAndLoadsTheNextLevel()
	{
		// Two Gap scenes give the win a next level. DataSave.Load reads the file back, so the
		// asserts check what was written and not only what is in memory. The banner's load count
		// goes from 0 to 1 at the debriefing and to 2 in the next level.
		Levels.Play(Levels.Gap, Levels.Gap);
		Host.Drag(1, 1, 1, 0);
		Host.Wait(2);
		Assert.Contains("Victory! / *** / Actions: 1 / Next", Host.Screen());
		Assert.Contains("banner: loaded 1, shown", Host.Screen());
		DataSave.Load();
		Assert.Equal(new[] { 3 }, DataSave.ds.ProgressData);
		Assert.Equal(new[] { 1 }, DataSave.ds.bestScores);
		Host.Tap(9, 9);
		Host.Wait(1);
		Assert.Equal("2", Application.loadedLevelName);
		Assert.Contains("banner: loaded 2, hidden", Host.Screen());
	}

	[Fact]
	public void TheTrainMeetingNoRailLosesAndATapRestarts()
	{
		// With time 0 and speed 4 the train leaves at once toward the I0 tile at (1, 0). After one
		// second of waiting the game is lost.
		Levels.Start("size 2 1\ntime 0\ntrain 0 0 L\nspeed 4 4\nI1S I0");
		// The restart goes by the scene's name, not by its build index, which is 2 here.
		Engine.scenes.Reverse();
		Host.Button("NewGame");
		Host.Wait(1);
		Assert.Equal(LevelInitializer.GameState.GameOver, State);
		Assert.Contains("Defeat! ", Host.Screen());
		Host.Tap(9, 9);
		Host.Wait(0.5f);
		Assert.Equal("1", Application.loadedLevelName);
		Assert.NotEqual(LevelInitializer.GameState.GameOver, State);
	}

	[Fact]
	public void TheLastLevelShowsTheEndOnceThenTheMenu()
	{
		// With a single Gap scene this win is the last level. The end text shows first, the next
		// tap brings the usual debriefing, and the one after that opens the main menu panel.
		Levels.Play(Levels.Gap);
		Host.Drag(1, 1, 1, 0);
		Host.Wait(2);
		Assert.Contains(TextContainer.End[0], Host.Screen());
		Assert.True(DataSave.ds.gameEnded);
		Host.Tap(9, 9);
		Host.Step();
		Assert.Contains("Victory!", Host.Screen());
		Host.Tap(9, 9);
		Host.Step();
		Assert.True(MainMenu.instance.panel.activeSelf);
	}

	[Fact]
	public void TheSaveIsReadBackAndNoFileGivesAnEmptySave()
	{
		// A new empty directory means the first Load finds no save file and gives an empty save.
		Application.persistentDataPath = System.IO.Directory.CreateTempSubdirectory().FullName;
		DataSave.Load();
		Assert.Empty(DataSave.ds.bestScores);
		DataSave.ds.hints = 2;
		DataSave.ds.gameEnded = true;
		DataSave.ds.ProgressData.Add(2);
		DataSave.Save();
		DataSave.Load();
		Assert.Equal(2, DataSave.ds.hints);
		Assert.True(DataSave.ds.gameEnded);
		Assert.Equal(new[] { 2 }, DataSave.ds.ProgressData);
	}

	[Fact]
	public void AHintTakesOnlyTheHintedMoveThenPlayGoesOn()
	{
		// The first Hint press comes before the test grants a hint and leaves the state at Played.
		// In HintMode the drag into the empty cell (1, 2) is refused, and only the hinted move
		// from (1, 1) to (1, 0) is taken.
		Levels.Play("size 3 3\ntime 0\ntrain 0 0 L\nspeed 0.1 4\nhint move 1 1 1 0\nI1M . .\n. I1M .\nI1S . I1F");
		Host.Button("Hint");
		Assert.Equal(LevelInitializer.GameState.Played, State);
		DataSave.ds.hints = 1;
		Host.Button("Hint");
		Assert.Equal(LevelInitializer.GameState.HintMode, State);
		Assert.Equal(0, DataSave.ds.hints);
		Host.Drag(0, 2, 1, 2);
		Assert.Null(LevelInitializer.tileWeb[1, 2]);
		Host.Drag(1, 1, 1, 0);
		Assert.NotNull(LevelInitializer.tileWeb[1, 0]);
		Assert.Equal(LevelInitializer.GameState.LevelBuilded, State);
		Assert.True(LevelInitializer.levelInitializer.hintWasConsumed);
	}

	[Fact]
	public void TextsAreRussianForARussianSystemAndAnUnknownKeyShowsItself()
	{
		Application.systemLanguage = SystemLanguage.Russian;
		Levels.Start(Levels.Gap);
		// The language is set back right after the start because it is static and the other tests
		// expect English texts.
		Application.systemLanguage = SystemLanguage.English;
		Assert.Contains("button NewGame: Новая игра", Host.Screen());
		Assert.Equal("No_Such_Key", Texts.GetText("No_Such_Key", null));
	}

	[Fact]
	public void AnInterstitialComesEveryFourThreeOrTwoWinsByLevel()
	{
		Levels.Start(Levels.Gap);
		foreach (int level in new[] { 8, 20, 21 })
		{
			int shown = ChartboostSDK.Chartboost.interstitialsShown;
			int wins = 0;
			// For level 8, CallAd returns false three times and true on the fourth win, which
			// shows one interstitial. Levels 20 and 21 give 2 and 1 wins without an ad, and each
			// level's count starts again from 0.
			while (!MyChartBoost.instance.CallAd(level))
			{
				wins++;
				Assert.True(GoogleMobileAds.Api.BannerView.last.shown);
			}
			Assert.Equal(level <= 8 ? 3 : level <= 20 ? 2 : 1, wins);
			Assert.Equal(shown + 1, ChartboostSDK.Chartboost.interstitialsShown);
		}
	}

	[Fact]
	public void TheTrainGoesInAtOneTunnelEndAndOutOfTheOther()
	{
		Levels.Play(Levels.Tunnel);
		bool hidden = false;
		// The loop runs at most 90 frames. x never reads 2, so the train goes hidden from one
		// tunnel end to the other and comes out to the finish at x 4.
		for (int i = 0; i < 90 && State == LevelInitializer.GameState.Played; i++)
		{
			Host.Step();
			hidden |= Train.train.hidden;
			Assert.NotEqual(2, Train.train.x);
		}
		Assert.True(hidden);
		Assert.Equal(4, Train.train.x);
		Assert.Equal(LevelInitializer.GameState.Finished, State);
	}

	[Fact]
	public void TilesShowTheirRotationAndTagsAndTheViewFitsTheGrid()
	{
		Levels.Play(Levels.Tunnel);
		TileEntity tunnel = LevelInitializer.tileWeb[1, 0];
		// The tunnel tile at (1, 0) stands turned -90 on z, and only the tags that fit each tile
		// are active.
		Assert.Equal(-90, tunnel.transform.rotation.eulerAngles.z);
		Assert.True(tunnel.tunnel.activeSelf);
		Assert.False(tunnel.startTag.activeSelf);
		Assert.True(LevelInitializer.tileWeb[0, 0].startTag.activeSelf);
		Assert.False(LevelInitializer.tileWeb[0, 0].tunnel.activeSelf);
		Assert.Equal(new Vector3(2, 0, -10).ToString(), Camera.main.transform.position.ToString());
		Assert.Equal(new Vector3(2, 2, 0).ToString(), BackgroundPos.instance.plate.transform.position.ToString());
	}

	[Fact]
	public void InTheEditorTilesSnapToCellsAndTheLayoutIsKept()
	{
		// With isPlaying false only [ExecuteInEditMode] scripts get messages. The finally block
		// puts play mode back for the other tests.
		Application.isPlaying = false;
		try
		{
			Levels.Start(Levels.Gap);
			Application.LoadLevel("1");
			Host.Step();
			TileEntity tile = Object.FindObjectsOfType<TileEntity>().First(t => t.MovementTile);
			// On the next frame this position snaps to the nearest cell: 1.4 to 1 and 0.7 to 1,
			// with z set to 0.
			tile.transform.position = new Vector3(1.4f, 0.7f, 3);
			Host.Step();
			Assert.Equal(new Vector3(1, 1, 0).ToString(), tile.transform.position.ToString());
			Assert.Equal(4, LevelInitializer.levelInitializer.AltWeb.Count);
			// A second save replaces the first.
			tile.transform.position = new Vector3(2, 2, 0);
			Host.Step();
			TileEntity.SaveParamsToTempList();
			tile.transform.position = new Vector3(1, 1, 0);
			Host.Step();
			TileEntity.SaveParamsToTempList();
			tile.transform.position = new Vector3(2, 2, 0);
			tile.Rotation = TileEntity.TileRotation.Rotation_180;
			TileEntity.LoadParamsFromTempList();
			Assert.Equal(1, tile.transform.position.x);
			Assert.Equal(TileEntity.TileRotation.Rotation_0, tile.Rotation);
		}
		finally
		{
			Application.isPlaying = true;
		}
	}

	[Fact]
	public void SpringDampenScalesVelocityAndReturnsTheDistance()
	{
		Vector2 velocity = new Vector2(10, 0);
		Vector3 amount = SpringDampenMethod.SpringDampenV2(ref velocity, 100, 0.016f);
		// 0.9^16 is about 0.1853, so the test expects velocity.x to be near 1.853 and amount.x
		// near 0.6 × (−0.8147) / (−0.1054), about 4.640, each to 3 decimal places.
		float scale = Mathf.Pow(0.9f, 16);
		Assert.Equal(10 * scale, velocity.x, 3);
		Assert.Equal(0.6f * (scale - 1) / Mathf.Log(0.9f), amount.x, 3);
	}
}
