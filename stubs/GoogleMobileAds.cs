// Stand-in for Google Mobile Ads (namespace GoogleMobileAds.Api), an ad service: plain. An
// interstitial never has an ad loaded unless a test's own call sets adAvailable.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		/// <summary>Whether the service has an ad to give: only a test sets it.</summary>
		public static bool adAvailable;
		/// <summary>How many interstitials were shown.</summary>
		public static int shown;
		bool loaded;

		internal static void Reset() { adAvailable = false; shown = 0; }

		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = adAvailable; }
		public bool IsLoaded() { return loaded; }
		public void Show() { if (loaded) shown++; }
	}
}
