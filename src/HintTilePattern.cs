/// <summary>
/// One step of a level's hint: the tile, and the cell x, y it goes to (Move) or the rotation it
/// turns to (Rotate).
/// </summary>
[System.Serializable]
public class HintTilePattern
{
	public enum ActionType
	{
		Move,
		Rotate
	}

	public TileEntity tile;
	public ActionType actionType;
	public int x, y;
	public TileEntity.TileRotation rotation;
}
