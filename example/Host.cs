using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using ChartboostSDK;
using PT.UI;

/// <summary>
/// The example host does the engine's part: it builds the scenes in code, feeds the mouse, steps
/// frames of 1/30 s and prints the screen after each frame where it changed.
/// </summary>
public static class Host
{
	public const float Frame = 1f / 30;

	/// <summary>Where the screen is printed; null prints nothing.</summary>
	public static TextWriter output;

	private static string lastScreen;

	/// <summary>
	/// Builds the scene list in build order: "Start", the levels "1" to "N" from the level texts,
	/// "UIScene" and "UIScene_Blackout"; then loads "Start".
	/// </summary>
	public static void Start(params string[] levels)
	{
		Engine.Reset();
		lastScreen = null;
		Engine.scenes.Add(Scene("Start", delegate() { BuildStart(levels.Length); }));
		for (int i = 0; i < levels.Length; i++)
		{
			string level = levels[i];
			Engine.scenes.Add(Scene((i + 1).ToString(), delegate() { BuildLevel(level); }));
		}
		Engine.scenes.Add(Scene("UIScene", BuildUI));
		Engine.scenes.Add(Scene("UIScene_Blackout", BuildBlackout));
		Application.LoadLevel("Start");
		// The load, unprinted, then the scene's first frame, which shows the menu.
		Engine.Step(Frame);
		Step();
	}

	/// <summary>
	/// One command: wait S, tap X Y, drag X Y TX TY, swipe X Y TX TY or button NAME.
	/// </summary>
	public static void Command(string line)
	{
		string[] w = line.Split('#')[0].Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		if (output != null) output.WriteLine("> " + string.Join(" ", w));
		switch (w[0])
		{
			case "wait": Wait(Number(w[1])); break;
			case "tap": Tap(int.Parse(w[1]), int.Parse(w[2])); break;
			case "drag": Drag(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3]), int.Parse(w[4])); break;
			case "swipe": Swipe(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3]), int.Parse(w[4])); break;
			case "button": Button(w[1]); break;
			default: if (output != null) output.WriteLine("unknown command"); break;
		}
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Mathf.RoundToInt(seconds / Frame); i++) Step();
	}

	/// <summary>Press and release on the cell; any tap also turns a text page.</summary>
	public static void Tap(int x, int y)
	{
		Point(x, y);
		Press(true);
		Press(false);
	}

	/// <summary>Press on the cell, move a few pixels a frame to the target, hold until the tile has stopped, release.</summary>
	public static void Drag(int x, int y, int toX, int toY)
	{
		Point(x, y);
		Press(true);
		Vector3 from = Input.mousePosition;
		Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(toX, toY, 0));
		int steps = Mathf.CeilToInt((to - from).magnitude / 8);
		for (int i = 1; i <= steps; i++)
		{
			Input.mousePosition = from + (to - from) * ((float)i / steps);
			Step();
		}
		for (int still = 0, i = 0; still < 2 && i < 300; i++)
		{
			Step();
			still = TileDragMechanics.instance.IsDragged ? 0 : still + 1;
		}
		Press(false);
	}

	/// <summary>Press on the cell, jump to the target in one frame, release on the next.</summary>
	public static void Swipe(int x, int y, int toX, int toY)
	{
		Point(x, y);
		Press(true);
		Point(toX, toY);
		Step();
		Press(false);
	}

	/// <summary>Clicks the active button of that name.</summary>
	public static void Button(string name)
	{
		Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
		if (button != null)
			button.onClick.Invoke();
		else if (output != null)
			output.WriteLine("no button " + name);
		Step();
	}

	static void Point(int x, int y)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
	}

	static void Press(bool held)
	{
		Input.buttonHeld = held;
		Step();
	}

	public static void Step()
	{
		Engine.Step(Frame);
		if (output == null) return;
		string screen = Screen();
		if (screen == lastScreen) return;
		lastScreen = screen;
		output.WriteLine("-- " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
		output.Write(screen);
	}

	/// <summary>
	/// The scene and the level's state; the grid, top row first, with the train's cell marked @
	/// (and ~ while it is in a tunnel); the clicks; each active text; the ads; the sound.
	/// </summary>
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder();
		bool blackout = UIBlackoutManager.Instance != null && UIBlackoutManager.Instance.overlay.activeSelf;
		screen.AppendLine("scene " + Application.loadedLevelName + ", " + LevelInitializer.gameState + (blackout ? ", blackout" : ""));
		LevelInitializer level = LevelInitializer.levelInitializer;
		if (level != null && Train.train != null)
		{
			for (int y = level.height - 1; y >= 0; y--)
			{
				for (int x = 0; x < level.widht; x++)
				{
					string cell = Cell(LevelInitializer.tileWeb[x, y]);
					if (x == Train.train.x && y == Train.train.y) cell = "@" + cell + (Train.train.hidden ? "~" : "");
					screen.Append(cell.PadRight(8));
				}
				screen.AppendLine();
			}
			foreach (TileEntity tile in UnityEngine.Object.FindObjectsOfType<TileEntity>().Where(t => t.BanishedTile))
				screen.AppendLine("banished " + Cell(tile) + " over " + tile.x + " " + tile.y + (tile.transform.position.z < 0 ? "" : ", landed"));
			screen.AppendLine("clicks " + ClickCounter.ClicksCountIntReturn());
		}
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			screen.AppendLine((text.GetComponent<Button>() != null ? "button " + text.gameObject.name + ": " : "text: ") + text.text.Replace("\n", " / "));
		if (BannerView.last != null)
			screen.AppendLine("banner: loaded " + BannerView.last.loads + (BannerView.last.shown ? ", shown" : ", hidden")
				+ "; interstitials: cached " + Chartboost.interstitialsCached + ", shown " + Chartboost.interstitialsShown);
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
			screen.AppendLine("sound: " + (source.isPlaying ? source.clip.name : "none") + (source.lastOneShot != null ? ", last effect " + source.lastOneShot.name : ""));
		return screen.ToString();
	}

	/// <summary>Type and rotation, then the flags: S start, F finish, M movement, R rotating, O objective, T and the tunnel's number.</summary>
	static string Cell(TileEntity tile)
	{
		if (tile == null) return ".";
		return (tile.Type == TileEntity.TileType.Type_I ? "I" : "L") + (int)tile.Rotation + (tile.StartTile ? "S" : "") + (tile.FinishTile ? "F" : "")
			+ (tile.MovementTile ? "M" : "") + (tile.RotatingTile ? "R" : "") + (tile.Objective1Tile ? "O" : "") + (tile.isTunnel ? "T" + tile.tunnelNumber : "");
	}

	static KeyValuePair<string, Action> Scene(string name, Action build)
	{
		return new KeyValuePair<string, Action>(name, build);
	}

	/// <summary>A scene's root object, inactive until its fields are set, as the engine has them before Awake.</summary>
	static GameObject Root(string name)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent.transform;
		return gameObject;
	}

	static void Activate(IEnumerable<GameObject> roots)
	{
		foreach (GameObject root in roots) root.SetActive(true);
	}

	static void BuildStart(int levelCount)
	{
		GameObject camera = Root("Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraMovement>();
		GameObject background = Root("Background");
		background.AddComponent<BackgroundPos>().plate = Child("Plate", background);
		GameObject ads = Root("Ads");
		ads.AddComponent<LevelsManager>().levels = Enumerable.Range(1, levelCount).Select(i => i.ToString()).ToArray();
		ads.AddComponent<MyChartBoost>();
		ads.AddComponent<MyAdMob>();
		GameObject start = Root("StartGame");
		StartGame startGame = start.AddComponent<StartGame>();
		startGame.gameCamera = camera;
		startGame.background = background;
		startGame.chartBoost = ads;
		startGame.audioListener = start.AddComponent<AudioListener>();
		Activate(new GameObject[] { camera, background, ads, start });
	}

	static void BuildUI()
	{
		GameObject game = Root("GameUI");
		GameUI gameUI = game.AddComponent<GameUI>();
		gameUI.panel = Child("GamePanel", game);
		gameUI.levelText = Label("Level", gameUI.panel);
		gameUI.targetText = Label("Target", gameUI.panel);
		gameUI.actionsText = Label("Actions", gameUI.panel);
		gameUI.timerText = Label("Timer", gameUI.panel);
		gameUI.hintText = Label("HintStep", gameUI.panel);
		gameUI.hintButton = ButtonObject("Hint", gameUI.panel);
		GameObject menuObject = Root("MainMenu");
		MainMenu menu = menuObject.AddComponent<MainMenu>();
		menu.panel = Child("MenuPanel", menuObject);
		menu.newGameButton = ButtonObject("NewGame", menu.panel);
		menu.continueButton = ButtonObject("Continue", menu.panel);
		GameObject messages = Root("TextMessages");
		messages.AddComponent<TextMessages>().text = Label("Message", messages);
		Activate(new GameObject[] { game, menuObject, messages });
	}

	static Text Label(string name, GameObject parent)
	{
		return Child(name, parent).AddComponent<Text>();
	}

	static Button ButtonObject(string name, GameObject parent)
	{
		GameObject gameObject = Child(name, parent);
		gameObject.AddComponent<Text>();
		return gameObject.AddComponent<Button>();
	}

	static void BuildBlackout()
	{
		GameObject root = Root("Blackout");
		UIBlackoutManager blackout = root.AddComponent<UIBlackoutManager>();
		blackout.overlay = Child("Overlay", root);
		blackout.overlay.SetActive(false);
		Activate(new GameObject[] { root });
	}

	/// <summary>
	/// A level scene from its text (README: the level format): LevelInitializer with the settings,
	/// the mechanics, the timer and the sound, the train, and one object per tile.
	/// </summary>
	static void BuildLevel(string text)
	{
		GameObject root = Root("Level");
		LevelInitializer level = root.AddComponent<LevelInitializer>();
		root.AddComponent<TileSwipeMechanics>();
		root.AddComponent<MouseManager>();
		root.AddComponent<TileDragMechanics>();
		root.AddComponent<Timer>();
		root.AddComponent<AudioSource>();
		TrainSound sound = root.AddComponent<TrainSound>();
		sound.trainClip = new AudioClip { name = "train" };
		sound.fastClip = new AudioClip { name = "fast train" };
		sound.defeatClip = new AudioClip { name = "defeat" };
		sound.victoryClip = new AudioClip { name = "victory" };
		GameObject trainObject = Root("Train");
		Train train = trainObject.AddComponent<Train>();
		trainObject.AddComponent<TrainLogic>();
		trainObject.AddComponent<SpriteRenderer>();
		List<GameObject> roots = new List<GameObject> { root, trainObject };
		List<string[]> rows = new List<string[]>(), later = new List<string[]>();
		foreach (string line in text.Split('\n'))
		{
			string[] w = line.Split('#')[0].Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			switch (w[0])
			{
				case "size": level.widht = int.Parse(w[1]); level.height = int.Parse(w[2]); break;
				case "time": level.startingTime = Number(w[1]); break;
				case "best": level.BestScore = int.Parse(w[1]); break;
				case "train": trainObject.transform.position = new Vector3(Number(w[1]), Number(w[2]), 0); train.joint = Joint(w[3]); break;
				case "speed": train.speed = Number(w[1]); train.speedFast = Number(w[2]); break;
				case "withtrain": level.DragRotateWithTrain = true; break;
				case "briefing": level.LevelDesctiption = true; break;
				case "hint": case "tunnel": later.Add(w); break;
				default: rows.Add(w); break;
			}
		}
		TileEntity[,] tiles = new TileEntity[level.widht, level.height];
		for (int row = 0; row < rows.Count; row++)
		{
			for (int x = 0; x < rows[row].Length; x++)
			{
				if (rows[row][x] == ".") continue;
				TileEntity tile = Tile(rows[row][x], x, level.height - 1 - row);
				tiles[x, level.height - 1 - row] = tile;
				roots.Add(tile.gameObject);
			}
		}
		foreach (string[] w in later)
		{
			if (w[0] == "tunnel")
			{
				TileEntity tile = tiles[int.Parse(w[1]), int.Parse(w[2])];
				tile.isTunnel = true;
				tile.tunnelNumber = int.Parse(w[3]);
				tile.outTunnelJoint = Joint(w[4]);
				continue;
			}
			HintTilePattern hint = new HintTilePattern();
			hint.tile = tiles[int.Parse(w[2]), int.Parse(w[3])];
			hint.actionType = w[1] == "rotate" ? HintTilePattern.ActionType.Rotate : HintTilePattern.ActionType.Move;
			if (hint.actionType == HintTilePattern.ActionType.Rotate)
				hint.rotation = (TileEntity.TileRotation)int.Parse(w[4]);
			else
			{
				hint.x = int.Parse(w[4]);
				hint.y = int.Parse(w[5]);
			}
			level.hintsList.Add(hint);
		}
		Activate(roots);
	}

	/// <summary>A tile from its cell: type and rotation (I0 to L3), then the flag letters; a banished tile floats above its cell.</summary>
	static TileEntity Tile(string cell, int x, int y)
	{
		GameObject gameObject = Root("Tile " + x + " " + y);
		TileEntity tile = gameObject.AddComponent<TileEntity>();
		string flags = cell.Substring(2);
		tile.Type = cell[0] == 'I' ? TileEntity.TileType.Type_I : TileEntity.TileType.Type_L;
		tile.Rotation = (TileEntity.TileRotation)(cell[1] - '0');
		tile.StartTile = flags.Contains('S');
		tile.FinishTile = flags.Contains('F');
		tile.MovementTile = flags.Contains('M');
		tile.RotatingTile = flags.Contains('R');
		tile.Objective1Tile = flags.Contains('O');
		tile.BanishedTile = flags.Contains('B');
		gameObject.transform.position = new Vector3(x, y, tile.BanishedTile ? -8 : 0);
		tile.rail = Child("Rail", gameObject);
		tile.rail.AddComponent<SpriteRenderer>();
		tile.rotatingTag = Child("RotatingTag", gameObject);
		tile.movementTag = Child("MovementTag", gameObject);
		tile.startTag = Child("StartTag", gameObject);
		tile.finishTag = Child("FinishTag", gameObject);
		tile.objective1Tag = Child("Objective1Tag", gameObject);
		tile.tunnel = Child("Tunnel", gameObject);
		return tile;
	}

	static TileEntity.TileJoint Joint(string joint)
	{
		return (TileEntity.TileJoint)Enum.Parse(typeof(TileEntity.TileJoint), joint);
	}

	static float Number(string number)
	{
		return float.Parse(number, CultureInfo.InvariantCulture);
	}
}
