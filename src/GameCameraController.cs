/*
 * Places the game camera at one of three distances chosen by GameModel._CameraFarCount. While the
 * game is not in the playing state, it loops the camera through a forward-and-back z drift
 * followed by a yaw sweep. The drift is measured from index 0, the nearest position, so the loop
 * and setCamera both return there. SetPosition restores the position for the current index without
 * touching rotation.
 */
using UnityEngine;

public class GameCameraController : MonoBehaviour {
	
	enum Direction
		{
			HoriZontal,
			Left,
			Right,
			Vertical,
			Up,
			Bottom
		}
	
	
	
	[SerializeField]
	private float _HorizontalDistance;
	[SerializeField]
	private float _VerticalDistance;
	
	[SerializeField]
	private float _SpeedX;
	[SerializeField]
	private float _SpeedRotation;
	
	/// <summary>
	/// Index 0 is the scene start, and 1 and 2 lie 3 and 4 units further along z, the same offsets
	/// used for the ball's start spots.
	/// </summary>
	private Vector3[] _CameraPosition=new Vector3[3];
	private Vector3 _CameraRotation;
	
	private Direction _direction;
	
	private Vector3 _Rotation;
	// Use this for initialization
	void Start () {
		_CameraPosition[0]=this.transform.position;
		_CameraPosition[1]=new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z+3);
		_CameraPosition[2]=new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z+4);
		
		// The camera starts at the selected distance; because the loop does not run during play,
		// it stays there while playing.
		transform.position=_CameraPosition[GameModel._CameraFarCount];
		
		_CameraRotation=transform.rotation.eulerAngles;
		_direction=Direction.Up;
	}
	
	public void setCamera()
	{
		_direction=Direction.Up;
		transform.rotation=Quaternion.identity;
		transform.Rotate(_CameraRotation);
		transform.position=_CameraPosition[0];
	}
	
	/// <summary>
	/// Restarts the loop at Up but keeps the current distance. If the camera is already past index
	/// 0 plus _VerticalDistance, the next non-playing step switches straight to Bottom.
	/// </summary>
	public void SetPosition()
	{
		_direction=Direction.Up;
		transform.position=_CameraPosition[GameModel._CameraFarCount];
	}
	
	void FixedUpdate () {
		
		// During play the loop is frozen, leaving the camera wherever it was last placed.
		if(GameModel._GameState!=GameModel.GameState.GameStatePlaying)
		{
			switch(_direction)
			{
				case Direction.Right:
				
					_Rotation=transform.rotation.eulerAngles;
					_Rotation=new Vector3(_Rotation.x,_Rotation.y+_SpeedRotation,_Rotation.z);
					transform.rotation=Quaternion.identity;
					transform.Rotate(_Rotation);
					if(transform.rotation.y>=_HorizontalDistance)
					{
						 _direction=Direction.Left;
					}
				break;
				
				case Direction.Left:
				
					_Rotation=transform.rotation.eulerAngles;
					_Rotation=new Vector3(_Rotation.x,_Rotation.y-_SpeedRotation,_Rotation.z);
					transform.rotation=Quaternion.identity;
					transform.Rotate(_Rotation);
					
					 if(_Rotation.y<=330 && _Rotation.y>300)
					{
						 _direction=Direction.HoriZontal;
					}
				break;
				
				case Direction.Up:
					this.transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+_SpeedX);
					// The forward limit is measured from index 0, not from the selected distance.
					if(this.transform.position.z>=_CameraPosition[0].z+_VerticalDistance)
					{
						 _direction=Direction.Bottom;
					}
				break;
				
				case Direction.Bottom:
					this.transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-_SpeedX);
						if(this.transform.position.z<=_CameraPosition[0].z)
						{
							 _direction=Direction.Vertical;
						}
				break;
				
				case Direction.HoriZontal:
					_Rotation=transform.rotation.eulerAngles;
					_Rotation=new Vector3(_Rotation.x,_Rotation.y+_SpeedRotation,_Rotation.z);
					transform.rotation=Quaternion.identity;
					transform.Rotate(_Rotation);
					
					if(!(_Rotation.y>330 && _Rotation.y<360) && _Rotation.y>=0 )
					{
						_direction=Direction.Up;
						transform.rotation=Quaternion.identity;
						transform.Rotate(_CameraRotation);
					}
				break;
				
				case Direction.Vertical:
					this.transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+_SpeedX);
					// The loop snaps back to index 0, not to the selected distance, before the yaw
					// sweep begins.
					if(this.transform.position.z>=_CameraPosition[0].z)
					{
						 this.transform.position=_CameraPosition[0];
							_direction=Direction.Right;
						}
				break;
			}
		}
	}
}
