/*
 * Parameterised tests drive the game through the shared GameTest harness. Each test resets or
 * seeds saved prefs and posted scores, starts the app, feeds scripted taps, swipes and waits, and
 * then checks static GameModel and InitializeAddHandler fields, printed log lines or the rendered
 * screen. Tests that touch the ads or the game are read right after Start and a short wait or
 * after ToMenu and Play, so each test relies on that setup order.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Theory]
	[InlineData(GameModel.PlayMode.Classic, 1, 0, 0, 60, 18)]
	[InlineData(GameModel.PlayMode.TimeAttack, 3, 0, 0, 180, 54)]
	[InlineData(GameModel.PlayMode.GoalAttack, 1, 100, 10, 100, 10)]
	public void GameModel_ResetUsesModeAndSavedTimeAndPercent(GameModel.PlayMode mode, int timeSelected, int savedTime, int savedPer, int timeLeft, int target)
	{
		// Clearing the prefs file first makes the absence of "time" and "per" mean the defaults;
		// the saved values go in only when the case gives one.
		Engine.Reset(PrefsFile);
		if (savedTime > 0) PlayerPrefs.SetInt("time", savedTime);
		if (savedPer > 0) PlayerPrefs.SetInt("per", savedPer);
		GameModel._GamePlayMode = mode;
		GameModel._TimeSelected = timeSelected;
		GameModel._TotalScore = 40;
		GameModel.ResetAllGameMemeber();
		// The first reset keeps the target and scored count equal: Classic with 1 gives 60 seconds
		// and 18, TimeAttack with 3 gives 180 and 54, and GoalAttack with saved 100 and 10 uses
		// those values. The score of 40 set above must drop to 0.
		Assert.Equal((3, 0, timeLeft, target, target), (GameModel._BallLeft, GameModel._TotalScore, GameModel._GameTimeLeft, GameModel._BallScoreTarget, GameModel._BallScored));

		GameModel.ResetAgainGame();
		// ResetAgainGame is expected to add 5 seconds and 1 percent each time. With nothing saved,
		// time is 65 and percent 31, so the target is 65*31/100 = 20 after integer division. With
		// 100 and 10 saved, it is 105*11/100 = 11.
		var time = (savedTime > 0 ? savedTime : 60) + 5;
		var per = (savedPer > 0 ? savedPer : 30) + 1;
		Assert.Equal((time, time * per / 100), (GameModel._GameTimeLeft, GameModel._BallScoreTarget));
		// The raised values must also be written back to the prefs, so the next reset grows from
		// them.
		Assert.Equal((time, per), (PlayerPrefs.GetInt("time"), PlayerPrefs.GetInt("per")));
	}

	[Theory]
	[InlineData("0", false, false, false, false, false, "YOUR_INTERSTITIAL_AD_UNIT_ID", 30, 30)]
	[InlineData("1", true, true, true, true, true, "YOUR_INTERSTITIAL_AD_UNIT_ID", 30, 30)]
	[InlineData("#fullA#bannerB", true, true, true, true, true, "fullA", 30, 30)]
	[InlineData("30_20#meta#1101_ad", false, true, true, false, true, "YOUR_INTERSTITIAL_AD_UNIT_ID", 30, 20)]
	[InlineData("45_x#meta#0000", false, true, true, true, true, "YOUR_INTERSTITIAL_AD_UNIT_ID", 45, 30)]
	[InlineData("7", true, true, true, true, true, "YOUR_INTERSTITIAL_AD_UNIT_ID", 30, 30)]
	public void AdConfig_EachFormat(string config, bool google, bool atStart, bool atMid, bool atExit, bool atBanner, string fullId, int adsDuration, int bannerDuration)
	{
		Start(config);
		// The short wait lets the startup code read the config before the fields are checked.
		Run("wait 0.1");
		Assert.Equal((google, atStart, atMid, atExit, atBanner, fullId), (InitializeAddHandler._isAddRequestFromGoogle, InitializeAddHandler.mIsAddsAtBegining,
			InitializeAddHandler.mIsAddsAtMid, InitializeAddHandler.mIsAddsAtEnd, InitializeAddHandler.mIsAddsAtBanner, InitializeAddHandler._FullScreenGoogleId));
		Assert.Equal((adsDuration, bannerDuration), (InitializeAddHandler.mAdsChangeDuration, InitializeAddHandler.mBannerAdsChangeDuration));
		// Only the config that starts with '#' replaces the banner id; every other case keeps the
		// default.
		Assert.Equal(config.StartsWith("#") ? "bannerB" : "YOUR_BANNER_AD_UNIT_ID", InitializeAddHandler._BannerAddGoogleId);
	}

	[Theory]
	[InlineData(true, InitializeAddHandler.AddPosition.Start, true, "MainMenu", "[scene] MainMenu")]
	[InlineData(true, InitializeAddHandler.AddPosition.Start, true, "", "[app] quits")]
	[InlineData(true, InitializeAddHandler.AddPosition.Exit, true, "MainMenu", "[app] quits")]
	[InlineData(false, InitializeAddHandler.AddPosition.Start, true, "MainMenu", "[scene] AddvertismentScene")]
	[InlineData(false, InitializeAddHandler.AddPosition.Start, false, "MainMenu", "[scene] MainMenu")]
	[InlineData(false, InitializeAddHandler.AddPosition.Middle, true, "MainGame", "[scene] AddvertismentScene")]
	[InlineData(false, InitializeAddHandler.AddPosition.Middle, false, "MainGame", "[scene] MainGame")]
	[InlineData(false, InitializeAddHandler.AddPosition.Exit, true, null, "[scene] AddvertismentScene")]
	[InlineData(false, InitializeAddHandler.AddPosition.Exit, false, null, "[app] quits")]
	public void StartSkipFullAdd_Routes(bool full, InitializeAddHandler.AddPosition position, bool adOn, string screen, string expected)
	{
		Start();
		Run("wait 0.1");
		InitializeAddHandler.mIsApplicationFullVersion = full;
		// All three position flags get the same value, so adOn governs whichever position the case
		// passes.
		InitializeAddHandler.mIsAddsAtBegining = InitializeAddHandler.mIsAddsAtMid = InitializeAddHandler.mIsAddsAtEnd = adOn;
		InitializeAddHandler.StartSkipFullAdd(position, screen);
		Engine.RunFrame();
		// Only the last [scene] or [app] line counts; Last throws if neither was printed, which
		// fails the test.
		Assert.EndsWith(expected, Printed.TrimEnd().Split('\n').Last(l => l.StartsWith("[scene]") || l.StartsWith("[app]")));
		// The screen argument is stored even when it is null or empty.
		Assert.Equal(screen, InitializeAddHandler._Screen);
	}

	[Theory]
	[InlineData(7, "0007", "07")]
	[InlineData(42, "0042", "42")]
	[InlineData(123, "0123", "123")]
	[InlineData(12345, "12345", "12345")]
	public void Counting_PadsToFourAndTwoDigits(int number, string four, string two)
	{
		var counting = new CountingClass();
		// Padding only adds zeros: 12345 comes back unchanged from both the four-digit and the
		// two-digit form.
		Assert.Equal(four, counting.ConvertIntToString(number));
		counting.setTextToTwoDigit(number);
		Assert.Equal(two, counting.mText);
	}

	[Theory]
	[InlineData(0, 11, "India", "Hello! \n\nBob! you have highest\n\nscore in the World.")]
	[InlineData(1, 11, "India", "Hello! \n\nBob! You are among\nthe top 10 scorers in the world :)")]
	[InlineData(10, 11, "India", "Hello! \n\nBob ,\nAnn from India\nhas highest score 50.\n Now its your turn :)")]
	[InlineData(10, 11, "Other", "Ann has highest score 50.\nNow its your turn :)")]
	public void SubmitScore_RankMessages(int better, int score, string country, string message)
	{
		// The low entry keeps the player's 11 from being alone on board 1. Better adds Ann at 50
		// and better-1 more entries at 40 above the player, so 10 gives ten higher scores.
		Posted(1, "Low", "Kenya", 1);
		if (better > 0) Posted(1, "Ann", country, 50);
		for (int i = 1; i < better; i++) Posted(1, "P" + i, "Kenya", 40);
		Start();
		ToMenu();
		Play(1);
		GameModel._TotalScore = score;
		GameModel._GameState = GameModel.GameState.GameStateCompleted;
		// The typed name "bob" must show as "Bob" in each message.
		Run("tap 240 266", "tap 416 329", "type bob", "tap 240 558");
		Assert.Contains("label <color=White>" + message + "</color>", Screen);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("Server busy<br/>")]
	public void SubmitScore_ConnectionFailureMessage(string reply)
	{
		Start();
		ToMenu();
		Play(1);
		var submit = Camera.main.GetComponent<SubmitScore>();
		// The private ShowingMsg is reached by reflection. A null reply and a server text reply
		// must both leave the same alert.
		typeof(SubmitScore).GetMethod("ShowingMsg", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(submit, new object[] { reply });
		Assert.Equal("Unable to establish connection.\n\n Please try again!",
			typeof(SubmitScore).GetField("_AlertMessege", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(submit));
	}

	[Theory]
	[InlineData("swipe 132 475 300 700", GameModel.GameScene.SoundPopup)]
	[InlineData("swipe 300 700 132 475", GameModel.GameScene.SoundPopup)]
	[InlineData("swipe 132 475 140 480", GameModel.GameScene.Menu)]
	public void GuiButton_FiresOnlyWhenPressedAndReleasedInside(string touch, GameModel.GameScene scene)
	{
		Start();
		// The scene is read after the whole swipe, so only its end result is compared.
		Run("wait 3.5", touch);
		Assert.Equal(scene, GameModel._GameScene);
	}

	[Theory]
	[InlineData("swipe 240 700 240 695", false)]
	[InlineData("swipe 240 700 240 750", false)]
	[InlineData("swipe 240 700 255 700", false)]
	[InlineData("swipe 240 700 240 680", true)]
	public void Throw_NeedsMovementAndAnUpwardEnd(string swipe, bool thrown)
	{
		Start();
		ToMenu();
		Play(1);
		Run(swipe);
		// A throw counts only if a cloned ball exists. Here only the 20-pixel upward swipe
		// qualifies; 5 up, 50 down and 15 sideways do not.
		Assert.Equal(thrown, Engine.Objects.Any(o => o.name == "Ball(Clone)"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void Throw_StraightUpScoresAndWideMissesAtEachFarSetting(int far)
	{
		Saved("far", far);
		Start();
		ToMenu();
		Play(1);
		// One straight throw and two wide ones, each followed by a wait, use two of the three
		// balls and must leave a score of exactly 10.
		Run("swipe 240 700 240 400", "wait 2", "swipe 240 700 20 450", "wait 2.5", "swipe 240 700 460 450", "wait 3");
		Assert.Equal((10, 1), (GameModel._TotalScore, GameModel._BallLeft));
	}

	[Theory]
	[InlineData("back", true, false)]
	[InlineData("tap 348 475", false, false)]
	[InlineData("tap 132 475", false, true)]
	public void RateUs_BackGoesToMenuButtonsCloseThePopup(string action, bool menu, bool opened)
	{
		Saved("rate", 3);
		Start();
		Run("wait 3.5", "tap 376 475", action);
		Assert.DoesNotContain("texture Rateus/popup", Screen);
		Assert.Equal(menu, GameModel._GameScene == GameModel.GameScene.Menu);
		Assert.Equal(opened, Printed.Contains("[url] opened market://details?id=com.example.3DBasketball"));
		// Every action on the popup resets the saved rate count from 3 to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("rate"));
	}

	[Fact]
	public void LevelPicker_SoundOffStopsMusicAndKeepsTheSavedTrack()
	{
		Start();
		ToMenu();
		Run("tap 240 270", "tap 115 377", "tap 230 530", "tap 230 650");
		Assert.EndsWith("[sound] stopped music2", Printed.TrimEnd());
		Assert.False(GameModel._isSoundEnabled);
		// Sound is off in memory, but the saved track number 2 stays.
		Assert.Equal(2, PlayerPrefs.GetInt("sound"));
		Run("tap 240 187");
		// The last tap must leave the far count at 2 with zoom off.
		Assert.Equal((2, false), (GameModel._CameraFarCount, GameModel._isCameraZoom));
	}

	[Fact]
	public void Completion_AfterTimeAttackAsksTheTimeBoard()
	{
		Posted(2, "Bert", "Kenya", 90);
		Posted(4, "Dora", "Japan", 70);
		Start();
		ToMenu();
		Run("tap 240 270", "tap 143 555", "tap 240 242", "wait 1.5");
		GameModel._GameTimeLeft = 2;
		// With 2 seconds left, the 7-second wait runs the timer out. The label then shows Dora
		// from board 4, not Bert from board 2.
		Run("wait 7");
		Assert.Contains("label <color=White>NAME:   Dora</color>", Screen);
	}
}
