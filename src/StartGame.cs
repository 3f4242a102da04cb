/*
 * Startup: Awake loads the two UI scenes additively. Start then loads saved data, shows the main
 * menu, keeps the camera, background and ad object across level loads, and creates the banner that
 * MyAdMob's other calls need.
 */
using UnityEngine;

public class StartGame : MonoBehaviour 
{
	public static StartGame instance;
	[SerializeField]
	public GameObject gameCamera;
	[SerializeField]
	public GameObject background;
	[SerializeField]
	public GameObject chartBoost;	
	[SerializeField]
	public AudioListener audioListener;


	void Awake()
    {
        Application.LoadLevelAdditive("UIScene"); 
        Application.LoadLevelAdditive("UIScene_Blackout");
		
    }

	void Start () 
	{
		instance = this;              
		DataSave.Load();
        PT.UI.MainMenu.instance.ShowMainMenuButtons();
        DontDestroyOnLoad(gameCamera);
        DontDestroyOnLoad(background);
        DontDestroyOnLoad(chartBoost);
        MyAdMob.Instance.CreateBanner();
	}
}
