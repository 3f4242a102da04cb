using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the train's cell, entry joint, tile and next cell current for the track checks, and the
/// rules of the way: a tile is entered by the joint that faces the exit of the one before, and a
/// train that comes into a tunnel by its mouth (outTunnelJoint) leaves the other end of that
/// tunnelNumber by that end's outTunnelJoint.
/// </summary>
public class TrainLogic : MonoBehaviour
{
	public static TrainLogic trainLogic = null;

	/// <summary>
	/// The cells under the train, which MouseManager refuses to pick up.
	/// </summary>
	public static List<Position> occupiedPositions = new List<Position>();

	public int x, y;
	public int nextX, nextY;
	public TileEntity.TileJoint joint;
	public TileEntity currentTile;

	void Awake()
	{
		trainLogic = this;
		occupiedPositions = new List<Position>();
	}

	void Update()
	{
		x = Train.train.x;
		y = Train.train.y;
		joint = Train.train.joint;
		currentTile = LevelInitializer.tileWeb[x, y];
		occupiedPositions.Clear();
		occupiedPositions.Add(new Position(x, y));
		if (currentTile != null)
			GetExit(currentTile, joint, out nextX, out nextY);
	}

	/// <summary>
	/// One cell in the direction of the joint: T is +y, R +x, B -y, L -x.
	/// </summary>
	public static Vector3 Direction(TileEntity.TileJoint joint)
	{
		switch (joint)
		{
			case TileEntity.TileJoint.T: return new Vector3(0, 1, 0);
			case TileEntity.TileJoint.R: return new Vector3(1, 0, 0);
			case TileEntity.TileJoint.B: return new Vector3(0, -1, 0);
			default: return new Vector3(-1, 0, 0);
		}
	}

	/// <summary>
	/// The joint by which the way leaves the tile entered by joint, and the cell across it.
	/// </summary>
	public static TileEntity.TileJoint GetExit(TileEntity tile, TileEntity.TileJoint joint, out int nextX, out int nextY)
	{
		TileEntity.TileJoint exit = TileEntity.GetOtherJoint(tile.Type, tile.Rotation, joint);
		if (tile.isTunnel && joint == tile.outTunnelJoint)
		{
			tile = GetTunnelEnd(tile);
			exit = tile.outTunnelJoint;
		}
		nextX = tile.x + (int)Direction(exit).x;
		nextY = tile.y + (int)Direction(exit).y;
		return exit;
	}

	/// <summary>
	/// The other tile with this tunnel's tunnelNumber.
	/// </summary>
	public static TileEntity GetTunnelEnd(TileEntity tile)
	{
		foreach (TileEntity other in LevelInitializer.tileWeb)
		{
			if (other != null && other != tile && other.isTunnel && other.tunnelNumber == tile.tunnelNumber)
				return other;
		}
		return tile;
	}

	/// <summary>
	/// The tile at nextX, nextY when it has the joint that faces exit; null at an empty cell, the
	/// grid's edge or a tile without that joint.
	/// </summary>
	public static TileEntity GetNextTile(TileEntity.TileJoint exit, int nextX, int nextY)
	{
		if (nextX < 0 || nextY < 0 || nextX >= LevelInitializer.tileWeb.GetLength(0) || nextY >= LevelInitializer.tileWeb.GetLength(1)) return null;
		TileEntity next = LevelInitializer.tileWeb[nextX, nextY];
		TileEntity.TileJoint facing = TileEntity.RotateJoint(exit, TileEntity.TileRotation.Rotation_180, false);
		if (next == null || !TileEntity.GetJoints(next.Type, next.Rotation).Contains(facing)) return null;
		return next;
	}

	public static bool HasObjective()
	{
		foreach (TileEntity tile in LevelInitializer.tileWeb)
		{
			if (tile != null && tile.Objective1Tile) return true;
		}
		return false;
	}

	/// <summary>
	/// True when the rails from tile, entered by joint, go on cell by cell to a FinishTile, passing
	/// an Objective1Tile on the way where the level has one still Uncomplete.
	/// </summary>
	public static bool isWayBuilded(TileEntity tile, TileEntity.TileJoint joint, int x, int y, int nextX, int nextY)
	{
		bool objective = HasObjective() && LevelInitializer.levelInitializer.ObjectiveOne == LevelInitializer.ObjectiveState.Uncomplete;
		// A way passes each cell at most once, so a longer one is a loop.
		for (int i = 0; tile != null && i <= LevelInitializer.tileWeb.Length; i++)
		{
			if (tile.Objective1Tile) objective = false;
			if (tile.FinishTile) return !objective;
			TileEntity.TileJoint exit = GetExit(tile, joint, out nextX, out nextY);
			tile = GetNextTile(exit, nextX, nextY);
			joint = TileEntity.RotateJoint(exit, TileEntity.TileRotation.Rotation_180, false);
		}
		return false;
	}
}
