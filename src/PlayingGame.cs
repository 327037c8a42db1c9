/*
 * Draws and drives the in-play screen: a score strip showing the score, balls left or a
 * minute:second countdown depending on play mode, two camera buttons, a falling game-over or
 * time-up banner and, in the goal mode, a target popup. OnGUI only reads the static GameModel
 * fields, while FixedUpdate changes them: it polls the buttons and Escape, ticks the timer once a
 * second, spawns a ball prefab when a throw is flagged and toggles the top banner ad. Start must
 * run first, because both callbacks read the rects and textures it prepares. ResumeGui also sets
 * the static isShowingPopup flag when a new game begins.
 */
using UnityEngine;
using System.Collections;

public class PlayingGame : MonoBehaviour
{
    [SerializeField]
    private Texture2D _TexureScoreStrip;
    [SerializeField]
    private Texture2D _TexureGameOver;
    [SerializeField]
    private Texture2D _TextureTimeUp;
	[SerializeField]
	private Texture2D _TextureGoal;
    /// <summary>
    /// Index 0 is drawn for each remaining ball and index 1 for an empty slot; LoadTexture fills
    /// both from Resources, not from the inspector.
    /// </summary>
    private Texture2D[] _TextureBall = new Texture2D[2];
	
	

    /// <summary>
    /// Starts as an empty rect; FixedUpdate sizes it from whichever end texture applies, centres it
    /// horizontally and slides its y.
    /// </summary>
    private Rect _RectOver;
	/// <summary>
	/// Starts fully above the screen (y = -height); the popup animation in FixedUpdate slides it
	/// down to the middle and back.
	/// </summary>
	private Rect _RectGoal;
    private Rect _RectScoreStrip;
    /// <summary>
    /// Three slots laid out left to right inside the score strip, one per ball in Classic mode.
    /// </summary>
    private Rect[] _RectBallLeft = new Rect[3];

    private CountingClass _Counting;
    /// <summary>
    /// Time.time of the last countdown tick; it starts at 0, so the first check after one second of
    /// game time ticks at once.
    /// </summary>
    private float _CurrentTime;
    private int _ScreenWidth, _ScreenHeight;

    private GameCameraController _CameraController;
    private GUIStyle _TimeStyle;
    [SerializeField]
    private GameObject _BallObject;
    [SerializeField]
    private AudioClip _SoundOver;
    private BannerAddImp _BannerAddImp;
    private GuiButton _ButtonCamera;
    private GuiButton _ButtonNearFarCamera;
    private AudioPlayer _AudioPlayer;
    /// <summary>
    /// Last time a pending throw was seen; the top banner is hidden 1.5 s after it.
    /// </summary>
    private float _AddShowTime;
    /// <summary>
    /// True while the game-over banner or the goal popup, respectively, is held in the middle or
    /// moving back up.
    /// </summary>
    private bool _direction,_popupDirection;
    /// <summary>
    /// Set to 1 when an animation reaches mid-screen, then counted up each fixed step; movement
    /// resumes once it passes 10.
    /// </summary>
    private int count;
    /// <summary>
    /// While true, the goal popup animates and the GoalAttack countdown is frozen.
    /// </summary>
    public static bool isShowingPopup = false;
    /// <summary>
    /// Kept equal to Time.time while no throw is pending, so a flagged throw waits 0.4 s before its
    /// ball appears.
    /// </summary>
    private float _BallThrownTime;
	private float _CurrentTimer;
	/// <summary>
	/// Set by a touch while the popup shows; it sends the popup down off the bottom of the screen.
	/// </summary>
	private bool _isDown;
	
 

    void Start()
    {



        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;
        _Counting = new CountingClass();
        _TimeStyle = new GUIStyle();
        // Font size scales with a 480-pixel design width; on a 960-wide screen it is 48.
        _TimeStyle.fontSize = 24 * _ScreenWidth / 480;
        _ButtonCamera = new GuiButton("GameImge/1", "GameImge/1s", 0, 0, 1);
        // Anchors the zoom button 5 scaled units from the bottom-right corner; the near-far button
        // mirrors it at the bottom left.
        _ButtonCamera.X = _ScreenWidth - _ButtonCamera.Width - ScaleX(5);
        _ButtonCamera.Y = _ScreenHeight - _ButtonCamera.Height - ScaleY(5);
        _ButtonCamera.ButtonPressedEvent += new GuiButton.ButtonPressed(ButtonZoomClicked);
        _ButtonNearFarCamera = new GuiButton("GameImge/2", "GameImge/2s", 0, 0, 1);
        _ButtonNearFarCamera.X = ScaleX(5) ;
        _ButtonNearFarCamera.Y = _ScreenHeight - _ButtonNearFarCamera.Height - ScaleY(5);
        _ButtonNearFarCamera.ButtonPressedEvent += new GuiButton.ButtonPressed(ButtonNearClicked);

        // Matches the button state to the stored zoom flag, using the same mapping as
        // ButtonZoomClicked.
        if (GameModel._isCameraZoom)
        {
            _ButtonCamera.ButtonState = 0;
        }
        else 
        {
            _ButtonCamera.ButtonState = 1;
        }
        GameModel._IsGameOver = false;
        // The ball textures must be loaded before InitializeRect reads their sizes.
        LoadTexture();
        InitializeRect();
        _BannerAddImp = GetComponent<BannerAddImp>();
        _CameraController = GetComponent<GameCameraController>();
        GameObject audioplayer = GameObject.FindGameObjectWithTag("AudioPlayer");
        _AudioPlayer = audioplayer.GetComponent<AudioPlayer>();
        // The coroutine calls PlaySound after a 0.3 s wait.
        StartCoroutine(PlaySOund());
        isShowingPopup = true;

    }

    IEnumerator PlaySOund()
    {
        yield return new WaitForSeconds(0.30f);
        _AudioPlayer.PlaySound();
    }
    /// <summary>
    /// Flips the stored zoom flag and saves it under "zoom"; the camera is only repositioned when
    /// zoom is turned off.
    /// </summary>
    public void ButtonZoomClicked(int id)
    {
        GameModel._isCameraZoom = !GameModel._isCameraZoom;

        if (GameModel._isCameraZoom)
        {
            PlayerPrefs.SetInt("zoom", 1);
            _ButtonCamera.ButtonState = 0;
        }
        else
        {
            PlayerPrefs.SetInt("zoom", 0);
            _ButtonCamera.ButtonState = 1;
            _CameraController.SetPosition();
        }
    }

    /// <summary>
    /// Cycles GameModel._CameraFarCount down through 2, 1, 0 and back to 2, saves it under "far"
    /// and repositions the camera.
    /// </summary>
    public void ButtonNearClicked(int id)
    {
        GameModel._CameraFarCount--;
        if (GameModel._CameraFarCount < 0)
        {
            GameModel._CameraFarCount = 2;
        }
        PlayerPrefs.SetInt("far", GameModel._CameraFarCount);
        _CameraController.SetPosition();
    }

    private void LoadTexture()
    {

        _TextureBall[0] = Resources.Load("GameImge/ball1", typeof(Texture2D)) as Texture2D;
        _TextureBall[1] = Resources.Load("GameImge/ball2", typeof(Texture2D)) as Texture2D;
    }

    /// <summary>
    /// Places the score strip at the top left at its scaled texture size, then three ball slots
    /// starting 5 units in, each 2 units apart and centred vertically in the strip. Example: on a
    /// 960x1600 screen both scale factors are 2, so a 40x40 ball becomes 80x80 and the slots start
    /// at x = 10, 94 and 178.
    /// </summary>
    private void InitializeRect()
    {

        float width = ScaleX(_TexureScoreStrip.width);
        float height = ScaleY(_TexureScoreStrip.height);
        float x = 0;
        float y = 0;
        _RectScoreStrip = new Rect(x, y, width, height);

        width = ScaleX(_TextureBall[0].width);
        height = ScaleY(_TextureBall[0].height);
        x = ScaleX(5);
        y = _RectScoreStrip.y + (_RectScoreStrip.height - height) / 2;

        for (int i = 0; i < 3; i++)
        {
            _RectBallLeft[i] = new Rect(x, y, width, height);
            x += width + ScaleX(2);
        }

        _RectOver = new Rect();
		width =ScaleX(_TextureGoal.width);
        height = ScaleY(_TextureGoal.height);
        // Centres the goal popup horizontally and parks it just above the top edge.
        x =  (_ScreenWidth-width) / 2;
        y = -height;
        _RectGoal = new Rect(x, y, width, height);
    }

    void OnGUI()
    {
        if (GameModel._GameState == GameModel.GameState.GameStatePlaying)
        {

          

            GUI.DrawTexture(_RectScoreStrip, _TexureScoreStrip);

            if (GameModel._GamePlayMode == GameModel.PlayMode.Classic)
            {
                //Score
                _Counting.SetText(GameModel._TotalScore);
                // Right-aligns the score by reserving four cells of NumberWidth plus one scaled
                // unit each, then a 5-unit margin from the right edge.
                float xPos = _ScreenWidth - (_Counting.NumberWidth + ScaleX(1)) * 4 - ScaleX(5);
                float yPos = (_RectScoreStrip.height - _Counting.NumberHeight) / 2;
                _Counting.OnGUI(xPos, yPos);

                // Slots below _BallLeft show a full ball and the rest an empty one; with 2 balls
                // left, slots 0 and 1 are full and slot 2 is empty.
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameModel._BallLeft)
                    {
                        GUI.DrawTexture(_RectBallLeft[i], _TextureBall[0]);
                    }
                    else
                    {
                        GUI.DrawTexture(_RectBallLeft[i], _TextureBall[1]);
                    }
                }

            }
            else if (GameModel._GamePlayMode == GameModel.PlayMode.TimeAttack)
            {
                _Counting.SetText(GameModel._TotalScore);
                float xPos = _ScreenWidth - (_Counting.NumberWidth + ScaleX(1)) * 4 - ScaleX(5);
                float yPos = (_RectScoreStrip.height - _Counting.NumberHeight) / 2;
                _Counting.OnGUI(xPos, yPos);

                // Minutes go at the left edge and seconds at 54 scaled units, with a colon label
                // at 46 between them; 125 seconds left shows 02 and 05.
                _Counting.setTextToTwoDigit(CovertIntoMinute(GameModel._GameTimeLeft));
                _Counting.OnGUI(ScaleX(5), yPos);

                GUI.Label(  new Rect(ScaleX(46), ScaleY(5), ScaleX(100), ScaleY(50)), "<color=Black>:</color>", _TimeStyle);


                _Counting.setTextToTwoDigit(CovertIntoSec(GameModel._GameTimeLeft));
                _Counting.OnGUI(ScaleX(54), yPos);
            }
			else
			{
				
				
				
				// Any other mode, such as GoalAttack, shows the two-digit goal count at the right
				// with a ball icon before it, the countdown at the left and the target popup.
				float xPos = _ScreenWidth - (_Counting.NumberWidth + ScaleX(1)) * 2- ScaleX(5);
				float yPos = (_RectScoreStrip.height - _Counting.NumberHeight) / 2;
				_Counting.setTextToTwoDigit(GameModel._BallScored);
                _Counting.OnGUI(xPos, yPos);

				// The icon is sized like the first ball slot and placed 5 units left of the count.
				Rect RectBall=new Rect(xPos-_RectBallLeft[0].width-ScaleX(5),_RectBallLeft[0].y,_RectBallLeft[0].width,_RectBallLeft[0].height);
                GUI.DrawTexture(RectBall, _TextureBall[0]);
				
				_Counting.setTextToTwoDigit(CovertIntoMinute(GameModel._GameTimeLeft));
                _Counting.OnGUI(ScaleX(5), yPos);
				GUI.Label(  new Rect(ScaleX(46), ScaleY(5), ScaleX(100), ScaleY(50)), "<color=Black>:</color>", _TimeStyle);
				
               
				_Counting.setTextToTwoDigit(CovertIntoSec(GameModel._GameTimeLeft));
                _Counting.OnGUI(ScaleX(54), yPos);
				
				
				
				GUI.DrawTexture(_RectGoal,_TextureGoal);
				// The text is measured with the time style so that it can be centred inside the
				// popup rect as the popup moves.
				string str=" Target "+GameModel._BallScoreTarget+" Goals in "+ GameModel._GameTimeLeft+" seconds.";
			
				Vector2 wordsize=	_TimeStyle.CalcSize(new GUIContent(str));
				xPos=	_RectGoal.x+(_RectGoal.width-wordsize.x)/2;
				yPos=	_RectGoal.y+(_RectGoal.height-wordsize.y)/2;
				GUI.Label(  new Rect(xPos, yPos, ScaleX(150), ScaleY(50)), "<color=White>"+str+"</color>", _TimeStyle);
				
			}

            _BannerAddImp.SetXAndY(false, 280, 80, true);
            _ButtonCamera.OnGui();
            _ButtonNearFarCamera.OnGui();
            // The banner is drawn wherever FixedUpdate has moved _RectOver; Classic shows game
            // over and the other modes show time up.
            if (GameModel._IsGameOver)
            {
                if (GameModel._GamePlayMode == GameModel.PlayMode.Classic)
                {
                    GUI.DrawTexture(_RectOver, _TexureGameOver);
                }
                else
                {
                    GUI.DrawTexture(_RectOver, _TextureTimeUp);
                }

            }

        }
    }

    void FixedUpdate()
    {
        // Input, the timer and the Classic out-of-balls check run only while playing and before
        // the game is over.
        if (GameModel._GameState == GameModel.GameState.GameStatePlaying && GameModel._IsGameOver == false)
        {
            // Escape resets the camera, hides both banner ads and switches to the paused state
            // that ResumeGui draws.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _CameraController.setCamera();
                InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
                GameModel._GameState = GameModel.GameState.GameStatePaused;
            }
            _ButtonCamera.HandleInput();
            _ButtonNearFarCamera.HandleInput();
            UpdateTimer();

            // In Classic mode the game ends when no balls remain; the end sound plays only when
            // sound is enabled.
            if (GameModel._GamePlayMode == GameModel.PlayMode.Classic && GameModel._BallLeft <= 0)
            {
                _BannerAddImp.SetXAndY(false, 280, 80, false);
                GameModel._IsGameOver = true;
                if (GameModel._isSoundEnabled)
                {
                    audio.PlayOneShot(_SoundOver, 1.0f);

                }
            }
        }


        // Runs in every game state. A flagged throw spawns one ball prefab after the 0.4 s delay,
        // and each step with the flag set also refreshes _AddShowTime and, while playing, shows
        // the top banner.
        if (GameModel._isBallThrown)
        {
            if (Time.time - _BallThrownTime > 0.4F)
            {
                _BallThrownTime = Time.time;
                GameModel._isBallThrown = false;
                Instantiate(_BallObject);
            }

            _AddShowTime = Time.time;
            if (GameModel._GameState == GameModel.GameState.GameStatePlaying)
            {
                InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
            }


        }
        else
        {

            // Hides the top banner 1.5 s after the last step that had a pending throw.
            if (Time.time > _AddShowTime + 1.5f && GameModel._GameState == GameModel.GameState.GameStatePlaying)
            {
                InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
            }
            _BallThrownTime = Time.time;
        }
        // Game-over banner: it falls 10 scaled units per step, is held the first time it reaches
        // the centre, rises 5 units per step to 150 units above the middle, then falls again
        // without a second hold, because count is already above 10, until it leaves the bottom.
        if (GameModel._IsGameOver && GameModel._GameState == GameModel.GameState.GameStatePlaying)
        {
            if (GameModel._GamePlayMode == GameModel.PlayMode.Classic)
            {
                _RectOver.height = ScaleY(_TexureGameOver.height);
                _RectOver.width = ScaleX(_TexureGameOver.width);
            }
            else
            {
                _RectOver.height = ScaleY(_TextureTimeUp.height);
                _RectOver.width = ScaleX(_TextureTimeUp.width);
            }
            _RectOver.x = (_ScreenWidth - _RectOver.width) / 2;

            if (!_direction)
            {

                _RectOver.y += ScaleY(10);
                // This uses count == 0, so the pause happens only once; count is shared with the
                // goal popup animation, which sets it back to 0 when the popup has left the screen.
                if (_RectOver.y >= (_ScreenHeight - _RectOver.height) / 2 && count == 0)
                {
                    _direction = true;
                    count = 1;
                }

                // Below the screen, the round moves to the completed state: the game-over flag is
                // cleared, the full-screen ad fetch is flagged, both banners are hidden and the
                // rect is parked above the top again.
                if (_RectOver.y > _ScreenHeight)
                {

                    GameModel._IsGameOver = false;
                    
                    AddFullFrame.isStartAddFetching = true;
                    InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
                    InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                    GameModel._GameState = GameModel.GameState.GameStateCompleted;
                    _RectOver.y = -_RectOver.height;
                }
            }
            else
            {
                // Holds the banner for about ten fixed steps before it starts moving up.
                count++;
                if (count > 10)
                {


                    _RectOver.y -= ScaleY(5);
                    if (_RectOver.y < _ScreenHeight / 2 - ScaleY(150))
                    {
                        _direction = false;
                    }
                }
            }
        }

		// Goal popup: it falls in from above, is held in the middle, rises a little and falls back
		// to settle at the centre, where it stays until a touch sends it off the bottom of the
		// screen.
		if ( GameModel._GameState == GameModel.GameState.GameStatePlaying &&  isShowingPopup == true)
		{
			if (Input.touchCount > 0) 
			{	
				Touch touch1 = Input.GetTouch(0);
				
				if (touch1.phase == TouchPhase.Began)
				{
					_isDown = true;
				}
			}
			
			if(!_popupDirection && !_isDown)
			{
				_RectGoal.y += ScaleY(10);
				if (_RectGoal.y >= (_ScreenHeight - _RectGoal.height) / 2 && count == 0)
				{
					_popupDirection = true;
					count = 1;
				}
				
				// After the first hold, count is above 10, so the popup is clamped at the centre
				// and waits there.
				if (_RectGoal.y >= (_ScreenHeight - _RectGoal.height) / 2 && count > 10)
				{
					_RectGoal.y = (_ScreenHeight - _RectGoal.height) / 2;
				}
			}
			else if(_popupDirection)
			{
				count++;
				if (count > 10)
				{
					_RectGoal.y -= ScaleY(5);
					if (_RectGoal.y < _ScreenHeight / 2 - ScaleY(150))
					{
						_popupDirection = false;
					}
					
				}
			}
			else if(_isDown)
			{
				_RectGoal.y += ScaleY(10);
				// Once the popup is off screen, it is parked above the top again, the touch and
				// count are cleared, and clearing isShowingPopup lets the GoalAttack countdown
				// run.
				if(_RectGoal.y >= _ScreenHeight)
				{
					
					_RectGoal.y = -_RectGoal.height;
					_isDown=false;
					count = 0;
					isShowingPopup = false;
				}
			}
		}
	}


    /// <summary>
    /// Ticks the countdown once per second in TimeAttack and GoalAttack, and ends the game when
    /// time reaches zero; Classic mode has no timer.
    /// </summary>
    private void UpdateTimer()
    {

        if (GameModel._GamePlayMode == GameModel.PlayMode.TimeAttack || GameModel._GamePlayMode == GameModel.PlayMode.GoalAttack)
        {
			// _CurrentTime is not updated while the countdown is frozen, so the first check after
			// the popup closes ticks at once.
			if(GameModel._GamePlayMode ==GameModel.PlayMode.GoalAttack && isShowingPopup == true)
				return;
            // The tick time is reset to the current time rather than advanced by 1, so a tick seen
            // at 3.02 s makes the next one due at 4.02 s.
            if ( Time.time >= _CurrentTime + 1.0f)
            {


                _CurrentTime = Time.time;
                GameModel._GameTimeLeft -= 1;
				if(GameModel._GamePlayMode ==GameModel.PlayMode.GoalAttack)
				{
					// In GoalAttack, _BallScored counts the goals still needed: once it is 0 the
					// target is met, and a harder round starts with the popup shown again.
					if(GameModel._BallScored==0)
					{
						GameModel.ResetAgainGame();
						isShowingPopup = true;
					}
					else 
					if ( GameModel._GameTimeLeft == 0 && GameModel._BallScored > 0)
					{
						if (GameModel._isSoundEnabled)
						{
							audio.PlayOneShot(_SoundOver, 1.0f);
						}
						GameModel._IsGameOver = true;
					}
				}
				else
                if ( GameModel._GameTimeLeft == 0 )
                {
                    if (GameModel._isSoundEnabled)
                    {
                        audio.PlayOneShot(_SoundOver, 1.0f);
                    }
                    GameModel._IsGameOver = true;
                }
            }
            


            

        }
    }


    /// <summary>
    /// Formats seconds as hh:mm:ss with two-digit padding; 3725 gives 01:02:05.
    /// </summary>
    private string Convert_Time(int sec)
    {

        int hours = Mathf.FloorToInt(sec / 3600);
        int remian = sec % 3600;

        int minutes = Mathf.FloorToInt(remian / 60);
        int secs = Mathf.CeilToInt(remian % 60);

        return (hours < 10 ? "0" + hours : hours.ToString()) + ":" +
             (minutes < 10 ? "0" + minutes : minutes.ToString()) + ":" +
             (secs < 10 ? "0" + secs : secs.ToString());
    }


    /// <summary>
    /// Returns the whole minutes within the hour; 3725 gives 2.
    /// </summary>
    private int CovertIntoMinute(int sec)
    {

        int remian = sec % 3600;

        int minutes = Mathf.FloorToInt(remian / 60);

        return minutes;
    }


    /// <summary>
    /// Returns the seconds part, from 0 to 59 for non-negative input; 125 gives 5.
    /// </summary>
    private int CovertIntoSec(int sec)
    {

        int remian = sec % 3600;

        int minutes = Mathf.FloorToInt(remian / 60);
        int secs = Mathf.CeilToInt(remian % 60);
        return secs;
    }

    /// <summary>
    /// Maps a coordinate on the 480x800 design layout to the real screen; with a width of 720,
    /// ScaleX(5) is 7.5.
    /// </summary>
    private float ScaleX(float x)
    {
        return x * _ScreenWidth / 480;
    }

    private float ScaleY(float y)
    {
        return y * _ScreenHeight / 800;
    }
}
