using UnityEngine;

/// <summary>
/// The train runs through its tile at speed cells a second, from the joint it came in by, through
/// the centre, to the other joint, then steps into the next cell. distance is how far it has gone
/// through the tile: 0 at the entry joint, 0.5 at the centre, 1 at the exit.
/// </summary>
public class Train : MonoBehaviour
{
	public static Train train = null;

	public int x, y;
	/// <summary>
	/// The cell the train last stepped into: x, y apart from it is a step not yet taken in. A ride
	/// sets both, so it is no step.
	/// </summary>
	public int lastX, lastY;
	public TileEntity.TileJoint joint;
	public float speed = 1f;
	public float speedFast = 3f;
	public float distance = 0.5f;
	public bool hidden = false;

	void Awake()
	{
		train = this;
		x = lastX = Mathf.RoundToInt(transform.position.x);
		y = lastY = Mathf.RoundToInt(transform.position.y);
	}

	void Update()
	{
		if (LevelInitializer.gameState == LevelInitializer.GameState.Played || LevelInitializer.gameState == LevelInitializer.GameState.LevelBuilded)
			Run(LevelInitializer.tileWeb[x, y]);
		if (x != lastX || y != lastY)
			StepIn();
		TileEntity tile = LevelInitializer.tileWeb[x, y];
		if (hidden && distance >= tile.outTunnelDistance)
			hidden = false;
		GetComponent<SpriteRenderer>().enabled = !hidden;
		// Drawn on its tile's path, so it follows the tile while it moves.
		int nextX, nextY;
		Vector3 offset = distance < 0.5f
			? TrainLogic.Direction(joint) * (0.5f - distance)
			: TrainLogic.Direction(TrainLogic.GetExit(tile, joint, out nextX, out nextY)) * (distance - 0.5f);
		transform.position = tile.transform.position + offset;
	}

	void Run(TileEntity tile)
	{
		distance += speed * Time.deltaTime;
		if (tile.FinishTile && distance >= 0.5f)
		{
			distance = 0.5f;
			bool objectiveLeft = TrainLogic.HasObjective() && LevelInitializer.levelInitializer.ObjectiveOne == LevelInitializer.ObjectiveState.Uncomplete;
			LevelInitializer.ChangeLevelState(objectiveLeft ? LevelInitializer.GameState.GameOver : LevelInitializer.GameState.Finished);
			return;
		}
		if (tile.isTunnel && joint == tile.outTunnelJoint && distance >= tile.inTunnelDistance)
		{
			// Hidden in the tunnel, it comes out of the other end, running towards its mouth.
			TileEntity end = TrainLogic.GetTunnelEnd(tile);
			x = end.x;
			y = end.y;
			joint = TileEntity.GetOtherJoint(end.Type, end.Rotation, end.outTunnelJoint);
			distance = 0;
			hidden = true;
			return;
		}
		if (distance < 1) return;
		int nextX, nextY;
		TileEntity.TileJoint exit = TrainLogic.GetExit(tile, joint, out nextX, out nextY);
		if (TrainLogic.GetNextTile(exit, nextX, nextY) == null)
		{
			distance = 1;
			LevelInitializer.ChangeLevelState(LevelInitializer.GameState.GameOver);
			return;
		}
		x = nextX;
		y = nextY;
		joint = TileEntity.RotateJoint(exit, TileEntity.TileRotation.Rotation_180, false);
		distance -= 1;
	}

	void StepIn()
	{
		lastX = x;
		lastY = y;
		TileEntity tile = LevelInitializer.tileWeb[x, y];
		transform.parent = tile.transform;
		if (tile.Objective1Tile)
			LevelInitializer.levelInitializer.ObjectiveOne = LevelInitializer.ObjectiveState.Complete;
	}
}
