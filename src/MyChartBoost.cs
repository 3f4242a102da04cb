/*
 * Shows an interstitial after a number of wins counted in DataSave.ds.winsCount: 4 wins for levels
 * up to 8, 3 up to 20, then 2. Below that count the banner is shown instead, and showing the
 * interstitial resets the count.
 */
using UnityEngine;

public class MyChartBoost : MonoBehaviour 
{
	public static MyChartBoost instance;
	
	void Start()
	{
		instance = this;
	}
	
	void reallyCallAd()
	{
		DataSave.ds.winsCount = 0;
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.LevelComplete);                 
	}
	
	int GetWinCountForLevel(int level)
	{
		if (level <= 8) return 4;                  
		if (level <= 20) return 3;               
		return 2;               
	}
	
	public bool CallAd(int level)
	{
		DataSave.ds.winsCount++;
		
		if (DataSave.ds.winsCount >= GetWinCountForLevel(level))
		{
			reallyCallAd();
			return true;
		}
		else
			MyAdMob.Instance.BannerShow();
        return false;
	}
	
	public void CacheAd()
	{
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.LevelComplete);
	}
}
