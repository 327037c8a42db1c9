using UnityEngine;
using System.Linq;

/// <summary>
/// Counting class.(scorekeeping)
/// </summary>
public class CountingClass {
	private Rect mCountingRect;
	
	private float mXCordinate;
	private float mYCordinate;
	private float mCountWidth;
	private float mCountHeight;
	
	
	private float _ScreenWidth;
	private float _ScreenHeight;
	
	
	/// <summary>
	/// Index i holds the texture for digit i, loaded from "counting/i".
	/// </summary>
	private Texture2D[] _TextureNumber=new Texture2D[10];
	
	public string mText;
	
	public CountingClass()
	{
		_ScreenWidth         =Screen.width;
		_ScreenHeight        =Screen.height;
	    
		for ( int i=0;i<10;i++)
		{
			_TextureNumber[i]=Resources.Load("counting/"+i,typeof(Texture2D)) as Texture2D;
		}
		mText=      "0000";
		
		// Every digit is drawn at the size of the texture for digit 0.
		mCountWidth=ScaleX(_TextureNumber[0].width);
		mCountHeight=ScaleY(_TextureNumber[0].height);
		SetText(0);
	}
	/// <summary>
	/// Gets the width of the number.
	/// </summary>
	public float NumberWidth
	{
		get
		{
			return mCountWidth;
		}
	}
	/// <summary>
	/// Gets the height of the number.
	/// </summary>
	public float NumberHeight
	{
		get
		{
			return mCountHeight;
		}
	}
	
	
	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="aNumber">A number.</param>
	public void SetText(int aNumber) 
	{	
		mText = ConvertIntToString(aNumber);
	}
	
	/// <summary>
	/// Raises the GUI event.
	/// </summary>
	/// <param name="aX">A x.</param>
	/// <param name="aY">A y.</param>
	public void OnGUI(float aX , float aY) 
	{
		mXCordinate = aX;
		mYCordinate = aY;
		for (int i=0; i<mText.Length; i++) {
			// Subtracting '0' gives the texture index, so mText must contain only the characters 0
			// to 9.
			int digit=mText.ElementAt(i)-'0';
			mCountingRect=new Rect(mXCordinate,mYCordinate,mCountWidth,mCountHeight);
			GUI.DrawTexture(mCountingRect,_TextureNumber[digit]);
			// Digits are placed with a gap of 1 reference unit between them.
			mXCordinate +=  mCountWidth+ScaleX(1);;
		}
	}
	
	
	
	/// <summary>
	/// Converts the int to string and append extra zero on the string it self.(like 0000,0002 etc)
	/// </summary>
	/// <returns>The int to string.</returns>
	/// <param name="aNumber">A number.</param>
	public string ConvertIntToString(int aNumber)
	{
		// Pads to four digits: 7 gives "0007" and 42 gives "0042"; five or more digits stay
		// unchanged.
		string returnStr = null;
		if (aNumber.ToString().Length == 1)
		{
			returnStr = "000" + aNumber;
		}
		else if (aNumber.ToString().Length == 2)
		{
			returnStr = "00" + aNumber;
		}
		else if (aNumber.ToString().Length == 3)
		{
			returnStr= "0" + aNumber;
		}else
		{
			returnStr = aNumber.ToString();
		}
		return returnStr;
		
	}


	/// <summary>
	/// Pads to two digits and writes mText directly; e.g. 5 gives "05".
	/// </summary>
	public void setTextToTwoDigit(int num)
	{
		string returnStr = null;
		if (num.ToString().Length == 1)
		{
			returnStr = "0" + num;
		}else
		{
			returnStr = num.ToString();
		}
		mText = returnStr;
	}

	private float ScaleX(float x)
	{
		
		return x*_ScreenWidth/480f;
	}
	private float ScaleY(float y)
	{
		return y*_ScreenHeight/800f;
	}
}
