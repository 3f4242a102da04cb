/*
 * Runs a level's lifecycle as a static state machine, and holds the static tile grid and
 * banished-tile list that the input and drag code read. Awake sizes the grid from widht and height
 * and enters Briefing. ChangeLevelState records a change, and Update runs the entry action for the
 * new state once, on a later frame. The flow goes Briefing, then StartingTimer, then Played when
 * the countdown ends, then LevelBuilded (set by tile moves), then Finished or GameOver. Finishing
 * scores the clicks, saves progress and waits for banished tiles to return, then shows the
 * debriefing or the end text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


[ExecuteInEditMode]
public class LevelInitializer : MonoBehaviour 
{
    public enum GameState
    {
        Briefing,         
        StartingTimer,    
        Played,          
        LevelBuilded,     
        Finished,          
        GameOver,	      
        HintMode,
        HintModeMoveWithTrain,
        HintModeAfterTrain, 
        None              
    }

	public List<TileEntity> AltWeb;
	public List<TileParamPattern> AltWebParams;
	
	public bool hintWasConsumed=false;
	
    /// <summary>
    /// Indexed [x, y], with x below widht and y below height; a null cell is an empty slot that a
    /// dragged tile can move into.
    /// </summary>
    public static TileEntity[,] tileWeb;
    public static List<TileEntity> banishedTiles;
	
    public static LevelInitializer levelInitializer = null;
	
	[SerializeField]
    public int widht, height;    
    [SerializeField]
    public float startingTime;          
    [SerializeField]
    public int BestScore = 0;                   
	
    [SerializeField]
    public List<HintTilePattern> hintsList = new List<HintTilePattern>();
    [SerializeField]
    public bool DragRotateWithTrain = false;
    [SerializeField]
    public bool LevelDesctiption = false;
	[SerializeField]                      //Цели уровня
	public ObjectiveState ObjectiveOne = ObjectiveState.Uncomplete;
	public enum ObjectiveState
	{
		Uncomplete=0,
		Complete=1
	}
	
	[SerializeField]
    public bool allBanishedTileReturn = false;             

    /// <summary>
    /// Set by ChangeLevelState and cleared by Update before its switch, so each state's entry
    /// action runs once per change.
    /// </summary>
    public static bool stateWasChanged = false;     


    public static GameState gameState = GameState.None;
    public static void ChangeLevelState(GameState state)
    {
        // Re-entering the current state does nothing, so its entry action is not repeated.
        if (gameState == state) return;
        gameState = state;
        stateWasChanged = true;
    }

	public string thisLevel;


    

    
    /// <summary>
    /// Stars from the click count against BestScore: at or under it gives 3, at or under 1.75 times
    /// it (rounded) gives 2, and anything else gives 1. With BestScore 10, 10 clicks give 3, 18
    /// clicks give 2 (17.5 rounds to 18) and 19 clicks give 1.
    /// </summary>
    public static int totalScoreCount()
    {
       if(ClickCounter.ClicksCountIntReturn() <= levelInitializer.BestScore) return 3;
       if (ClickCounter.ClicksCountIntReturn() <= Mathf.RoundToInt(levelInitializer.BestScore * 1.75f)) return 2;
       return 1;       
    }
	
	void Awake()
	{
		levelInitializer = this;
		
		if (Application.isPlaying)
		{
			// The grid is rebuilt on each play-mode load, so its size comes from this level's
			// serialized widht and height.
			tileWeb = new TileEntity[widht, height];     

            banishedTiles = new List<TileEntity>();      

            ChangeLevelState(GameState.Briefing);     
			thisLevel = Application.loadedLevelName;
			ChangeLevelState(GameState.Briefing);             
			
            
            StartCoroutine(backgroundFacePos()); 
            
		}  
		
        
	}  
    /// <summary>
    /// Waits one frame so that BackgroundPos.instance has been assigned before it is used. Only
    /// width 5 moves and rescales the plate.
    /// </summary>
    IEnumerator backgroundFacePos()              
    {
        yield return 0;
        {                
            
            if (widht == 5)                      
            {
                Vector3 vec = BackgroundPos.instance.plate.transform.position;
                vec.x = 2.0f;
                vec.y = 2.0f;
                BackgroundPos.instance.plate.transform.position = vec;

                BackgroundPos.instance.plate.transform.localScale = new Vector3(1f, 1f, 0.51f);
            }    
        }
    }
	
    void Start()
    {
		// In edit mode this returns here, so the UI, camera and ad calls only run in play.
		if (!Application.isPlaying) return;            
			
        PT.UI.GameUI.ShowGameUI();          
		
        CameraMovement.instance.CameraPos();
		
		MyChartBoost.instance.CacheAd();
        MyAdMob.Instance.BannerUpdate();                   
    }
	
    void Update()
    {
		// Re-points the static reference every frame, including in edit mode, where this component
		// also updates.
		if (LevelInitializer.levelInitializer != this)
        {
            LevelInitializer.levelInitializer = this;
        }
		
        if (Application.isPlaying)
		{	
			// Checked every frame rather than only on entry, because the countdown ends some
			// frames after StartingTimer begins; this is what moves the game to Played and calls
			// TrainSound's EnableRunning.
			if (LevelInitializer.gameState == GameState.StartingTimer)         
            {
                if (Timer.timer.HasFinish())        
                {
                    ChangeLevelState(GameState.Played);
                    TrainSound.instance.EnableRunning();
                }
			}
            // Below this point only entry actions run, once per change; Played, the hint states
            // and None have no case and do nothing here.
            if (!stateWasChanged) return;          
			stateWasChanged = false;
			switch (gameState)
			{              
                case GameState.Briefing:
                    // BriefingState is handed to the blackout manager as a callback rather than
                    // called directly.
                    UIBlackoutManager.Instance.Disable(BriefingState); 
                    break;
                case GameState.StartingTimer:
                    StartingTimerState();
                    break;
                case GameState.GameOver:
                    TrainSound.instance.Disable();
                    TrainSound.instance.DefeatOn();
                    GameOverState();
                    break;
				case GameState.Finished:
                    TrainSound.instance.Disable();
					// Run as a coroutine because FinishedState waits across frames for banished
					// tiles to return.
					StartCoroutine(FinishedState());
					break;	
				case GameState.LevelBuilded:
					TrainSound.instance.EnableFast();
					break;
				
				
				
				
            }
		}
    }

    void StartingTimer()
    {
        // Callback for the briefing text, or called directly when there is none; it enters
        // StartingTimer and starts the countdown from this level's startingTime.
        ChangeLevelState(LevelInitializer.GameState.StartingTimer);
        Timer.timer.StartTimer(levelInitializer.startingTime);
    }
    void Gameover()                        
    {
        // Reloads the current scene behind the blackout, which restarts the level.
        LevelsManager.LevelLoad_WithTween(Application.loadedLevelName);    
    }
    void LoadNextLevel(int index)
    {
        // After the last level the main menu shows.
        if (index + 1 >= LevelsManager.levelsManager.levels.Length)
        {
            PT.UI.MainMenu.instance.ShowMainMenuButtons();
            return;
        }
		// The index comes from the current scene's position in LevelsManager.levels, so the next
		// entry in that array is loaded.
		LevelsManager.LevelLoad_WithTween(LevelsManager.levelsManager.levels[index + 1]);
    }
	
	void BriefingState()             //сообщить об начале игры
	{		
        // Only levels flagged with a description show text first; the others go straight to the
        // countdown.
        if (LevelDesctiption)
        {
            // If the text panel is already active, neither the text nor the countdown is started
            // here.
            if (!PT.UI.TextMessages.instance.gameObject.activeSelf)
            {
                // thisLevel holds the scene name, so levels are matched by their name strings; a
                // level with no case keeps whatever textCase was set before.
                switch (thisLevel)
                {
                    case "1": PT.UI.TextMessages.instance.textCase = TextContainer.level1start; break;

                    case "8": PT.UI.TextMessages.instance.textCase = TextContainer.level8start; break;

                    case "26": PT.UI.TextMessages.instance.textCase = TextContainer.level26start; break;

                    case "51": PT.UI.TextMessages.instance.textCase = TextContainer.level51start; break;

                    case "61": PT.UI.TextMessages.instance.textCase = TextContainer.level61start; break;

                    case "63": PT.UI.TextMessages.instance.textCase = TextContainer.level63start; break;
                    default: break;
                }
                // The countdown starts only when the player closes the text.
                PT.UI.TextMessages.instance.onComplete = StartingTimer;
                PT.UI.TextMessages.instance.ShowBigText();
            }
        }
        else
        {
            StartingTimer();
        }
	}
		
    void StartingTimerState() 
    {
        // On entering StartingTimer, a timer that has already finished moves the game straight to
        // Played.
        if (Timer.timer.HasFinish())        
        {
           ChangeLevelState(LevelInitializer.GameState.Played);
        }
    }
	void NextGameEnd()
	{
		ChangeLevelState(GameState.Finished);
	}
    void GameEnd()                                   
    {
        // Setting None gives Update no entry action to run while the end text shows.
        ChangeLevelState(LevelInitializer.GameState.None);
        // Marks the game as ended, so a later FinishedState pass skips the end text.
        DataSave.ds.gameEnded = true;
        PT.UI.TextMessages.instance.textCase = TextContainer.End;
        // Closing the end text sets Finished again, which reruns FinishedState; with gameEnded now
        // set, that pass shows the normal debriefing.
        PT.UI.TextMessages.instance.onComplete = NextGameEnd;
        PT.UI.TextMessages.instance.ShowBigText();
    }
    void GameOverState()   
    {
        // Drops any press in progress, so the defeat screen takes no tile input.
        MouseManager.mouseManager.state = MouseManager.State.Idle;
       
        if (!PT.UI.TextMessages.instance.gameObject.activeSelf)             
        {
            // Closing the defeat text reloads the same level.
            PT.UI.TextMessages.instance.onComplete = Gameover;
            PT.UI.TextMessages.instance.ShowDefeatText();
        }
    }
    IEnumerator FinishedState()        
    {
        int score = totalScoreCount();

		// Position of this scene in the level order, or -1 if its name is absent; ProgressData and
		// bestScores are indexed the same way.
		int index = System.Array.IndexOf(LevelsManager.levelsManager.levels, thisLevel);
        
		// One hint is awarded for every tenth level (thisLevel must parse as an integer) when no
		// hint was used and this is the first completion, meaning index equals the number of saved
		// results. For example, if thisLevel is "30", its index is 7 and 7 results are saved, a
		// hint is added.
		if (System.Convert.ToInt32(thisLevel) % 10 == 0 && hintWasConsumed == false && index == DataSave.ds.ProgressData.Count)
        {
			DataSave.ds.hints++;
        }
        if (LevelsManager.saveEnabled)
        {
			// The first completion of the next level in order appends a result, and a replay
			// updates the existing one; an index beyond the saved count adds nothing, though Save
			// still runs.
			if (index == DataSave.ds.ProgressData.Count)      
            {
				DataSave.ds.ProgressData.Add(score);    
                DataSave.ds.bestScores.Add(ClickCounter.ClicksCountIntReturn());
            }
			else if(index < DataSave.ds.ProgressData.Count)
			{
				// Replays keep the higher star count and the lower click count: with 2 stars and
				// 14 clicks saved, a replay with 3 stars and 11 clicks stores 3 and 11.
				if (score > DataSave.ds.ProgressData[index])    
					DataSave.ds.ProgressData[index] = score;

                if (DataSave.ds.bestScores[index] > ClickCounter.ClicksCountIntReturn())       
                    DataSave.ds.bestScores[index] = ClickCounter.ClicksCountIntReturn();           
            }
            DataSave.Save();
        }      

		// Waits frame by frame until allBanishedTileReturn is set elsewhere; progress is already
		// saved by this point.
		while(allBanishedTileReturn == false)
		{
			yield return null;
		}                        
        // True for the last level in the list: with 75 levels, index 74 gives 76 > 75. The first
        // time this happens, the end text replaces the debriefing.
        if (index+2 > LevelsManager.levelsManager.levels.GetLength(0) && !DataSave.ds.gameEnded)     
        {
            GameEnd();
            yield break;
        }
        // Skipped if a text panel is already showing.
        if (!PT.UI.TextMessages.instance.gameObject.activeSelf)             
        {
            TrainSound.instance.VictoryOn();
            PT.UI.TextMessages.instance.textCase = TextContainer.levelEnd;
            // The closure captures index, so closing the debriefing loads the level that follows
            // this one.
            PT.UI.TextMessages.instance.onComplete = delegate()
            {
                LoadNextLevel(index);
            };
            StartCoroutine(PT.UI.TextMessages.instance.ShowDebriefing());
        }       
    }
}
