/*
 * Moves the attached object around its starting position on each physics step while
 * GameModel._GameState is GameStatePlaying, turning the main camera's yaw during horizontal moves.
 * _direction cycles Right, Left, HoriZontal, Up, Bottom, Vertical, then Right again. The path goes
 * right to start+_HorizontalDistance, left to start-_HorizontalDistance, right back to start, up
 * to start+_VerticalDistance, down to start-_VerticalDistance and up back to start. Each return
 * snaps the position exactly to _NetPosition, so position drift does not build up across cycles.
 */
using UnityEngine;

public class NetMovement : MonoBehaviour 
{
	public enum NetDirection
	{
		HoriZontal=1,
		Left=2,
		Right=3,
		Vertical=4,
		Up=5,
		Bottom=6
	};
	private Vector3 _NetPosition;
	[SerializeField]
	private float _HorizontalDistance;
	[SerializeField]
	private float _VerticalDistance;
	/// <summary>
	/// Distance moved per physics step on either axis; at 0 the object never reaches a turn point
	/// and _direction never changes.
	/// </summary>
	[SerializeField]
	private float _SpeedX;
	private NetDirection _direction;
	/// <summary>
	/// Euler angles taken from the camera at Start; each horizontal step adds or subtracts 0.02
	/// degrees of yaw. With speed 0.1 and distance 1, Right takes 10 steps (+0.2), Left 20 (-0.4)
	/// and HoriZontal 10 (+0.2), for a net of roughly 0. The yaw is not snapped when the position
	/// is.
	/// </summary>
	private Vector3 _CameraRotation;
	private void Start()
	{
		// The start position is the centre of both sweeps and the target of each snap.
		_NetPosition = transform.position;
		_direction = NetDirection.Right;
		_CameraRotation = Camera.main.transform.rotation.eulerAngles;
	}
	
	private void FixedUpdate()
	{
		if(GameModel._GameState == GameModel.GameState.GameStatePlaying)
		{
			switch(_direction)
			{
			case NetDirection.Right:
				transform.position = new Vector3(transform.position.x+_SpeedX,transform.position.y,transform.position.z);
				_CameraRotation = new Vector3(_CameraRotation.x,_CameraRotation.y+0.02f,_CameraRotation.z);
				// Resetting to identity before Rotate makes the rotation absolute, set from
				// _CameraRotation alone rather than added to the previous step's.
				Camera.main.transform.rotation = Quaternion.identity;
				Camera.main.transform.Rotate(_CameraRotation);
				if(transform.position.x >= _NetPosition.x+_HorizontalDistance)
				{
					_direction = NetDirection.Left;
				}
				break;
			case NetDirection.Left:
				transform.position = new Vector3(transform.position.x-_SpeedX,transform.position.y,transform.position.z);
				_CameraRotation = new Vector3(_CameraRotation.x,_CameraRotation.y-0.02f,_CameraRotation.z);
				Camera.main.transform.rotation = Quaternion.identity;
				Camera.main.transform.Rotate(_CameraRotation);
				if(transform.position.x <= _NetPosition.x-_HorizontalDistance)
				{
					_direction = NetDirection.HoriZontal;
				}
				break;
			case NetDirection.Up:
				// Vertical sweeps reuse _SpeedX as their step size.
				transform.position = new Vector3(transform.position.x,transform.position.y+_SpeedX,transform.position.z);
				if(transform.position.y >= _NetPosition.y+_VerticalDistance)
				{
					_direction = NetDirection.Bottom;
				}
				break;
			case NetDirection.Bottom:
				transform.position = new Vector3(transform.position.x,transform.position.y-_SpeedX,transform.position.z);
				if(transform.position.y <= _NetPosition.y-_VerticalDistance)
				{
					_direction = NetDirection.Vertical;
				}
				break;
			case NetDirection.HoriZontal:
				transform.position = new Vector3(transform.position.x+_SpeedX,transform.position.y,transform.position.z);
				_CameraRotation = new Vector3(_CameraRotation.x,_CameraRotation.y+0.02f,_CameraRotation.z);
				Camera.main.transform.rotation = Quaternion.identity;
				Camera.main.transform.Rotate(_CameraRotation);
				if(transform.position.x >= _NetPosition.x)
				{
					// Snapping back to the start removes the overshoot of the last step before the
					// vertical sweep begins.
					transform.position = _NetPosition;
					_direction = NetDirection.Up;
				}
				break;
			case NetDirection.Vertical:
				transform.position = new Vector3(transform.position.x,transform.position.y+_SpeedX,transform.position.z);
				if(transform.position.y >= _NetPosition.y)
				{
					transform.position = _NetPosition;
					_direction = NetDirection.Right;
				}
				break;
			}
		}
	}
}
