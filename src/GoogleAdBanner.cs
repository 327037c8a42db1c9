using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Google banner at the top or the bottom of the screen. It is requested only while Google ads are on
/// for banners; show and hide act once it has loaded.
/// </summary>
public class GoogleAdBanner : IAdListener {
	#region PRIVATE_VARIABLE
	private bool _isTop;
	private bool _isLoaded;
	private IGoogleMobileAdsBannerClient _BannerClient;
	#endregion

	/// <summary>
	/// True for the top banner, false for the bottom one.
	/// </summary>
	public GoogleAdBanner(bool isTop)
	{
		_isTop=isTop;
	}

	#region PUBLIC_METHOD
	/// <summary>
	/// Requests the banner with InitializeAddHandler._BannerAddGoogleId when the ad config allows
	/// Google banners.
	/// </summary>
	public void RequesGoogleAdBanner()
	{
		if(InitializeAddHandler._isAddRequestFromGoogle && InitializeAddHandler.mIsAddsAtBanner)
		{
			_BannerClient=new BannerClient(this);
			_BannerClient.CreateBannerView(InitializeAddHandler._BannerAddGoogleId,AdSize.Banner,_isTop?AdPosition.Top:AdPosition.Bottom);
			_BannerClient.LoadAd(new AdRequest());
		}
	}

	public void ShowGoogleBannerAdd()
	{
		if(_isLoaded)
		{
			_BannerClient.ShowBannerView();
		}
	}

	public void HideGoogleBanner()
	{
		if(_isLoaded)
		{
			_BannerClient.HideBannerView();
		}
	}
	#endregion

	#region AD_EVENTS
	public void FireAdLoaded()
	{
		_isLoaded=true;
	}

	public void FireAdFailedToLoad(string message)
	{
		Debug.Log("banner failed: "+message);
	}

	public void FireAdOpened(){}

	public void FireAdClosing(){}

	public void FireAdClosed(){}

	public void FireAdLeftApplication(){}
	#endregion
}
