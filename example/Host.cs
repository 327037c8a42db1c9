// The host's part that the engine and the phone would do: it starts the first scene, runs frames and
// carries out typed commands, one a line:
//   tap X Y | swipe X1 Y1 X2 Y2 (pixels from the top-left of the 480x800 screen) | back | type TEXT |
//   wait S (seconds of game time) | pause | resume | screen (what the last frame drew)
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;

public static class Host
{
	/// <summary>Frames run after each command: half a second of game time.</summary>
	public const int FramesAfterCommand = 25;

	public static void Start(string playerPrefsFile)
	{
		Scenes.Register();
		Engine.Reset(playerPrefsFile);
		Engine.LoadScene("Splash");
	}

	/// <summary>Carries out one typed command; false when the line can't be read.</summary>
	public static bool Run(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		var n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
		bool Numbers(int count) => n.Length == count && !n.Any(float.IsNaN);
		switch (words[0])
		{
			case "tap" when Numbers(2):
				Touch(TouchPhase.Began, n[0], n[1]);
				Touch(TouchPhase.Ended, n[0], n[1]);
				break;
			case "swipe" when Numbers(4):
				Touch(TouchPhase.Began, n[0], n[1]);
				for (int i = 1; i <= 5; i++)
				{
					Touch(TouchPhase.Moved, n[0] + (n[2] - n[0]) * i / 5, n[1] + (n[3] - n[1]) * i / 5, (n[2] - n[0]) / 5, (n[1] - n[3]) / 5);
				}
				Touch(TouchPhase.Ended, n[2], n[3]);
				break;
			case "back" when n.Length == 0:
				// While an interstitial is open the Back key closes the ad, as on a device.
				if (!InterstitialClient.CloseOpenAd()) Engine.RunFrame(back: true);
				break;
			case "type" when words.Length > 1:
				if (!Engine.Type(line.Trim().Substring(5).Trim())) Console.WriteLine("no keyboard is open");
				break;
			case "wait" when Numbers(1):
				Frames((int)Math.Round(n[0] / Engine.Step));
				return true;
			case "pause" when n.Length == 0:
				Engine.Pause(true);
				break;
			case "resume" when n.Length == 0:
				Engine.Pause(false);
				break;
			case "screen" when n.Length == 0:
				foreach (var draw in Engine.Screen) Console.WriteLine("  " + draw);
				return true;
			default:
				return false;
		}
		Frames(FramesAfterCommand);
		return true;
	}

	private static void Touch(TouchPhase phase, float x, float y, float dx = 0, float dy = 0)
	{
		if (Engine.HasQuit) return;
		Engine.RunFrame(new Touch
		{
			position = new Vector2(x, UnityEngine.Screen.height - y),
			phase = phase,
			deltaPosition = new Vector2(dx, dy),
			deltaTime = Engine.Step,
		});
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.HasQuit; i++) Engine.RunFrame();
	}
}
