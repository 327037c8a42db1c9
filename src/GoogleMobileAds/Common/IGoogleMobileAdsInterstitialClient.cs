/*
 * Declares what an interstitial ad client must provide: create one for an ad unit, load a request,
 * report IsLoaded, show it and destroy it.
 */
#region

using System.Diagnostics.CodeAnalysis;
using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common{
	[SuppressMessage("StyleCop.CSharp.NamingRules",
		"SA1300:ElementMustBeginWithUpperCaseLetter",
		Justification = "Google Mobile Ads SDK")]
	internal interface IGoogleMobileAdsInterstitialClient{

		// Methods for the GADInterstitialClient.
		void CreateInterstitialAd(string adUnitId);

		void LoadAd(AdRequest request);

		bool IsLoaded();

		void ShowInterstitial();

		void DestroyInterstitial();
	}
}
