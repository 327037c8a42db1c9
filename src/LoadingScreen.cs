/*
 * Shows a centred three-frame spinner over a background while GameModel reports its scene state.
 * It loads the next level when another script sets the static _isLaodingScene flag. FixedUpdate
 * picks up the flag once, hides the banners, and starts LoadGameLevel, which waits one second
 * before loading "MainGame".
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour 
{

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
	void Start () 
	{
		_ScreenWidth = Screen.width;
		_ScreenHeight = Screen.height;
		
		_TextGui.SetActive(false);
		// The font scales with width from 25 at 480 pixels, e.g. 50 at 960.
		_TextGui.guiText.fontSize = 25 * Screen.width / 480;
		
		for(int _CountIndex = 0; _CountIndex < mTextureProcessing.Length; _CountIndex++)
		{
			mTextureProcessing[_CountIndex] = Resources.Load("Loading/" + (_CountIndex+1), typeof(Texture2D)) as Texture2D;
		}
		// Sized against a 480x800 reference and centred on screen.
		float _Width = ScaleX(mTextureProcessing[0].width);
		float _Height = ScaleY(mTextureProcessing[0].height);
		_mRectProcessing = new Rect((_ScreenWidth - _Width)/2, (_ScreenHeight - _Height)/2, _Width, _Height);
	}
	
	void FixedUpdate()
	{
		// Cleared at once, so each setting of the flag starts only one load.
		if(_isLaodingScene)
		{
			_isLaodingScene = false;

			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
			StartCoroutine(LoadGameLevel());
		}
	}
	
	void OnGUI()
	{
		// OnGUI can run several times per frame, once per GUI event. The frame advances on every
		// eleventh call, so spinner speed depends on GUI event count.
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
		if(GameModel._GameScene == GameModel.GameScene.Scene)
		{
			GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureBg);
			GUI.DrawTexture(_mRectProcessing, mTextureProcessing[_IndexProcessing]);
		}
	}
	
	private IEnumerator LoadGameLevel()
	{
		// Waits one second before loading, leaving the spinner visible for that time.
		yield return new WaitForSeconds(1);
		Application.LoadLevel("MainGame");
		InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
		_IndexProcessing = 2;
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
