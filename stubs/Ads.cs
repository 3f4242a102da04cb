// Stand-ins for the two ad services, the Google Mobile Ads plug-in and the Chartboost SDK: they
// show no ads and only record what was asked, so the host can show it.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		/// <summary>The banner made last, for the host to show.</summary>
		public static BannerView last;
		public int loads;
		public bool shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { last = this; }

		public void LoadAd(AdRequest request) { loads++; }
		public void Show() { shown = true; }
		public void Hide() { shown = false; }
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation LevelComplete = new CBLocation();
	}

	public static class Chartboost
	{
		public static int interstitialsCached, interstitialsShown;

		public static void cacheInterstitial(CBLocation location) { interstitialsCached++; }
		public static void showInterstitial(CBLocation location) { interstitialsShown++; }
	}
}
