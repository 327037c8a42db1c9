// The host's part that a scene file would hold: the four scenes built in code, with the game's own
// scripts as components and their serialized values. Art is a blank placeholder named after its field.
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>InitializeAddHandler's _ApplicationCode: anything but "full" is the ad version.</summary>
	public static string ApplicationCode = "ad";

	/// <summary>
	/// Maps each scene name to the method that builds it. Host.Start calls this before Engine.Reset
	/// and LoadScene("Splash"), so the first scene can be found by name.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("AddvertismentScene", Addvertisment);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("MainGame", MainGame);
	}

	private static void Splash()
	{
		var main = new GameObject("Main");
		Add<SplashScene>(main, "_TextureBg", Tex("_TextureBg"));
		// The values come as alternating name and value pairs. ApplicationCode is read when Splash
		// is built, not when Register runs.
		Add<InitializeAddHandler>(main, "_ApplicationCode", ApplicationCode, "_PackageName", "com.example.3DBasketball",
			"_ProductName", "3DBasketball", "_BlockPageName", "basketball3d");
	}

	private static void Addvertisment()
	{
		Camera();
		Add<LoadingScriptOnAdd>(new GameObject("Loading"), "_TextGui", Text(), "_TextureBg", Tex("_TextureBg"));
	}

	private static void MainMenu()
	{
		var camera = Camera();
		camera.transform.position = new Vector3(0, 1, -5);
		Add<CameraController>(camera, "_HorizontalDistance", 0.05f, "_VerticalDistance", 1f, "_SpeedX", 0.01f, "_SpeedRotation", 0.05f);
		Add<SoundPopup>(camera, "_TexturePopup", Tex("_TexturePopup", 400, 300), "_mainMenuBg", Tex("_mainMenuBg"));
		Add<MainMenu>(camera, "_mainMenuBg", Tex("_mainMenuBg"), "_AboutBg", Tex("_AboutBg"), "_HelpBg", Tex("_HelpBg"),
			"_TextureTitle", Tex("_TextureTitle", 400, 150));
		// The six menu balls sit at x = i - 2.5, so Ball1 is at -2.5 and Ball6 at 2.5, centred on
		// the camera's x of 0.
		var balls = new GameObject[6];
		for (int i = 0; i < balls.Length; i++)
		{
			balls[i] = Thing("Ball" + (i + 1), new Vector3(i - 2.5f, 0, 0));
			// A kinematic Rigidbody is not moved by physics, so the menu balls stay where the menu
			// script puts them.
			balls[i].AddComponent<Rigidbody>().isKinematic = true;
		}
		// _Ball takes the whole GameObject[] as one value, so that field's type must accept an
		// array.
		Add<LevelSelection>(camera, "_Court", Thing("Court", new Vector3(0, -2, 8)), "_Goal", Thing("Goal", new Vector3(0, 2, 10)),
			"_Board", Thing("Board", new Vector3(0, 3, 11)), "_BallSelected", Thing("BallSelected", new Vector3(0, 0, 0)), "_Ball", balls,
			"_ObjectTextureBg", Thing("TextureBg", new Vector3(0, 0, 20)), "_TextureArrow", Tex("_TextureArrow", 40, 40),
			"_TextureDot", Tex("_TextureDot", 20, 20), "_TextureSoundDot", Tex("_TextureSoundDot", 20, 20), "_TextureBlackBg", Tex("_TextureBlackBg"));
		Add<ScoreScene>(camera, "_MainBg", Tex("_MainBg"), "_PopupBg", Tex("_PopupBg"), "_TextureThumbnail", Tex("_TextureThumbnail", 40, 30),
			"_guiSKin", new GUISkin());
		Add<LoadingScreen>(camera, "_TextGui", Text(), "_TextureBg", Tex("_TextureBg"));
		camera.AddComponent<BannerAddImp>();
		AudioPlayer();
	}

	private static void MainGame()
	{
		var camera = Camera();
		camera.AddComponent<AudioSource>();
		Add<GameCameraController>(camera, "_HorizontalDistance", 0.05f, "_VerticalDistance", 1f, "_SpeedX", 0.01f, "_SpeedRotation", 0.05f);
		// Ball() builds a separate ball object here, which is handed to Engine.AsPrefab for
		// _BallObject. The Ball() call further down builds the ball that stands in the scene.
		Add<PlayingGame>(camera, "_TexureScoreStrip", Tex("_TexureScoreStrip", 480, 60), "_TexureGameOver", Tex("_TexureGameOver", 300, 150),
			"_TextureTimeUp", Tex("_TextureTimeUp", 300, 150), "_TextureGoal", Tex("_TextureGoal", 400, 200),
			"_BallObject", Engine.AsPrefab(Ball()), "_SoundOver", new AudioClip("_SoundOver"));
		Add<ResumeGui>(camera, "_TextureBg", Tex("_TextureBg"), "_TextureBlackBg", Tex("_TextureBlackBg"));
		Add<GameCompletGui>(camera, "_TextureBg", Tex("_TextureBg"), "_TextureTimeBg", Tex("_TextureTimeBg"), "_TextureGoalBg", Tex("_TextureGoalBg"),
			"_GuiSKin", new GUISkin(), "_TextureBlackBg", Tex("_TextureBlackBg"));
		// Read each time MainGame is built, from Data beside the program. File.ReadAllText throws
		// if the file or the folder is missing, so the scene cannot be built without it.
		var countries = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", "Countries.txt"));
		Add<SubmitScore>(camera, "_TextAsset", new TextAsset(countries), "_GuiSkin", new GUISkin(), "_TextureBg", Tex("_TextureBg"),
			"_TexturePopup", Tex("_TexturePopup", 440, 500), "_TextureFlagThumb", Tex("_TextureFlagThumb", 90, 70),
			"_TextureAlertPopup", Tex("_TextureAlertPopup", 400, 300));
		camera.AddComponent<BannerAddImp>();
		camera.AddComponent<AddFullFrame>();
		Add<LoadingProgress>(camera, "_GuiSkin", new GUISkin());
		AudioPlayer();
		Ball();

		// The net moves with its score trigger; the rim is the post whose collider a score turns off.
		var rim = Thing("Rim", new Vector3(0, 2.3f, 10));
		rim.AddComponent<Collider>().size = new Vector3(1.6f, 0.1f, 1.6f);
		var net = Thing("Net", new Vector3(0, 2, 10));
		net.AddComponent<Collider>().size = new Vector3(1.5f, 0.5f, 1.5f);
		net.AddComponent<AudioSource>();
		Add<NetMovement>(net, "_HorizontalDistance", 0.5f, "_VerticalDistance", 0.3f, "_SpeedX", 0.005f);
		Add<BallInPost>(net, "_GoalPost", rim, "_SoundNet", new AudioClip("_SoundNet"));
		Add<ColliderScript>(Thing("Block", new Vector3(0, 4, 12)), "_HorizontalDistance", 1f, "_VerticalDistance", 0.5f, "_SpeedX", 0.01f);
		Add<Stand>(Thing("StandLeft", new Vector3(-6, 0, 14)));
		Add<Stand>(Thing("StandRight", new Vector3(6, 0, 14)));
	}

	/// <summary>The ball: a straight upward swipe from it scores at each far setting, a wide sideways one misses.</summary>
	private static GameObject Ball()
	{
		var ball = Thing("Ball", new Vector3(0, -1, 2));
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		ball.AddComponent<AudioSource>();
		Add<BallMovement>(ball, "_Speed_Z", 6f, "_Speed_Y", 10f, "_SoundBall", new AudioClip("_SoundBall"), "_SounOver", new AudioClip("_SounOver"));
		return ball;
	}

	private static GameObject Camera()
	{
		// Unity's Camera.main looks up the object tagged "MainCamera".
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		return camera;
	}

	private static void AudioPlayer()
	{
		// The tag is how scripts find this object. The three clips are tracks 1 to 3 for
		// AudioPlayer, which indexes them with _SoundSelected - 1.
		var player = new GameObject("AudioPlayer") { tag = "AudioPlayer" };
		player.AddComponent<AudioSource>();
		Add<AudioPlayer>(player, "_SoundTrack", new[] { new AudioClip("music1"), new AudioClip("music2"), new AudioClip("music3") });
	}

	private static GameObject Text()
	{
		var text = new GameObject("Text");
		text.AddComponent<GUIText>();
		return text;
	}

	/// <summary>A shown object: a transform and a renderer.</summary>
	private static GameObject Thing(string name, Vector3 position)
	{
		var thing = new GameObject(name);
		thing.transform.position = position;
		thing.AddComponent<Renderer>();
		return thing;
	}

	/// <summary>
	/// The default 480x800 is the whole layout the scripts scale from, so a background given no
	/// size fills the screen.
	/// </summary>
	private static Texture2D Tex(string field, int width = 480, int height = 800) => new Texture2D(width, height) { name = field };

	/// <summary>Adds the script and fills its serialized fields from name, value pairs.</summary>
	private static T Add<T>(GameObject go, params object[] fields) where T : MonoBehaviour, new()
	{
		// Each field name is looked up on T itself. A private field declared only on a base class
		// is not found by typeof(T).GetField, and a misspelt name gives null and then a
		// NullReferenceException.
		var script = go.AddComponent<T>();
		// Pairs are read two at a time. An odd count makes fields[i + 1] run past the end of the
		// array.
		for (int i = 0; i < fields.Length; i += 2)
		{
			// SetValue throws if the boxed value does not fit the field's type. For example, 1 (an
			// int) for a float field fails where 1f works.
			typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
		}
		return script;
	}
}
