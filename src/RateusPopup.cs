using UnityEngine;

/// <summary>
/// Rate-us popup with a "rate" button, which opens the app's store page, and a "later" button. Both
/// close the popup; Back is handled by the screen that owns it.
/// </summary>
public class RateusPopup  {
	#region PRIVATE_VARIABLE
	private const int BUTTON_ID_RATE = 1;
	private const int BUTTON_ID_LATER = 2;

	private Texture2D _TexturePopup;
	private Rect _RectPopup;
	private GuiButton mButtonRate;
	private GuiButton mButtonLater;
	#endregion

	/// <summary>
	/// Loads the popup art and places it centred on the 480x800 layout, the buttons side by side
	/// below its middle.
	/// </summary>
	public RateusPopup()
	{
		_TexturePopup=Resources.Load("Rateus/popup",typeof(Texture2D)) as Texture2D;
		_RectPopup=new Rect((Screen.width-ScaleX(_TexturePopup.width))/2,(Screen.height-ScaleY(_TexturePopup.height))/2,ScaleX(_TexturePopup.width),ScaleY(_TexturePopup.height));

		mButtonRate=new GuiButton("Rateus/rate","Rateus/rates",82,450,BUTTON_ID_RATE);
		mButtonLater=new GuiButton("Rateus/later","Rateus/laters",298,450,BUTTON_ID_LATER);
		mButtonRate.ButtonPressedEvent+=new GuiButton.ButtonPressed(ButtonClicked);
		mButtonLater.ButtonPressedEvent+=new GuiButton.ButtonPressed(ButtonClicked);
	}

	/// <summary>
	/// Whether the popup is showing.
	/// </summary>
	public bool IsRateUsShow
	{
		get;set;
	}

	#region MyRegion
	void ButtonClicked(int id)
	{
		if(id==BUTTON_ID_RATE)
		{
			Application.OpenURL("market://details?id="+InitializeAddHandler.mPackageName);
		}
		IsRateUsShow=false;
	}

	/// <summary>
	/// Handles the two buttons.
	/// </summary>
	public void HandleInput()
	{
		mButtonRate.HandleInput();
		mButtonLater.HandleInput();
	}

	/// <summary>
	/// Draws the popup and its buttons.
	/// </summary>
	public void OnGui()
	{
		GUI.DrawTexture(_RectPopup,_TexturePopup);
		mButtonRate.OnGui();
		mButtonLater.OnGui();
	}
	#endregion

	float ScaleX(float x)
	{
		return (x*Screen.width)/480;
	}

	float ScaleY(float y)
	{
		return (y*Screen.height)/800;
	}
}
