using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

namespace PT.UI
{
	/// <summary>
	/// Full-screen messages, one page a tap; after the last page the object hides and calls back.
	/// Its object is active only while it shows something.
	/// </summary>
	public class TextMessages : MonoBehaviour
	{
		public static TextMessages instance;

		public string[] textCase;
		public Action onComplete;
		public Text text;

		private string[] pages;
		private int page;
		private Action done;

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			gameObject.SetActive(false);
		}

		void Show(string[] lines, Action callback)
		{
			pages = lines;
			page = 0;
			done = callback;
			text.text = pages[0];
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Shows textCase's lines, then calls onComplete.
		/// </summary>
		public void ShowBigText()
		{
			Show(textCase, onComplete);
		}

		public void ShowDefeatText()
		{
			Show(new string[] { Texts.GetText("Debrifieng_Defeat", null) + "\n" + Texts.GetText("Debrifieng_TryAgain", null) }, onComplete);
		}

		/// <summary>
		/// Coroutine: asks for an ad, shows the victory with its stars and clicks, and after the tap
		/// hides the banner and calls onComplete.
		/// </summary>
		public IEnumerator ShowDebriefing()
		{
			MyChartBoost.instance.CallAd(Convert.ToInt32(LevelInitializer.levelInitializer.thisLevel));
			Show(new string[] { Texts.GetText("Debrifieng_Victory", null) + "\n" + new string('*', LevelInitializer.totalScoreCount())
				+ "\n" + Texts.GetText("Game_Actions", null) + ClickCounter.ClicksCountIntReturn() + "\n" + Texts.GetText("Debrifieng_Next", null) }, null);
			while (gameObject.activeSelf)
			{
				yield return null;
			}
			MyAdMob.Instance.BannerHide();
			onComplete();
		}

		void Update()
		{
			if (!Input.GetMouseButtonDown(0)) return;
			page++;
			if (page < pages.Length)
			{
				text.text = pages[page];
				return;
			}
			gameObject.SetActive(false);
			if (done != null) done();
		}
	}
}
