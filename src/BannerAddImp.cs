using UnityEngine;
using System.Collections;

/// <summary>
/// The app's own banner, for when the ad config turns Google ads off but keeps banners on. It shows
/// the images of InitializeAddHandler._BannerAddImageUrl in turn, changing every
/// mBannerAdsChangeDuration seconds; a tap opens the matching _BannerAddTargetUrl.
/// </summary>
public class BannerAddImp : MonoBehaviour {
	#region PRIVATE_VARIABLE
	private Texture2D[] _TextureBanner;
	private Rect _RectBanner;
	private int _BannerIndex;
	private float _ChangeTime;
	private bool _isShowing;
	private int _ScreenWidth;
	private int _ScreenHeight;
	#endregion

	void Start()
	{
		_ScreenWidth=Screen.width;
		_ScreenHeight=Screen.height;
		_ChangeTime=Time.time;
		_TextureBanner=new Texture2D[InitializeAddHandler._BannerAddImageUrl.Count];
		for(int i=0;i<_TextureBanner.Length;i++)
		{
			StartCoroutine(LoadBanner(i));
		}
	}

	IEnumerator LoadBanner(int index)
	{
		WWW www=new WWW(InitializeAddHandler._BannerAddImageUrl[index]);
		yield return www;
		if(www.error==null)
		{
			_TextureBanner[index]=www.texture;
		}
		else
		{
			Debug.Log("WWW Error: "+www.error);
		}
		www.Dispose();
	}

	/// <summary>
	/// True while the config asks for the app's own banners and there are some.
	/// </summary>
	private bool IsOwnBannerOn()
	{
		return !InitializeAddHandler.mIsApplicationFullVersion && !InitializeAddHandler._isAddRequestFromGoogle
			&& InitializeAddHandler.mIsAddsAtBanner && _TextureBanner!=null && _TextureBanner.Length>0;
	}

	#region PUBLIC_METHOD
	/// <summary>
	/// Places the banner for a screen that does not show it now.
	/// </summary>
	public void SetXAndY(bool isLandScape,float x,float y)
	{
		SetXAndY(isLandScape,x,y,false);
	}

	/// <summary>
	/// Called from OnGUI: x and y place the banner on the 480x800 layout, isShow says whether this
	/// screen shows it now. Every screen of this portrait game passes false for isLandScape.
	/// </summary>
	public void SetXAndY(bool isLandScape,float x,float y,bool isShow)
	{
		_isShowing=isShow && IsOwnBannerOn() && _TextureBanner[_BannerIndex]!=null;
		if(_isShowing)
		{
			Texture2D texture=_TextureBanner[_BannerIndex];
			_RectBanner=new Rect(ScaleX(x),ScaleY(y),ScaleX(texture.width),ScaleY(texture.height));
			GUI.DrawTexture(_RectBanner,texture);
		}
	}
	#endregion

	void Update()
	{
		if(IsOwnBannerOn() && Time.time-_ChangeTime>=InitializeAddHandler.mBannerAdsChangeDuration)
		{
			_ChangeTime=Time.time;
			_BannerIndex=(_BannerIndex+1)%_TextureBanner.Length;
		}
		// A tap that ends on the shown banner opens its target; touch y is flipped to GUI y.
		if(_isShowing && Input.touchCount>0)
		{
			Touch touch=Input.GetTouch(0);
			if(touch.phase==TouchPhase.Ended && _RectBanner.Contains(new Vector2(touch.position.x,_ScreenHeight-touch.position.y)))
			{
				Application.OpenURL(InitializeAddHandler._BannerAddTargetUrl[_BannerIndex]);
			}
		}
	}

	float ScaleX(float x)
	{
		return (x*_ScreenWidth)/480;
	}

	float ScaleY(float y)
	{
		return (y*_ScreenHeight)/800;
	}
}
