// Stand-in for the Unity engine's application services (Application, Debug, PlayerPrefs, SystemInfo,
// AndroidJavaObject, AndroidJavaClass, TouchScreenKeyboard, WWW, coroutine yields). What a device would
// show is printed.
// The engine and the phone are not on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Carried out at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;

		public static void OpenURL(string url) => Engine.Print("url", "opened " + url);

		public static void Quit()
		{
			Engine.Print("app", "quits");
			Engine.HasQuit = true;
		}
	}

	public static class Debug
	{
		/// <summary>Control characters (a binary reply logged as text) are printed as '?'.</summary>
		public static void Log(object message) =>
			Engine.Print("log", new string((message?.ToString() ?? "").Select(c => char.IsControl(c) && c != '\n' ? '?' : c).ToArray()));
	}

	/// <summary>Kept in a file, so that the next start sees what the last one saved, as on the device.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> _Values;
		internal static string path = "playerprefs.json";

		private static Dictionary<string, string> Values => _Values ??= File.Exists(path)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
			: new Dictionary<string, string>();

		internal static void Reload() => _Values = null;

		private static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(Values));
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetString(string key, string value) => Set(key, value);
	}

	/// <summary>This machine's.</summary>
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier =>
			File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
		public static string deviceModel => RuntimeInformation.OSArchitecture.ToString();
		public static string deviceName => Environment.MachineName;
		public static string operatingSystem => RuntimeInformation.OSDescription;
	}

	/// <summary>The phone is not here: the activity and its phone service answer for this machine. As on a
	/// device, a system service is got from the activity, not made directly.</summary>
	public class AndroidJavaObject
	{
		private readonly string _Class;

		internal AndroidJavaObject(string className) { _Class = className; }

		public T Call<T>(string methodName, params object[] args) => (T)(methodName == "getSystemService" && _Class == "activity" && "phone".Equals(args[0])
			? new AndroidJavaObject("android.telephony.TelephonyManager")
			: methodName == "getDeviceId" && _Class == "android.telephony.TelephonyManager" ? SystemInfo.deviceUniqueIdentifier : (object)default(T));
	}

	/// <summary>UnityPlayer, whose currentActivity is the one static read.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) => (T)(object)(fieldName == "currentActivity" ? new AndroidJavaObject("activity") : null);
	}

	/// <summary>The on-screen keyboard; the host types into the open one, which then closes.</summary>
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard open;
		public string text { get; internal set; }
		public bool active { get; internal set; }

		public static TouchScreenKeyboard Open(string text)
		{
			Engine.Print("keyboard", "open");
			return open = new TouchScreenKeyboard { text = text, active = true };
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal object waitingFor;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	/// <summary>A GET through HttpClient, which honours http_proxy.</summary>
	public class WWW : IDisposable
	{
		private static readonly HttpClient _Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task<(byte[] body, string error)> _Request;

		public WWW(string url)
		{
			this.url = url;
			_Request = Get(url);
		}

		private static async Task<(byte[], string)> Get(string url)
		{
			try
			{
				using var response = await _Client.GetAsync(url);
				var body = await response.Content.ReadAsByteArrayAsync();
				return response.IsSuccessStatusCode ? (body, null) : (body, (int)response.StatusCode + " " + response.ReasonPhrase);
			}
			catch (Exception e)
			{
				return (Array.Empty<byte>(), e.Message);
			}
		}

		internal void Wait() => _Request.Wait();

		public string url { get; }
		public bool isDone => _Request.IsCompleted;
		public string error => _Request.Result.error;
		public string text => System.Text.Encoding.UTF8.GetString(_Request.Result.body);

		/// <summary>A texture of the image's size, read from its PNG header.</summary>
		public Texture2D texture
		{
			get
			{
				var b = _Request.Result.body;
				int Be(int i) => b.Length >= i + 4 ? b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3] : 8;
				return new Texture2D(Be(16), Be(20)) { name = Path.GetFileName(new Uri(url).AbsolutePath) };
			}
		}

		/// <summary>The texture takes the image's size; its name tells which image it holds.</summary>
		public void LoadImageIntoTexture(Texture2D tex)
		{
			var t = texture;
			(tex.name, tex.width, tex.height) = (t.name, t.width, t.height);
		}

		public void Dispose() { }
	}
}
