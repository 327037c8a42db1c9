/*
 * Oscillates this object around its start position on each fixed step. It moves right to
 * +_HorizontalDistance, left to -_HorizontalDistance and back to the start, then up to
 * +_VerticalDistance, down to -_VerticalDistance and back to the start, and repeats. SetPosition
 * lets other code move the object and choose the phase.
 */
using UnityEngine;

public class ColliderScript : MonoBehaviour {

    
	
	
	enum Direction
		{
			HoriZontal=1,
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
	
	/// <summary>
	/// Captured once in Start. SetPosition moves the object but not this centre, so later phases
	/// still turn at limits measured from the original start.
	/// </summary>
	private Vector3 _ColliderPosition;
	
	private Direction _direction;
	
	// Use this for initialization
	void Start () {
		_direction=Direction.Right;
		_ColliderPosition=this.transform.position;
		Debug.Log("cube position"+_ColliderPosition);
	
	}
	
	public void SetPosition(Vector3 pos,int dir)
	{
		Debug.Log("Position"+pos);
	  // dir is cast straight to Direction, whose values run from 1 (HoriZontal) to 6 (Bottom); for
	  // example, 3 starts the Right sweep.
	  _direction=(Direction)dir;
	  // Places the object at pos offset by (-1.3, +4.5, -4.3).
	  this.transform.position=new Vector3(pos.x-1.3f,pos.y+4.5f,pos.z-4.3f);
	 
	}
	
	void FixedUpdate () {
	
			switch(_direction)
			{
				case Direction.Right:
					this.transform.position=new Vector3(transform.position.x+_SpeedX,transform.position.y,transform.position.z);
					if(this.transform.position.x>=_ColliderPosition.x+_HorizontalDistance)
					{
						 _direction=Direction.Left;
					}
				break;
				
				case Direction.Left:
					this.transform.position=new Vector3(transform.position.x-_SpeedX,transform.position.y,transform.position.z);
						if(this.transform.position.x<=_ColliderPosition.x-_HorizontalDistance)
					{
						 _direction=Direction.HoriZontal;
					}
				break;
				
				case Direction.Up:
					this.transform.position=new Vector3(transform.position.x,transform.position.y+_SpeedX,transform.position.z);
					if(this.transform.position.y>=_ColliderPosition.y+_VerticalDistance)
					{
						 _direction=Direction.Bottom;
					}
				break;
				
				case Direction.Bottom:
					this.transform.position=new Vector3(transform.position.x,transform.position.y-_SpeedX,transform.position.z);
						if(this.transform.position.y<=_ColliderPosition.y-_VerticalDistance)
						{
							 _direction=Direction.Vertical;
						}
				break;
				
				case Direction.HoriZontal:
					this.transform.position=new Vector3(transform.position.x+_SpeedX,transform.position.y,transform.position.z);
					// Snapping to the start removes overshoot, so the vertical sweep begins from
					// the exact centre.
					if(this.transform.position.x>=_ColliderPosition.x)
					{
						 this.transform.position=_ColliderPosition;
							_direction=Direction.Up;
						}
				break;
				
				case Direction.Vertical:
					this.transform.position=new Vector3(transform.position.x,transform.position.y+_SpeedX,transform.position.z);
					if(this.transform.position.y>=_ColliderPosition.y)
					{
						 // Returning exactly to the start here keeps small step errors from piling
						 // up across repeated loops.
						 this.transform.position=_ColliderPosition;
							_direction=Direction.Right;
						}
				break;
			}
			
	}
}
