/*
 * Drives one ball: it places the ball at a spot that matches the camera distance setting, reads a
 * one-finger swipe, launches the ball with a velocity built from that swipe, and destroys the ball
 * four seconds after the throw. FixedUpdate holds an unthrown ball at its start spot and reads
 * input only during active play. In Classic mode it charges one ball 2.5 seconds after the throw
 * unless the net collider marked the shot as made. The static fields are shared by every ball
 * instance.
 */
using UnityEngine;

public class BallMovement : MonoBehaviour {
	
	[SerializeField]
    private float _Speed_Z;
	[SerializeField]
    private float _Speed_Y;
	
	[SerializeField]
	private AudioClip _SoundBall;
	[SerializeField]
	private AudioClip _SounOver;
	
	private float _Speed_X;
	
	private Vector3 _VectorRotation;
	
	/// <summary>
	/// Start spots indexed by GameModel._CameraFarCount, from 0 to 2: the spawn point, then the
	/// same point 3 and 4 units further along z.
	/// </summary>
	private Vector3[] _VectorBallPosition=new Vector3[3];
    /// <summary>
    /// Camera positions for each distance index. In zoom mode, input is read only when the main
    /// camera sits exactly at the entry for the current index.
    /// </summary>
    private Vector3[]  _CameraStartPosition=new Vector3[3];
	
    private Vector2 startTouchPosition;
	private float _CurrentTime;
	private float _ThrownTime;
	private float startTime;
	
	
	private bool _isBallThrown;
	
	public static bool  _isNewGameClick;
	
	public static Texture2D _BallTexture;
	
	private int xCordi;
	
	private bool isTouchBall;
	
	private bool isTouchreleased;
	
	private static int _Counter=-1;
	
	private GUIStyle _TimeStyle;
	
	private static int updatecounter;
	
	private bool isTouch;
	
	private Vector2 endPosition;
	
	
	// Use this for      initialization
	void Start () {
		_VectorBallPosition[0]=transform.position;
		_VectorBallPosition[1]=new Vector3(transform.position	.x,transform.position.y,transform.position.z+3);
		_VectorBallPosition[2]=new Vector3(transform.position	.x,transform.position.y,transform.position.z+4);
		
		transform.position=_VectorBallPosition[GameModel._CameraFarCount];
		
		_VectorRotation=transform.rotation.eulerAngles;
		Physics.gravity=new Vector3(0,-12,0);
		
		_CurrentTime=Time.time;
		_ThrownTime=Time.time;
		
		_CameraStartPosition[0]=new Vector3(0f,0f,0f);
		_CameraStartPosition[1]=new Vector3(0,0f,3);
		_CameraStartPosition[2]=new Vector3(0,0f,4);
		
		
		if(_BallTexture==null)
		{
			// The texture is loaded once from Resources, under Ball/ plus the selected ball name,
			// and later balls reuse it through the static field.
			_BallTexture=Resources.Load("Ball/"+GameModel._BallSelected, typeof(Texture2D)) as Texture2D;
		}
		
		transform.renderer.material.mainTexture = _BallTexture;
		Debug.Log("Start Time"+Time.time);
		
		
		
		
		_TimeStyle= new GUIStyle();
        // Font size scales with screen width against a 480-pixel reference, e.g. 18 at 480 wide
        // and 36 at 960 wide.
        _TimeStyle.fontSize=18*Screen.width/480;
		
		
		
		startTouchPosition=new Vector2(ScaleX(250),ScaleY(200));
		
		// The shared counter gives each new ball an x offset of counter times 80: 0, 80, 160 and
		// so on up to 400. After it reaches 5 it wraps to -1, so the next ball gets 0 again.
		_Counter++;
		xCordi=_Counter*80;
		if(_Counter>4)
		{
			_Counter=-1;
		}
	}
	
	void ResetBall()
	{
		
		
		transform.rigidbody.velocity=new Vector3(0,0,0);
		transform.rigidbody.angularVelocity=new Vector3(0,0,0);
		transform.position=_VectorBallPosition[GameModel._CameraFarCount];
		transform.rotation=Quaternion.identity;
            transform.Rotate(_VectorRotation);
		
		
	}
	
	public void ResetBallPosition()
	{
		
		
		_isBallThrown=false;
		transform.rigidbody.velocity=new Vector3(0,0,0);
		transform.rigidbody.angularVelocity=new Vector3(0,0,0);
		transform.position=_VectorBallPosition[GameModel._CameraFarCount];
		transform.rotation=Quaternion.identity;
            transform.Rotate(_VectorRotation);
		
		
	}
	
	void FixedUpdate()
	{
		
		if(GameModel._GameState==GameModel.GameState.GameStatePlaying && !GameModel._IsGameOver)
		{
			updatecounter++;
			// Input is read only from the third consecutive playing step, because the counter
			// resets to 0 whenever play is not active.
			if(!_isBallThrown && updatecounter>2)
			{
				// Until the ball is thrown, it is reset every step, so physics cannot carry it off
				// its start spot.
				ResetBall();
				
				if(GameModel._isCameraZoom)
				{
					if(Camera.main.transform.position==_CameraStartPosition[GameModel._CameraFarCount])
					{
						HandleInput();
					}
				}
				else
				{
					HandleInput();
				}
			}
			
			_CurrentTime=Time.time;
			if(_isBallThrown)
			{
				
				if(GameModel._isCameraZoom)
				{
					// For 1.7 s after the throw, the camera follows 1 unit above and 5.28 units
					// behind the ball, then snaps back to the start position for the current
					// distance.
					if((_CurrentTime-_ThrownTime)<1.7f)
					{
						Camera.main.transform.position=new Vector3(transform.position.x,transform.position.y+1,transform.position.z-5.28f);
					}
					else
					{
						Camera.main.transform.position=_CameraStartPosition[GameModel._CameraFarCount];
					}
				}
				
				// The shot is judged once, 2.5 s after the throw. Moving startTime 5 s past now
				// stops this check from firing again before the ball is destroyed at 4 s.
				if((_CurrentTime-startTime)>2.5f)
				{
					
					if(GameModel._GamePlayMode==GameModel.PlayMode.Classic)
					{
						if(!GameModel._isBallGoInBasket)
						{
							Debug.Log("Ball set "+GameModel._BallLeft);
							GameModel._BallLeft--;
						}
						else
						{
							GameModel._isBallGoInBasket=false;
						}
					}
					
					startTime=_CurrentTime+5;
				}
				
				if((_CurrentTime-_ThrownTime)>4)
				{
					_isBallThrown=false;
					Destroy(this.gameObject);
					Destroy(this);
					
				}
				
			}
			
			
			
		}
		else
		{
		     updatecounter=0;
		}
		
		// On completion, game over or a new-game request, a ball in flight is destroyed and a
		// waiting ball is put back. The static new-game flag is cleared by the first ball that
		// sees it.
		if(GameModel._GameState==GameModel.GameState.GameStateCompleted || GameModel._IsGameOver || _isNewGameClick)
		{
			_isNewGameClick=false;
			if(_isBallThrown)
			{
				_isBallThrown=false;
				Destroy(this.gameObject);
				Destroy(this);	
			}
			else
			{
				ResetBall();
			}
			
		}
		
	}
	
	void HandleInput() 
	{
	   if (Input.touchCount > 0) {
	       Touch touch = Input.GetTouch(0);
	       Vector2 touchPosition = touch.position;
	
	       switch (touch.phase) {
	           case TouchPhase.Began:
	                isTouch=true;
				isTouchBall=true;
				startTouchPosition = touchPosition;
				Debug.Log("start"+startTouchPosition);
				Debug.Log("start Time"+Time.time);
				
				break;
	 
	           case TouchPhase.Moved:
	               

				endPosition=touchPosition;
				
				break;
	 
	           case TouchPhase.Ended:
				isTouchreleased=true;
				isTouch=false;
	               endPosition = touchPosition;
				
				
				Debug.Log("end"+endPosition);
				Debug.Log("end Time"+Time.time);
				
				
				// Horizontal speed is the swipe's x distance measured in units of 50 reference
				// pixels, signed by direction. For example, a 100-pixel leftward swipe on a
				// 480-wide screen gives -2.
				_Speed_X= (Mathf.Abs(endPosition.x-startTouchPosition.x))/ScaleX(50);
				if(endPosition.x<startTouchPosition.x)
				_Speed_X=-_Speed_X;
				
				Debug.Log("Ball Speed"+_Speed_X);
				

	               
	        		// A throw needs more than 10 scaled pixels of movement on either axis and must
	        		// end higher on screen than it began, so downward swipes never launch the
	        		// ball.
	        		if(Mathf.Abs(endPosition.y-startTouchPosition.y)>ScaleY(10) || Mathf.Abs(endPosition.x-startTouchPosition.x)>ScaleX(10) ){
					if(endPosition.y>startTouchPosition.y)
					{
						Debug.Log("Thrown Time"+Time.time);
						rigidbody.angularVelocity=new Vector3(0,0,0);
						rigidbody.isKinematic=true;
						rigidbody.isKinematic=false;
					// Farther distance indices weaken the launch: index 2 lowers vertical speed by
					// 1.5 and forward speed by 0.5.
					rigidbody.velocity=new Vector3(_Speed_X,_Speed_Y-(0.75f*GameModel._CameraFarCount),_Speed_Z-(0.25f*GameModel._CameraFarCount));	
						
						_isBallThrown=true;
						_ThrownTime=Time.time;
						startTime=Time.time;
						GameModel._isBallThrown=true;
						
					}
					
				}
				
	               break;
	       }
	   }
	   else if(isTouchreleased || isTouchBall)
	   {
		   isTouchBall=false;
		   isTouchreleased=false;
		   if(!_isBallThrown)
		   {
				_Speed_X= (Mathf.Abs(endPosition.x-startTouchPosition.x))/ScaleX(50);
				if(endPosition.x<startTouchPosition.x)
				_Speed_X=-_Speed_X;
				
				Debug.Log("touch true"+_Speed_X);
				
			   

	               
	        		if(Mathf.Abs(endPosition.y-startTouchPosition.y)>ScaleY(15) || Mathf.Abs(endPosition.x-startTouchPosition.x)>ScaleX(10) ){
					if(endPosition.y>startTouchPosition.y)
					{
						Debug.Log("Thrown Time"+Time.time);
						
						rigidbody.angularVelocity=new Vector3(0,0,0);
						rigidbody.isKinematic=true;
						rigidbody.isKinematic=false;
					rigidbody.velocity=new Vector3(_Speed_X,_Speed_Y-(0.75f*GameModel._CameraFarCount),_Speed_Z-(0.25f*GameModel._CameraFarCount));	
						
						
						_isBallThrown=true;
						_ThrownTime=Time.time;
						startTime=Time.time;
						GameModel._isBallThrown=true;
						
					}
					
				}
		   }
	   }
	   
	   
	   
	   
	}
	
	 /// <summary>
	 /// Converts pixel values from the 480 by 800 reference layout to the current screen size.
	 /// </summary>
	 private float ScaleX(float x)
     {
            return x * Screen.width /480.0f;
     } 
		
		private float ScaleY(float y)
	{
		return y * Screen.height /800.0f;
	}
	
}
