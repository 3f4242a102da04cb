/*
 * Turns mouse input into tile rotations and drags. Every frame, Update projects the cursor onto
 * the z = 0 plane, rounds it to a grid cell and passes that cell to TileDragMechanics. A two-state
 * Idle/Pressed machine then picks a tile on press, rotates it on a release in the same cell, or
 * drags or swipes it while the button is held. RotateTile animates a quarter turn and counts a
 * click; when TrainLogic reports the path complete, it speeds the train, stops the timer and moves
 * the level to LevelBuilded.
 */
using UnityEngine;
using System.Collections;

public class MouseManager : MonoBehaviour 
{ 
    public static MouseManager mouseManager = null;

	/// <summary>
	/// Grid cell where the press began, stored as floats and rounded back when compared.
	/// </summary>
	public float sX, sY;  
	public int startX, startY; 
	public State state;
	
	public TileEntity pressedTile;
	
	/// <summary>
	/// True from the start of RotateTile until its animation ends; new rotations and drags wait for
	/// it to clear.
	/// </summary>
	private static bool IsRotating = false;
    public enum State
	{
		Idle,
		Pressed
	}
	
	public static IEnumerator RotateTile(TileEntity tile, float x, float y)
	{	
		IsRotating = true;
		int intX = Mathf.RoundToInt(x);
		int intY = Mathf.RoundToInt(y);
		
		Vector3 pos = tile.transform.position;
		float time = 0.1f;
		pos = new Vector3(pos.x, pos.y, -0.25f);


        

		// Quarter turn forward, wrapping after four, so Rotation index 3 becomes 0. The tile data
		// changes at once, before the animation, so later path checks see the new rotation.
		TileEntity.TileRotation newRot = (TileEntity.TileRotation)(((int)tile.Rotation + 1) % 4);
		tile.Rotation = newRot;
		tile.UpdateRotation();
        // With DragRotateWithTrain on, a train standing on this cell turns with the tile, so its
        // joint is rotated by 90 degrees too.
        if (Train.train.x == intX && Train.train.y == intY && LevelInitializer.levelInitializer.DragRotateWithTrain==true)   
        {
            Train.train.joint = TileEntity.RotateJoint(Train.train.joint, TileEntity.TileRotation.Rotation_90, false);      
        }
        // The spin starts from Vector3.back times (newRot*90 - 90) degrees and lasts 0.2 s; for
        // newRot 2 it starts at 90. Meanwhile the tile lifts to z = -0.25 for 0.1 s and then
        // settles back to 0.
        iTween.RotateFrom(tile.gameObject, iTween.Hash("rotation", Vector3.back*((int)newRot*90-90),
																"time", time*2,
																"easetype", iTween.EaseType.easeInOutExpo));
	    iTween.MoveTo(tile.gameObject, iTween.Hash(
                                                            "position", pos,
                                                            "time", time,
                                                            "easetype", iTween.EaseType.easeInExpo
                                                            ));
        yield return new WaitForSeconds(time);

		pos = new Vector3(pos.x, pos.y, 0);
        iTween.MoveTo(tile.transform.gameObject, iTween.Hash(
                                                    "position", pos,
                                                    "time", time,
                                                    "easetype", iTween.EaseType.easeOutExpo
                                                    ));
        yield return new WaitForSeconds(time);
		
		// The flag clears, and the click counts, only after both halves of the lift have finished.
		IsRotating = false;

        ClickCounter.AddClicks();

        // This is the same completion check that runs after a drag. Once the path is built, input
        // stops, because LevelBuilded is not one of the states Update accepts.
        if (TrainLogic.isWayBuilded(TrainLogic.trainLogic.currentTile, TrainLogic.trainLogic.joint, TrainLogic.trainLogic.x, TrainLogic.trainLogic.y, TrainLogic.trainLogic.nextX, TrainLogic.trainLogic.nextY))    
        {
            Train.train.speed = Train.train.speedFast;
            Timer.timer.Stop();
            mouseManager.StartCoroutine(TileEntity.CheckBanishedTile());
            LevelInitializer.ChangeLevelState(LevelInitializer.GameState.LevelBuilded);
        }
        
	}
	
    void Awake()
    {
        mouseManager = this;
    }
	void Update ()
	{
		// A plane through the origin facing z, which is the board at z = 0; the cursor ray is
		// intersected with it.
		Plane plane = new Plane(Vector3.forward, Vector3.zero);   
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);        

		float distance;
		plane.Raycast(ray, out distance);
		
		// Rounding gives the cell under the cursor: x 2.6 lands in column 3.
		int intX = Mathf.RoundToInt( ray.GetPoint(distance).x);
		int intY = Mathf.RoundToInt( ray.GetPoint(distance).y);
		float x = ray.GetPoint(distance).x;     
		float y = ray.GetPoint(distance).y;
		
		// Written every frame, even when input is ignored, so a drag always steps toward the
		// current cursor cell.
		TileDragMechanics.instance.mouseX = intX;
		TileDragMechanics.instance.mouseY = intY;     
		
		// Input is only taken while playing, during the countdown or in hint mode; any other state
		// drops a press in progress.
		if (LevelInitializer.gameState != LevelInitializer.GameState.Played && LevelInitializer.gameState != LevelInitializer.GameState.StartingTimer && LevelInitializer.gameState != LevelInitializer.GameState.HintMode)  
		{
			state = State.Idle;
			return;
		}
		
		switch (state)
		{
			case State.Idle:
				if(Input.GetMouseButtonDown(0))
				{
					if (LevelInitializer.gameState != LevelInitializer.GameState.LevelBuilded)     
					{
                        

						// The press must fall inside the grid, on a tile that can move or rotate;
						// otherwise the machine stays Idle.
						if(intX >= 0 && intX < LevelInitializer.tileWeb.GetLength(0) && intY >= 0 && intY < LevelInitializer.tileWeb.GetLength(1))
						{
							if(LevelInitializer.tileWeb[intX, intY] == null) return; 
							if(!LevelInitializer.tileWeb[intX, intY].MovementTile  &&  
								!LevelInitializer.tileWeb[intX, intY].RotatingTile) return;  
                            // Unless the level allows moving tiles under the train, cells the
                            // train occupies cannot be pressed.
                            if (LevelInitializer.levelInitializer.DragRotateWithTrain == false)        
                            {
                                for (int i = 0; i < TrainLogic.occupiedPositions.Count; i++)     
                                {
                                    if (TrainLogic.occupiedPositions[i].x == intX && TrainLogic.occupiedPositions[i].y == intY) return;
                                }
                            }

							pressedTile = LevelInitializer.tileWeb[intX, intY];
							
							sX = intX;
							sY = intY;							
							// The pressed cell becomes the drag's starting cell.
							TileDragMechanics.instance.tileX = Mathf.RoundToInt(sX);
							TileDragMechanics.instance.tileY = Mathf.RoundToInt(sY);
							state  = State.Pressed;
						}
					}
				}
			break;
			case State.Pressed:                         
				if(Input.GetMouseButtonUp(0))
				{
					// A release counts as a tap only in the cell where the press began.
					if(Mathf.RoundToInt(sX) == intX && Mathf.RoundToInt(sY) == intY)
					{
						if(pressedTile.RotatingTile)
						{
                            // In HintMode only the hinted tile can be turned, and only when the
                            // hint is a Rotate action.
                            if (LevelInitializer.gameState == LevelInitializer.GameState.HintMode)
                            {
                                if (pressedTile != HintMechanics.hint.tile) return;                   
                                if (HintMechanics.hint.actionType != HintTilePattern.ActionType.Rotate) return;
                            }
                            if (LevelInitializer.gameState == LevelInitializer.GameState.HintModeMoveWithTrain) return;        
                            if (LevelInitializer.gameState == LevelInitializer.GameState.HintModeAfterTrain) return;           
                            // No rotation starts while another rotation or a drag is animating.
                            if (!IsRotating && !TileDragMechanics.instance.IsDragged)     
                            StartCoroutine(RotateTile(pressedTile, sX, sY));
                            
                            if (LevelInitializer.gameState == LevelInitializer.GameState.HintMode)                                  
                            {
                                HintMechanics.CheckConditions();
                            }
						}
					}
					state = State.Idle;
				}
				else                                                                     
				{                                  
					// Runs on each frame the button stays down; in HintMode only the hinted tile
					// can drag, and only when the hint is a Move action.
					if (LevelInitializer.gameState == LevelInitializer.GameState.HintMode)
					{
						if (pressedTile != HintMechanics.hint.tile) return;                   
						if (HintMechanics.hint.actionType != HintTilePattern.ActionType.Move) return;
					}
                    if (LevelInitializer.gameState == LevelInitializer.GameState.HintModeMoveWithTrain) return;           
                    if (LevelInitializer.gameState == LevelInitializer.GameState.HintModeAfterTrain) return;             
					// Finish tiles never drag, and no drag starts during a rotation.
					if (!pressedTile.FinishTile && pressedTile.MovementTile && !IsRotating) 
					{
						// The cursor must be within 0.4 of a cell centre on both axes, so the
						// outer 0.1 band of each cell is ignored: x 3.3 is 0.3 from column 3 and
						// passes, while x 3.45 is 0.45 away and fails.
						float centr = 0.4f;    
						if (x - intX >= -centr && x - intX <= centr && y - intY >= -centr && y - intY <= centr)
						{
							// A swipe vector of length 20 or more swipes the tile; shorter motion
							// steps it one cell toward the cursor.
							if(TileSwipeMechanics.instance.vec.magnitude >= 20.0f)
							{
								TileSwipeMechanics.instance.TileSwipe(pressedTile);
							}
							else
							{
								TileDragMechanics.instance.TileDragOnMouse(pressedTile);
							}
						}
					}
					
					// The hint conditions are re-checked on every held frame.
					if (LevelInitializer.gameState == LevelInitializer.GameState.HintMode)                  
					{
						HintMechanics.CheckConditions();
					}
				}
			break;
		}
		
	}
}
