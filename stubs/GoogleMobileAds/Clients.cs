// Stand-in for Google's mobile ads SDK: banner and interstitial clients that print what a device would
// show and relay the ad's events through the vendored IAdListener. Every load succeeds; an open
// interstitial stays open until the host's Back closes it, as on a device where Back goes to the ad.
// The SDK and its ad servers are not on this machine.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	public class BannerClient : IGoogleMobileAdsBannerClient
	{
		private readonly IAdListener _Listener;
		private string _Name;
		private bool _isShown;

		internal BannerClient(IAdListener listener)
		{
			_Listener = listener;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			_Name = "banner " + position.ToString().ToLower() + " (" + adUnitId + ")";
		}

		public void LoadAd(AdRequest request)
		{
			_Listener.FireAdLoaded();
		}

		public void ShowBannerView()
		{
			Show(true);
		}

		public void HideBannerView()
		{
			Show(false);
		}

		public void DestroyBannerView()
		{
			Show(false);
		}

		private void Show(bool shown)
		{
			if (_isShown == shown) return;
			_isShown = shown;
			Console.WriteLine("[ad] " + _Name + (shown ? " shown" : " hidden"));
		}
	}

	public class InterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		private static InterstitialClient _Open;
		private readonly IAdListener _Listener;
		private string _AdUnitId;
		private bool _isLoaded;

		internal InterstitialClient(IAdListener listener)
		{
			_Listener = listener;
		}

		/// <summary>Closes the open interstitial, as the Back key does on a device; false when none is open.</summary>
		public static bool CloseOpenAd()
		{
			var ad = _Open;
			if (ad == null) return false;
			_Open = null;
			Console.WriteLine("[ad] interstitial closed");
			ad._Listener.FireAdClosing();
			ad._Listener.FireAdClosed();
			return true;
		}

		public void CreateInterstitialAd(string adUnitId)
		{
			_AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			_isLoaded = true;
			_Listener.FireAdLoaded();
		}

		public bool IsLoaded()
		{
			return _isLoaded;
		}

		public void ShowInterstitial()
		{
			if (!_isLoaded) return;
			_isLoaded = false;
			_Open = this;
			Console.WriteLine("[ad] interstitial open (" + _AdUnitId + ")");
			_Listener.FireAdOpened();
		}

		public void DestroyInterstitial()
		{
			if (_Open == this) _Open = null;
		}
	}
}
