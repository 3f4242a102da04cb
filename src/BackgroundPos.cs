using UnityEngine;

/// <summary>
/// Holds the background plate, which LevelInitializer moves for width-5 levels.
/// </summary>
public class BackgroundPos : MonoBehaviour
{
	public static BackgroundPos instance;

	public GameObject plate;

	void Awake()
	{
		instance = this;
	}
}
