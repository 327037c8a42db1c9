using UnityEngine;

/// <summary>
/// Draws the splash image, then hands over to the sound prompt.
/// </summary>
public class SplashScene : MonoBehaviour {
	#region PRIVATE_VARIABLE
	[SerializeField]
	private Texture2D _TextureBg;
	
	private int _ScreenWidth;
	private int _ScreenHeight;
	private bool _isLoading;

	#endregion
	/// <summary>
	/// Start this instance.
	/// 1) INSTANITATING THE screen height  and Width and storing them
	/// </summary>
	#region MyRegion
	void Start () {
		_ScreenWidth=Screen.width;
		_ScreenHeight=Screen.height;
	}
	#endregion
	/// <summary>
	/// FIXED UPDATE THIS METHOD IS USED FOR THE INTERVAL BASED TIME LOOP
	/// </summary>
	#region MyRegion
	void FixedUpdate()
	{
		// Time.time counts from application start. This fires once, on the first fixed step after
		// three seconds have passed, though the splash stays until the next scene has loaded.
		if(Time.time>3 && !_isLoading)
		{
			_isLoading=true;
			InitializeAddHandler.StartSkipFullAdd(InitializeAddHandler.AddPosition.Start,"MainMenu");
			GameModel._GameScene=GameModel.GameScene.SoundPopup;
		}
	}
	#endregion
	/// <summary>
	/// Onguis is called twice on in Draw orientation and other in input orientation
	/// This method showa the splash view 
	/// </summary>
	#region MyRegion
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,_ScreenWidth,_ScreenHeight),_TextureBg);  //drawing the background to be drawn
	}
	#endregion
	
	/// <summary>
	/// Narrowing the x according to height
	/// </summary>
	/// <returns>The x.</returns>
	/// <param name="x">The x coordinate.</param>
	float ScaleX(float x)
	{
		return (x*_ScreenWidth)/480;
	}
	/// <summary>
	/// Narrowing the y according to Width
	/// </summary>
	/// <returns>The y.</returns>
	/// <param name="y">The y coordinate.</param>
	float ScaleY(float y)
	{
		return (y*_ScreenHeight)/800;
	}
}
