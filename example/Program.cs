using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the level files given on the command line, taking commands from standard input.
/// SAVE_DIR sets the save folder (Application.persistentDataPath).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Application.persistentDataPath = Environment.GetEnvironmentVariable("SAVE_DIR") ?? Application.persistentDataPath;
		Host.output = Console.Out;
		Host.Start(args.Select(File.ReadAllText).ToArray());
		string line;
		while ((line = Console.ReadLine()) != null)
			Host.Command(line);
	}
}
