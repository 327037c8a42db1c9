/*
 * Declares what a banner ad client must provide: create a banner view for an ad unit, size and
 * position, load an ad request, then show, hide or destroy that view.
 */
#region

using System.Diagnostics.CodeAnalysis;
using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common{
	[SuppressMessage("StyleCop.CSharp.NamingRules",
		"SA1300:ElementMustBeginWithUpperCaseLetter",
		Justification = "Google Mobile Ads SDK")]
	internal interface IGoogleMobileAdsBannerClient{

		// Bindings for GADBannerClient.
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

		void LoadAd(AdRequest request);

		void ShowBannerView();

		void HideBannerView();

		void DestroyBannerView();
	}
}
