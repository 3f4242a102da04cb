/*
 * Moves a pressed tile one grid cell at a time toward the cursor cell that MouseManager writes
 * into mouseX and mouseY. TileDragOnMouse picks the neighbour, stepping along x before y, and
 * moves only into an empty cell inside the grid. DragRoutine updates LevelInitializer.tileWeb at
 * once, carries the train along when allowed, animates for 0.25 s and then runs the path check.
 * IsDragged blocks a new step until the animation ends.
 */
using UnityEngine;
using System.Collections;

public class TileDragMechanics : MonoBehaviour 
{
	public static TileDragMechanics instance;
	
	public int mouseX, mouseY;
	public int tileX, tileY;
	public bool IsDragged = false;
	
	public IEnumerator DragRoutine(TileEntity tile, int x, int y)
	{
        IsDragged = true;   
		float time = 0.25f;


        ClickCounter.AddClicks();

        // The grid changes before the animation, so the source cell is already empty and the
        // target already taken while the tile is still moving.
        LevelInitializer.tileWeb[tileX, tileY] = null;
		LevelInitializer.tileWeb[x, y] = tile;

        // With DragRotateWithTrain on, a train on the moved tile gets the new cell as both its
        // current and last position.
        if (Train.train.x == tileX && Train.train.y == tileY && LevelInitializer.levelInitializer.DragRotateWithTrain == true)        
        {
            Train.train.lastX = x;
            Train.train.lastY = y;
            Train.train.x = x;
            Train.train.y = y;
        }

        // The next step starts from the new cell.
        tileX = x;
		tileY = y;

        iTween.MoveTo(tile.transform.gameObject, iTween.Hash("position", new Vector3(x, y, 0), "time", time));
		

        yield return new WaitForSeconds(time);
        
        IsDragged = false;   

        if (TrainLogic.isWayBuilded(TrainLogic.trainLogic.currentTile, TrainLogic.trainLogic.joint, TrainLogic.trainLogic.x, TrainLogic.trainLogic.y, TrainLogic.trainLogic.nextX, TrainLogic.trainLogic.nextY))    
		{
            MouseManager.mouseManager.state = MouseManager.State.Idle;
            Train.train.speed = Train.train.speedFast;
            Timer.timer.Stop();
            StartCoroutine(TileEntity.CheckBanishedTile());
			LevelInitializer.ChangeLevelState(LevelInitializer.GameState.LevelBuilded);
		}		
	}

    void Awake()
    {
        instance = this;
    }

	public void TileDragOnMouse(TileEntity tile)
	{
		if(IsDragged) return;
		int newTileX=tileX, newTileY=tileY;
		// Example: tile at (2, 2) and cursor at (4, 3): x differs, so the tile goes to (3, 2); y
		// is used only once x matches.
		if(mouseX > newTileX)
		{
			newTileX++;
		}
		else if(mouseX < newTileX)
		{
			newTileX--;
		}
		else if(mouseY > newTileY)
		{
			newTileY++;
		}
		else if(mouseY < newTileY)
		{
			newTileY--;
		}
		else
		{
			return;
		}
		
		// Steps off the grid or onto an occupied cell are dropped.
		if (newTileX>=LevelInitializer.tileWeb.GetLength(0) || newTileY>=LevelInitializer.tileWeb.GetLength(1) || newTileX < 0 || newTileY < 0) return;                       
		
		if(LevelInitializer.tileWeb[newTileX, newTileY]!=null) return;
		
		instance.StartCoroutine(DragRoutine(tile, newTileX, newTileY));
	}
}
