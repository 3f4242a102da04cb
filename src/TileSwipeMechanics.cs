using UnityEngine;

/// <summary>
/// Reads flicks. vec is the cursor's movement in screen pixels during this frame while the button
/// is held; this component updates before MouseManager, which reads it.
/// </summary>
public class TileSwipeMechanics : MonoBehaviour
{
	public static TileSwipeMechanics instance;

	public Vector2 vec;

	private Vector3 lastMousePosition;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		vec = Vector2.zero;
		if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
			vec = Input.mousePosition - lastMousePosition;
		lastMousePosition = Input.mousePosition;
	}

	/// <summary>
	/// Slides the tile along vec's main axis to the farthest free cell in that line, as one move.
	/// Nothing happens when the first cell is off the grid or taken, or a move is running.
	/// </summary>
	public void TileSwipe(TileEntity tile)
	{
		TileDragMechanics drag = TileDragMechanics.instance;
		if (drag.IsDragged) return;
		int dx = 0, dy = 0;
		if (Mathf.Abs(vec.x) >= Mathf.Abs(vec.y))
			dx = vec.x > 0 ? 1 : -1;
		else
			dy = vec.y > 0 ? 1 : -1;
		int x = drag.tileX, y = drag.tileY;
		while (IsFree(x + dx, y + dy))
		{
			x += dx;
			y += dy;
		}
		if (x == drag.tileX && y == drag.tileY) return;
		drag.StartCoroutine(drag.DragRoutine(tile, x, y));
	}

	static bool IsFree(int x, int y)
	{
		return x >= 0 && y >= 0 && x < LevelInitializer.tileWeb.GetLength(0) && y < LevelInitializer.tileWeb.GetLength(1)
			&& LevelInitializer.tileWeb[x, y] == null;
	}
}
