using UnityEngine;

/// <summary>
/// Moves the stand to one of three depths chosen by GameModel._CameraFarCount.
/// </summary>
public class Stand : MonoBehaviour {

	private Vector3 _StandNearPosition;

	private Vector3[] _StandPosition=new Vector3[3];


	/// <summary>
	/// Start this instance.
	/// Default the  back and center back stand is kept at the near to view
	/// </summary>
	void Start () {
		_StandPosition[0]=transform.position;
		// Indexes 1 and 2 move the stand 3 and 4 units further along z than its starting position.
		_StandPosition[1]=new Vector3(transform.position.x,transform.position.y,transform.position.z+3.0f);
		_StandPosition[2]=new Vector3(transform.position.x,transform.position.y,transform.position.z+4.0f);

		// GameModel._CameraFarCount must be 0, 1 or 2.
		transform.position=_StandPosition[GameModel._CameraFarCount];
	}

	/// <summary>
	/// Fixeds the update.
	/// the stand is apoued to the camera and just began to camera movement
	/// </summary>
	void FixedUpdate()
	{
		// Applied every fixed step, so the stand follows camera distance changes.
		transform.position=_StandPosition[GameModel._CameraFarCount]; 	}
	
}
