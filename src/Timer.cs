using UnityEngine;

/// <summary>
/// The countdown before the train starts. The HUD shows time while isRunning.
/// </summary>
public class Timer : MonoBehaviour
{
	public static Timer timer;

	public float time;
	public bool isRunning = false;

	void Awake()
	{
		timer = this;
	}

	public void StartTimer(float seconds)
	{
		time = seconds;
		isRunning = seconds > 0;
	}

	public bool HasFinish()
	{
		return time <= 0;
	}

	public void Stop()
	{
		isRunning = false;
	}

	void Update()
	{
		if (!isRunning) return;
		time -= Time.deltaTime;
		if (time <= 0)
		{
			time = 0;
			isRunning = false;
		}
	}
}
