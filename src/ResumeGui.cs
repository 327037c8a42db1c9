/*
 * Shows the pause menu while the game state is Paused: a background with three stacked buttons for
 * resume, new game and rate us, or a rate-us popup in their place. OnGUI draws whichever view
 * applies and FixedUpdate routes input to it, so both branch on the popup's IsRateUsShow flag.
 * Escape on the menu loads the main menu scene, and Escape on the popup closes it. The resume and
 * new-game buttons set GameModel back to the Playing state, where PlayingGame takes over.
 */
using UnityEngine;

public class ResumeGui : MonoBehaviour
{

     [SerializeField]
     Texture2D _TextureBg;
     [SerializeField]
     Texture2D _TextureBlackBg;
     /// <summary>
     /// Indexed in the same order as the button ids assigned in LoadButton.
     /// </summary>
     GuiButton[] _ButtonReume = new GuiButton[3];
     
    int _ScreenWidth,_ScreenHeight;
    BannerAddImp _BannerAddImp;

    private const int BUTTON_ID_RESUME=1;
	private const int BUTTON_ID_NEWGAME=2;
    private const int BUTTON_ID_RATEUS=3;
    GameCameraController _CameraController;
    RateusPopup _RateusPopup;
    /// <summary>
    /// Menu input is read only after more than five fixed steps on the menu view; the count goes
    /// back to 0 while the popup shows or the game is not paused.
    /// </summary>
    int UpadetCounter;
	void Start () 
    {
        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;
        _BannerAddImp = GetComponent<BannerAddImp>();
        _CameraController=GetComponent<GameCameraController>();
        _RateusPopup = new RateusPopup();
        LoadButton();
	}
	
    void LoadButton()
    {
        // Ids are given by position, so the first button (image Resume/1) resumes, the second
        // starts a new game and the third opens rate us.
        int[] buttonId={BUTTON_ID_RESUME,BUTTON_ID_NEWGAME,BUTTON_ID_RATEUS}; 
        // The buttons stack downward from 175 design units, each centred horizontally and spaced
        // by its own height plus 16 units.
        float xPos = 0, yPos = ScaleY(175);
			for (int i = 0; i < _ButtonReume.Length; i++) 
			{
			_ButtonReume[i] = new GuiButton("Resume/"+(i+1), "Resume/"+(i+1)+"s", 0, 0,buttonId[i]);
				xPos = (_ScreenWidth - _ButtonReume[i].Width) / 2;
				_ButtonReume[i].X = xPos;
				_ButtonReume[i].Y = yPos;
				yPos += _ButtonReume[i].Height+ScaleY(16);
				_ButtonReume[i].ButtonPressedEvent += new  GuiButton.ButtonPressed(ButtonClicked);
			}
			
			
    }
    void ButtonClicked(int id)
    {

        switch (id)
        {
            // A new game shows the goal popup again, clears the game-over and basket flags and
            // resets the model before switching back to the Playing state.
            case BUTTON_ID_NEWGAME:
                InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
                PlayingGame.isShowingPopup = true;
                GameModel._IsGameOver = false;
                BallMovement._isNewGameClick = true;
          
                _CameraController.setCamera();
                _CameraController.SetPosition();
                GameModel._isCollideWithBasket = false;
                GameModel._isBallGoInBasket = false;
                GameModel.ResetAllGameMemeber();
                GameModel._GameState = GameModel.GameState.GameStatePlaying ;
                break;
            // Resume only hides the ads and restores the camera; the model keeps its values.
            case BUTTON_ID_RESUME:
                InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
                _CameraController.setCamera();
                _CameraController.SetPosition();
                GameModel._GameState = GameModel.GameState.GameStatePlaying;
                break;
            case BUTTON_ID_RATEUS:
                InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
                // Swaps the menu for the popup while the state stays Paused.
                _RateusPopup.IsRateUsShow = true;
                break;

        }
    }
	
     void OnGUI() 
    {
        if (GameModel._GameState == GameModel.GameState.GameStatePaused)
        {
            if (!_RateusPopup.IsRateUsShow)
            {
                // The black background is drawn first and the menu background is drawn over it.
                GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureBlackBg);
                GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureBg);

                for (int i = 0; i < _ButtonReume.Length; i++)
                {
                    _ButtonReume[i].OnGui();
                }
                _BannerAddImp.SetXAndY(false, 400, 80, true);
            }
            else
            {
                GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureBlackBg);
                _RateusPopup.OnGui();
                _BannerAddImp.SetXAndY(false, 400, 80, false);
            }

        }
    }
	
	void FixedUpdate () {
        if (GameModel._GameState == GameModel.GameState.GameStatePaused)
        {
            if (!_RateusPopup.IsRateUsShow)
            {
                UpadetCounter++;
                // The bottom banner is shown on every step that the menu view is active.
                InitializeAddHandler._GoogleBannerBottomAd.ShowGoogleBannerAdd();
                if (UpadetCounter > 5)
                {
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        _CameraController.setCamera();
                        // Escape on the menu resets the camera, sets _GameScene to Level, hides
                        // both ads and loads the MainMenu scene.
                        GameModel._GameScene = GameModel.GameScene.Level;
                        InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                        InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
                        Application.LoadLevel("MainMenu");
                    }
                    for (int i = 0; i < _ButtonReume.Length; i++)
                    {
                        _ButtonReume[i].HandleInput();
                    }
                }

            }
            else
            {
                UpadetCounter = 0;
                // Escape on the popup returns to the menu; the counter reset above gives the menu
                // its five-step delay again.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    _RateusPopup.IsRateUsShow = false;
                }
                _RateusPopup.HandleInput();
            }
        }
        else {
            UpadetCounter = 0;
        }
	}
	
    /// <summary>
    /// Same mapping from the 480x800 design layout to the screen as in PlayingGame.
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
