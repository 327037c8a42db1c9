// Stand-in for the Unity engine's player loop, the part a host program drives: scenes registered by
// name and built in code, frames of a fixed 0.02 s step (Start, FixedUpdate, physics, Update,
// coroutines, OnGUI, then any LoadLevel), input handed in per frame, and what the device would show
// printed. The engine is not on this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		private static readonly List<Coroutine> _Coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, Action> _Scenes = new Dictionary<string, Action>();
		private static HashSet<(Collider, Collider)> _Touching = new HashSet<(Collider, Collider)>();
		private static readonly Dictionary<(Type, string), MethodInfo> _Methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingLevel;

		public static int Frame { get; private set; }
		public static bool HasQuit { get; internal set; }
		/// <summary>What the last frame drew: each texture by name with its rect, each label's text.</summary>
		public static IReadOnlyList<string> Screen => GUI.draws;

		/// <summary>A fresh start: no objects, game time 0, PlayerPrefs read from the given file.</summary>
		public static void Reset(string playerPrefsFile)
		{
			Objects.Clear();
			_Coroutines.Clear();
			_Touching.Clear();
			Frame = 0;
			Time.time = 0;
			HasQuit = false;
			pendingLevel = null;
			Input.touch = null;
			Input.escape = false;
			TouchScreenKeyboard.open = null;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			GUI.NewFrame();
			PlayerPrefs.path = playerPrefsFile;
			PlayerPrefs.Reload();
		}

		public static void RegisterScene(string name, Action build) => _Scenes[name] = build;

		/// <summary>The scene's objects go and the named scene is built.</summary>
		public static void LoadScene(string name)
		{
			pendingLevel = null;
			foreach (var o in Objects.ToList()) DestroyObject(o);
			Objects.Clear();
			_Coroutines.Clear();
			_Touching.Clear();
			Print("scene", name);
			_Scenes[name]();
		}

		/// <summary>Takes an object out of the scene, to serve as a prefab for Object.Instantiate.</summary>
		public static GameObject AsPrefab(GameObject go)
		{
			Objects.Remove(go);
			return go;
		}

		/// <summary>One frame. The touch's position is in pixels from the bottom-left; back is the Back key.</summary>
		public static void RunFrame(Touch? touch = null, bool back = false)
		{
			Input.touch = touch;
			Input.escape = back;
			Time.time = Frame * Step;

			foreach (var b in Live().Where(b => !b.started).ToList())
			{
				if (!Alive(b)) continue;
				b.started = true;
				Call(b, "Start");
			}
			Send("FixedUpdate");
			StepPhysics();
			Send("Update");
			StepCoroutines();
			GUI.NewFrame();
			Send("OnGUI");

			if (pendingLevel != null && !HasQuit) LoadScene(pendingLevel);
			Objects.RemoveAll(o => o.destroyed);
			Input.touch = null;
			Input.escape = false;
			Frame++;
		}

		/// <summary>OnApplicationPause on every script.</summary>
		public static void Pause(bool paused) => Send("OnApplicationPause", paused);

		/// <summary>Types into the open on-screen keyboard, which then closes; false when none is open.</summary>
		public static bool Type(string text)
		{
			var k = TouchScreenKeyboard.open;
			if (k == null || !k.active) return false;
			k.text = text;
			k.active = false;
			Print("keyboard", "typed " + text);
			return true;
		}

		internal static void Print(string what, string text) => Console.WriteLine("[" + what + "] " + text);

		internal static void AddObject(GameObject go) => Objects.Add(go);

		internal static void DestroyObject(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			foreach (var a in go.components.OfType<AudioSource>()) a.Stop();
		}

		private static bool Alive(Component c) =>
			!c.destroyed && c.gameObject != null && !c.gameObject.destroyed && c.gameObject.activeSelf && (!(c is Behaviour b) || b.enabled);

		private static List<MonoBehaviour> Live() =>
			Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).Where(Alive).ToList();

		private static void Send(string method, params object[] args)
		{
			foreach (var b in Live())
			{
				if (b.started && Alive(b)) Call(b, method, args);
			}
		}

		private static void Call(MonoBehaviour b, string method, params object[] args)
		{
			var key = (b.GetType(), method);
			if (!_Methods.TryGetValue(key, out var m))
			{
				m = _Methods[key] = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (m == null) return;
			var p = new object[m.GetParameters().Length];
			Array.Copy(args, p, Math.Min(args.Length, p.Length));
			try
			{
				m.Invoke(b, p);
			}
			catch (TargetInvocationException e)
			{
				Print("error", b.GetType().Name + "." + method + ": " + e.InnerException);
			}
		}

		/// <summary>Non-kinematic bodies move by velocity and gravity; box colliders that begin to overlap get OnCollisionEnter.</summary>
		private static void StepPhysics()
		{
			var live = Objects.Where(o => !o.destroyed && o.activeSelf).ToList();
			foreach (var o in live)
			{
				var rb = o.rigidbody;
				if (rb == null || rb.isKinematic) continue;
				rb.velocity += Physics.gravity * Step;
				o.transform.position += rb.velocity * Step;
				var turn = rb.angularVelocity * (Step * Mathf.Rad2Deg);
				o.transform.rotation = Quaternion.Euler(turn.x, turn.y, turn.z) * o.transform.rotation;
			}

			var colliders = live.Select(o => o.collider).Where(c => c != null && c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var (a, b) = (colliders[i], colliders[j]);
					if (Moving(a) || Moving(b))
					{
						if (Overlap(a, b)) now.Add((a, b));
					}
				}
			}
			foreach (var (a, b) in now.Where(p => !_Touching.Contains(p)).ToList())
			{
				foreach (var s in a.gameObject.components.Concat(b.gameObject.components).OfType<MonoBehaviour>().ToList())
				{
					if (s.started && Alive(s)) Call(s, "OnCollisionEnter");
				}
			}
			_Touching = now;
		}

		private static bool Moving(Collider c) => c.rigidbody != null && !c.rigidbody.isKinematic;

		private static bool Overlap(Collider a, Collider b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position;
			return Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x
				&& Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y
				&& Math.Abs(pa.z - pb.z) * 2 < a.size.z + b.size.z;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			Advance(co);
			if (!co.done) _Coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in _Coroutines.Where(c => c.owner == owner)) co.done = true;
		}

		/// <summary>Runs the coroutine to its next yield; it resumes on a later frame.</summary>
		private static void Advance(Coroutine co)
		{
			co.frame = Frame;
			if (!co.routine.MoveNext())
			{
				co.done = true;
				return;
			}
			co.waitingFor = co.routine.Current;
			if (co.waitingFor is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}

		private static void StepCoroutines()
		{
			foreach (var co in _Coroutines.ToList())
			{
				if (co.done || co.frame == Frame) continue;
				if (!Alive(co.owner)) continue;
				var ready = co.waitingFor switch
				{
					WaitForSeconds _ => Time.time >= co.resumeAt - 0.0001f,
					WWW www => Wait(www),
					Coroutine other => other.done,
					_ => true,
				};
				if (ready) Advance(co);
			}
			_Coroutines.RemoveAll(c => c.done || c.owner.destroyed || c.owner.gameObject.destroyed);
		}

		/// <summary>The request is waited for here, so a reply always lands on the next frame.</summary>
		private static bool Wait(WWW www)
		{
			www.Wait();
			return true;
		}
	}
}
