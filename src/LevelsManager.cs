/*
 * Holds the ordered level scene names and the save switch. Loads go through the blackout fade,
 * which resets the click counter just before the scene loads.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour 
{
    public static LevelsManager levelsManager;
	
	public static bool saveEnabled;
	
	[SerializeField]
	public string[] levels;
	
    public static void LevelLoad_WithTween(string level) 
    {
        UIBlackoutManager.Instance.Enable(() => LevelLoad(level));
    }

    static void LevelLoad(string level)
    {
        ClickCounter.ClickCountReset();                  

        Application.LoadLevel(level);       
    }

    void Awake()
    {
        levelsManager = this;
    }
}
