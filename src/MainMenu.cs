using UnityEngine;
using UnityEngine.UI;

namespace PT.UI
{
	/// <summary>
	/// The main menu: New Game loads the first level, Continue the first level not yet cleared.
	/// </summary>
	public class MainMenu : MonoBehaviour
	{
		public static MainMenu instance;

		public GameObject panel;
		public Button newGameButton, continueButton;

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			newGameButton.onClick.AddListener(NewGame);
			continueButton.onClick.AddListener(Continue);
		}

		/// <summary>
		/// Shows the menu and hides the game panel.
		/// </summary>
		public void ShowMainMenuButtons()
		{
			panel.SetActive(true);
			GameUI.instance.panel.SetActive(false);
			newGameButton.GetComponent<Text>().text = Texts.GetText("Menu_NewGame", null);
			continueButton.GetComponent<Text>().text = Texts.GetText("Menu_Continue", null);
		}

		void NewGame()
		{
			Load(LevelsManager.levelsManager.levels[0]);
		}

		/// <summary>
		/// When every level is cleared, the last one is loaded.
		/// </summary>
		void Continue()
		{
			string[] levels = LevelsManager.levelsManager.levels;
			Load(levels[Mathf.Min(DataSave.ds.ProgressData.Count, levels.Length - 1)]);
		}

		void Load(string level)
		{
			panel.SetActive(false);
			LevelsManager.saveEnabled = true;
			LevelsManager.LevelLoad_WithTween(level);
		}
	}
}
