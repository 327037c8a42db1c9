/*
 * Draws and drives a score-submission popup once a game is completed, switching among three views:
 * the name and country form, a scrollable country list and a result alert. Update polls input only
 * for the view that OnGUI currently draws, and both stay idle while the static
 * isSubmitScorePopupIsOpen is false. Submitting sends name, country and score as a web request
 * whose reply is parsed into the alert text. The country and flag come from chained coroutines: an
 * optional country-name request, then a flag page whose reply is an image URL, then the image
 * itself. All layout is scaled from a 480x800 reference screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SubmitScore : MonoBehaviour 
{
	
	/// <summary>
	/// "Not Found" is a sentinel: submitting is refused while the name is empty or still equals it.
	/// </summary>
	private string mPlayerName="Not Found";
	private string mCountryName="Not Found";
	/// <summary>
	/// These ids are given to each GuiButton and switched on in ButtonClicked.
	/// </summary>
	private const int BUTTON_ID_EDITNAME = 1;
	private const int BUTTON_ID_EDITCOUNTRY = 2;
	private const int BUTTON_ID_SUBMIT = 3;
	private const int BUTTON_ID_OK = 4;
	
	/// <summary>
	/// Holds the comma-separated country names that GetAllCountryList splits into _CountryList.
	/// </summary>
	[SerializeField]private TextAsset _TextAsset;
	[SerializeField]private GUISkin _GuiSkin;
	[SerializeField]private Texture2D _TextureBg;
	[SerializeField]private Texture2D _TexturePopup;
	/// <summary>
	/// Start points _TextureFlag at this same texture object, so a downloaded flag image is written
	/// into it.
	/// </summary>
	[SerializeField]private Texture2D _TextureFlagThumb;
	[SerializeField]private Texture2D  _TextureAlertPopup;
	private Texture2D  _TextureFlag;
	
	private Rect _RectPopup,_RectFlag;
	private Rect _RectAlertPopup;
	
	/// <summary>
	/// Together with _isAlerShowing this picks the view: the list if true, otherwise the alert or
	/// the form.
	/// </summary>
	private bool _isCountryListShowing=false;
	private bool _isAlerShowing=false;
	
	private int _ScreenWidth,_ScreenHeight;
	
	private GuiButton mButtonEditName, mButtonEditCountry, mButtonSubmit,mButtonOk;
	/// <summary>
	/// While this keyboard is active, ButtonClicked ignores every button.
	/// </summary>
	private TouchScreenKeyboard keyboardName;
	private string[] _CountryList;
	
	/// <summary>
	/// Changed both by GUI.BeginScrollView and by touch dragging in Update.
	/// </summary>
	private Vector2 _ScrollPosition = Vector2.zero;
	private string _TextAssetString;

	private GUIStyle FontScore;
	private GUIStyle FontLabel;
	
	private Texture2D blackTexture;
	
	private Rect _RectScrollPosition,_RectScrollView;
	
	/// <summary>
	/// The country name is appended with spaces and '#' turned into underscores, and the reply text
	/// is used as the flag image URL.
	/// </summary>
	private string _FlagPageUrl="http://www.scoreserver.example/CountryFlag/Getflag.aspx?country=";
	
	//Alert Message Needed
	private string _AlertMessege="Unable to establish connection. Please try again!";
	
	private BannerAddImp _BannerAddImp;
	/// <summary>
	/// Static, so it persists across scene loads; this class only ever clears it.
	/// </summary>
	public static bool isSubmitScorePopupIsOpen =false;
	void Start() 
	{	
		_TextureFlag=_TextureFlagThumb;
		_ScreenWidth=Screen.width;
		_ScreenHeight=Screen.height;
		
		FontScore=new GUIStyle();
		// Font sizes scale with screen width in integer math, e.g. width 720 gives 25*720/480 =
		// 37, since 37.5 is truncated.
		FontScore.fontSize=25*_ScreenWidth/480;
		
		FontLabel=new GUIStyle();
		FontLabel.fontSize=21*_ScreenWidth/480;
		
		float width = ScaleX(_TexturePopup.width);
		float height= ScaleY(_TexturePopup.height);
		// Centres the scaled popup, e.g. a 400-wide texture on a 960-wide screen is 800 wide at x
		// = 80.
		_RectPopup = new Rect ((_ScreenWidth -width)/2,(_ScreenHeight -height)/2,width,height);
		
		width = ScaleX(_TextureAlertPopup.width);
		height= ScaleY(_TextureAlertPopup.height);
		_RectAlertPopup = new Rect ((_ScreenWidth -width)/2,(_ScreenHeight -height)/2,width,height);
		
		mButtonEditName= new GuiButton("over/edit",366,304,BUTTON_ID_EDITNAME);
		
		mButtonEditCountry= new GuiButton("over/edit",366,464,BUTTON_ID_EDITCOUNTRY);
		
		mButtonSubmit = new GuiButton("over/submit","over/submitp", 0, 533, BUTTON_ID_SUBMIT);
		
		mButtonOk= new GuiButton("over/ok","over/ok-pressed", 0, 0, BUTTON_ID_OK);
		// Positioned after construction because it depends on the alert rect: centred, with its
		// bottom 2 scaled units above the popup's bottom edge.
		mButtonOk.Y=_RectAlertPopup.y+_RectAlertPopup.height-mButtonOk.Height-ScaleY(2);
		mButtonOk.X=(_ScreenWidth-mButtonOk.Width)/2;
		
		mButtonSubmit.X =((_ScreenWidth -mButtonSubmit.Width)/2);
		
		mButtonEditName.ButtonPressedEvent += ButtonClicked;
		mButtonEditCountry.ButtonPressedEvent += ButtonClicked;
		mButtonSubmit.ButtonPressedEvent += ButtonClicked;
		
		mButtonOk.ButtonPressedEvent += ButtonClicked;
		
		// A 1x1 black texture that OnGUI stretches over the whole screen as a backdrop.
		blackTexture=new Texture2D(1,1);
		blackTexture.SetPixel(0,0,Color.black);
		blackTexture.Apply();
		
		// Must precede GetAllCountryList, and the scroll view height below needs the list, so this
		// order matters.
		_TextAssetString=_TextAsset.text;
		
		GetAllCountryList();
		_RectScrollPosition=new Rect(0,0,_ScreenWidth,_ScreenHeight);
		// The content height matches the 60-unit row step, e.g. 200 countries on an 800-high
		// screen is 12000 pixels.
		_RectScrollView=new Rect(0,0,_ScreenWidth,_CountryList.Length*ScaleY(60));
		
		if(PlayerPrefs.HasKey("PlayerName"))
		{
			mPlayerName=PlayerPrefs.GetString("PlayerName");
			
		}else{
			
			mPlayerName="Not Found";
		}
		
		// With a saved country the flag is fetched at once; otherwise the server is asked for a
		// country name, and that coroutine fetches the flag.
		if(PlayerPrefs.HasKey("Country"))
		{
			mCountryName=PlayerPrefs.GetString("Country");
			GetFlagfromServer();
		}
		else{
			
			mCountryName="Not Found";
			GetCountryNameFromSever();
			
		}
		_RectFlag = new Rect (ScaleX(298), ScaleY(392),ScaleX(90),ScaleY(70));
		// Expects BannerAddImp on the same GameObject, because OnGUI calls it on every draw.
		_BannerAddImp=GetComponent<BannerAddImp>();
		
	}
	void GetAllCountryList()
	{
		// Split keeps empty entries, so "A,B," yields a third, empty row.
		_CountryList=_TextAssetString.Split(',');
	}
	
	void ButtonClicked(int id)
	{
		if(keyboardName!=null && keyboardName.active==true)
			return;
		switch(id)
		{
			case BUTTON_ID_EDITNAME:
				// The name is cleared so the keyboard opens empty, and OnGUI then mirrors the
				// keyboard text into it.
				mPlayerName=string.Empty;
				keyboardName = TouchScreenKeyboard.Open(mPlayerName);
			break;
			case BUTTON_ID_EDITCOUNTRY:
				_isCountryListShowing=true;
			break;
			case BUTTON_ID_SUBMIT:
				
				if(!string.IsNullOrEmpty(mPlayerName) && mPlayerName.CompareTo("Not Found")!=0)
				{
					// Spaces become underscores because the values go into the query string
					// unencoded, and the display helpers turn underscores back into spaces.
					string tempName=mPlayerName.Replace(' ','_');
					string tempCountry=mCountryName.Replace(' ','_');
					// Classic mode sends 1; other modes send _TimeSelected+1, e.g. 2 gives mode 3.
					int mode=1;
					if(GameModel._GamePlayMode==GameModel.PlayMode.Classic)
					{
						mode=1;
					}else{
						
						mode=GameModel._TimeSelected+1;
					}
					
					string uriForScore = ScoreScene.GetScoreLink(mode)+"&Name="+tempName+"&Country="+tempCountry+"&Score="+GameModel._TotalScore;
					WWW www2 = new WWW(uriForScore); 
					StartCoroutine(WaitForRequest(www2));
				}
				
			break;
			
			case BUTTON_ID_OK:
				// Resetting the static flag matters because it would otherwise stay set in the
				// next scene.
				GameModel._GameScene=GameModel.GameScene.Level;
				Application.LoadLevel("MainMenu");
				_isAlerShowing=false;
				isSubmitScorePopupIsOpen=false;
				GameModel._GameState=GameModel.GameState.GameStatePlaying;
			break;
		}
	}
	
	IEnumerator WaitForRequest(WWW www)
	{
		
		// Waits for the request; the alert is shown on success or error alike.
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			ShowingMsg(www.text);
			Debug.Log("WWW Ok!: " + www.text);
		} else {
			Debug.Log("WWW Error: "+ www.error);
			ShowingMsg(null);
		}    
		
		Debug.Log(""+www.isDone);
		www.Dispose();
		// Set last, so the alert appears only after ShowingMsg has written its text.
		_isAlerShowing=true;
	}
	
	
	void ShowingMsg(string str)
	{
		//Initialising
		string tempTitle="Connection failure";
		// Reset first, so a null or unparseable reply leaves the failure text.
		_AlertMessege="Unable to establish connection.\n\n Please try again!";
		
		if(str!=null)
		{
			// The last five characters of the reply are dropped before splitting it into
			// name#country#score#rank; a shorter reply, fewer than four fields or a rank that is not
			// a number keeps the failure text.
			try
			{
			str=str.Remove(str.Length-5,5);
			
			string[] scoreList = str.Split('#');
			string mName=scoreList[0];
			string mCountry=scoreList[1];
			string mScore=scoreList[2];
			string mRank=scoreList[3];
			Debug.Log("mName"+mName+"mCountry"+mCountry+"mScore"+mScore+"mRank"+mRank);
			
			// Rank 1 gives the world-best message and 0 names the current top scorer; any other
			// number, e.g. 5, gives the top-10 message.
			int rank=int.Parse(mRank);
			if(rank==1)//player taken 1st place
			{
				tempTitle="Congratulations";
				// A country of other, Other, OTHER or Not Found omits the country from the text.
				if(mCountry=="other" || mCountry=="Not Found" || mCountry=="OTHER" || mCountry=="Other") 
				{
					_AlertMessege="Hello! \n\n"+maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mName)))+"! you have highest\n\nscore in the World.";
				}else{
					_AlertMessege="Hello \n\n"+maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mName)))+"! you made your country\n( "+RemoveSpaceAndOtherSymbol(mCountry)+" ) proud since \nyou have highest\nscore in the World.";
				}
			}
			else if(rank==0)//other place
			{
				tempTitle="Try again";
				if(mCountry=="other" ||mCountry=="Not Found" || mCountry=="OTHER" || mCountry=="Other")
				{
					
					_AlertMessege=maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mName)))+" has highest score "+mScore+".\nNow its your turn :)";
				}else{
					// Greets the local player by mPlayerName while naming the reply's top scorer.
					_AlertMessege="Hello! \n\n"+maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mPlayerName)))+" ,\n"+RemoveSpaceAndOtherSymbol(FirstCharToUpper(mName))+" from "+RemoveSpaceAndOtherSymbol(mCountry)+"\nhas highest score "+mScore+".\n Now its your turn :)";
				}
				
			}else{
				tempTitle="Congratulations";
				_AlertMessege="Hello! \n\n"+maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mPlayerName)))+"! You are among\nthe top 10 scorers in the world :)";
			}
			}
			catch
			{
			}
		}
	}
	string maxString12(string str)
	{
		if(str.Length>12)
		{
			// Anything over 12 characters is cut, e.g. "ABCDEFGHIJKLMN" becomes "ABCDEFGHIJKL..".
			return str.Substring(0,12)+"..";
		}
		return str;
	}
	string RemoveSpaceAndOtherSymbol(string str)
	{
		// Reverses the underscore encoding for display and also turns '#' into a space.
		str=str.Replace('#',' ');
		return  str.Replace('_',' ');
	}
	string FirstCharToUpper(string input)
	{
		// "player" becomes "Player"; a null or empty input returns "Not Found" instead.
		if (!string.IsNullOrEmpty(input))
			return input.Substring(0,1).ToUpper() + input.Substring(1, input.Length - 1);
		return "Not Found";
	}
	void OnGUI()
	{
		// Draws nothing unless the game is completed and the popup flag is set.
		if(GameModel._GameState==GameModel.GameState.GameStateCompleted && isSubmitScorePopupIsOpen==true)
		{
			GUI.skin=_GuiSkin;
			
			GUI.DrawTexture( new Rect (0, 0,_ScreenWidth,_ScreenHeight) ,blackTexture);
			
			if(_isCountryListShowing==false)
			{
				Color col=GUI.color;
				// The background is drawn at 80 percent alpha over the black backdrop, and the
				// previous colour is restored afterwards.
				GUI.color=new Color(col.r,col.g,col.b,0.8f);
				GUI.DrawTexture (new Rect (0, 0,_ScreenWidth,_ScreenHeight) , _TextureBg);
				GUI.color=col;
				if(_isAlerShowing==false)
				{
					GUI.DrawTexture (_RectPopup, _TexturePopup);
					mButtonEditName.OnGui();
					mButtonEditCountry.OnGui();
					mButtonSubmit.OnGui();
					
					if(keyboardName!=null)
					{
						// Once a keyboard has been opened, the name is copied and saved on every
						// draw, even after the keyboard closes.
						mPlayerName=keyboardName.text;
						PlayerPrefs.SetString("PlayerName",mPlayerName);
					}
					
					GUI.DrawTexture (_RectFlag, _TextureFlag);
					GUI.Label(new Rect(ScaleX(61),ScaleY(307),ScaleX(400),ScaleY(60)),"<color=Black>"+mPlayerName+"</color>",FontScore);
					GUI.Label(new Rect(ScaleX(61),ScaleY(470),ScaleX(400),ScaleY(60)),"<color=Black>"+mCountryName+"</color>",FontScore);
					// The form passes true as the last argument; the alert and list views pass
					// false.
					_BannerAddImp.SetXAndY(false,400,80,true);
				}else{
					
					GUI.DrawTexture (_RectAlertPopup, _TextureAlertPopup);
					
					GUI.Label(new Rect(_RectAlertPopup.x+ScaleX(40),_RectAlertPopup.y+ScaleY(70),ScaleX(200),ScaleY(60)),
								"<color=White>"+_AlertMessege+"</color>",FontLabel);
					
					mButtonOk.OnGui();
					_BannerAddImp.SetXAndY(false,400,80,false);
				}
				
				
				
			}else{
				
				float y=0f;
				
				_ScrollPosition = GUI.BeginScrollView ( _RectScrollPosition, _ScrollPosition, _RectScrollView );
				for(int i=0;i<_CountryList.Length;i++)
				{
					// Rows step by ScaleY(60) while each button is only ScaleY(25) tall.
					if(GUI.Button(new Rect(0,y,_ScreenWidth,ScaleY(25)),"<color=white>"+_CountryList[i]+"</color>",FontScore))
					{
						// Picking a country saves it, closes the list and fetches its flag.
						mCountryName=_CountryList[i];
						
						_isCountryListShowing=false;
						PlayerPrefs.SetString("Country",mCountryName);
						GetFlagfromServer();
						
					}
					y+=ScaleY(60);
				}
				GUI.EndScrollView();
				_BannerAddImp.SetXAndY(false,400,80,false);
			}
		}
	}
	
	void Update()
	{
		if(isSubmitScorePopupIsOpen ==true)
		{
			
			if(_isCountryListShowing==false)
			{
				if(_isAlerShowing==false)
				{
					mButtonEditName.HandleInput();
					mButtonEditCountry.HandleInput();
					mButtonSubmit.HandleInput();
					
					// On the form, Escape only closes the popup; on the alert it returns to the
					// main menu; on the list it closes the list.
					if(Input.GetKeyDown(KeyCode.Escape))
					{
						isSubmitScorePopupIsOpen=false;
					}
				}else{
					mButtonOk.HandleInput();
					if(Input.GetKeyDown(KeyCode.Escape))
					{
						GameModel._GameScene=GameModel.GameScene.Level;
						Application.LoadLevel("MainMenu");
						isSubmitScorePopupIsOpen=false;
						
					}
				}
			}else{
				
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					_isCountryListShowing=false;
				}
				
				if(Input.touchCount>0)
				{
					Touch touch0 = Input.GetTouch(0);
					Vector2 touchPos = new Vector2(touch0.position.x, Screen.height-touch0.position.y);
					// Switch on the phase that the touch is currently in
					switch (touch0.phase)
					{
						case TouchPhase.Began:
						break;
						
						case TouchPhase.Moved:
						
						// Drag the scroll view
						float frameOverTime = Time.deltaTime / touch0.deltaTime;
						if (frameOverTime == 0 || float.IsNaN(frameOverTime) || float.IsInfinity(frameOverTime))
						    frameOverTime = 1;
						Vector2 moveVec = touch0.deltaPosition * frameOverTime;
						 _ScrollPosition.y += moveVec.y;
						    
						break;
						default:
						break;
					}
				}
			}
		}
	}
	private void GetFlagfromServer()
	{
		// The reply to this page is handed to GetFlagTextureFromServer as an image URL.
		string uriForFlag = _FlagPageUrl+RemoveSpace(mCountryName);
		WWW www2 = new WWW(uriForFlag.Trim()); 
		StartCoroutine(WaitForRequestFlagLink(www2));
		
	}
	
	string RemoveSpace(string str)
	{
		
		str=str.Replace('#','_');
		str=str.Replace('#','_');
		return str.Replace(' ','_');
	}
	IEnumerator WaitForRequestFlagLink(WWW www)
	{
		
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			GetFlagTextureFromServer(www.text);
			Debug.Log("WWW Ok!: " + www.text);
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}    
	}
	void GetFlagTextureFromServer(string str)
	{
		// This second request downloads the image from the URL returned by the flag page.
		WWW www2 = new WWW(str.Trim()); 
		StartCoroutine(WaitForRequestFlagTexture(www2));
	}
	
	IEnumerator WaitForRequestFlagTexture(WWW www)
	{
		
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			
			// Loads the image into the existing _TextureFlag object, which OnGUI is already
			// drawing.
			www.LoadImageIntoTexture(_TextureFlag);
			Debug.Log("WWW Ok!: " + www.text);
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}    
	}
	void GetCountryNameFromSever()
	{
		// Only called when no country is saved; on error the name stays "Not Found" and no flag is
		// fetched.
		string uriForCountry = "http://scoreserver.example/score/TopTenScore.aspx?ScoreModule=1";
		WWW www2 = new WWW(uriForCountry); 
		StartCoroutine(WaitForCountry(www2));
		
	}
	IEnumerator WaitForCountry(WWW www)
	{
		
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			// The whole reply becomes the country name untrimmed, and it is saved before the flag
			// chain starts.
			mCountryName=www.text;
			PlayerPrefs.SetString("Country",mCountryName);
			GetFlagfromServer();
			Debug.Log("WWW Ok!: " + www.text);
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}    
	}
	
	//----------------Screen Fixing-----------------
	float ScaleX(float x)
	{
		// Maps from a 480-wide reference, e.g. x = 240 on a 1080-wide screen gives 540.
		return x*_ScreenWidth/480f;
	}
	
	float ScaleY(float y)
	{
		// Maps from an 800-high reference, e.g. y = 400 on a 1920-high screen gives 960.
		return y*_ScreenHeight/800f;
	}
}
