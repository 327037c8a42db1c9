// Stand-in for the Unity engine's input, screen and time (Input, Touch, Screen, Time): the host
// hands in each frame's touch and Back key. The engine and the phone are not on this machine.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		/// <summary>Pixels from the bottom-left of the screen.</summary>
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
	}

	public static class Input
	{
		internal static Touch? touch;
		internal static bool escape;

		public static int touchCount => touch.HasValue ? 1 : 0;
		public static Touch GetTouch(int index) => touch.Value;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 480;
		public static int height { get; internal set; } = 800;
	}

	public static class Time
	{
		/// <summary>Game time in seconds since the start.</summary>
		public static float time { get; internal set; }
		public static float deltaTime => Engine.Step;
	}
}
