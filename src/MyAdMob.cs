/*
 * Owns one banner ad shown at the bottom of the screen. CreateBanner must run first, because
 * loading, showing and hiding all use the banner it makes, which starts hidden.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class MyAdMob : MonoBehaviour 
{
	public static MyAdMob Instance;
	
	private BannerView bannerView;
	
	void Awake()
	{
		Instance = this;
	}
	
	public void CreateBanner()
	{
		string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.Hide();
	}
	
	public void BannerUpdate()
	{
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}
	
	public void BannerShow()
	{
		bannerView.Show();
	}
	
	public void BannerHide()
	{
		bannerView.Hide();
	}
}
