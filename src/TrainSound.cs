using UnityEngine;

/// <summary>
/// The train's sounds through the AudioSource on this object: the running train (EnableRunning),
/// the fast train (EnableFast), and the defeat and victory effects.
/// </summary>
public class TrainSound : MonoBehaviour
{
	public static TrainSound instance;

	public AudioClip trainClip, fastClip, defeatClip, victoryClip;

	private AudioSource source;

	void Awake()
	{
		instance = this;
		source = GetComponent<AudioSource>();
	}

	public void EnableRunning()
	{
		Play(trainClip);
	}

	public void EnableFast()
	{
		Play(fastClip);
	}

	public void Disable()
	{
		source.Stop();
	}

	public void DefeatOn()
	{
		source.PlayOneShot(defeatClip);
	}

	public void VictoryOn()
	{
		source.PlayOneShot(victoryClip);
	}

	void Play(AudioClip clip)
	{
		source.clip = clip;
		source.loop = true;
		source.Play();
	}
}
