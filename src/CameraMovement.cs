using UnityEngine;

public class CameraMovement : MonoBehaviour
{
	public static CameraMovement instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Centres the camera over the level's grid, keeping its distance.
	/// </summary>
	public void CameraPos()
	{
		LevelInitializer level = LevelInitializer.levelInitializer;
		transform.position = new Vector3((level.widht - 1) / 2f, (level.height - 1) / 2f, transform.position.z);
	}
}
