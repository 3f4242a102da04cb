using UnityEngine;
using UnityEngine.UI;

namespace PT.UI
{
	/// <summary>
	/// The game panel: the level, the target, the clicks, the countdown while it runs, the hint step
	/// in HintMode, and the hint button labelled with the hints left.
	/// </summary>
	public class GameUI : MonoBehaviour
	{
		public static GameUI instance;

		public GameObject panel;
		public Text levelText, targetText, actionsText, timerText, hintText;
		public Button hintButton;

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			hintButton.onClick.AddListener(HintMechanics.ShowHint);
		}

		/// <summary>
		/// Shows the game panel and hides the menu.
		/// </summary>
		public static void ShowGameUI()
		{
			instance.panel.SetActive(true);
			MainMenu.instance.panel.SetActive(false);
		}

		void Update()
		{
			LevelInitializer level = LevelInitializer.levelInitializer;
			if (!panel.activeSelf || level == null) return;
			levelText.text = Texts.GetText("Game_Level", null) + level.thisLevel;
			targetText.text = Texts.GetText("Game_Target", null) + level.BestScore;
			actionsText.text = Texts.GetText("Game_Actions", null) + ClickCounter.ClicksCountIntReturn();
			timerText.gameObject.SetActive(Timer.timer.isRunning);
			timerText.text = Texts.GetText("Game_StartIn", null) + Mathf.CeilToInt(Timer.timer.time);
			hintButton.GetComponent<Text>().text = "? " + DataSave.ds.hints;
			HintTilePattern hint = HintMechanics.hint;
			hintText.gameObject.SetActive(LevelInitializer.gameState == LevelInitializer.GameState.HintMode);
			if (LevelInitializer.gameState != LevelInitializer.GameState.HintMode) return;
			if (hint.actionType == HintTilePattern.ActionType.Move)
				hintText.text = "? " + hint.tile.x + " " + hint.tile.y + " > " + hint.x + " " + hint.y;
			else
				hintText.text = "? " + hint.tile.x + " " + hint.tile.y + " > " + (int)hint.rotation * 90;
		}
	}
}
