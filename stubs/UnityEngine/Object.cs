// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): only what the game's scripts call. The engine is not on this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Marks a private field that a scene file fills.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			// Destruction is immediate here: a component leaves GetComponent at once and an object
			// is marked destroyed at once, whereas Unity destroys at the end of the current frame.
			if (obj is GameObject go) Engine.DestroyObject(go);
			else if (obj is Component c && c.gameObject != null) c.gameObject.components.Remove(c);
			if (obj != null) obj.destroyed = true;
		}

		/// <summary>A clone of the prefab with its components' serialized and public fields; it starts like any new object.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
			clone.transform.position = original.transform.position;
			clone.transform.rotation = original.transform.rotation;
			foreach (var c in original.components)
			{
				if (c is Transform) continue;
				clone.Attach(c.CloneFor());
			}
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.AddObject(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Inactive objects are found too, while Unity returns only active ones.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.Objects.FirstOrDefault(o => o.tag == tag && !o.destroyed);

		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;
		public GUIText guiText => gameObject.guiText;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal virtual Component CloneFor() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void StopAllCoroutines() => Engine.StopCoroutines(this);

		/// <summary>A new instance (its own field initializers), then the serialized and public fields of the original.</summary>
		internal override Component CloneFor()
		{
			var clone = (MonoBehaviour)Activator.CreateInstance(GetType());
			for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// References are copied as they are, so a field that points into the prefab
					// still points at the prefab's parts, whereas Unity redirects it to the
					// clone's.
					if (f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(clone, f.GetValue(this));
				}
			}
			clone.enabled = enabled;
			return clone;
		}
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		/// <summary>Rotates by Euler angles in local space.</summary>
		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
	}
}
