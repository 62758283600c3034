// A plain stand-in for the Unity engine (UnityEngine): objects, components, transforms and the life cycle Unity runs
// them through, with no rendering and no sound. Host is the engine's own side: it loads a scene, registers assets and
// runs one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastid;
		[NonSerialized] readonly int id = ++lastid;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string _name = "";
		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => id;
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => id;
		public override string ToString() => name;
		public static Object Instantiate(Object original) => Host.instantiate(original);
		public static void Destroy(Object o, float t = 0) => Host.destroy(o, t);
		public static void DontDestroyOnLoad(Object o) => Host.kept.Add(o as GameObject ?? ((Component)o).gameObject);
		public static T[] FindObjectsOfType<T>() => Host.all.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool asset;
		[NonSerialized] internal bool active = true;
		[NonSerialized] readonly Transform _transform;
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			attach(_transform);
			Host.all.Add(this);
		}
		public Transform transform => _transform;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.refresh(this);
		}
		internal void attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(t, true);
			attach(c);
			Host.refresh(this);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			collect(list, includeInactive);
			return list.ToArray();
		}
		void collect<T>(List<T> list, bool inactive)
		{
			if (!active && !inactive) return;
			list.AddRange(components.OfType<T>());
			foreach (Transform c in transform.children) c.gameObject.collect(list, inactive);
		}
		/// <summary>
		/// The whole name is compared as it is, so a path with '/' matches nothing here, unlike
		/// Unity, which follows such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public void SendMessage(string method) => Host.send(this, method, false);
		public void SendMessageUpwards(string method) => Host.send(this, method, true);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(string type) => go.GetComponent(type);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessageUpwards(string method) => go.SendMessageUpwards(method);
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Host.refresh(go);
			}
		}
		public bool isActiveAndEnabled => _enabled && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, onenabled, started;
		public Coroutine StartCoroutine(IEnumerator routine) => Host.startcoroutine(this, routine);
		public Coroutine StartCoroutine(string method) => StartCoroutine((IEnumerator)Host.method(GetType(), method, 0).Invoke(this, null));
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Transform parent { get => _parent; set => SetParent(value); }
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
			}
			Host.refresh(gameObject);
		}
		static float div(float a, float b) => b == 0 ? 0 : a / b;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 lossyScale => _parent == null ? ls : Vector3.Scale(_parent.lossyScale, ls);
		public Vector3 position
		{
			get => _parent == null ? lp : _parent.TransformPoint(lp);
			set => lp = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent == null ? lr : _parent.rotation * lr;
			set => lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lp + lr * Vector3.Scale(ls, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(div(v.x, ls.x), div(v.y, ls.y), div(v.z, ls.z));
		}
		public void Translate(Vector3 v) => position += rotation * v;
		public void Rotate(Vector3 euler) => lr = lr * Quaternion.Euler(euler);
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed sixtieth of a second, scaled by timeScale, unlike Unity, which
		/// measures how long each frame really took.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
		public static float unscaledDeltaTime => 1 / 60f;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		static bool now, before;
		internal static void step()
		{
			before = now;
			now = Host.mouse;
		}
		/// <summary>
		/// Only button 0 is tracked, so any other button always reads as up, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && now;
		public static bool GetMouseButtonDown(int button) => button == 0 && now && !before;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed here, while Unity reports the real window.
		/// </summary>
		public static int width => 1136;
		public static int height => 640;
	}

	public static class Application
	{
		/// <summary>
		/// Quitting only sets a flag on the host, and OpenURL only records the link, while Unity
		/// closes the player and opens the link.
		/// </summary>
		public static void Quit() => Host.quit = true;
		public static void OpenURL(string url) => Host.urls.Add(url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("error: " + message);
		public static void LogException(Exception e)
		{
			Host.errors.Add(e);
			Console.WriteLine("exception: " + e);
		}
		/// <summary>
		/// This only prints a line, while Unity pauses the editor.
		/// </summary>
		public static void Break() => Console.WriteLine("Debug.Break");
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Preferences live only in memory for the run, and Save does nothing, unlike Unity, which
		/// keeps them between runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int value = 0) => prefs.TryGetValue(key, out object v) ? (int)v : value;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
		public static void Save() { }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
		// a sound that the host did not register is a blank placeholder named after its path
		public static T Load<T>(string path) where T : Object
		{
			if (Load(path) is T t) return t;
			return typeof(T) == typeof(AudioClip) ? (T)(Object)new AudioClip { name = path } : null;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// A new shader is made for any name, so this never gives null, unlike Unity, which returns
		/// null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
	}

	// what a renderer draws: a sprite's or a text's size in its own units
	internal interface imesh
	{
		Vector2 meshsize { get; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		[NonSerialized] Material _material;
		public Material material { get => _material ??= new Material(); set => _material = value; }
		public Bounds bounds
		{
			get
			{
				Vector2 s = gameObject.GetComponent<imesh>()?.meshsize ?? Vector2.zero;
				Vector3 l = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x * l.x), Math.Abs(s.y * l.y), 0));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float startWidth = 1;
		public Color startColor = Color.white;
		/// <summary>
		/// Nothing is cleared here since no trail is kept, while Unity removes all the trail's
		/// points.
		/// </summary>
		public void Clear() { }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second unless this is set, since no sound data is loaded, while
		/// Unity takes the length from the clip's data.
		/// </summary>
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		[NonSerialized] float until = -1;
		public bool isPlaying => clip != null && until >= 0 && (loop || Time.realtimeSinceStartup < until);
		public void Play()
		{
			until = Time.realtimeSinceStartup + clip.length;
			Host.sounds.Add(clip.name);
		}
		public void PlayOneShot(AudioClip c, float volumeScale = 1) => Host.sounds.Add(c.name);
	}
}

namespace UnityEngine.Rendering
{
	public class SortingGroup : Behaviour
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
}
