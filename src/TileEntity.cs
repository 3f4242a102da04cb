/*
 * A grid tile component that runs both in the editor and in play. In the editor, Update snaps the
 * tile to whole grid cells, puts banished tiles at z -8 and the rest at z 0, and records each
 * non-banished tile once in the level's AltWeb list. Save and Load copy position and rotation
 * between AltWeb and AltWebParams by index. In play, Start places the tile in the level's tileWeb
 * grid or queues it as banished, and CheckBanishedTile later moves queued tiles back into empty
 * cells. Joint queries read a table that the first Awake builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class TileEntity : MonoBehaviour
{
	[SerializeField]
	public bool Objective1Tile;

	[SerializeField]
	public bool StartTile;

	[SerializeField]
	public bool FinishTile;

	[SerializeField]
	public bool BanishedTile;

	[SerializeField]
	public bool MovementTile;

	[SerializeField]
	public bool RotatingTile;

    [SerializeField]
    public float inTunnelDistance = 0.7f;

    [SerializeField]
    public float outTunnelDistance = 0.3f;

    [SerializeField]
	public bool isTunnel;

	[SerializeField]
	public int tunnelNumber;

	[SerializeField]
    public TileJoint outTunnelJoint;

	public GameObject rail;

	public GameObject rotatingTag;

	public GameObject movementTag;

	public GameObject startTag;

	public GameObject finishTag;

	public GameObject objective1Tag;

	public GameObject canvas;

	public GameObject tunnel;

	public int x;

	public int y;

	public TileType Type = TileType.Type_Background;

	public TileRotation Rotation;

	public GroundType Texture;

	public static List<TileParamPattern> tilesParam = null;

	/// <summary>
	/// Indexed by the TileType value and null until the first Awake, so joint queries need a tile
	/// to have awoken first.
	/// </summary>
	private static List<List<TileJoint>> defaultJoints;

	public enum GroundType
	{
		Grass = 0,
		Water = 1,
		Concrete = 2,
		Sand = 3
	}

	public enum TileJoint
	{
		T = 0,
		R = 1,
		B = 2,
		L = 3
	}

	public enum TileRotation
	{
		/// <summary>
		/// Marks an unset rotation; UpdateRotation replaces it with Rotation_0.
		/// </summary>
		DefaultValue = int.MaxValue,
		Rotation_0 = 0,
		Rotation_90 = 1,
		Rotation_180 = 2,
		Rotation_270 = 3
	}

	public enum TileType
	{
		Type_I = 0,
		Type_L = 1,
		Type_Background = 2
	}

	public bool IsSoftMovement()
	{
		return StartTile || FinishTile;
	}

	private static List<TileJoint> GetDefaultJoints(TileType type)
	{
		return defaultJoints[(int)type];
	}

	/// <summary>
	/// Adds the rotation step to each default joint, mod 4. Example: Type_L at Rotation_90 turns
	/// T(0), R(1) into R(1), B(2).
	/// </summary>
	public static List<TileJoint> GetJoints(TileType type, TileRotation rot)
	{
		var defJoints = GetDefaultJoints(type);
        var res = new List<TileJoint>();
        for (int i = 0; i < defJoints.Count; i++)
		{
            res.Add((TileJoint)(((int)defJoints[i] + (int)rot) % 4));
		}
		return res;
	}

	public static TileJoint RotateJoint(TileJoint joint, TileRotation rotation, bool reversed)
	{
		// Reversed turns back by 4 - rotation, so R(1) at Rotation_270 goes to B(2). Rotation_0
		// reversed gives step 4, which leaves the joint unchanged.
		int step = reversed ? 4 - (int)rotation : (int)rotation;
		return (TileJoint)(((int)joint + step) % 4);
	}

	/// <summary>
	/// Returns the exit joint: the first rotated joint that differs from the entry. A background
	/// tile has no joints, so it falls through to B.
	/// </summary>
	public static TileJoint GetOtherJoint(TileType type, TileRotation rot, TileJoint joint)
	{
		var joints = GetJoints(type, rot);
		for (int i = 0; i < joints.Count; i++)
		{
			if (joints[i] != joint)
			{
				return joints[i];
			}
		}
		return TileJoint.B;
	}

	/// <summary>
	/// Takes tiles in random order. A tile whose rounded cell is empty gets a return delay 0.15 s
	/// later than the one before, so three free tiles start at 0, 0.15 and 0.30. A tile whose cell
	/// is occupied is dropped from the queue.
	/// </summary>
	public static IEnumerator CheckBanishedTile()
	{
		float delay = 0;
		while (LevelInitializer.banishedTiles.Count > 0)
		{
			var i = UnityEngine.Random.Range(0, LevelInitializer.banishedTiles.Count);
			var tile = LevelInitializer.banishedTiles[i];
			if (LevelInitializer.tileWeb[Mathf.RoundToInt(tile.transform.position.x),
				Mathf.RoundToInt(tile.transform.position.y)] == null)
			{
				tile.StartCoroutine(ReturnBanishedTile(tile, delay));
				LevelInitializer.banishedTiles.RemoveAt(i);
				delay += 0.15f;
			}
			else
			{
				LevelInitializer.banishedTiles.RemoveAt(i);
			}
		}
		// Waits for the last start time plus the 0.75 s move before raising the flag; with three
		// tiles that is 0.45 + 0.75 = 1.2 s.
		yield return new WaitForSeconds(delay + 0.75f);
		LevelInitializer.levelInitializer.allBanishedTileReturn = true;
		yield break;
	}

	public static IEnumerator ReturnBanishedTile(TileEntity tile, float delay)
	{
		var pos = tile.transform.position;
		// Keeps x and y but brings z to 0, the plane of non-banished tiles.
		var backPos = new Vector3(pos.x, pos.y, 0);

		yield return new WaitForSeconds(delay);

		iTween.MoveTo(tile.transform.gameObject,
			iTween.Hash("position", backPos, "time", 0.75f, "easetype", iTween.EaseType.easeInExpo));

		yield return new WaitForSeconds(0.75f);

		// Shakes the camera once the 0.75 s move has ended.
		iTween.ShakePosition(Camera.main.gameObject, Vector3.one * 0.025f, 0.05f);

		yield break;
	}

	/// <summary>
	/// Reuses or lazily creates AltWebParams and stores each AltWeb tile's x, y and rotation in
	/// list order.
	/// </summary>
	public static void SaveParamsToTempList()
	{
		if (LevelInitializer.levelInitializer.AltWebParams != null)
			LevelInitializer.levelInitializer.AltWebParams.Clear();
		for (int i = 0; i < LevelInitializer.levelInitializer.AltWeb.Count; i++)
		{
			var tile = LevelInitializer.levelInitializer.AltWeb[i];
			var param = new TileParamPattern();
			param.x = tile.x;
			param.y = tile.y;
			param.rotate = tile.Rotation;
			if (LevelInitializer.levelInitializer.AltWebParams == null)
			{
				LevelInitializer.levelInitializer.AltWebParams = new List<TileParamPattern>();
			}
			LevelInitializer.levelInitializer.AltWebParams.Add(param);
		}
	}

	/// <summary>
	/// Matches entries by index and keeps each tile's z, so it needs a Save taken after AltWeb last
	/// changed.
	/// </summary>
	public static void LoadParamsFromTempList()
	{
		for (int i = 0; i < LevelInitializer.levelInitializer.AltWeb.Count; i++)
		{
			var tile = LevelInitializer.levelInitializer.AltWeb[i];
			var param = LevelInitializer.levelInitializer.AltWebParams[i];
			tile.transform.position = new Vector3(param.x, param.y, tile.transform.position.z);
			tile.Rotation = param.rotate;
		}
	}

	public void UpdateRotation()
	{
		if (rail != null)
		{
			if (Rotation == TileRotation.DefaultValue)
			{
				Rotation = TileRotation.Rotation_0;
			}
			// Each step is -90° about z, turning the tile clockwise in the same order as T, R, B,
			// L.
			transform.rotation = Quaternion.Euler((int)Rotation * 90 * Vector3.back);
		}
	}

	/// <summary>
	/// Shows each tag object only when its flag is set; tags not assigned are left out.
	/// </summary>
	public void GraphicUpdate()
	{
		ShowTag(rotatingTag, RotatingTile);
		ShowTag(movementTag, MovementTile);
		ShowTag(startTag, StartTile);
		ShowTag(finishTag, FinishTile);
		ShowTag(objective1Tag, Objective1Tile);
		ShowTag(tunnel, isTunnel);
	}

	private static void ShowTag(GameObject tag, bool flag)
	{
		if (tag != null)
			tag.SetActive(flag);
	}

	public void SaveToTempList()
	{
		if (LevelInitializer.levelInitializer == null)
			return;
		if (LevelInitializer.levelInitializer.AltWeb == null)
		{
			LevelInitializer.levelInitializer.AltWeb = new List<TileEntity>();
		}
		if (!LevelInitializer.levelInitializer.AltWeb.Contains(this))
		{
			LevelInitializer.levelInitializer.AltWeb.Add(this);
		}
	}

	private void Awake()
	{
		// A Type of int.MaxValue is treated as unset.
		if (Type == (TileType) int.MaxValue)
			Type = TileType.Type_Background;
		if (defaultJoints != null)
			return;
		defaultJoints = new List<List<TileJoint>>();
		// Entries must follow TileType order: Type_I, then Type_L, then Type_Background.
		defaultJoints.Add(new List<TileJoint>() { TileJoint.T, TileJoint.B });
		defaultJoints.Add(new List<TileJoint>() { TileJoint.T, TileJoint.R });
		defaultJoints.Add(new List<TileJoint>() {});
	}

	private void Start()
	{
		UpdateRotation();

		if (!Application.isPlaying)
		{
			return;
		}
		
		if (!BanishedTile)
		{
			x = (int) Mathf.Round(transform.position.x);
			y = (int) Mathf.Round(transform.position.y);
			LevelInitializer.tileWeb[x, y] = this;
			// Parents the train to its tile so that the train follows when the tile moves.
			if (x == Train.train.x && y == Train.train.y)
				Train.train.transform.parent = transform;
		}
		else
		{
			LevelInitializer.banishedTiles.Add(this);	
		}
		
		GraphicUpdate();
	}

	private void Update()
	{
		// Grid coordinates are refreshed every frame; in play mode nothing else runs.
		x = (int) Mathf.Round(transform.position.x);
		y = (int) Mathf.Round(transform.position.y);
		if (Application.isPlaying)
		{
			return;
		}
		if (!BanishedTile)
		{
			SaveToTempList();
		}
		var pos = transform.position;
		pos.x = Mathf.RoundToInt(pos.x);
		pos.y = Mathf.RoundToInt(pos.y);
		if (!BanishedTile)
		{
			pos.z = 0;
		}
		else
		{
			pos.z = -8;
		}
		transform.position = pos;
		GraphicUpdate();
	}
}
