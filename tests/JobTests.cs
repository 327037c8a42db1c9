/*
 * Drives the game end to end through the host's text commands, one test per job. Each test starts
 * from the fresh state GameTest sets up, sends waits, taps, swipes, Back presses and typed text,
 * then checks the printed log, the last frame's draws, the game's static fields and PlayerPrefs.
 * ToMenu must come before Play, whose first tap is on the main menu, and Posted or Saved must come
 * before Start so the board or preference is in place when the game first reads it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, started as the example host starts it.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void StartUp_SplashThenConfiguredStartAdThenMenu()
	{
		// The ad config string is what the server answers; its first entry reappears as the
		// interstitial unit in the open line checked at 3.4 s.
		Start("#full7#banner7");
		// At 2.9 s the splash background is still drawn and the advert scene has not been loaded
		// yet.
		Run("wait 2.9");
		Assert.Contains("texture _TextureBg", Screen);
		Assert.DoesNotContain("[scene] AddvertismentScene", Printed);
		// By then the device name and identifier have been copied into the ad handler's static
		// fields.
		Assert.Equal(SystemInfo.deviceName, InitializeAddHandler._DeviceName);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, InitializeAddHandler.IMEI);
		// Half a second more, 3.4 s in all, crosses the point where the start ad opens; Back then
		// closes it and the menu comes up with its popup.
		Run("wait 0.5");
		Assert.Contains("[ad] interstitial open (full7)", Printed);
		Run("back", "wait 1.5");
		Assert.Contains("[scene] MainMenu", Printed);
		Assert.Contains("texture _TexturePopup", Screen);
	}

	/// <summary>
	/// The first tap and the Back key both turn sound on and the second tap turns it off; whichever
	/// answer is given, the music line appears only with sound on, and "rate" is set to 1.
	/// </summary>
	[Theory]
	[InlineData("tap 132 475", true)]
	[InlineData("tap 376 475", false)]
	[InlineData("back", true)]
	public void SoundPrompt_AnswerSetsSoundThenMenu(string answer, bool sound)
	{
		Start();
		Run("wait 3.5", answer, "wait 0.2");
		Assert.Equal(sound, GameModel._isSoundEnabled);
		Assert.Equal(sound, Printed.Contains("[sound] playing music1 (loop)"));
		Assert.Contains("texture menu/1", Screen);
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
	}

	[Fact]
	public void MainMenu_ButtonsPagesPauseAndExit()
	{
		Start();
		ToMenu();
		Run("tap 240 330");
		Assert.Contains("[url] opened http://store.example/UC.ASPX?type=2", Printed);
		Run("tap 425 770");
		Assert.Contains("[url] opened https://www.facebook.com/", Printed);
		Run("tap 240 450");
		Assert.Contains("texture _HelpBg", Screen);
		Run("back", "tap 55 770");
		Assert.Contains("texture _AboutBg", Screen);
		Run("back", "tap 240 390");
		Assert.Contains("texture _MainBg", Screen);
		Run("back");
		Assert.Contains("texture menu/1", Screen);

		// The menu camera's place and angles are taken before the pause and must differ after
		// resume, so the camera keeps moving across frames.
		var camera = (Camera.main.transform.position, Camera.main.transform.rotation.eulerAngles);
		Run("pause");
		Assert.Contains("[sound] stopped music1", Printed);
		Run("resume");
		// Two music starts in the log: one on reaching the menu and one on resume.
		Assert.Equal(2, Printed.Split("[sound] playing music1").Length - 1);
		Assert.NotEqual(camera, (Camera.main.transform.position, Camera.main.transform.rotation.eulerAngles));

		Run("back");
		// Back on the menu stops the music, and the quit line must be the very last thing printed.
		Assert.EndsWith("[sound] stopped music1\n[app] quits\n", Printed);
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void LevelPicker_SavesChoicesThenLoadsTheGame()
	{
		Start();
		ToMenu();
		// In the picker the first two taps pick sound 2 and ball 4; the third pair and Back return
		// to the menu, so the choices persist only through PlayerPrefs.
		Run("tap 240 270", "tap 115 377", "tap 230 530");
		Assert.Contains("[sound] playing music2 (loop)", Printed);
		Assert.Equal(2, PlayerPrefs.GetInt("sound"));
		Run("tap 240 377", "tap 237 564");
		Assert.Equal(4, PlayerPrefs.GetInt("ball"));
		Run("tap 400 377", "tap 143 555", "back");
		Assert.Contains("texture menu/1", Screen);
		// 297 is the Play row for mode 3 (187 + 55 × 2), so the game loads in Goal Attack.
		Run("tap 240 270", "tap 240 297");
		Assert.Contains("texture Loading/", Screen);
		Run("wait 1");
		Assert.Contains("[scene] MainGame", Printed);
		Assert.Equal(GameModel.PlayMode.GoalAttack, GameModel._GamePlayMode);
		Assert.Equal(3, GameModel._TimeSelected);
		// Resources.Load names each placeholder texture after its path, so the ball's texture name
		// shows which ball art was loaded.
		Assert.Equal("Ball/4", Find("Ball").renderer.material.mainTexture.name);
	}

	[Fact]
	public void Classic_ScoresAndMissesEndOnTheCompletionScreen()
	{
		Start();
		ToMenu();
		Play(1);
		// A straight swipe scores 10; swipes ending far left or right miss, and each of the three
		// misses takes one ball, 3 to 0.
		Run("swipe 240 700 240 400", "wait 2.5");
		Assert.Equal(10, GameModel._TotalScore);
		Assert.Equal(3, GameModel._BallLeft);
		Run("swipe 240 700 40 400", "wait 2.5");
		Assert.Equal(2, GameModel._BallLeft);
		Run("swipe 240 700 440 400", "wait 2.5", "swipe 240 700 40 400", "wait 2.5");
		Assert.Equal(0, GameModel._BallLeft);
		Assert.Contains("texture _TexureGameOver", Screen);
		// Five seconds after the game-over art, the state turns to completed and the score line
		// shows 10.
		Run("wait 5");
		Assert.Equal(GameModel.GameState.GameStateCompleted, GameModel._GameState);
		Assert.Contains("label <color=White>SCORE:  10</color>", Screen);
	}

	[Fact]
	public void TimeAttack_CountsDownToTheCompletionScreen()
	{
		Start();
		ToMenu();
		Play(2);
		Run("wait 10");
		// A range rather than one value, since the countdown does not start exactly when the wait
		// begins.
		Assert.InRange(GameModel._GameTimeLeft, 48, 50);
		Assert.Contains("label <color=Black>:</color>", Screen);
		Run("wait 49");
		// After 59 s of the 60 s round, WaitFor gives up to ten more seconds for the time-up art.
		WaitFor("texture _TextureTimeUp");
		Run("wait 5");
		Assert.Equal(GameModel.GameState.GameStateCompleted, GameModel._GameState);
		Assert.Contains("texture _TextureTimeBg", Screen);
	}

	[Fact]
	public void GoalAttack_TargetMetGivesAHarderRoundThenTimeOut()
	{
		// Saved stores "per" as 2 before the game reads PlayerPrefs.
		Saved("per", 2);
		Start();
		ToMenu();
		Play(3);
		Assert.Contains("Target 1 Goals in 60 seconds.", Screen);
		Run("wait 2");
		// The clock holds at 60 until the tap at 240 600 starts it.
		Assert.Equal(60, GameModel._GameTimeLeft);
		Run("tap 240 600", "wait 2");
		Assert.InRange(GameModel._GameTimeLeft, 56, 59);
		Run("swipe 240 700 240 400", "wait 2");
		// Meeting the target raises the round to 65 s and "per" from 2 to 3; the 70 s wait then
		// outlasts 65 s, so the round times out.
		Assert.Equal(65, PlayerPrefs.GetInt("time"));
		Assert.Equal(3, PlayerPrefs.GetInt("per"));
		Assert.Contains("Target 1 Goals in 65 seconds.", Screen);
		Run("tap 240 600", "wait 70");
		Assert.Equal(GameModel.GameState.GameStateCompleted, GameModel._GameState);
		Assert.Contains("texture _TextureGoalBg", Screen);
	}

	[Fact]
	public void InPlay_ZoomNearFarMovingNetAndBackPauses()
	{
		Start();
		ToMenu();
		Play(1);
		var net = Find("Net").transform.position;
		var block = Find("Block").transform.position;
		Run("tap 425 770");
		Assert.Equal(1, PlayerPrefs.GetInt("zoom"));
		Run("tap 55 770");
		Assert.Equal(1, PlayerPrefs.GetInt("far"));
		// Vector3 equality is approximate, so these positions need only match within 1e-5, and
		// "moved" means more than that.
		Assert.Equal(new Vector3(0, 0, 3), Camera.main.transform.position);
		Assert.Equal(new Vector3(-6, 0, 17), Find("StandLeft").transform.position);
		Assert.NotEqual(net, Find("Net").transform.position);
		Assert.NotEqual(block, Find("Block").transform.position);
		Run("back");
		Assert.Equal(GameModel.GameState.GameStatePaused, GameModel._GameState);
		Assert.Contains("texture Resume/1", Screen);
	}

	[Fact]
	public void PauseMenu_ResumeRateUsNewGameAndBack()
	{
		Start();
		ToMenu();
		Play(1);
		// Back pauses and the tap at 240 200 resumes; later Back then 240 266 starts a new game
		// with the score reset to 0.
		Run("swipe 240 700 240 400", "wait 1", "back", "tap 240 200");
		Assert.Equal(GameModel.GameState.GameStatePlaying, GameModel._GameState);
		Run("back", "tap 240 332");
		Assert.Contains("texture Rateus/popup", Screen);
		Run("back", "tap 240 266");
		Assert.Equal(GameModel.GameState.GameStatePlaying, GameModel._GameState);
		Assert.Equal(0, GameModel._TotalScore);
		Run("back", "back");
		// Only the log after MainGame is searched, so the MainMenu load before the game cannot
		// satisfy the check.
		Assert.Contains("[scene] MainMenu", Printed.Substring(Printed.IndexOf("[scene] MainGame")));
		Assert.Contains("texture Level/choose1", Screen);
	}

	[Fact]
	public void Completion_MidAdThenBoardBestAndSubmitSavesBest()
	{
		// The board is filled before Start; "india" is posted lowercase, yet the screen must show
		// "India".
		Posted(1, "Ann", "india", 50);
		Posted(1, "Bo", "Kenya", 40);
		Start("1");
		Run("wait 3.5", "back", "wait 1.5");
		ToMenu();
		Play(1);
		Run("swipe 240 700 240 400", "wait 2.5", "swipe 240 700 40 400", "wait 2.5", "swipe 240 700 40 400", "wait 2.5",
			"swipe 240 700 40 400", "wait 2.5");
		WaitFor("texture Progress/");
		Run("wait 1");
		// The mid-game interstitial is looked for only after the MainGame line, not the start ad
		// shown earlier.
		Assert.Contains("[ad] interstitial open", Printed.Substring(Printed.IndexOf("[scene] MainGame")));
		Run("back");
		Assert.Contains("label <color=White>NAME:   Ann</color>", Screen);
		Assert.Contains("label <color=White>COUNTRY: India</color>", Screen);
		Assert.Contains("label <color=White>SCORE:   50</color>", Screen);
		Run("tap 240 266");
		// The tap at 240 266 saves the 10 just scored as this mode's best and brings up the submit
		// popup.
		Assert.Equal(10, PlayerPrefs.GetInt("BestScore1"));
		Assert.Contains("texture _TexturePopup", Screen);
	}

	[Fact]
	public void SubmitPopup_NameCountryFlagSubmitAndOk()
	{
		Start();
		ToMenu();
		Play(1);
		// Score and state are set directly, skipping play, to reach the completion screen with 30
		// points.
		GameModel._TotalScore = 30;
		GameModel._GameState = GameModel.GameState.GameStateCompleted;
		Run("tap 240 266");
		// With no country saved, the flag shown is the one named "Other", the default country
		// Start gives the server.
		Assert.Contains("texture Other.png", Screen);
		Run("tap 416 329", "type Bob Lee");
		Assert.Contains("label <color=Black>Bob Lee</color>", Screen);
		Run("tap 416 489");
		Assert.Contains("button <color=white>India</color>", Screen);
		Run("tap 240 612");
		Assert.Equal("India", PlayerPrefs.GetString("Country"));
		Assert.Contains("texture India.png", Screen);
		Run("tap 240 558");
		Assert.Contains("Bob Lee! you made your country\n( India ) proud", Screen);
		Run("tap 240 523");
		Assert.Contains("[scene] MainMenu", Printed.Substring(Printed.IndexOf("[scene] MainGame")));
		Assert.Contains("texture Level/choose1", Screen);
		Play(1);
		GameModel._GameState = GameModel.GameState.GameStateCompleted;
		Run("wait 0.1");
		// On the second completion the 30 carries over and the submit popup is not drawn; 100×50
		// is the placeholder texture's size.
		Assert.Contains("label <color=White>SCORE:   30</color>", Screen);
		Assert.Contains("texture GameCompleted/1 (190, 241, 100, 50)", Screen);
		Assert.DoesNotContain("_TexturePopup", Screen);
	}

	[Fact]
	public void ScoreScreen_LeaderFlagTimeBoardsAndMore()
	{
		Posted(1, "Ann_Lee", "India", 50);
		Posted(1, "Bo", "Kenya", 40);
		Posted(2, "Cy", "Japan", 30);
		Saved("BestScore1", 20);
		Start();
		ToMenu();
		Run("tap 240 390");
		// The posted name "Ann_Lee" is shown as "Ann Lee"; the leader's row and the saved best of
		// 20 are drawn in gold.
		Assert.Contains("label <color=Gold>Ann Lee</color>", Screen);
		Assert.Contains("label <color=Gold>India</color>", Screen);
		Assert.Contains("label <color=Gold>50</color>", Screen);
		Assert.Contains("label <color=Gold>20</color>", Screen);
		Assert.Contains("texture India.png (350, 270, 84, 84)", Screen);
		// The tap at 430 30 switches boards, bringing up board 2's leader; the tap at 50 30 goes
		// back, and 240 476 picks the second row, Bo, drawn white, with his flag.
		Run("tap 430 30", "tap 240 185", "wait 0.5");
		Assert.Contains("label <color=Gold>Cy</color>", Screen);
		Run("tap 50 30", "wait 0.5", "tap 240 476");
		Assert.Contains("label <color=White>Bo</color>", Screen);
		Assert.Contains("texture Kenya.png", Screen);
		Run("back", "back");
		Assert.Contains("texture menu/1", Screen);
	}

	[Fact]
	public void Ads_BannersPerScreenAndTheExitAd()
	{
		Start("1");
		Run("wait 3.5", "back", "wait 1.5");
		ToMenu();
		// With ads on, the menu's last log line is the top banner being shown; opening the picker
		// swaps it for a bottom banner.
		Assert.EndsWith("[ad] banner top (YOUR_BANNER_AD_UNIT_ID) shown", Printed.TrimEnd());
		Run("tap 240 270");
		Assert.Contains("banner top (YOUR_BANNER_AD_UNIT_ID) hidden\n[ad] banner bottom (YOUR_BANNER_AD_UNIT_ID) shown", Printed);
		Run("back", "back");
		// Leaving the menu with Back first goes to the advert scene and its interstitial; only the
		// next Back quits.
		Assert.Contains("[ad] interstitial open", Printed.Substring(Printed.LastIndexOf("[scene] AddvertismentScene")));
		Assert.False(Engine.HasQuit);
		Run("back");
		Assert.True(Engine.HasQuit);
	}

	[Theory]
	[InlineData("0", "ad")]
	[InlineData("1", "full")]
	public void Ads_NoneWhenOffOrFullVersion(string config, string applicationCode)
	{
		Start(config, applicationCode);
		ToMenu();
		Play(1);
		Run("back", "back", "back", "back");
		Assert.DoesNotContain("[ad]", Printed);
		Assert.DoesNotContain("AddvertismentScene", Printed);
		// The "result length" line is printed only by the build whose code is not "full".
		Assert.Equal(applicationCode != "full", Printed.Contains("result length"));
		Assert.True(Engine.HasQuit);
	}
}
