/*
 * Scores a basket when the ball hits this hidden net collider. During play it adds 10 points and
 * flags the shot as made. It also switches off the goal post collider, and FixedUpdate turns that
 * collider back on 0.8 seconds later.
 */
using UnityEngine;

public class BallInPost : MonoBehaviour {
	
	[SerializeField]
    private GameObject _GoalPost;
	
	private float _CurrentTime;
	
	[SerializeField]
	private AudioClip _SoundNet;
	
	// Use this for initialization
	void Start () {
		transform.renderer.enabled=false;
		_CurrentTime=Time.time;
	}
	
	void OnCollisionEnter()
    {
		Debug.Log("collision");
		_GoalPost.collider.enabled=false;
		if(GameModel._GameState==GameModel.GameState.GameStatePlaying)
		{
			GameModel._isCollideWithBasket=true;
			GameModel._isBallGoInBasket=true;
			GameModel._TotalScore+=10;
			if(GameModel._GamePlayMode==GameModel.PlayMode.GoalAttack)
			{
				GameModel._BallScored--;
				if(GameModel._BallScored<0)
				{
					GameModel._BallScored=0;
				}
			}
		}
		
		if(GameModel._isSoundEnabled)
		{
			Debug.Log("Playing SOund on netcoliision");
			audio.PlayOneShot(_SoundNet,1);
		}
		
		
    }
	
	void FixedUpdate()
	{
		if(GameModel._isCollideWithBasket)
		{
			if((Time.time-_CurrentTime)>=0.8f)
			{
				_CurrentTime=Time.time;
				Debug.Log("set");
				GameModel._isCollideWithBasket=false;
				_GoalPost.collider.enabled=true;
			}
		}
		else
		{
			// While no contact is pending, the timer keeps tracking the current time, so the 0.8 s
			// delay counts from the contact and not from Start.
			_CurrentTime=Time.time;
		}
	}
}
