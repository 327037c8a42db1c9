// Stand-in for the Unity engine's built-in components and assets (Renderer, Collider, Rigidbody,
// AudioSource, GUIText, Camera, Texture2D, TextAsset, AudioClip, Resources, Physics). Sounds are
// printed, as a device would play them; art is a blank placeholder. The engine is not on this machine.
using System;

namespace UnityEngine
{
	public class Material
	{
		public Texture2D mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();

		internal override Component CloneFor()
		{
			var clone = (Renderer)base.CloneFor();
			clone.material = new Material { mainTexture = material.mainTexture };
			return clone;
		}
	}

	/// <summary>A box centred on the object's position.</summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
	}

	public class AudioClip
	{
		public string name { get; }
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		private bool _playing;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }

		public void Play()
		{
			if (_playing) Stop();
			_playing = true;
			Engine.Print("sound", "playing " + clip?.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (!_playing) return;
			_playing = false;
			Engine.Print("sound", "stopped " + clip?.name);
		}

		public void PlayOneShot(AudioClip clip, float volume) => Engine.Print("sound", "played " + clip?.name);
	}

	public class GUIText : Component
	{
		public int fontSize { get; set; }
	}

	public class Camera : Component
	{
		public Color backgroundColor { get; set; }
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Texture2D : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class TextAsset
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		/// <summary>The art is missing: a blank placeholder texture named after the path.</summary>
		public static Object Load(string path, Type type) => new Texture2D(100, 50) { name = path };
	}
}
