/*
 * Loops the camera through a fixed sequence on each fixed step. It moves forward along z by
 * _VerticalDistance, back to the saved start, then nudges forward and snaps onto the start. Next
 * it sweeps yaw right, back left, and right again until yaw leaves the 330 to 360 band. The saved
 * rotation is then restored and the loop restarts. setCamera restarts the loop from the saved
 * start pose.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	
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
	
	
	private Vector3 _CameraPosition;
	private Vector3 _CameraRotation;
	
	private Direction _direction;
	
	private Vector3 _Rotation;
	// Use this for initialization
	void Start () {
		// The start pose is captured once; every phase measures against it and setCamera returns
		// to it.
		_CameraPosition=this.transform.position;
		_CameraRotation=transform.rotation.eulerAngles;
		_direction=Direction.Up;
	}
	
	public void setCamera()
	{
		_direction=Direction.Up;
		transform.rotation=Quaternion.identity;
		transform.Rotate(_CameraRotation);
		transform.position=_CameraPosition;
	}
	
	void FixedUpdate () {
		
		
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
					
					 // Euler y is reported from 0 to 360, so turning left past zero wraps to
					 // values near 360. The sweep reverses once y falls into the range above 300
					 // and up to 330.
					 if(_Rotation.y<=330 && _Rotation.y>300)
					{
						 _direction=Direction.HoriZontal;
					}
				break;
				
				case Direction.Up:
					this.transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+_SpeedX);
					if(this.transform.position.z>=_CameraPosition.z+_VerticalDistance)
					{
						 _direction=Direction.Bottom;
					}
				break;
				
				case Direction.Bottom:
					this.transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-_SpeedX);
						if(this.transform.position.z<=_CameraPosition.z)
						{
							 _direction=Direction.Vertical;
						}
				break;
				
				case Direction.HoriZontal:
					_Rotation=transform.rotation.eulerAngles;
					_Rotation=new Vector3(_Rotation.x,_Rotation.y+_SpeedRotation,_Rotation.z);
					transform.rotation=Quaternion.identity;
					transform.Rotate(_Rotation);
					
					// Turning right from the left end, y climbs toward 360 and wraps to a small
					// value. Once y is outside 330 to 360, the saved rotation is reapplied and the
					// forward loop restarts.
					if(!(_Rotation.y>330 && _Rotation.y<360) && _Rotation.y>=0 )
					{
						_direction=Direction.Up;
						transform.rotation=Quaternion.identity;
						transform.Rotate(_CameraRotation);
					}
				break;
				
				case Direction.Vertical:
					this.transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+_SpeedX);
					// Bottom stops at or just below the start z, so this phase usually ends within
					// a step. Snapping to the exact start removes any leftover drift.
					if(this.transform.position.z>=_CameraPosition.z)
					{
						 this.transform.position=_CameraPosition;
							_direction=Direction.Right;
						}
				break;
			}
		
	}
}
