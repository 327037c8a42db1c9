using UnityEngine;
using System.Collections;

/// <summary>
/// Mid-game full-screen ad, shown when a round has ended and the ad config turns it on. The spinner
/// of LoadingProgress runs while the ad is fetched.
/// </summary>
public class AddFullFrame : MonoBehaviour, GoogleCallBack {
	#region PUBLIC_VARIABLE
	/// <summary>
	/// Set by PlayingGame once the game-over image has left the screen.
	/// </summary>
	public static bool isStartAddFetching=false;
	/// <summary>
	/// Holds from the fetch until the ad closes or StopFetchingAdd.
	/// </summary>
	public bool isSHowingFrameAdd;
	#endregion

	void FixedUpdate()
	{
		if(isStartAddFetching)
		{
			isStartAddFetching=false;
			if(!InitializeAddHandler.mIsApplicationFullVersion && InitializeAddHandler.mIsAddsAtMid)
			{
				isSHowingFrameAdd=true;
				LoadingProgress._isProgressRuning=true;
				StartCoroutine(FetchAdd());
			}
		}
	}

	private IEnumerator FetchAdd()
	{
		// The one-second wait lets the spinner render while the ad is fetched, as the loaders do.
		yield return new WaitForSeconds(1);
		LoadingProgress._isProgressRuning=false;
		InitializeAddHandler._GoogleIntertitalFullAd.ShowInterstitialAd(this);
	}

	#region PUBLIC_METHOD
	/// <summary>
	/// Back during the fetch: no ad is shown.
	/// </summary>
	public void StopFetchingAdd()
	{
		StopAllCoroutines();
		LoadingProgress._isProgressRuning=false;
		isSHowingFrameAdd=false;
	}

	public void closedCallBack()
	{
		isSHowingFrameAdd=false;
	}
	#endregion
}
