/*
 * Runs the main menu while GameModel._GameScene is Menu. OnGUI draws the menu, help or about page
 * chosen by _PageIndex, and FixedUpdate polls the buttons and the Escape key. Start caches the
 * screen size before LoadButton and the title rect scale against a 480 by 800 design layout.
 * Buttons either change GameModel._GameScene, switch _PageIndex or open an external page. Escape
 * on a sub-page returns to the menu page; on the menu page it stops audio and starts the exit ad.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	private const int BUTTON_ID_PLAY = 1;
	private const int BUTTON_ID_STORE = 2;
	private const int BUTTON_ID_SCORE = 3;
	private const int BUTTON_ID_HELP = 4;
	private const int BUTTON_ID_ABOUT = 5;
	private const int BUTTON_ID_LIKE = 6;
	
	[SerializeField]
	private Texture2D _mainMenuBg;
	[SerializeField]
	private Texture2D _AboutBg;
	[SerializeField]
	private Texture2D _HelpBg;
	[SerializeField]
	private Texture2D _TextureTitle;
	private Rect _RectTitle;
	private int _ScreenWidth;
	private int _ScreenHeight;
	private GuiButton[] mMenuButton = new GuiButton[6];
	private PageIndex _PageIndex;
	private BannerAddImp _BannerAddImp;
	private AudioPlayer _AudioPlayer;
	/// <summary>
	/// Counts physics steps spent on the menu page; button input is ignored until the count passes
	/// 5. It resets to 0 on sub-pages and other scenes, so the first five steps after arriving
	/// never register a press.
	/// </summary>
	private int updateCount;

	void OnGUI()
	{
		if(GameModel._GameScene == GameModel.GameScene.Menu)
		{
			switch(_PageIndex)
			{
			case PageIndex.Menu:
				GUI.DrawTexture(new Rect(0.0f,0.0f,Screen.width,Screen.height),_mainMenuBg);
				GUI.DrawTexture(_RectTitle,_TextureTitle);
				for(int i = 0;i<mMenuButton.Length;i++)
				{
					mMenuButton[i].OnGui();
				}
				// The banner's final flag is true only on the menu page and false on help and
				// about.
				_BannerAddImp.SetXAndY (false, 280.0f, 70.0f, true);
				break;
			case PageIndex.About:
				GUI.DrawTexture(new Rect(0.0f,0.0f,Screen.width,Screen.height),_AboutBg);
				_BannerAddImp.SetXAndY (false, 280.0f, 70.0f, false);
				break;
			case PageIndex.HelpIndex:
				GUI.DrawTexture(new Rect(0.0f,0.0f,Screen.width,Screen.height),_HelpBg);
				_BannerAddImp.SetXAndY (false, 280.0f, 70.0f, false);
				break;
			}
		}
	}
	
	void Start()
	{
		_PageIndex = PageIndex.Menu;
		_ScreenWidth = Screen.width;
		_ScreenHeight = Screen.height;
		
		// LoadButton scales with the cached screen size, so it must follow the two assignments
		// above.
		LoadButton();

		_BannerAddImp = GetComponent<BannerAddImp>();

		// FindGameObjectWithTag returns null if no object carries the tag, so a tagged AudioPlayer
		// must exist when Start runs.
		GameObject obj = GameObject.FindGameObjectWithTag("AudioPlayer");
		_AudioPlayer = obj.GetComponent<AudioPlayer>();

		float width = ScaleX(_TextureTitle.width);
		float height = ScaleY(_TextureTitle.height);
		// The title is centred horizontally, 10 design units below the top.
		_RectTitle = new Rect((_ScreenWidth-width)/2,ScaleY(10.0f),width,height);
	}
	
	private void OnApplicationPause(bool pauseStatus)
	{
		// Pausing stops audio and resuming restarts it; GameModel._isSoundEnabled is not consulted
		// here.
		if(pauseStatus)
		{
			_AudioPlayer.StopSound();
		}
		else
		{
			_AudioPlayer.PlaySound();
		}
	}
	
	private void LoadButton()
	{
		int[] buttonId = new int[]{BUTTON_ID_PLAY,BUTTON_ID_STORE,BUTTON_ID_SCORE,BUTTON_ID_HELP,BUTTON_ID_ABOUT,BUTTON_ID_LIKE};
		float x= ScaleX(2.0f);
		float y= ScaleY(245.0f);
		// Indices 0-3 form a centred column from design y 245 with 10-unit gaps. Index 4 sits in
		// the bottom-left corner and index 5 in the bottom-right, each 5 units from the edges.
		for(int i=0;i<mMenuButton.Length;i++)
		{
			mMenuButton[i] = new GuiButton("menu/"+(i+1),0.0f,0.0f,buttonId[i]);
			
			if(i == 4)
			{
				x = ScaleX(5.0f);
				y = _ScreenHeight-mMenuButton[i].Height-ScaleY(5.0f);
				mMenuButton[i].X = x;
				mMenuButton[i].Y = y;
			}
			else if(i == 5)
			{
				x = _ScreenWidth-mMenuButton[i].Width-ScaleX(5.0f);
				y = _ScreenHeight-mMenuButton[i].Height-ScaleY(5.0f);
				mMenuButton[i].X = x;
				mMenuButton[i].Y = y;
			}
			else 
			{
				x = (_ScreenWidth-mMenuButton[i].Width)/2;
				mMenuButton[i].X = x;
				mMenuButton[i].Y = y;
				y+=mMenuButton[i].Height+ScaleY(10.0f);
			}
			
			mMenuButton[i].ButtonPressedEvent+=ButtonClicked;
		}
	}
	
	private void ButtonClicked(int id)
	{
		switch(id)
		{
		case BUTTON_ID_PLAY:
			// Play hides the top banner and hands control to the level screen by switching the
			// scene.
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			GameModel._GameScene = GameModel.GameScene.Level;
			break;
		case BUTTON_ID_STORE:
			// Opens the store page externally; the scene and page stay unchanged.
			string url = "http://store.example/UC.ASPX?type=2";
			Application.OpenURL(url);
			break;
		case BUTTON_ID_SCORE:
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			GameModel._GameScene = GameModel.GameScene.Score;
			break;
		case BUTTON_ID_HELP:
			_PageIndex = PageIndex.HelpIndex;
			break;
		case BUTTON_ID_ABOUT:
			_PageIndex = PageIndex.About;
			break;
		// Opens an external social page; the scene and page stay unchanged.
		case BUTTON_ID_LIKE:

			Application.OpenURL("https://www.facebook.com/pages/Example-Studio/000000000000000");
			break;
		}
	}
	
	void FixedUpdate()
	{
		if(GameModel._GameScene == GameModel.GameScene.Menu)
		{
			// The bottom banner is hidden on every menu page; the top banner shows only on the
			// menu page itself.
			InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
			
			switch(_PageIndex)
			{
			case PageIndex.Menu:
				updateCount ++;
				InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();

				if(updateCount>5)
				{
					for(int i = 0;i<mMenuButton.Length;i++)
					{
						mMenuButton[i].HandleInput();
					}
					if(Input.GetKeyDown(KeyCode.Escape)==true)
					{
						_AudioPlayer.StopSound();
						InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
						// Exit stops audio and hides the top banner before starting the full ad at
						// the Exit position.
						InitializeAddHandler.StartSkipFullAdd(InitializeAddHandler.AddPosition.Exit);
					}
				}
				break;
			case PageIndex.About:
				// Resetting the counter here restarts the input delay when Escape brings the user
				// back to the menu page.
				updateCount = 0;
				InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
				if(Input.GetKeyDown(KeyCode.Escape)==true)
				{
					_PageIndex = PageIndex.Menu;
				}
				break;
			case PageIndex.HelpIndex:	
				InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
				updateCount = 0;
				if(Input.GetKeyDown(KeyCode.Escape)==true)
				{
					_PageIndex = PageIndex.Menu;
				}
				break;
			}
		}
		else
		{
			updateCount = 0;	
		}
	}
	
	private float ScaleX(float x)
	{
		return x * _ScreenWidth / 480.0f;
	}
	
	private float ScaleY(float y)
	{
		return y * _ScreenHeight / 800.0f;
	}
	
	private enum PageIndex
	{
		Menu = 0,
		HelpIndex = 1,
		About = 2
	}
}
