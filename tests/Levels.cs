using System.IO;
using UnityEngine;

/// <summary>
/// The tests' levels, and a start through the menu as a player makes it.
/// </summary>
public static class Levels
{
	/// <summary>The train heads right into a gap that the movable rail above fills; a spare movable rail top left.</summary>
	public const string Gap = "size 3 3\ntime 30\nbest 1\ntrain 0 0 L\nspeed 1 4\nI0M . .\n. I1M .\nI1S . I1F";

	/// <summary>The track through a tunnel from 1 0 to 3 0; width 5 moves the background plate.</summary>
	public const string Tunnel = "size 5 1\ntime 0\ntrain 0 0 L\nspeed 2 3\ntunnel 1 0 1 L\ntunnel 3 0 1 R\nI1S I1 . I1 I1F";

	/// <summary>Starts the game with an empty save, clicks New Game and waits for the countdown.</summary>
	public static void Play(params string[] levels)
	{
		Start(levels);
		Host.Button("NewGame");
		Host.Wait(1);
	}

	/// <summary>A new start: the game's static state is that of a new process.</summary>
	public static void Start(params string[] levels)
	{
		LevelInitializer.gameState = LevelInitializer.GameState.None;
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Host.Start(levels);
	}
}
