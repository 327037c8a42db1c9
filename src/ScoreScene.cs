using UnityEngine;
using System.Collections;
/// <summary>
/// Score screen with seven leaderboards of ten entries each: index 0 is classic and indexes 1 to 6
/// are the six time modes.
/// </summary>
public class ScoreScene : MonoBehaviour
{
	#region PRIVATE_VARIABLE
	private const int BUTTON_ID_CLASSIC = 1; 												//ID of the classic buttont
	private const int BUTTON_ID_TIME = 2;													//ID of the time buttont	

	[SerializeField]
	private Texture2D _MainBg;																//Reference of the main background texture
	[SerializeField]
	private Texture2D _PopupBg;																//Reference of the popup background texture
	[SerializeField]
	private Texture2D _TextureThumbnail;													//Reference of the thumbnail receive frome the server
	[SerializeField]																		//Reference of the guiskin of the scene
	private GUISkin _guiSKin;																
	
	/// <summary>
	/// Indexed [mode][rank], with mode 0 to 6 and rank 0 to 9. IniTializeAllArray rebuilds these
	/// arrays in Start.
	/// </summary>
	private string[][] mName = new string[7][];												//Doimentional array to store all the name receive from the server
		private string[][] mCountry = new string[7][];											//Doimentional array to store all the Country receive from the server
		private string[][] mScore = new string[7][];											//Doimentional array to store all the score name receive from the server

		private string mStrLocalName;															//Temporary string to store the name recieve from the server
		private int mCounter;																	//counter for the thumbnail texture
		private int _ScreenWidth;																//Store the screen width
		private int _ScreenHeight;															 	//Store the screen height
		private Rect _RectFlag;																	//Rect for the flag to be draw on the screen
		private int mThumbnailWidth;															//Width of thumbnail to be drawn
		private int mThumbnailHeight;															//Height of thumbnail to be drawn
		private float y;																		//Y cordination of the thumbnail or flag to be drawn

		/// <summary>
		/// Each slot holds _TextureThumbnail until that rank's flag has downloaded, so drawing
		/// never gets a null texture.
		/// </summary>
		private Texture2D[][] mFlagThumbnail = new Texture2D[7][]; 								//Double dimentional array to store all the flag texture receive from the server

		private GUIStyle FontScore;																//GUI Style for the text to be drawn
		private GuiButton _ButtonMore;															//Gui button for The button MORE
		private GuiButton _ButtonClassic;														//Gui button for the button Classic
		private GuiButton _ButtonTime;															//Gui button for the button Time

		private Color prevColor;																//Store the color of the camera as it might be altered in the previous scene

		private int mStrLocalScore;																//temporary value store for the local score

		private bool _isAllScoreGot;															//check if all type of score receieved from the server
		private bool _isFlagGet;																//check if flag of a single country is receieved
		private int _BestScore;																	//store player best score in the mode it was played

		private bool _isTimePopupShow;                                                              // if true the popup will be shown
		private GuiButton[] _ButtonTimeSelected = new GuiButton[6];                                 //Array of Gui button showed in the popup
		/// <summary>
		/// Filled once in Start. Row i sits at i * (mThumbnailHeight + ScaleY(20)).
		/// </summary>
		private float[] yCordinate = new float[10];													// array to store thumbnail position in the scroll view 
		private Texture2D _TextureWhiteBg;															//store background texture

		private BannerAddImp _BannerAddImp;															// a component of the banner add
		private Vector2 scrollPosition = Vector2.zero;												// Vector store the scroll view cordinate
		private bool isShowScoreList;															// it will be true when more button will clicked						

		private Direction _Direction;															//store Directio

		private string _PlayerName = "Not Found";													//Player name stored in the playerprefs
		/// <summary>
		/// The country name and a "&amp;count=" value are appended per request. The reply text is
		/// itself the address of the flag image.
		/// </summary>
		private string _FlagPageUrl = "http://scores.example/CountryFlag/Getflag.aspx?country="; //default url to get flag texture
	#endregion
	enum Direction
	{
		Left=1,
		Right=2,
		None=3

	}
	/// <summary>
	/// Method to get all the scores and name from server
	/// </summary>
	#region MyRegion
	private static string mGameCode="Basket_U";											//Mode code as per given in server
	/// <summary>
	/// Ends with the game code, so the mode number is appended straight after it. For example, mode
	/// 2 gives "...Gamecode=Basket_U2".
	/// </summary>
	private static string mScoreLink="http://scores.example/score/TopTenScore.aspx?mode=1&ecount=10&order=desc&Gamecode="+mGameCode; //link to get 10 top score from a a game 
	/// <summary>
	/// Slot in the [mode] arrays for the mode shown: 0 is classic, 1 to 6 are time buttons 1 to 6.
	/// The server mode and the "BestScore" key use this value plus 1.
	/// </summary>
	private static int _ScoreArrayIndex=0;											//max 7
	/// <summary>
	/// Rank whose flag is being fetched, from 0 to 9. Reset to 0 after each parse and on every mode
	/// switch.
	/// </summary>
	private static int mFlagIndex=0;												//index of the flag being downloaded

	public static string GetScoreLink(int id)
	{
		return mScoreLink+id;
	}

	/// <summary>
	/// Start this instance.
	/// intialzing all the variable and calling some method to get all the score from the server also initialize the buttons
	/// </summary>
	void Start ()
	{
		_isTimePopupShow=false;
		_ScreenWidth=Screen.width;																	//storing the width of the current screen
		_ScreenHeight=Screen.height;																//storing the height of the current screen
		FontScore=new GUIStyle();																	//font gui sylte for the more text
		// 480 is the reference width. On a 720-pixel-wide screen this gives 28*720/480 = 42.
		FontScore.fontSize=28*_ScreenWidth/480;									//gustyle fontsize is scalled respectively according to screen resolution for others screne Scalex and ScaleY is used
		_BannerAddImp=GetComponent<BannerAddImp>();

		_RectFlag=new Rect(ScaleX(350),ScaleY(270),ScaleX(84),ScaleY(84));						//Reference of the rectangle for the flag player to be drawn

		// The thumbnail is scaled against a 240x400 base, which is half the 480x800 reference. So
		// it is drawn at twice its reference size.
		mThumbnailWidth=_TextureThumbnail.width*_ScreenWidth/240;									//Width of the flag thumbnail to be drawn
		mThumbnailHeight=_TextureThumbnail.height*_ScreenHeight/400;								//Height of the flag thumbnail to be drawn

		// Captured here and restored every OnGUI frame while the leaderboard is shown.
		prevColor=Camera.main.backgroundColor;														//old canera background color may be altered

		float y=0.0f;
		for(int i=0;i<10;i++)
		{
			yCordinate[i]=y;																		//y cordinate in the scroll view of the thumbanis
			// The step adds a ScaleY(20) gap between rows. On an 800-pixel-high screen that gap is
			// 20.
			y+=mThumbnailHeight+ScaleY(20);
		}

		if(PlayerPrefs.HasKey("PlayerName"))														//Ckecking if the player prefes already has the player's name stored
		{
			_PlayerName=PlayerPrefs.GetString("PlayerName");
		}
		else
		{
			_PlayerName="Not Found";
		}
		// Classic is mode index 0, so its best score is under "BestScore1".
		if(PlayerPrefs.HasKey("BestScore"+1))														//checking if the best score is stored according to game mode 
		{
			_BestScore=PlayerPrefs.GetInt("BestScore"+1);
		}
		else
		{
			_BestScore=0;
		}
		_ScoreArrayIndex = 0;

		_TextureWhiteBg=new Texture2D(1,1);															//creating texture to be shown in cache
		_TextureWhiteBg.SetPixel(0,0,Color.black);
		_TextureWhiteBg.Apply();

		LoadButton();																				//Loading and instantiating button
		
		IniTializeAllArray();																		//intializing all the array
		LoadTimeSelectionButton();																	//Loading time button

		// Must run after IniTializeAllArray, because the parsed reply is written into those
		// arrays.
		GetSCoreData();																				//Starting the coroutine to get the score to the respective array and arrangement

	}
	/// <summary>
	/// Inis the tialize all array.
	/// </summary>
	void IniTializeAllArray()
	{
		mFlagThumbnail = new Texture2D[7][];
		
		for (int i = 0; i<mFlagThumbnail.Length ; i++)
	 	{
		  mFlagThumbnail[i] = new Texture2D[10];
		  for(int j = 0 ; j <10 ; j ++ )
		  {
			// The placeholder is shared by every slot until the real flags replace it.
			mFlagThumbnail[i][j] = _TextureThumbnail;
		  }
		}
		
		//initialsing all the array
		mName=new string[7][];
		mCountry=new string[7][];
		mScore=new string[7][];
		
		for(int i=0;i<7;i++)
		{
			mName[i]=new string[10];
			mCountry[i]=new string[10];
			mScore[i]=new string[10];
		}	
	}
	/// <summary>
	/// Loads the button and the initiallizing the value
	/// </summary>
	void LoadButton ()
	{
		//initializing all the buttons
		_ButtonMore=new GuiButton("Score/more","Score/mores",0,0,1);
		// Centred horizontally on the screen.
		_ButtonMore.X=(_ScreenWidth-_ButtonMore.Width)/2f;
		_ButtonMore.Y=ScaleY(451);
		_ButtonMore.ButtonPressedEvent += new GuiButton.ButtonPressed(ButtonMoreClicked);

		_ButtonClassic=new GuiButton("Score/classic","Score/classics",0,5,BUTTON_ID_CLASSIC);
		_ButtonTime=new GuiButton("Score/time","Score/times",0,5,BUTTON_ID_TIME);
		_ButtonTime.X=_ScreenWidth-_ButtonTime.Width;

		_ButtonClassic.ButtonState=0;
		// ButtonState 0 marks the selected button and 1 the unselected one. Classic starts
		// selected.
		_ButtonTime.ButtonState=1;

		_ButtonClassic.ButtonPressedEvent += new GuiButton.ButtonPressed(ButtonClicked);
		_ButtonTime.ButtonPressedEvent += new GuiButton.ButtonPressed(ButtonClicked);
	}
/// <summary>
/// Loads the time selection button and infializing there value
/// changing the button state of the first button to activate 
/// </summary>
	void LoadTimeSelectionButton()
	{
		float y=ScaleY(160);
		for(int i=0;i<_ButtonTimeSelected.Length;i++)
		{
			// Button id i+1 is used directly as the leaderboard index. So time button 1 shows slot
			// 1 and classic keeps slot 0.
			_ButtonTimeSelected[i]=new GuiButton("Score/"+(i+1),"Score/"+(i+1)+"s",0,0,i+1);			
			// Starts just off the right edge. Update slides it in while the popup is open.
			_ButtonTimeSelected[i].X=_ScreenWidth;
			_ButtonTimeSelected[i].Y=y;
			y+=_ButtonTimeSelected[i].Height+ScaleY(15);
			_ButtonTimeSelected[i].ButtonPressedEvent+= new GuiButton.ButtonPressed(ButtonTimeClicked);
			_ButtonTimeSelected[i].ButtonState=1;
		}
		// The first time button is shown as selected by default.
		_ButtonTimeSelected[0].ButtonState=0;
	}
	/// <summary>
	/// This method is called when a time button is clicked
	/// 1) resistring time score to all the button
	/// 2) starting coroutine to get the score from server
	/// 3) updating player best score in the prefs
	/// </summary>

	void ButtonTimeClicked(int id)
	{		
		// Time button ids 1 to 6 land in slots 1 to 6, so they never overwrite the classic slot 0.
		_ScoreArrayIndex=id;
		_isFlagGet=false;
		_isAllScoreGot=false;
		mFlagIndex=0;
		// The parser and the flag coroutines write to whatever _ScoreArrayIndex is current when
		// they finish. Stopping them keeps a reply for the old mode from landing in the new mode's
		// slot.
		StopAllCoroutines();
		GetSCoreData();							//getting the score from the server

		for(int i=0;i<_ButtonTimeSelected.Length;i++)
		{
			_ButtonTimeSelected[i].ButtonState=1;
			if(i+1==id)
				_ButtonTimeSelected[i].ButtonState=0;		

		}
		// The key uses the slot plus 1. For example, time button 3 reads "BestScore4".
		if(PlayerPrefs.HasKey("BestScore"+(_ScoreArrayIndex+1)))
		{
			_BestScore=PlayerPrefs.GetInt("BestScore"+(_ScoreArrayIndex+1));
		}
		else
		{
			_BestScore=0;
		}
		// Choosing a time mode slides the popup back out to the right.
		_Direction=Direction.Right;
	}
	/// <summary>
	/// This method is called when the more button is clicked
	/// and shoing the score list of all the player from the game
	/// </summary>
	void ButtonMoreClicked(int id)
	{
		// The full list opens only once at least the top entry of this mode has arrived.
		if(!string.IsNullOrEmpty(mName[_ScoreArrayIndex][0]))
			isShowScoreList=true;
	}
	/// <summary>
	/// this methos is called wheh a button is clicked
	/// 1) it shows the popup to show time based score
	/// 2) starts the coroutine to get the score from the server
	/// 3) instantiating time value of classic button	
	/// </summary>
	void ButtonClicked(int id)
	{
		
		switch(id)
		{
			case BUTTON_ID_CLASSIC:
				// classic button
			_ButtonClassic.ButtonState=0;
			_ButtonTime.ButtonState=1;
			// Classic always uses slot 0 and key "BestScore1".
			_ScoreArrayIndex = 0;
			_isFlagGet=false;
			_isAllScoreGot=false;
			mFlagIndex = 0;
			StopAllCoroutines();
			GetSCoreData();							//getting the score from the server
			if(PlayerPrefs.HasKey("BestScore"+(_ScoreArrayIndex+1)))
			{
				_BestScore=PlayerPrefs.GetInt("BestScore"+(_ScoreArrayIndex+1));
			}
			else
			{
				_BestScore=0;
			}
			// The slide-out only starts if the popup is open. Otherwise it stays hidden.
			if(_isTimePopupShow)
			{
				_Direction=Direction.Right;
			}
			break;
		case BUTTON_ID_TIME:													//Time button is clicked
			_ButtonClassic.ButtonState=1;
			_ButtonTime.ButtonState=0;

			_isTimePopupShow=true;
			// Opens the popup. Update slides the buttons left until all six are centred.
			_Direction=Direction.Left;
			break;
		}
		
	}
	/// <summary>
	/// OnGUI is called twice one for draw and other for updae method
	/// Indtiallly score list page is shown which has a more button for score list
	/// on clicking more bottun score list page is displayed which contain all the 10 score i.e. name picture country and score
	/// </summary>
	void OnGUI ()
	{
		// Draws this GUI in front of GUI elements with a higher depth.
		GUI.depth=-1;																	//infereonce of the gui.dawntexture
		if(GameModel._GameScene==GameModel.GameScene.Score)
		{
			// Called every frame this screen is active.
			_BannerAddImp.SetXAndY(false,280,70,false);
			if(!isShowScoreList)														//checkring if the more button is clicked
			{
				GUI.skin=_guiSKin;
				Camera.main.backgroundColor=prevColor;
				GUI.DrawTexture(new Rect(0,0,_ScreenWidth,_ScreenHeight),_MainBg);		//background image is drawn

				// The first entry of the mode stands in for "data arrived". An empty slot means
				// nothing has been parsed yet.
				if(!string.IsNullOrEmpty(mName[_ScoreArrayIndex][0]))					//checking if first string element is not empty frome the server
				{
					_ButtonMore.OnGui();												//Ongui methon of the more button to show buttoniamge
				}

				if(!string.IsNullOrEmpty(mName[_ScoreArrayIndex][0]) && !string.IsNullOrEmpty(mScore[_ScoreArrayIndex][0]))		//both nmae and score should not be empty
				{					
					string name=FirstCharToUpper(mName[_ScoreArrayIndex][0]);
					name= maxString12(name);
					string score=mScore[_ScoreArrayIndex][0];
					string country=FirstCharToUpper(mCountry[_ScoreArrayIndex][0]);
					GUI.Label(new Rect(ScaleX(202),ScaleY(334),ScaleX(200),ScaleY(60)),"<color=Gold>"+ name +"</color>", FontScore);				//Displaying the player name
					GUI.Label(new Rect(ScaleX(202),ScaleY(404),ScaleX(200),ScaleY(60)),"<color=Gold>"+ country +"</color>", FontScore);			//displanig the country
					GUI.Label(new Rect(ScaleX(202),ScaleY(369),ScaleX(200),ScaleY(60)),"<color=Gold>"+ score+"</color>",FontScore);				//displaying the score 
					// Shows the placeholder texture until the rank 0 flag has downloaded.
					GUI.DrawTexture(_RectFlag,mFlagThumbnail[_ScoreArrayIndex][0]);																	//Displayill the flag thumbnail texture
				}
				// FirstCharToUpper turns an empty name into "Not Found". maxString12 then shortens
				// long names.
				string nameOwnPlayer=FirstCharToUpper(_PlayerName);   
				nameOwnPlayer= maxString12(nameOwnPlayer);
				GUI.Label(new Rect(ScaleX(202),ScaleY(599),ScaleX(200),ScaleY(60)),"<color=Gold>"+ nameOwnPlayer +"</color>", FontScore);		//displaying the player own name
				GUI.Label(new Rect(ScaleX(202),ScaleY(634),ScaleX(200),ScaleY(60)),"<color=Gold>"+_BestScore+"</color>", FontScore);			//displaying the player own score
				
				if(_isTimePopupShow)																				//cechinknf if the time popup is also to be shown
				{
					GUI.DrawTexture(new Rect(0,0,_ScreenWidth,_ScreenHeight),_PopupBg);								//Drawing popup background
					for(int i=0;i<_ButtonTimeSelected.Length;i++)													//drawing the time selection button
					{
						_ButtonTimeSelected[i].OnGui();																//onGui method to show button in the ui
					}
				}
				// Drawn after the popup background so the mode buttons stay on top of it.
				_ButtonClassic.OnGui();																				//displaying the top button classic
				_ButtonTime.OnGui();																				//displaying the time button
			}
			else
			{
				GUI.DrawTexture(new Rect(0,0,_ScreenWidth,_ScreenHeight),_TextureWhiteBg);							//drawing the full background
				// Content is twice the screen height so all ten rows can be scrolled. Only the
				// vertical bar is forced on.
				scrollPosition= GUI.BeginScrollView(new Rect(0,0,_ScreenWidth,_ScreenHeight),scrollPosition,new Rect(0,0,_ScreenWidth,_ScreenHeight*2),false,true);			//Graing scroll view

				float y=yCordinate[0];																												//temporary store of Y cordinate
				for(int i=0;i<10;i++)																
				{
					// Ranks with no parsed name are skipped. A short list leaves empty gaps at
					// their fixed row positions.
					if(!string.IsNullOrEmpty(mName[_ScoreArrayIndex][i]))																			//displaying all the name in the score in the scroll view
					{
						y=yCordinate[i];
					 GUI.DrawTexture(new Rect(ScaleX(5),yCordinate[i]+ScaleY(0.8f),mThumbnailWidth,mThumbnailHeight),mFlagThumbnail[_ScoreArrayIndex][i]);	//drawing flag thumbnail for each players				
					float x=mThumbnailWidth+ScaleX(30);																		// intializing the x positin
					// A quarter of the row's free height is used as the top inset before the name.
					float gaps=(mThumbnailHeight-ScaleY(10))/4;
					
					y+=gaps;
					Vector2 size=FontScore.CalcSize(new GUIContent(FirstCharToUpper(mName[_ScoreArrayIndex][i])));      //checking and drawing its name


					
					GUI.Label(new Rect(x,y,ScaleX(200),ScaleY(60)),"<color=White>"+ FirstCharToUpper(mName[_ScoreArrayIndex][i] )+ "</color>", FontScore);
					// Each line advances by its measured text height plus ScaleY(1).
					y+=ScaleY(1)+size.y;
					size=FontScore.CalcSize(new GUIContent(FirstCharToUpper(mCountry[_ScoreArrayIndex][i])));              //checking and printing its country
					GUI.Label(new Rect(x,y,ScaleX(200),ScaleY(60)),"<color=White>"+ FirstCharToUpper(mCountry[_ScoreArrayIndex][i]) +"</color>", FontScore);
					y+=ScaleY(1)+size.y;
					size=FontScore.CalcSize(new GUIContent(mScore[_ScoreArrayIndex][i]));                                 //checking and printing its store
					GUI.Label(new Rect(x,y,ScaleX(200),ScaleY(60)),"<color=White>"+ mScore[_ScoreArrayIndex][i] + "</color>", FontScore);
					y+=size.y;

					GUI.Label(new Rect(0,y,_ScreenWidth,ScaleY(60)),"<color=White>_______________________________________________________________</color>", FontScore);	//devider			
					}
				}
				GUI.EndScrollView();																												
			}
		}
	}
	
		/// <summary>
		/// UPDATE METHOD TO HANDLE INPUT AND POPUP
		/// </summary>

	void Update()
	{
			if(GameModel._GameScene==GameModel.GameScene.Score)													//Checking if the scence is active
		{
				// Each completed flag download clears _isFlagGet again. This lets the next Update
				// start fetching the next rank, so flags load one at a time.
				if(_isAllScoreGot && !_isFlagGet)																//checking if flag of all the nation need to be received
			{
				_isFlagGet=true;
				GetFlagfromServer();																			//getting flag from the server
			}
			
			if(!isShowScoreList)																				//checking if more button is not clicked
			{
				if(_isTimePopupShow)																			//checking if the ppopup is shown to handle the time button
					{													
						switch(_Direction)																	//getting the directtion of popup state left propoup to be shown
																											// and on the other hand right 	to close the popup
						{
						case Direction.Left:
						int count=0;
						for(int i=0;i<_ButtonTimeSelected.Length;i++)
						{
							// Slides 20 reference pixels per frame, which is 30 pixels on a
							// 720-wide screen.
							_ButtonTimeSelected[i].X-=ScaleX(20);
							if(_ButtonTimeSelected[i].X<=(_ScreenWidth-_ButtonTimeSelected[i].Width)/2f)		//cechjing if the movement of the butotn is complete or not
							{
								_ButtonTimeSelected[i].X=(_ScreenWidth-_ButtonTimeSelected[i].Width)/2f;		
								count++;																	//increasing the count and setting the button at the top
							}
						}
						// count above 5 means all six buttons have reached the centre, so the
						// slide stops.
						if(count>5)																			//checking the count so that the loop will not run contineously
						{
							_Direction=Direction.None;
						}
						break;
					case  Direction.Right:
						int count1=0;
						for(int i=0;i<_ButtonTimeSelected.Length;i++)
						{
							_ButtonTimeSelected[i].X+=ScaleX(20);
							if(_ButtonTimeSelected[i].X>=_ScreenWidth)
							{
								_ButtonTimeSelected[i].X=_ScreenWidth;										//setting the button ints place
								count1++;																	//counting the count to check it won't call continously
							}
						}
						// All six buttons are off screen, so the popup is hidden.
						if(count1>5)
						{
							_Direction=Direction.None;
							_isTimePopupShow=false;

						}
						break;
						}
					for(int i=0;i<_ButtonTimeSelected.Length;i++)											//handling the input of the time buttons
						{
							_ButtonTimeSelected[i].HandleInput();
						}												
					}
				else if(!string.IsNullOrEmpty(mName[_ScoreArrayIndex][0]))									// if the time button path is finished then only the MORE button will be active
				{
					_ButtonMore.HandleInput();
				}
				if(Input.GetKeyDown(KeyCode.Escape))														//Handling cencel.back key for the device
				{
					GameModel._GameScene=GameModel.GameScene.Menu;
				}
				_ButtonClassic.HandleInput();
				_ButtonTime.HandleInput();
			}
			else																							//else show of the more clicked
			{
				if(Input.touchCount>0)																		//showing the scroll view
				{
					Touch touch=Input.GetTouch (0);
					Vector2 location = new Vector2(touch.position.x,Screen.height-touch.position.y);	
					switch(touch.phase)
					{
						case TouchPhase.Began:
						break;
						
						case TouchPhase.Moved:
						// Scales the finger movement by the ratio of frame time to touch time, so
						// scroll speed does not depend on how often touch events arrive.
						float delataOffsetFactor = Time.deltaTime/touch.deltaTime;
						// A zero, NaN or infinite ratio, for example when touch.deltaTime is 0,
						// falls back to the raw movement.
						if (delataOffsetFactor == 0 || float.IsNaN(delataOffsetFactor) || float.IsInfinity(delataOffsetFactor))
						{
							delataOffsetFactor =1;
						}
						Vector2 movePos = touch.deltaPosition * delataOffsetFactor;
						// Adding the finger's upward movement to the scroll offset makes the list
						// scroll down.
						scrollPosition.y += movePos.y;
						break;
					}
				}
				// Back returns from the full list to the summary view. It does not leave the score
				// screen.
				if(Input.GetKeyDown(KeyCode.Escape))														//Handling cencel.back key for the device		
				{
					isShowScoreList=false;
				}
			}
		}
	}
		/// <summary>
		/// Gets the SCORE DATA Method which will trigger the coroutine get link
		/// </summary>
	void GetSCoreData()
	{
		// Server modes count from 1, so classic (slot 0) requests mode 1.
		WWW link = new WWW(GetScoreLink(_ScoreArrayIndex+1));
    	StartCoroutine(WaitForRequest(link));													//Cooutine to wait score get from server
	}
	IEnumerator WaitForRequest(WWW www)
    {
        yield return www;																		//Yielding for the respond from the server
		// On error the arrays keep their earlier contents and _isAllScoreGot stays false, so no
		// flags are fetched.
		if (www.error == null)		
        {
			Debug.Log("WWW Ok! get text from server: " + www.text);
			GetAllNameScoreAndCountry(www.text);													//parse the data to get all the string from the the server properly
		}else														
    	{
			Debug.Log("WWW Error: in respond in server "+ www.error);
		}
    }
	/// <summary>
	/// Gets the name score and country
	/// parse the data string and post it individually in the store array of the players
	/// the cracter array contain on the server return NAME#COUNTRY#SCORE<br/>..... like the 10 name are
	/// </summary>
	/// <param name="str">String.</param>
	public void GetAllNameScoreAndCountry(string str)
	{
		if(str==null)
			return;
		Debug.Log("Score Screen"+str);
		char[] cr=str.ToCharArray();
		int i=0,q=0,t=0;
		string mName=string.Empty;
		//flag to tell that the name count is going
		bool flag_Name=true;
		bool flag_Country=false;
		// Three-state scan: while reading the name, then the country, then the score. Each '#'
		// moves to the next state.
		for (int k=0;k< cr.Length;k++)				
		{
			if(cr[k]!='#' && flag_Name)
			{
				if(cr[k]=='_')
					mName+=' ';									//since htere is no option to blank space in the api so I hv set blank as _
				else
					mName+=cr[k];
			}
			else if(cr[k]=='#' && flag_Name==true)
			{
				// The first '#' ends the name and switches to reading the country.
				this.mName[_ScoreArrayIndex][i++]=mName;
				mName=string.Empty;
				flag_Name=false;
				flag_Country=true;
			}
			else if(cr[k]!='#' && flag_Country)
			{
				if(cr[k]=='_')
					mName+=' ';									//since htere is no option to blank space in the api so I hv set blank as _
				else
					mName+=cr[k];
			}
			else if(cr[k]=='#' && flag_Country==true)
			{
				// The second '#' ends the country. From here, characters build the score until
				// "<br/>" appears.
				mCountry[_ScoreArrayIndex][q++]=mName;
				mName=string.Empty;
				flag_Name=false;
				flag_Country=false;
			}
			else if(!flag_Name && !flag_Country && cr[k]!='#' && cr[k]!='<' && cr[k+1]!='b' && cr[k+2]!='r' && cr[k+3]!='/' && cr[k+4]!='>')
			{
				mName+=cr[k];								
			}
			else if( cr[k]=='<' && cr[k+1]=='b' && cr[k+2]=='r' && cr[k+3]=='/' && cr[k+4]=='>')
			{
				this.mScore[_ScoreArrayIndex][t++]=mName;
				mName=string.Empty;
				flag_Name=true;
				flag_Country=false;
				// Skips the remaining four characters of "<br/>".
				k+=4;
			}
			
		}
		// Flags are fetched from rank 0 again, and Update starts the chain on its next frame.
		mFlagIndex = 0;
		_isAllScoreGot=true;
	}
	/// <summary>
	/// THIS METHOS GET THE URL TO DOWNLOAD THE FLAG FROM THE SERVER
	/// </summary>
	void GetFlagfromServer()
	{
		// The first rank with no country ends the flag chain, so nothing is requested for ranks
		// that were never filled.
		if(string.IsNullOrEmpty(mCountry[_ScoreArrayIndex][mFlagIndex]))
		{
			_isAllScoreGot=false;
		}
		else
		{
		// Spaces become '_' for the query string. "&count=" carries Time.time, so each request has
		// a different query string.
		string uriForFlag=_FlagPageUrl+ RemoveSpace(mCountry[_ScoreArrayIndex][mFlagIndex]) +"&count="+Time.time;
		WWW link = new WWW(uriForFlag.Trim());
    	// Step one of two: this request returns the image address as text.
    	StartCoroutine(WaitForRequestFlagLink(link));
		}
	}
	/// <summary>
	/// Removing the space as per offset by the need of country url
	/// </summary>
	/// <returns>The space.</returns>
	/// <param name="str">String.</param>
	string RemoveSpace(string str)
	{
		// Maps '#' and ' ' to '_'. For example, "New Zealand" becomes "New_Zealand".
		string newStr=str.Replace('#', '_');
		newStr=newStr.Replace('#', '_');
	    newStr=newStr.Replace(' ', '_');
		return newStr;
	}
	/// <summary>
	/// Waits for request flag link and then gettingflag link
	/// </summary>
	/// <returns>The for request flag link.</returns>
	/// <param name="www">Www.</param>
	IEnumerator WaitForRequestFlagLink(WWW www)
{
    yield return www;																				//yeilding the url to donwload flag
	// check for errors
	if (www.error == null)
    {
		GetFlagTextureFromServer(www.text);															//starting new coroutine to get flag texture
	} else {
		Debug.Log("WWW Error: "+ www.error);
	}
}
	/// <summary>
	/// Gets the flag texture on starting the waitforrequestflagtexture
	/// </summary>
	/// <param name="str">String.</param>
	void GetFlagTextureFromServer(string str)
	{
	// Step two: the address returned by the flag page is downloaded as the image.
	WWW link = new WWW(str.Trim());																	//strating coroutine for the flag texture
    StartCoroutine(WaitForRequestFlagTexture(link));
	}

/// <summary>
/// Waits for request flag texture.																
/// </summary>
/// <returns>The for request flag texture.</returns>
/// <param name="www">Www.</param>
	IEnumerator WaitForRequestFlagTexture(WWW www)
{
    yield return www;																				//yielding the texture to be collected
	// check for errors
	if (www.error == null)
    {
       	// The texture goes into whatever slot and rank are current when the download finishes.
       	mFlagThumbnail[_ScoreArrayIndex][mFlagIndex]=www.texture;
			// Stops after rank 9. At that point _isFlagGet stays true, so Update starts no further
			// requests.
			if(mFlagIndex<9)
			{
				mFlagIndex++;
			    // Lets Update start the next rank's flag on its next frame.
			    _isFlagGet=false;
			}		
	} else {
		Debug.Log("WWW Error: "+ www.error);
	}
}
	/// <summary>
	/// First string the to upper
	/// </summary>
	/// <returns>The chare to upper.</returns>
	/// <param name="input">Input.</param>
	string FirstCharToUpper(string input)
	{
		// Null or empty input returns "Not Found" instead of throwing.
		if(!string.IsNullOrEmpty(input))
		{
		return input.Substring(0,1).ToUpper()+input.Substring(1,input.Length-1);
		}
		return "Not Found";
	}
	/// <summary>
	/// Repalces the space and other symbol.
	/// </summary>
	/// <returns>The space and other symbol.</returns>
	/// <param name="str">String.</param>
	string ReplaceSpaceAndOtherSymbol(string str)
	{
		str=str.Replace('#','_');
		return str.Replace(' ','_');
	}
	/// <summary>
	/// Maxs the string12.
	/// </summary>
	/// <returns>The string12.</returns>
	/// <param name="str">String.</param>
	public string maxString12(string str)
	{
		// Over 12 characters keeps the first 13 and adds "..". A 15-character name is drawn as 13
		// characters plus "..".
		if(str.Length>12)
		{
			return str.Substring(0,13)+"..";
		}
		return str;
	}
	/// <summary>
	/// Maxs the string18.
	/// for more screen
	/// </summary>
	/// <returns>The string18.</returns>
	/// <param name="str">String.</param>
   public string maxString18(string str)
	{
		// Over 17 characters keeps the first 18 and adds "..".
		if(str.Length>17)
		{
			return str.Substring(0,18)+"..";
		}
		return str;
	}	
	/// <summary>
	/// Scales the x of the screen and repsect to the height
	/// </summary>
	/// <returns>The x.</returns>
	/// <param name="x">The x coordinate.</param>
	float ScaleX(float x)
	{
		// Layout values are written for a 480-wide reference screen. For example, ScaleX(350) is
		// 525 at a width of 720.
		return (x*_ScreenWidth)/480;
	}
	/// <summary>
	/// Scales the y of the screen respect to width
	/// </summary>
	/// <returns>The y.</returns>
	/// <param name="y">The y coordinate.</param>
	float ScaleY(float y)
	{
		// Layout values are written for an 800-high reference screen. For example, ScaleY(451) is
		// 721.8 at a height of 1280.
		return (y*_ScreenHeight)/800;
	}
	#endregion
}
