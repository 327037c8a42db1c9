/*
 * Drives the level-selection screen while GameModel._GameScene is Level. On that screen,
 * FixedUpdate polls touches and button input, and OnGUI draws the buttons and markers for the
 * popup (time, sound or ball) that _PopupMode holds. Start must run first: it caches the screen
 * size that ScaleX and ScaleY use to map a 480 by 800 design layout onto the real screen, then
 * builds the rectangles and buttons from it. Choosing a game mode writes the mode, camera settings
 * and next scene into GameModel and hides the court, goal, board and banners. Ball and sound
 * choices are also written to PlayerPrefs.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	/// <summary>
	/// ButtonSelectClicked casts these ids straight to GameModel.PlayMode, so their values must
	/// line up with that enum.
	/// </summary>
	private const int BUTTON_ID_CLASSIC = 1;
	private const int BUTTON_ID_TIMEATTACK = 2;
	private const int BUTTON_ID_GOALATTACK = 3;
	
	[SerializeField]
	private GameObject _Court;
	[SerializeField]
	private GameObject _Goal;
	[SerializeField]
	private GameObject _Board;
	[SerializeField]
	private GameObject _BallSelected;
	[SerializeField]
	private GameObject[] _Ball;
	[SerializeField]
	private GameObject _ObjectTextureBg;
	[SerializeField]
	private Texture2D _TextureArrow;
	[SerializeField]
	private Texture2D _TextureDot;
	[SerializeField]
	private Texture2D _TextureSoundDot;
	/// <summary>
	/// Cached once in Start; all layout below is computed from these values at that moment.
	/// </summary>
	private int _ScreenWidth;
	private int _ScreenHeight;
	private Rect _RectArrow;
	private	Rect _RectDot;
	private Rect _RectSoundDot;
	private GuiButton[] _ButtonSelectMode = new GuiButton[3];
	/// <summary>
	/// Six time buttons with ids 1 to 6, laid out two per row; the pressed id is stored as
	/// GameModel._TimeSelected.
	/// </summary>
	private GuiButton[] _ButtomTime=new GuiButton[6];
	private GuiButton _ButtonSoundSelection;
	/// <summary>
	/// Four sound buttons with ids 1 to 4; id 4 switches sound off, and ids 1 to 3 become
	/// GameModel._SoundSelected.
	/// </summary>
	private GuiButton[] _ButtonSound=new GuiButton[4];
	private GuiButton _ButtonTimeSelection;
	private GuiButton _ButtonBallSelection;
	/// <summary>
	/// Screen-pixel hit boxes for the ball choices; index i stands for ball number i+1 in both the
	/// touch test and the arrow placement.
	/// </summary>
	private Rect[] _BallRect = new Rect[6];
	/// <summary>
	/// Static, so the value is shared by all instances and kept if the component is recreated; it
	/// starts on the time popup.
	/// </summary>
	private static PopupMode _PopupMode = PopupMode.TimeMode;
	private BannerAddImp _BannerAddImp;
	[SerializeField]
	private Texture2D _TextureBlackBg;
	private AudioPlayer _AudioPlayer;
	
	private void Start()
	{
		_ScreenWidth = Screen.width;
		_ScreenHeight = Screen.height;
		_Court.SetActive(true);
		_Goal.SetActive(true);
		_Board.SetActive(true);
		// Both calls scale through ScaleX and ScaleY, so they must come after the two screen-size
		// assignments above.
		InitilizeRect();
		LoadButton();
		_BannerAddImp = GetComponent<BannerAddImp>();
		
		// The ball previews stay hidden until the ball popup activates them in FixedUpdate.
		for(int i=0;i<_Ball.Length;i++)
		{
			_Ball[i].SetActive(false);
		}


		// FindGameObjectWithTag returns null when nothing has the tag, so the scene must contain
		// an object tagged AudioPlayer before Start runs.
		GameObject obj = GameObject.FindGameObjectWithTag("AudioPlayer");
		_AudioPlayer = obj.GetComponent<AudioPlayer>();
		_ObjectTextureBg.SetActive(false);

		// Without a saved "ball" key, GameModel._BallSelected keeps whatever value it already
		// holds.
		if(PlayerPrefs.HasKey("ball"))
		{
			GameModel._BallSelected = PlayerPrefs.GetInt("ball");
		}

		// Ball textures load from Resources by number; for example, ball 3 loads "Ball/3".
		_BallSelected.transform.renderer.material.mainTexture = Resources.Load("Ball/"+GameModel._BallSelected,typeof(Texture2D))as Texture2D;
	}

	private void LoadButton()
	{
		int[] buttonId = new int[]{BUTTON_ID_CLASSIC,BUTTON_ID_TIMEATTACK,BUTTON_ID_GOALATTACK};
		float x=0f;
		// Mode buttons are centred horizontally and stacked down from design y 162, with a 5-unit
		// gap between them.
		float y=ScaleY(162.0f);
		for(int i=0;i<_ButtonSelectMode.Length;i++)
		{
			_ButtonSelectMode[i] = new GuiButton("Level/choose"+(i+1),"Level/choose"+(i+1)+"s",0.0f,0.0f,buttonId[i]);
			x = (_ScreenWidth-_ButtonSelectMode[i].Width)/2;
			_ButtonSelectMode[i].X = x;
			_ButtonSelectMode[i].Y = y;
			y+=_ButtonSelectMode[i].Height+ScaleY(5.0f);
			_ButtonSelectMode[i].ButtonPressedEvent+=ButtonSelectClicked;
		}

		x=0.0f;
		y=ScaleY(425.0f);
		float space=0.0f;
		for(int i=0;i<_ButtomTime.Length;i++)
		{
			_ButtomTime[i] = new GuiButton("Level/"+(i+1),0.0f,0.0f,i+1);
			// Even indices start a new row at the left. space splits the leftover width into three
			// equal gaps: a 480-pixel screen with 120-pixel buttons gives space 80, so the pair
			// sits at x 80 and x 280.
			if(i%2==0 || i==0)
			{
				space = (_ScreenWidth-_ButtomTime[i].Width * 2)/3;
				x = space;
			}
			else
			{
				x+= space+_ButtomTime[i].Width;
			}

			// Row 0 is pinned at design y 460, and each later even index moves down one button
			// height plus 20. Indices 0-1, 2-3 and 4-5 therefore form three rows.
			if(i==0)
			{
				y = ScaleY(460.0f);
			}
			else if(i%2==0)
			{
				y+=_ButtomTime[i].Height+ScaleY(20.0f);
			}
			_ButtomTime[i].X = x;
			_ButtomTime[i].Y = y;
			_ButtomTime[i].ButtonPressedEvent+=ButtonTimeSelectedClicked;
		}
		
		// Sound buttons form one column from design y 445, centred and then shifted 10 design
		// units left.
		y = ScaleY(445.0f);
		for(int i=0;i<_ButtonSound.Length;i++)
		{
			_ButtonSound[i] = new GuiButton("Level/sound"+(i+1),0.0f,0.0f,i+1);
			_ButtonSound[i].X = (_ScreenWidth-_ButtonSound[i].Width)/2-ScaleX(10.0f);
			_ButtonSound[i].Y = y;
			y+=_ButtonSound[i].Height+ScaleY(10.0f);
			_ButtonSound[i].ButtonPressedEvent+=ButtonSoundSelectedClicked;
		}

		// The sound, time and ball tab buttons only switch _PopupMode; their handlers ignore the
		// id.
		_ButtonSoundSelection = new GuiButton("Level/sound","Level/sounds",65.0f,352.0f,1);
		_ButtonSoundSelection.ButtonPressedEvent+=SoundClicked;

		_ButtonTimeSelection = new GuiButton("Level/time","Level/times",350.0f,352.0f,2);
		_ButtonTimeSelection.ButtonPressedEvent+=TimeClicked;
		
		
		_ButtonBallSelection = new GuiButton("Level/blank","Level/blank-2",0.0f,352.0f,3);
		// Only the ball tab's x is recomputed to centre it; its y stays at the fixed value.
		_ButtonBallSelection.X = (_ScreenWidth-_ButtonBallSelection.Width)/2;
		_ButtonBallSelection.ButtonPressedEvent+=BallClicked;
	}

	/// <summary>
	/// Tab handlers change which popup OnGUI draws and FixedUpdate polls on the next frame.
	/// </summary>
	private void BallClicked(int id)
	{
		_PopupMode = PopupMode.BallMode;
	}

	private void TimeClicked(int id)
	{
		_PopupMode = PopupMode.TimeMode;
	}
	
	private void SoundClicked(int id)
	{
		_PopupMode = PopupMode.SoundMode;
	}

	private void ButtonSoundSelectedClicked(int id)
	{
		// Id 4 stops playback and clears the enabled flag, but leaves _SoundSelected and the saved
		// "sound" key as they were.
		if(id == 4)
		{
			_AudioPlayer.StopSound();
			GameModel._isSoundEnabled = false;
		}
		else
		{
			GameModel._isSoundEnabled = true;
			GameModel._SoundSelected = id;
			_AudioPlayer.StopSound();
			_AudioPlayer.PlaySound();
			PlayerPrefs.SetInt("sound",GameModel._SoundSelected);
		}
	}
	
	private void ButtonTimeSelectedClicked(int id)
	{
		// Holds 1 to 6; OnGUI reads _ButtomTime[_TimeSelected-1] to place the dot.
		GameModel._TimeSelected = id;
	}
	
	private void ButtonSelectClicked(int id)
	{
		// Any other id matches no case and leaves everything unchanged.
		switch(id)
		{
		case BUTTON_ID_CLASSIC:
		case BUTTON_ID_TIMEATTACK:
		case BUTTON_ID_GOALATTACK:

			// A missing "zoom" key counts as 0, so zoom is off unless a nonzero value was saved.
			int _IsCameraZoom = 0;
			if(PlayerPrefs.HasKey("zoom"))
			{
				_IsCameraZoom = PlayerPrefs.GetInt("zoom");
			}
			
			GameModel._isCameraZoom = true;
			
			if(_IsCameraZoom == 0)
			{
				GameModel._isCameraZoom = false;
			}
			// Without a saved "far" value, the camera far count defaults to 2.
			if (PlayerPrefs.HasKey ("far")) 
			{
				GameModel._CameraFarCount = PlayerPrefs.GetInt ("far");
			}
			else
			{
				GameModel._CameraFarCount = 2;
			}
			BallMovement._BallTexture = null;
			GameModel._isBallThrown = false;
			
			_Goal.SetActive(false);
			_Court.SetActive(false);
			_Board.SetActive(false);
			// The button id doubles as the PlayMode value; for example, BUTTON_ID_TIMEATTACK (2)
			// becomes PlayMode value 2.
			GameModel._GamePlayMode = (GameModel.PlayMode)id;
			// Leaving the Level scene stops this screen from drawing and polling, and
			// FixedUpdate's else branch then hides the ball previews and the background.
			GameModel._GameScene = GameModel.GameScene.Scene;
			GameModel.ResetAllGameMemeber();
			
			LoadingScreen._isLaodingScene = true;
			
			InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			GameModel._GameState = GameModel.GameState.GameStatePlaying;
			_AudioPlayer.StopSound();
			break;
		}
	}
	
	private void InitilizeRect()
	{
		// Design-space top-left corners of six ball slots: three columns (x 69, 201, 329) of two
		// rows (y 439, 528). Each becomes a 72 by 72 design-unit box.
		float [] meshX = new float[]{69.0f,69.0f,201.0f,201.0f,329.0f,329.0f};
		float [] meshY = new float[]{439.0f,528.0f,439.0f,528.0f,439.0f,528.0f};
		
		
		float width = ScaleX(72);
		float height = ScaleY(72);
		
		for( int i = 0;i<_BallRect.Length;i++)
		{
			_BallRect[i] = new Rect(ScaleX(meshX[i]),ScaleY(meshY[i]),width,height);
		}
		
		// Marker rects take the texture's pixel size, scaled as if it were in design units; their
		// x and y are set in OnGUI on each call.
		width = ScaleX(_TextureDot.width);
		height = ScaleY(_TextureDot.height);
		_RectDot = new Rect(0.0f,0.0f,width,height);
		
		width = ScaleX(_TextureSoundDot.width);
		height = ScaleY(_TextureSoundDot.height);
		_RectSoundDot = new Rect(0.0f,0.0f,width,height);
		
		width = ScaleX(_TextureArrow.width);
		height = ScaleY(_TextureArrow.height);
		_RectArrow = new Rect(0.0f,0.0f,width,height);
	}
	
	private void OnGUI()
	{
		// Unity draws lower GUI.depth values on top, so OnGUI code with a lower depth draws over
		// this screen.
		GUI.depth = 1;
		if(GameModel._GameScene == GameModel.GameScene.Level)
		{
			switch(_PopupMode)
			{
			case PopupMode.BallMode:
				
				// The arrow is centred on the selected ball's rect, then nudged by small scaled
				// offsets. GameModel._BallSelected must be 1 to 6 to index _BallRect.
				_RectArrow.x = _BallRect[GameModel._BallSelected - 1].x+(_BallRect[GameModel._BallSelected - 1].width-_RectArrow.width)/2+ScaleX(5.0f);
				_RectArrow.y = _BallRect[GameModel._BallSelected - 1].y+(_BallRect[GameModel._BallSelected - 1].height-_RectArrow.height)/2+ScaleX(10.0f);
				GUI.DrawTexture(_RectArrow,_TextureArrow);
				break;
			case PopupMode.SoundMode:
				
				for(int i=0;i<_ButtonSound.Length;i++)
				{
					_ButtonSound[i].OnGui();
				}
				
				// When sound is off, the dot marks the fourth (off) button; otherwise it marks
				// button _SoundSelected, which must therefore lie in 1 to 4.
				if(GameModel._isSoundEnabled)
				{
					_RectSoundDot.x = _ButtonSound[GameModel._SoundSelected-1].X+ScaleX(10.0f);
					_RectSoundDot.y = _ButtonSound[GameModel._SoundSelected-1].Y+(_ButtonSound[GameModel._SoundSelected-1].Height-_RectSoundDot.height)/2;
				}
				else
				{
					_RectSoundDot.x = _ButtonSound[3].X+ScaleX(10.0f);
					_RectSoundDot.y = _ButtonSound[3].Y+(_ButtonSound[3].Height-_RectSoundDot.height)/2;
				}
				GUI.DrawTexture(_RectSoundDot,_TextureSoundDot);
				break;
			case PopupMode.TimeMode:
				
				for(int i=0;i<_ButtomTime.Length;i++)
				{
					_ButtomTime[i].OnGui();
				}
				
				// The dot sits 8 units in from the chosen time button's left edge and is centred
				// vertically on it.
				_RectDot.x = _ButtomTime[GameModel._TimeSelected-1].X+ScaleX(8.0f);
				_RectDot.y = _ButtomTime[GameModel._TimeSelected-1].Y+(_ButtomTime[GameModel._TimeSelected-1].Height-_RectDot.height)/2;
				GUI.DrawTexture(_RectDot,_TextureDot);
				break;
			}
			
			for(int i=0;i<_ButtonSelectMode.Length;i++)
			{
				_ButtonSelectMode[i].OnGui();
			}
			
			_ButtonSoundSelection.OnGui();
			_ButtonTimeSelection.OnGui();

			// The banner's final flag is true only while this level screen is drawn, and false
			// once the scene becomes Scene.
			_BannerAddImp.SetXAndY (false, 400.0f, 80.0f, true);
		}
		else if(GameModel._GameScene == GameModel.GameScene.Scene)
		{
			_BannerAddImp.SetXAndY (false, 400.0f, 80.0f, false);
		}
	}
	
	private void FixedUpdate()
	{	
		if(GameModel._GameScene == GameModel.GameScene.Level)
		{
			InitializeAddHandler._GoogleBannerBottomAd.ShowGoogleBannerAdd();
			// Escape hides both banners and returns to the menu scene; the rest of this step still
			// runs with the old popup.
			if(Input.GetKeyDown(KeyCode.Escape)==true)
			{
				InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
				InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
				GameModel._GameScene = GameModel.GameScene.Menu;
			}
			
			switch(_PopupMode)
			{
			case PopupMode.BallMode:
				if(Input.touchCount>0)
				{
					Touch touch = Input.GetTouch(0);
					// Touch coordinates start at the bottom-left and GUI rects at the top-left, so
					// y is flipped before the hit test.
					Vector2 pos = new Vector2(touch.position.x,_ScreenHeight-touch.position.y);
					switch(touch.phase)
					{
					case TouchPhase.Began:
						
						break;
					// Selection happens on release. A rect containing the point sets the ball
					// number, swaps the preview texture and saves the "ball" key.
					case TouchPhase.Ended:
						for(int i=0;i<_BallRect.Length;i++)
						{
							if(_BallRect[i].Contains(pos))
							{
								GameModel._BallSelected = i+1;
								_BallSelected.transform.renderer.material.mainTexture = Resources.Load("Ball/"+GameModel._BallSelected,typeof(Texture2D))as Texture2D;
								PlayerPrefs.SetInt("ball",GameModel._BallSelected);
							}
						}
						break;
					}
				}

				// While the ball popup is open, the previews are shown and their angular velocity
				// is reset to a steady spin about y on each physics step.
				for(int i=0;i<_Ball.Length;i++)
				{
					_Ball[i].SetActive(true);
				}

				for(int i=0;i<_Ball.Length;i++)
				{
					_Ball[i].transform.rigidbody.angularVelocity=new Vector3(0,-1.5f,0);
				}
				break;
			case PopupMode.SoundMode:
				
				for(int i=0;i<_ButtonSound.Length;i++)
				{
					_ButtonSound[i].HandleInput();
				}

				for(int i=0;i<_Ball.Length;i++)
				{
					_Ball[i].SetActive(false);
				}
				break;
			case PopupMode.TimeMode:
				for(int i=0;i<_Ball.Length;i++)
				{
					_Ball[i].SetActive(false);
				}
				for(int i=0;i<_ButtomTime.Length;i++)
				{
					_ButtomTime[i].HandleInput();
				}
				break;
			}
			
			for(int i=0;i<_ButtonSelectMode.Length;i++)
			{
				_ButtonSelectMode[i].HandleInput();
			}
			
			_ButtonSoundSelection.HandleInput();
			_ButtonBallSelection.HandleInput();
			_ButtonTimeSelection.HandleInput();
			// On the level screen, the background and the selected-ball preview are activated each
			// physics step; on any other scene, the else branch hides them.
			_ObjectTextureBg.SetActive(true);
			_BallSelected.SetActive(true);
		}
		else
		{
			for(int i=0;i<_Ball.Length;i++)
			{
				_Ball[i].SetActive(false);
			}
			_ObjectTextureBg.SetActive(false);
			_BallSelected.SetActive(false);
		}
	}
	
	private float ScaleX(float x)
	{
		// Maps a design x from a 480-wide layout to pixels; for example, 240 on a 720-pixel-wide
		// screen gives 360.
		return x * _ScreenWidth / 480.0f;
	}
	
	private float ScaleY(float y)
	{
		// Maps a design y from an 800-high layout to pixels; for example, 400 on a 1280-pixel-high
		// screen gives 640.
		return y * _ScreenHeight / 800.0f;
	}
	
	private enum PopupMode
	{
		SoundMode = 1,
		BallMode = 2,
		TimeMode = 3
		
	}
}
