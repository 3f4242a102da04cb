using System.Collections.Generic;

/// <summary>
/// Shows a level's hintsList step by step. In HintMode MouseManager takes only the hinted tile and
/// action.
/// </summary>
public static class HintMechanics
{
	public static HintTilePattern hint;

	private static int step;

	/// <summary>
	/// The hint button: in Played, with a hint left and a level with hint steps, takes one hint and
	/// shows the first step.
	/// </summary>
	public static void ShowHint()
	{
		LevelInitializer level = LevelInitializer.levelInitializer;
		if (LevelInitializer.gameState != LevelInitializer.GameState.Played || DataSave.ds.hints <= 0 || level.hintsList.Count == 0) return;
		DataSave.ds.hints--;
		DataSave.Save();
		level.hintWasConsumed = true;
		step = 0;
		hint = level.hintsList[0];
		LevelInitializer.ChangeLevelState(LevelInitializer.GameState.HintMode);
	}

	/// <summary>
	/// When the hinted tile stands in its cell, or has its rotation, the next step is shown; after
	/// the last one play goes on.
	/// </summary>
	public static void CheckConditions()
	{
		if (hint.actionType == HintTilePattern.ActionType.Move && LevelInitializer.tileWeb[hint.x, hint.y] != hint.tile) return;
		if (hint.actionType == HintTilePattern.ActionType.Rotate && hint.tile.Rotation != hint.rotation) return;
		List<HintTilePattern> steps = LevelInitializer.levelInitializer.hintsList;
		step++;
		if (step < steps.Count)
			hint = steps[step];
		else
			LevelInitializer.ChangeLevelState(LevelInitializer.GameState.Played);
	}
}
