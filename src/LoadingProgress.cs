/*
 * Draws a full-screen loading overlay while the static _isProgressRuning flag is set by other
 * code. Start loads 12 progress frames and 3 processing frames from Resources, sizes them for the
 * screen, and centres them. FixedUpdate cycles the frames and, while the overlay is up, keeps
 * hiding the banners created by InitializeAddHandler. OnGUI only draws.
 */
using UnityEngine;

public class LoadingProgress : MonoBehaviour 
{

	public static bool _isProgressRuning = false;
	[SerializeField]
	private GUISkin _GuiSkin;
	
	private Texture2D[] mProgressTexture = new Texture2D[12];
	private Texture2D[] mTextureProcessing = new Texture2D[3];
	private Texture2D _BalckBgTexture;
	
	private Rect _mProgressRect;
	private Rect _mRectProcessing;
	
	private int _ScreenWidth;
	private int _ScreenHeight;
	private int _Width;
	private int _Height;
	
	private int _Index;
	private int _IndexProcessing;
	
	private int mCounter;
	void Start () 
	{
		_ScreenWidth = Screen.width;
		_ScreenHeight = Screen.height;
		// Expects textures "Progress/1" to "Progress/12" and "Progress/proc1" to "Progress/proc3".
		// The sizing below reads frame 0, so the first of each set must load.
		for(int _CountIndex = 0; _CountIndex < mProgressTexture.Length; _CountIndex++)
		{
			mProgressTexture[_CountIndex] = Resources.Load("Progress/" + (_CountIndex + 1), typeof(Texture2D)) as Texture2D;	
		}
		
		for(int _CountIndex = 0; _CountIndex < mTextureProcessing.Length; _CountIndex++)
		{
			mTextureProcessing[_CountIndex] = Resources.Load("Progress/proc" + (_CountIndex+1), typeof(Texture2D)) as Texture2D;
		}
		
		_Width = mProgressTexture[0].width;
		_Height = mProgressTexture[0].height;
		// Scaled against a 240x400 reference. On a 480x800 screen a 60-pixel-wide frame becomes
		// 60*480/240 = 120 pixels, centred at x = 180.
		_mProgressRect = new Rect((_ScreenWidth - ScaleX(_Width))/2, (_ScreenHeight - ScaleY(_Height))/2, ScaleX(_Width), ScaleY(_Height));
		_Width = mTextureProcessing[0].width;
		_Height = mTextureProcessing[0].height;
		// Uses integer math against a 480x800 reference. The rect sits 20*height/800 pixels below
		// the progress rect.
		_mRectProcessing = new Rect((_ScreenWidth - _Width * _ScreenWidth/480)/2, _mProgressRect.y + _mProgressRect.height + 20 * _ScreenHeight/800, _Width * _ScreenWidth/480, _Height * _ScreenHeight/800);
		
		// A one-pixel texture, stretched over the whole screen in OnGUI.
		_BalckBgTexture = new Texture2D(1,1);
		_BalckBgTexture.SetPixel(1,1, Color.black);
		_BalckBgTexture.Apply();
	}
	
	void OnGUI()
	{
		if(_isProgressRuning)
		{
			GUI.skin = _GuiSkin;
			GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _BalckBgTexture);
			GUI.DrawTexture(_mProgressRect , mProgressTexture[_Index]);
			GUI.DrawTexture(_mRectProcessing, mTextureProcessing[_IndexProcessing]);
		}
	}
	
	void FixedUpdate()
	{
		// Frames advance on every fourth fixed step (mCounter reaches 4, then resets), whether or
		// not the overlay is shown. The indices wrap at 12 and 3.
		mCounter++;
		if(mCounter > 3)
		{
			_Index++;
			if(_Index > 11)
			{
				_Index = 0;
			}
			mCounter = 0;
			_IndexProcessing++;
			if(_IndexProcessing > 2)
			{
				_IndexProcessing = 0;
			}
		}
		// Relies on InitializeAddHandler.Start having created both banners.
		if(_isProgressRuning)
		{
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
		}
	}
	private float ScaleX(float x)
	{
		return x * _ScreenWidth / 240;
	}
	
	private float ScaleY(float y)
	{
		return y * _ScreenHeight / 400;
	}
}
