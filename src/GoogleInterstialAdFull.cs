using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Google full-screen ad. The callback runs when the ad closes, or at once when Google ads are off or
/// the ad fails to load.
/// </summary>
public class GoogleInterstialAdFull : IAdListener {
	#region PRIVATE_VARIABLE
	private IGoogleMobileAdsInterstitialClient _InterstitialClient;
	private GoogleCallBack _CallBack;
	#endregion

	#region PUBLIC_METHOD
	/// <summary>
	/// Loads and shows the ad with the id InitializeAddHandler._FullScreenGoogleId holds now.
	/// </summary>
	public void ShowInterstitialAd(GoogleCallBack callBack)
	{
		_CallBack=callBack;
		if(!InitializeAddHandler._isAddRequestFromGoogle)
		{
			CloseAdd();
			return;
		}
		_InterstitialClient=new InterstitialClient(this);
		_InterstitialClient.CreateInterstitialAd(InitializeAddHandler._FullScreenGoogleId);
		_InterstitialClient.LoadAd(new AdRequest());
	}
	#endregion

	/// <summary>
	/// Hands the close to the caller once.
	/// </summary>
	private void CloseAdd()
	{
		GoogleCallBack callBack=_CallBack;
		_CallBack=null;
		if(callBack!=null)
		{
			callBack.closedCallBack();
		}
	}

	#region AD_EVENTS
	public void FireAdLoaded()
	{
		_InterstitialClient.ShowInterstitial();
	}

	public void FireAdFailedToLoad(string message)
	{
		Debug.Log("interstitial failed: "+message);
		CloseAdd();
	}

	public void FireAdOpened(){}

	public void FireAdClosing(){}

	public void FireAdClosed()
	{
		_InterstitialClient.DestroyInterstitial();
		CloseAdd();
	}

	public void FireAdLeftApplication(){}
	#endregion
}
