/*
 * Shows the end-of-game screen whenever GameModel's state is GameStateCompleted and SubmitScore's
 * popup is closed. Start caches the screen size, lays out the New Game, Submit and Rate Us buttons
 * and, outside GoalAttack, starts a web request whose reply fills the leaderboard name, country
 * and score fields. OnGUI draws the background for the current mode, those fields, the player's
 * own name and score, and the buttons. FixedUpdate applies the same gating, shows or hides the
 * banner ads and routes input to the buttons or the rate-us popup. The button handlers then change
 * GameModel's static state, which decides whether this screen keeps showing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Game completed gui.
/// </summary>
public class GameCompletGui :MonoBehaviour{
	[SerializeField]
	private Texture2D _TextureBg;
	[SerializeField]
	private Texture2D  _TextureTimeBg;
	[SerializeField]
	private Texture2D _TextureGoalBg;
	
	/// <summary>
	/// Cached in Start; every layout and scaling step below reads these values.
	/// </summary>
	private int _ScreenWidth;
	private int _ScreenHeight;
	private GuiButton _ButtonNewGame,_ButtonSubmit,_ButtonRateUs;
	private string mPlayerName="Not Found";
	/// <summary>
	/// Stay "Not Found" and "00" until GetAllNameScoreAndCountry parses a reply, so a failed
	/// request still shows these defaults.
	/// </summary>
	private string _GlobalName="Not Found",_GlobalCountry="Not Found",_GlobalScore="00";

	
	private GUIStyle FontScore;
	
	private BannerAddImp   _BannerAddImp;
	private AddFullFrame   _AddFrame;
	[SerializeField]
	private GUISkin _GuiSKin;
	[SerializeField]
	private Texture2D          _TextureBlackBg;
	private GameCameraController _CameraController;
	private RateusPopup        _RateusPopup;
	void Start () {
		_ScreenWidth              = Screen.width;
		_ScreenHeight             = Screen.height;


		FontScore                 = new GUIStyle();
		// The font scales with screen width against a 480-pixel reference: 480 gives 27, and 720
		// gives 19440/480, which is 40 after integer division.
		FontScore.fontSize        = (27*_ScreenWidth)/480;


		LoadButton();
		_BannerAddImp             = GetComponent<BannerAddImp>();
		_AddFrame                 = GetComponent<AddFullFrame>();

		_CameraController         = GetComponent<GameCameraController>();
		// The name shown under the leaderboard line comes from PlayerPrefs, with "Not Found" when
		// no name was ever saved.
		if(PlayerPrefs.HasKey("PlayerName"))
		{
			 mPlayerName = PlayerPrefs.GetString("PlayerName");
		}else
		{
			mPlayerName ="Not Found";
		}
        _RateusPopup=new RateusPopup();
		// GoalAttack shows no leaderboard, so no score request is made.
		if (GameModel._GamePlayMode != GameModel.PlayMode.GoalAttack) {
		    GetSCoreData ();
		}
	}
	/// <summary>
	/// Loads the button.
	/// </summary>
	private void LoadButton()
	{
		// The x and y given here are replaced below, where each button is centred horizontally and
		// the three are stacked from a reference y of 175.
		_ButtonNewGame             = new GuiButton("GameCompleted/2","GameCompleted/2s",0,102,1);
		_ButtonSubmit              = new GuiButton("GameCompleted/1","GameCompleted/1s",0,183,1);
		_ButtonRateUs              = new GuiButton("GameCompleted/3","GameCompleted/3s",0,264,1);
		
		float m                    = 0.0f;
		float y                    = ScaleY(175f);
		
		// Centres the button; a 200-pixel-wide button on a 480-pixel screen gets X = 140.
		m                          =  (_ScreenWidth-_ButtonNewGame.Width)/2;
		_ButtonNewGame.X           = m;
		_ButtonNewGame.Y           = y;
		// Each next button starts below the previous one, with a 16-pixel reference gap between
		// them.
		y                          +=_ButtonNewGame.Height+ScaleY(16f);
		
		m                          = (_ScreenWidth-_ButtonSubmit.Width)/2;
		_ButtonSubmit.X            = m;
		_ButtonSubmit.Y            = y;
		y                          +=_ButtonSubmit.Height+ScaleY(16f);
		
		m                          = (_ScreenWidth-_ButtonRateUs.Width)/2;
		_ButtonRateUs.X         = m;
		_ButtonRateUs.Y         = y;
		
		_ButtonSubmit.ButtonPressedEvent       +=new GuiButton.ButtonPressed(SubmitButtonClicked);
		_ButtonNewGame.ButtonPressedEvent      +=new GuiButton.ButtonPressed(NewButtonClick);
        _ButtonRateUs.ButtonPressedEvent       +=new GuiButton.ButtonPressed(RateUsClick);
		// In GoalAttack the Submit button is neither drawn nor handled, so the two buttons around
		// its slot are moved 10 reference pixels toward it.
		if (GameModel._GamePlayMode == GameModel.PlayMode.GoalAttack) {
		    _ButtonNewGame.Y+=ScaleY(10);
			_ButtonRateUs.Y-=ScaleY(10);
		}
	}


	
	//,  Button Evetn invokaation
	/*****************************************/
	/// <summary>
	/// News the button click.
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void NewButtonClick(int id){
		
		InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
		InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
		// Resets the game model and returns to the playing state. Once the state is no longer
		// GameStateCompleted, OnGUI and FixedUpdate stop showing this screen.
		PlayingGame.isShowingPopup = true;
		GameModel._IsGameOver              = false;
		GameModel.ResetAllGameMemeber();
		GameModel._isCollideWithBasket     = false;
		GameModel._isBallGoInBasket        = false;
	
		_CameraController.setCamera();
		_CameraController.SetPosition();
		GameModel._GameState               = GameModel.GameState.GameStatePlaying;
	}
	/// <summary>
	/// Onclicks the submit score.
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void SubmitButtonClicked(int id)
	{
		
		InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
		InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
		GameModel._IsGameOver                   = false;
		_CameraController.setCamera();
		_CameraController.SetPosition();
		SubmitScore.isSubmitScorePopupIsOpen    =true;
		// The PlayerPrefs key matches the leaderboard index in GetSCoreData: Classic uses
		// "BestScore1", and otherwise _TimeSelected 2 gives "BestScore3".
		int mode                                = 1;
		if(GameModel._GamePlayMode==GameModel.PlayMode.Classic)
			mode=1;
		else
			mode=GameModel._TimeSelected+1;

		int score = 0;
		if(PlayerPrefs.HasKey("BestScore"+mode))
		{
			score=PlayerPrefs.GetInt("BestScore"+mode);
		}else
		{
			score=0;
		}
		// The stored best score only ever goes up; a lower or equal total leaves it unchanged.
		if(score<GameModel._TotalScore)
		{
		   PlayerPrefs.SetInt("BestScore"+mode, GameModel._TotalScore);
		}
	}

	/// <summary>
	/// RateUses the click.
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void RateUsClick(int id)
	{
		InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
		InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
        // This flag switches both OnGUI and FixedUpdate over to the popup until Escape clears it.
        _RateusPopup.IsRateUsShow=true;
	}

	/// <summary>
    /// Draws the GUI ELEMENT
    /// </summary>
	private void OnGUI()
	{
		// This screen stays hidden while the submit-score popup is open.
		if(GameModel._GameState == GameModel.GameState.GameStateCompleted &&!SubmitScore.isSubmitScorePopupIsOpen)
		{
		    GUI.skin=_GuiSKin;

		    // While a full-frame ad is showing, nothing is drawn here; only the banner position is
		    // updated.
		    if(!_AddFrame.isSHowingFrameAdd)
		    {

			    // The black layer is drawn first and is also the backdrop for the rate-us popup.
			    GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureBlackBg);
		       if(! _RateusPopup.IsRateUsShow)
				{
				
				   if(GameModel._GamePlayMode == GameModel.PlayMode.TimeAttack)
				   {
					   GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureTimeBg);
				   }else if(GameModel._GamePlayMode == GameModel.PlayMode.Classic)
				   {
					   GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureBg);
				   }else
				   {
					   GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureGoalBg);
				   }
				   
				   if(GameModel._GamePlayMode != GameModel.PlayMode.GoalAttack)
				   {

							// The leaderboard name is capitalised and then shortened by
							// maxString12 so it fits the label width.
							string name    = FirstCharToUpper(_GlobalName);
							name   =maxString12(name);
							string score    =_GlobalScore;
							string country  = FirstCharToUpper(_GlobalCountry);

							GUI.Label(new Rect(ScaleX(80),ScaleY(500),ScaleX(200),ScaleY(60)),"<color=White>NAME:   " +name+ "</color>",FontScore);
							GUI.Label(new Rect(ScaleX(80),ScaleY(530),ScaleX(200),ScaleY(60)),"<color=White>COUNTRY: " +country+
								"</color>",FontScore);
							GUI.Label(new Rect(ScaleX(80),ScaleY(560),ScaleX(200),ScaleY(60)),"<color=White>SCORE:   " +score+
								"</color>",FontScore);

							GUI.Label(new Rect(ScaleX(80),ScaleY(620),ScaleX(200),ScaleY(60)),"<color=White>NAME:   " +mPlayerName+
								"</color>",FontScore);

							GUI.Label(new Rect(ScaleX(80),ScaleY(650),ScaleX(200),ScaleY(60)),"<color=White>SCORE:  " +GameModel._TotalScore+
								"</color>",FontScore);

							// Submit is drawn only outside GoalAttack, matching the input check in
							// FixedUpdate.
							_ButtonSubmit.OnGui();
				   }
					_ButtonNewGame.OnGui();

					_ButtonRateUs.OnGui();

                    if(GameModel._GamePlayMode == GameModel.PlayMode.GoalAttack)
					{
						_BannerAddImp.SetXAndY(false, 400, 80, true);
					}else
					{
						_BannerAddImp.SetXAndY(false, 400, 80);
					}
			   }else
			   {
					_RateusPopup.OnGui();
			   }	
			 }else
			{
				_BannerAddImp.SetXAndY(false, 400, 80);
			}
		}
	}
	/// <summary>
	/// Fixeds the update.
	/// </summary>

	private void FixedUpdate()
	{
		// This uses the same gating as OnGUI, so input is handled only for what is currently
		// drawn.
		if(GameModel._GameState == GameModel.GameState.GameStateCompleted &&!SubmitScore.isSubmitScorePopupIsOpen)
		{
			if(!_AddFrame.isSHowingFrameAdd)
			{

            	if(!_RateusPopup.IsRateUsShow)
				{
					// GoalAttack uses the bottom banner and the other modes use the top one,
					// matching the banner placement chosen in OnGUI.
					if(GameModel._GamePlayMode==GameModel.PlayMode.GoalAttack)
					{
						InitializeAddHandler._GoogleBannerBottomAd.ShowGoogleBannerAdd();
					}else
					{
						 InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
					}
					// Escape leaves this screen for the main menu, hiding both banners before the
					// scene loads.
					if(Input.GetKeyDown(KeyCode.Escape))
					{
						
						InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
						InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
						GameModel._GameScene = GameModel.GameScene.Level;
						Application.LoadLevel("MainMenu");
					}
					_ButtonRateUs.HandleInput();
					_ButtonNewGame.HandleInput();
					if(GameModel._GamePlayMode!=GameModel.PlayMode.GoalAttack)
					{
						_ButtonSubmit.HandleInput();
					}
            	}else
				{
				   // Here Escape closes only the popup, which returns to the score screen on the
				   // next frame.
				   if(Input.GetKeyDown(KeyCode.Escape))
				   {
					   _RateusPopup.IsRateUsShow=false;
				   }
				   _RateusPopup.HandleInput();
				}
	      }else
		  {
                 // While the full-frame ad is up, Escape resets the camera and stops the ad, and
                 // the banners are kept hidden.
                 if(Input.GetKeyDown(KeyCode.Escape))
				 {
					 _CameraController.setCamera();
					 _AddFrame.StopFetchingAdd();
				 }
			     InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
				InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
		   }

	   }
	}

	private float ScaleX(float x)
	{
	    
		return x*_ScreenWidth/480f;
	}
	private float ScaleY(float y)
	{
		return y*_ScreenHeight/800f;
	}



	private void GetSCoreData()
	{
		// Board 1 is Classic, the timed boards are TimeSelected+1, as in SubmitButtonClicked.
		WWW www = new WWW(ScoreScene.GetScoreLink(GameModel._GamePlayMode==GameModel.PlayMode.Classic?1:GameModel._TimeSelected+1));
		StartCoroutine(WaitForRequest(www));
	}
	
	private IEnumerator WaitForRequest(WWW www)
	{
		// Suspends the coroutine until the request finishes, whether it succeeds or fails.
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.text);
			GetAllNameScoreAndCountry(www.text);
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}    
		Debug.Log(www.isDone);
		www.Dispose();
	}
	
	/// <summary>
	/// Reads only the first record of the reply, in the form name#country#score&lt;br/&gt;, with
	/// '_' turned into spaces in the name and the country. For example, "ab_c#xy#42&lt;br/&gt;..."
	/// gives the name "ab c", the country "xy" and the score "42".
	/// </summary>
	public void GetAllNameScoreAndCountry(string str)
	{
		if(str==null)
		{
			return;
		}
		Debug.Log("Score Screen"+str);
		char[] array               =str.ToCharArray();
		int    wordCount           =0;
		int    scoreCount          =0;
		int    countryCount        =0;
		string retStr              =string.Empty;
		
		// These two flags choose the field being filled: both true-or-false pairs step from name,
		// to country, to score.
		bool   isStartFillingName  =true;
		bool   isStartFillingLevel =false;
		char   seprator            ='#';
		for(int i =0;i<array.Length;)
		{
			if(array[i]!=seprator && isStartFillingName)
			{
				if(array[i]=='_')
					retStr+=' ';
				else
					retStr+=array[i];
				
				i++;
			}else if(array[i]==seprator && isStartFillingName)
			{
				
				//get playerName;
				
				_GlobalName=retStr;
				retStr               ="";
				isStartFillingLevel  =true;
				isStartFillingName   =false;
				i++;
				
			}else if(array[i]!=seprator && isStartFillingLevel)
			{
				if(array[i]=='_')
					retStr+=' ';
				else
					retStr+=array[i];
				
				i++;
			}else if(array[i]==seprator && isStartFillingLevel)
			{
				
				//get country;
				
				_GlobalCountry   =retStr;
				retStr                ="";
				isStartFillingLevel   =false;
				isStartFillingName    =false;
				i++;
				
			}else if(!isStartFillingName && !isStartFillingLevel&& array[i]!=seprator && array[i]!='<' && array[i+1]!='b' && array[i+2]!='r' && array[i+3]!='/' && array[i+4]!='>' )
			{
				retStr+=array[i];
				i++;
			}else if(array[i]=='<' && array[i+1]=='b' && array[i+2]=='r' && array[i+3]=='/' && array[i+4]=='>')
			{
				//get lastScore
				_GlobalScore=retStr;
				retStr="";
				isStartFillingName    =true;
				isStartFillingLevel   =false;
				i+=5;
				// Stops after the first record, so any later records in the reply are ignored.
				break;	
			}
		}
	}
	/***********************************************************/

	private string FirstCharToUpper(string input)

		
		
	{
		if(!string.IsNullOrEmpty(input))
		{
			// Upper-cases only the first character; a null or empty input returns "Not Found"
			// instead.
			return input.Substring(0,1).ToUpper() + input.Substring(1,input.Length-1);
		}
		return   "Not Found";
	}
	private string ReplaceSpaceAndOtherSymbol(string str)
	{
		// Maps '#' and spaces to '_', the reverse of the '_'-to-space step used when parsing.
		str=   str.Replace('#','_');
		return  str.Replace(' ','_');
	}

	public   string maxString12(string str)
	{ 
		if(str.Length>12)
		{
			// A 15-character name is cut to its first 13 characters followed by "..".
			return   str.Substring(0,13)+"..";
		}
		return str;   
	}

	public   string maxString18(string str)
	{ 
		if(str.Length>17)
		{
			// Longer than 17 characters keeps the first 18 characters followed by "..".
			return  str.Substring(0,18)+"..";
		}
		return str;   
	} 


   /**********************************/

}
