using UnityEngine;

/// <summary>
/// Start-up prompt asking whether to play sound. After the answer it either shows the rate-us popup
/// or goes to the menu.
/// </summary>
public class SoundPopup : MonoBehaviour {
	#region PRIVATE_VARIABLE
	private const int BUTTON_ID_OK = 1;
	private const int BUTTON_ID_NO = 2;
	[SerializeField]
	private Texture2D _TexturePopup;

	[SerializeField]
	private Texture2D _mainMenuBg;
	
	private int _ScreenWidth;
	private int _ScreenHeight;
	
	private  Rect _RectPopup;

	private GuiButton mButtonSoundOk;
	private GuiButton  mButtonSoundNo;

	private AudioPlayer _AudioPlayer;

	private RateusPopup _RateUsPopup;
	/// <summary>
	/// Counts prompts answered since the rate-us popup was last shown. It cycles 0, 1, 2, 3 through
	/// the "rate" key.
	/// </summary>
	private int _RateusCount;

	#endregion
	/// <summary>
	/// This scene called to render the sound effect
	/// Start this instance.
	/// 1) Intalizing all the variale like thr screen width and the popup rectangle to be rendered in the case of the display
	/// 2) intializing the two button 
	/// </summary>
	#region MyRegion
	void Start () 
	{
		_ScreenWidth=Screen.width;																//the device width
		_ScreenHeight=Screen.height;															//the device height
		// The popup texture is scaled to the 480x800 reference and centred on the screen.
		_RectPopup=new Rect((_ScreenWidth-ScaleX(_TexturePopup.width))/2,(_ScreenHeight-ScaleY(_TexturePopup.height))/2,ScaleX(_TexturePopup.width),ScaleY(_TexturePopup.height));
																								//rectangle for the popup to be rendered at the center
		
		mButtonSoundOk=new GuiButton("Splash/1","Splash/1s",82,450,BUTTON_ID_OK);				//INSTANTIATING THE OK BUTTON IF CLICKED SOUND WILL BE ENABLED
		mButtonSoundNo=new GuiButton("Splash/2","Splash/2s",326,450,BUTTON_ID_NO);				//INSTANTIATING THE NO BUTTON IF CLICKED SOUND WILL BE DISABLED
		
		mButtonSoundOk.ButtonPressedEvent+=new GuiButton.ButtonPressed(ButtonClicked);
		mButtonSoundNo.ButtonPressedEvent+=new GuiButton.ButtonPressed(ButtonClicked);

		// Sound defaults to 1 until a "sound" value has been stored.
		if(PlayerPrefs.HasKey("sound"))
			GameModel._SoundSelected=PlayerPrefs.GetInt("sound");
		else
			GameModel._SoundSelected=1;
		
		// An object tagged "AudioPlayer" must exist in the scene when this runs.
		GameObject audioObj=GameObject.FindGameObjectWithTag("AudioPlayer");
			_AudioPlayer=audioObj.GetComponent<AudioPlayer>();
	
		_RateUsPopup=new RateusPopup();

	}
	#endregion
	/// <summary>
	/// Method called on the button clicked
	/// </summary>
	#region MyRegion
	void ButtonClicked(int id)
	{
		switch(id)
		{
		case BUTTON_ID_OK:
			GameModel._isSoundEnabled=true;		
			_AudioPlayer.PlaySound();
			break;
			
		case BUTTON_ID_NO:
			GameModel._isSoundEnabled=false;
			break;
		}
		// Both answers count toward the rate-us cycle.
		ShowRateUsPopup();
	}
	#endregion
	/// <summary>
	/// SETTING the timing of the rate us pop up, shown once the stored count reaches 3
	/// </summary>
	#region RATEUS_POPUP
	void ShowRateUsPopup()
	{
		// With no stored key the count keeps its default of 0, so the first answer stores 1.
		if(PlayerPrefs.HasKey("rate"))
		{
			_RateusCount =PlayerPrefs.GetInt("rate");
		}
		// The popup appears on every fourth answer: after stored counts 1, 2 and 3. Showing it
		// resets the count to 0.
		if(_RateusCount==3)
		{
			_RateusCount=0;
			PlayerPrefs.SetInt("rate",_RateusCount);
			_RateUsPopup.IsRateUsShow=true;
		}
		else
		{
			_RateusCount++;
			PlayerPrefs.SetInt("rate",_RateusCount);
			// The menu opens only when the popup is not shown. Otherwise the popup's Escape
			// handler opens it.
			GameModel._GameScene=GameModel.GameScene.Menu;
		}
	}
	#endregion
	
	/// <summary>
	/// Fixed update loop which handles the button input
	/// </summary>
	#region MyRegion
	void FixedUpdate()
	{
		if(GameModel._GameScene==GameModel.GameScene.SoundPopup)
		{
			if(!_RateUsPopup.IsRateUsShow)
			{
				mButtonSoundOk.HandleInput();
				mButtonSoundNo.HandleInput();
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					// Back on the prompt is treated the same as choosing sound on.
					GameModel._isSoundEnabled=true;
					_AudioPlayer.PlaySound();
					ShowRateUsPopup();
				}
			}
			else
			{
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					// Back closes the popup and goes to the menu.
					_RateUsPopup.IsRateUsShow=false;
					GameModel._GameScene=GameModel.GameScene.Menu;
				}
				_RateUsPopup.HandleInput();
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Raster method to render the sound prompt to the player
	/// </summary>
	#region MyRegion
	void OnGUI()
	{
		if(GameModel._GameScene==GameModel.GameScene.SoundPopup)
		{
			GUI.DrawTexture(new Rect(0,0,_ScreenWidth,_ScreenHeight),_mainMenuBg);
			if(!_RateUsPopup.IsRateUsShow)
			{
				GUI.DrawTexture(_RectPopup,_TexturePopup);		
				mButtonSoundOk.OnGui();
				mButtonSoundNo.OnGui();
			}
			else
			{
				_RateUsPopup.OnGui();
			}
			
		}
	}	
	/// <summary>
	/// Scales the x.
	/// </summary>
	/// <returns>The x.</returns>
	/// <param name="x">The x coordinate.</param>
	float ScaleX(float x)
	{
		return (x*_ScreenWidth)/480;
	}
	/// <summary>
	/// Scales the y.
	/// </summary>
	/// <returns>The y.</returns>
	/// <param name="y">The y coordinate.</param>
	float ScaleY(float y)
	{
		return (y*_ScreenHeight)/800;
	}
	#endregion
   
}
