/*
 * Holds the game's shared state in static fields, such as the score, the time left, the ball
 * counts, the current game state, scene and mode, and the menu choices. Other classes read and
 * write these fields directly. The two reset methods compute the time and the target score, partly
 * from values kept in PlayerPrefs.
 */
using UnityEngine;

public class GameModel  {
	public enum GameState
	{
		
		GameStateStanding,
		GameStatePlaying,
		GameStatePaused,
		GameStateCompleted,
		GameStateGameOver,
		GameStateLevelFailed
	}
	
	public enum GameScene
	{
		SoundPopup=1,
		Menu,
		Score,
		Level,
		Scene
	}
	public enum PlayMode
		{
			Classic=1,
			TimeAttack=2,
			GoalAttack=3
			
		}
	public  static int _TotalScore   =0;
	public  static int _BestScore    =0;
	public  static int  _CameraFarCount =0;
	public  static int  _BallScored     =0;
	public  static int  _TimeOnGoal;
	public  static int  _BallScoreTarget=0;
	public  static int  _BallLeft       =3;
	public  static int _GameTimeLeft    =30;


	public  static GameState  _GameState       = GameState.GameStatePlaying;
	public  static GameScene  _GameScene       = GameScene.Menu;
	public  static PlayMode  _GamePlayMode     = PlayMode.Classic;


	public  static int _BallSelected          =1;
	public  static int _TimeSelected          =1;
	public  static int _SoundSelected         =1;
	public  static bool _IsGameOver            =false;
	public  static bool _isSoundEnabled        =false;
	
	public  static bool _isCameraZoom          =true;
	public  static bool _isCollideWithBasket   =false;
	public  static bool _isBallGoInBasket      =false;
	public static bool _isBallThrown          = false;

    static int _PercentageCount=0;
	/// <summary>
	/// With no saved "time" or "per" keys, a non-TimeAttack round gets 60 seconds and a target of
	/// 60*30/100 = 18. In TimeAttack with _TimeSelected 2, the time is 120 and the target is 36.
	/// </summary>
	public static void ResetAllGameMemeber()
	{
		_BallLeft        =3;
	    _TotalScore      =0;
		if(PlayerPrefs.HasKey("time"))
		{
			_TimeOnGoal=PlayerPrefs.GetInt("time");
		}else{
			_TimeOnGoal=60;
		}
		if(_GamePlayMode==PlayMode.TimeAttack)
		{
	    	_GameTimeLeft    =60*_TimeSelected;
		}else 
		{
			 _GameTimeLeft    =_TimeOnGoal;
		}
		_BallScored      =0;
        if(PlayerPrefs.HasKey("per"))
		{
			_PercentageCount=PlayerPrefs.GetInt("per");
		}else
		{
			_PercentageCount=30;
		}
		_BallScoreTarget =(_GameTimeLeft*_PercentageCount)/100;
		_BallScored      =_BallScoreTarget;
	}
	/// <summary>
	/// Each call adds 5 seconds and 1 percent and saves both values. From 60 and 30, this gives 65
	/// seconds and a target of 65*31/100 = 20 after integer division.
	/// </summary>
	public static void ResetAgainGame()
	{
		
		_BallScored      =0;
		_TimeOnGoal     +=5;
		
		PlayerPrefs.SetInt("time",_TimeOnGoal);
		_GameTimeLeft    =_TimeOnGoal;
		_PercentageCount ++;
		PlayerPrefs.SetInt("per",_PercentageCount);
		_BallScoreTarget =(_GameTimeLeft*_PercentageCount)/100;
		_BallScored      =_BallScoreTarget;
			   
	}
}
