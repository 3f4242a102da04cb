using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A black overlay over the whole screen: Enable covers it before a level load, Disable takes it
/// away when the level begins. Each calls back after the fade.
/// </summary>
public class UIBlackoutManager : MonoBehaviour
{
	public static UIBlackoutManager Instance;

	public GameObject overlay;
	public float fadeTime = 0.3f;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Enable(Action callback)
	{
		overlay.SetActive(true);
		StartCoroutine(Fade(callback));
	}

	public void Disable(Action callback)
	{
		StartCoroutine(Fade(delegate()
		{
			overlay.SetActive(false);
			callback();
		}));
	}

	IEnumerator Fade(Action callback)
	{
		yield return new WaitForSeconds(fadeTime);
		callback();
	}
}
