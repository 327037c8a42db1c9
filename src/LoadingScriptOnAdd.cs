/*
 * Drives the ad scene. Start shows the full-screen ad with this object as its callback. When the
 * ad closes, closedCallBack either quits or sets _isLaodingScene, which FixedUpdate turns into a
 * one-second delayed load of the scene that StartSkipFullAdd saved. The spinner is drawn only
 * after the ad has closed.
 */
using UnityEngine;
using System.Collections;

public class LoadingScriptOnAdd : MonoBehaviour, GoogleCallBack
{
	/// <summary>
	/// A separate static flag from LoadingScreen's, set only by closedCallBack here.
	/// </summary>
	public static bool _isLaodingScene = false;
	[SerializeField]
	private GameObject _TextGui;
	[SerializeField]
	private Texture2D _TextureBg;
	
	private Texture2D[] mTextureProcessing = new Texture2D[3];
	private Rect _mRectProcessing;
	private int _IndexProcessing;
	
	private int _ScreenWidth;
	private int _ScreenHeight;
	
	private int mCounter;
	/// <summary>
	/// Stays false until the ad closes, so nothing is drawn over the ad.
	/// </summary>
	private bool _isSceneThis;
	
	void Start ()
	{
		_ScreenWidth = Screen.width;
		_ScreenHeight = Screen.height;
		
		_TextGui.SetActive(false);
		_TextGui.guiText.fontSize = 25 * Screen.width / 480;
		
		for(int _CountIndex = 0; _CountIndex < mTextureProcessing.Length; _CountIndex++)
		{
			mTextureProcessing[_CountIndex] = Resources.Load("Loading/" + (_CountIndex+1), typeof(Texture2D)) as Texture2D;
		}
		float _Width = ScaleX(mTextureProcessing[0].width);
		float _Height = ScaleY(mTextureProcessing[0].height);
		_mRectProcessing = new Rect((_ScreenWidth - _Width)/2, (_ScreenHeight - _Height)/2, _Width, _Height);
		// Needs InitializeAddHandler.Start to have created the full-screen ad object.
		InitializeAddHandler._GoogleIntertitalFullAd.ShowInterstitialAd(this);
	}

	/// <summary>
	/// The full-screen ad is shown as the scene starts; when it closes the loader goes on, or the app
	/// quits after the exit ad.
	/// </summary>
	public void closedCallBack()
	{
		// Reads the position that StartSkipFullAdd recorded before loading the ad scene.
		if(InitializeAddHandler.mAddPosition == InitializeAddHandler.AddPosition.Exit)
			Application.Quit();
		else
			_isLaodingScene = true;
	}
	
	void FixedUpdate()
	{
		if(_isLaodingScene)
		{
			_isSceneThis = true;
			_isLaodingScene = false;
			
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
			
			StartCoroutine(LoadGameLevel());
		}
	}
	
	void OnGUI()
	{
		mCounter++;
		if(mCounter > 10)
		{
			mCounter = 0;
			_IndexProcessing++;
			if(_IndexProcessing > 2)
			{
				_IndexProcessing = 0;
			}
		}
		if(_isSceneThis)
		{
			GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureBg);
			GUI.DrawTexture(_mRectProcessing, mTextureProcessing[_IndexProcessing]);
		}
	}
	
	private IEnumerator LoadGameLevel()
	{
		yield return new WaitForSeconds(1);
		// InitializeAddHandler._Screen is the target passed to StartSkipFullAdd.
		Application.LoadLevel(InitializeAddHandler._Screen);
		_IndexProcessing = 2;
		InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
		InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
	}	
	
	private float ScaleX(float x)
	{
		return x * _ScreenWidth/480;
	}
	
	private float ScaleY(float y)
	{
		return y * _ScreenHeight/800;
	}
}
