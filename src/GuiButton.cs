/*
 * Provides a textured on-screen button whose rectangle is laid out for a 480x800 reference screen
 * and scaled to the real screen. HandleInput tracks one touch (or its release) and raises
 * ButtonPressedEvent with ButtonId when a press both starts and ends inside the rectangle. OnGui
 * draws the normal or pressed look from _isPressed and ButtonState. Callers position the button
 * through X and Y, subscribe to the event, and call HandleInput and OnGui every frame.
 */
using UnityEngine;

public class GuiButton  {
	public delegate void ButtonPressed(int id);
	public event ButtonPressed ButtonPressedEvent;
	
	private Texture2D _ButtonNormal;
	private Texture2D _ButtonPressed;
	private int _ButtonState;
	private Rect _RectButton;
	private bool _isPressed;
	/// <summary>
	/// Holds the last touch in GUI coordinates, so a release can still be tested after the touch is
	/// gone.
	/// </summary>
	Vector2 position = new Vector2();
	
	public GuiButton(){}
	public GuiButton(Texture2D normal,Texture2D Pressed,int buttonId){
		_ButtonNormal          =normal;
		_ButtonPressed         =Pressed;
		ButtonId               =buttonId;
		// Constructors that take x, y, width or height scale them from the reference screen, while
		// those that take a Rect use it unchanged.
		_RectButton            =new Rect(0,0,ScaleX(_ButtonNormal.width),ScaleY(_ButtonNormal.height));
	}
	
	public GuiButton(Texture2D normal,Texture2D pressed,float x,float y,int buttonId)
	{
		_ButtonNormal            =normal;
		_ButtonPressed           =pressed;
		ButtonId                 =buttonId;
		_RectButton              =new Rect(ScaleX(x),ScaleY(y),ScaleX(_ButtonNormal.width),ScaleY(_ButtonNormal.height));
		
	}

	public GuiButton(string normal,string pressed,float x,float y,int buttonId)
	{
		_ButtonNormal            =Resources.Load(normal,typeof(Texture2D)) as Texture2D;
		_ButtonPressed           =Resources.Load(pressed,typeof(Texture2D)) as Texture2D;
		ButtonId                 =buttonId;
		_RectButton              =new Rect(ScaleX(x),ScaleY(y),ScaleX(_ButtonNormal.width),ScaleY(_ButtonNormal.height));
		
	}
	
	public GuiButton(Texture2D normal, Texture2D pressed, Rect rect, int buttonId)
	{
		_ButtonNormal=normal;
		_ButtonPressed=pressed;
		ButtonId=buttonId;
		_RectButton=rect;
	}
	public GuiButton(Texture2D normal,Texture2D pressed,float x,float y,float width,float height,int buttonId)
	{
		_ButtonNormal=normal;
		_ButtonPressed=pressed;
		ButtonId=buttonId;
		_RectButton=new Rect(ScaleX(x),ScaleY(y),ScaleX(width),ScaleY(height));
	}
	public GuiButton(Texture2D normal,int buttonId){
		_ButtonNormal=normal;
		ButtonId=buttonId;
		_RectButton=new Rect(0,0,ScaleX(_ButtonNormal.width),ScaleY(_ButtonNormal.height));
	}

	public GuiButton(string normal,float x,float y,int buttonId){
		_ButtonNormal=Resources.Load(normal,typeof(Texture2D)) as Texture2D;
		// With no pressed texture, OnGui shows the pressed look by drawing the normal texture at
		// half alpha.
		_ButtonPressed=null;
		ButtonId=buttonId;
		_RectButton=new Rect(ScaleX(x),ScaleY(y),ScaleX(_ButtonNormal.width),ScaleY(_ButtonNormal.height));
	}
	 public GuiButton(Texture2D normal,float x,float y,int buttonId){
		_ButtonNormal=normal;
		ButtonId=buttonId;
		_RectButton=new Rect(ScaleX(x),ScaleY(y),ScaleX(_ButtonNormal.width),ScaleY(_ButtonNormal.height));
	}
	public GuiButton(Texture2D normal,Rect rect,int buttonId)
	{
		_ButtonNormal=normal;
		ButtonId=buttonId;
		_RectButton=rect;
	}
	public GuiButton(Texture2D normal,float x,float y,float width,float height,int buttonId)
	{
		_ButtonNormal=normal;
		ButtonId=buttonId;
		_RectButton=new Rect(ScaleX(x),ScaleY(y),ScaleX(width),ScaleY(height));
	} 


	public int ButtonId{
		get;private set;
	}
	public int ButtonState{
		get{return _ButtonState;}
		set{
			_ButtonState=value;
		}
	}
	public float Left
	{
		get{
			return _RectButton.x;
		}
	}
	public float Right
	{
		get{
			return _RectButton.x+_RectButton.width;
		}
	}
	public float Top
	{
		get{
			return _RectButton.y;
		}
	}
	public float Bottom
	{
		get{
			return _RectButton.y+_RectButton.height;
		}
	}
	public float X
	{
		get{
			return _RectButton.x;
		}
		set
		{
			_RectButton.x=value;
		}
	}
	public float Y
	{
		get{
			return _RectButton.y;
		}
		set
		{
			_RectButton.y=value;
		}
	}
	public float Width
	{
		get{
			return _RectButton.width;
		}
		set
		{
			_RectButton.width=value;
		}
	}
	public float Height
	{
		get{
			return _RectButton.height;
		}
		set
		{
			_RectButton.height=value;
		}
	}
	public Vector2 Center 
	{   
		get
		{
			return _RectButton.center;
		}
	}
	public Rect RectButton
	{
		get{
			return _RectButton;
		}
		set
		{
			_RectButton=value;
		}
		
	}
	/// <summary>
	/// handleInput
	/// </summary>
	public void HandleInput() 
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			// Touch positions start at the bottom of the screen and GUI rectangles start at the
			// top, so y is flipped before the Contains test.
			position=new Vector2(touch.position.x, Screen.height - touch.position.y);
				
			switch (touch.phase)
			{
			case TouchPhase.Began:
				  // A press counts only when the first touch begins inside the button; a touch
				  // that starts outside and slides in is ignored.
				  if (_RectButton.Contains(position))
					{
						_isPressed = true;
					}
				  break; 
			// The event fires only if the finger is lifted inside the rectangle; either way the
			// press is cleared.
			case TouchPhase.Ended:
				if (_isPressed)
				{
					
					if (_RectButton.Contains(position))
					{
						if (ButtonPressedEvent != null)
						{ButtonPressedEvent(ButtonId);}
						
					}
					_isPressed = false;
					
					
					
				}
				
				break;
				
			}
		}
		else
			if (_isPressed){
				if (_RectButton.Contains(position))
				{
					if (ButtonPressedEvent != null)
					{ButtonPressedEvent(ButtonId);}
					
				}
				_isPressed = false;
			
		}
		
		
	}
	
	
	/// <summary>
	/// Draw about on screen.
	/// </summary>
	public void OnGui()
	{
		// ButtonState 0 is the usual look; any other value swaps the two looks, so the pressed
		// texture is shown while the button is idle.
		if(_ButtonState==0){
			if(!_isPressed)
			{
				GUI.DrawTexture(_RectButton,_ButtonNormal);
			}else if(_ButtonPressed!=null)
			{
				GUI.DrawTexture(_RectButton,_ButtonPressed);
			}else
			{
				// Saves and then restores GUI.color, so the half-alpha tint does not affect later
				// drawing.
				Color c=GUI.color;
				GUI.color=new Color(c.r,c.g,c.b,.5f);
				GUI.DrawTexture(_RectButton,_ButtonNormal);
				GUI.color=c;
			}    
		}
		else{
			if(_isPressed)
			{
				GUI.DrawTexture(_RectButton,_ButtonNormal);
			}else if(_ButtonPressed!=null)
			{
				GUI.DrawTexture(_RectButton,_ButtonPressed);
			}else
			{
				Color c=GUI.color;
				GUI.color=new Color(c.r,c.g,c.b,.5f);
				GUI.DrawTexture(_RectButton,_ButtonNormal);
				GUI.color=c;
			} 
		}
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Scales from the 480-pixel reference width, so x = 240 is the screen's centre line on any
	/// width.
	/// </summary>
	private float ScaleX(float x)
	{
		
		return x*Screen.width/480f;
	}
	private float ScaleY(float y)
	{
		return y*Screen.height/800f;
	}
}
