// Stand-in for Google Mobile Ads (namespace GoogleMobileAds.Api), an ad service: plain. An
// interstitial never has an ad loaded unless a test's own call sets one.
namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
	}
}
