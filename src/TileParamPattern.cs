/// <summary>
/// Holds a tile's grid cell and rotation for later restoring.
/// </summary>
public class TileParamPattern
{
	public int x;
	public int y;
	public TileEntity.TileRotation rotate;
}
