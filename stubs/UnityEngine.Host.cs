// A plain stand-in for the Unity engine (UnityEngine): the engine's own loop. It calls the scripts by reflection as
// Unity does (Awake, OnEnable, Start, Update, coroutines, LateUpdate, OnTriggerEnter2D, OnDestroy), copies prefabs,
// and destroys at the end of the frame. A host program loads a scene with load() and runs it with frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();
		static int loading;

		// the libraries that Unity runs from their own Update (DOTween, MEC)
		public static event Action update;
		// what the host gives and records: the mouse button held in the next frame, Application.Quit, OpenURL,
		// the sounds played, and the exceptions that scripts threw (Unity logs them and goes on)
		public static bool mouse;
		public static bool quit;
		public static List<string> urls = new List<string>();
		public static List<string> sounds = new List<string>();
		public static List<Exception> errors = new List<Exception>();

		// a scene load: what is not kept goes, the build makes the scene, then it wakes in the order it was made
		public static void load(Action build)
		{
			foreach (GameObject o in all.ToArray())
				if (o && !o.asset && o.transform.parent == null && !kept.Contains(o)) destroynow(o);
			loading++;
			try { build(); }
			finally { loading--; }
			foreach (GameObject o in all.ToArray())
				if (o.transform.parent == null) refresh(o);
		}

		// a prefab or sound that Resources.Load finds; a prefab asset gets no life cycle, its copies do
		public static void asset(string path, Object o)
		{
			if (o is GameObject g) g.asset = true;
			Resources.assets[path] = o;
		}

		public static void frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.unscaledDeltaTime;
			Input.step();
			for (List<MonoBehaviour> fresh; (fresh = behaviours(b => b.onenabled && !b.started)).Count > 0;)
				foreach (MonoBehaviour b in fresh)
					if (b.onenabled && !b.started)
					{
						b.started = true;
						call(b, "Start");
					}
			physics();
			foreach (MonoBehaviour b in behaviours(b => b.started)) if (b.onenabled && b.enabled) call(b, "Update");
			update?.Invoke();
			resume(false);
			foreach (MonoBehaviour b in behaviours(b => b.started)) if (b.onenabled && b.enabled) call(b, "LateUpdate");
			resume(true);
			foreach (var d in doomed.ToArray())
				if (d.time <= Time.time)
				{
					doomed.Remove(d);
					destroynow(d.obj);
				}
		}

		// OnApplicationPause, sent to every script when the player leaves or comes back
		public static void pause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours(b => b.onenabled)) call(b, "OnApplicationPause", paused);
		}

		static List<MonoBehaviour> behaviours(Func<MonoBehaviour, bool> which) =>
			all.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed && which(b)).ToList();

		internal static MethodInfo method(Type t, string name, int args)
		{
			if (methods.TryGetValue((t, name, args), out MethodInfo m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType)
				m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(t, name, args)] = m;
		}

		internal static bool call(Component c, string name, params object[] args)
		{
			MethodInfo m = method(c.GetType(), name, args.Length);
			if (m == null) return false;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static void send(GameObject o, string name, bool upwards)
		{
			bool got = false;
			for (Transform t = o.transform; t != null; t = upwards ? t.parent : null)
				foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
					got |= call(b, name);
			if (!got) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Awake when first active, then OnEnable and OnDisable as the object and the script turn on and off
		internal static void refresh(GameObject o)
		{
			if (loading > 0 || o.destroyed) return;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
			{
				if (o.activeInHierarchy && !b.awoken)
				{
					b.awoken = true;
					call(b, "Awake");
				}
				bool on = o.activeInHierarchy && b.enabled && !b.destroyed;
				if (on && !b.onenabled)
				{
					b.onenabled = true;
					call(b, "OnEnable");
				}
				else if (!on && b.onenabled)
				{
					b.onenabled = false;
					if (!o.activeInHierarchy) stop(b);
				}
			}
			foreach (Transform c in o.transform.children.ToArray()) refresh(c.gameObject);
		}

		internal static Coroutine startcoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			step(c);
			return c;
		}

		static void stop(MonoBehaviour b)
		{
			foreach (Coroutine c in routines.Where(c => c.owner == (object)b)) c.done = true;
		}

		static void step(Coroutine c)
		{
			c.frame = Time.frameCount;
			try
			{
				if (!c.routine.MoveNext()) c.done = true;
				else
				{
					c.wait = c.routine.Current;
					if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogException(e);
			}
		}

		static void resume(bool endofframe)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || !c.owner) continue;
				if (endofframe != c.wait is WaitForEndOfFrame) continue;
				if (!endofframe && (c.frame == Time.frameCount || c.wait is WaitForSeconds && Time.time < c.until)) continue;
				step(c);
			}
			routines.RemoveAll(c => c.done || !c.owner);
		}

		internal static void destroy(Object o, float t)
		{
			if (o) doomed.Add((o, Time.time + t));
		}

		static void destroynow(Object o)
		{
			if (!o) return;
			if (o is Component c)
			{
				if (c is MonoBehaviour b)
				{
					stop(b);
					if (b.awoken) call(b, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject g = (GameObject)o;
			foreach (Transform t in g.transform.children.ToArray()) destroynow(t.gameObject);
			foreach (Component x in g.components.ToArray()) if (!(x is Transform)) destroynow(x);
			g.transform._parent?.children.Remove(g.transform);
			g.destroyed = g.transform.destroyed = true;
			all.Remove(g);
			kept.Remove(g);
		}

		// Instantiate: a copy of the hierarchy with new script instances, their serialized fields copied,
		// and references inside the copy pointed at the copy
		internal static Object instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			loading++;
			try
			{
				copy = clone(src, map);
				foreach (var pair in map) if (pair.Key is Component) copyfields(pair.Key, pair.Value, map);
			}
			finally { loading--; }
			copy.name = src.name + "(Clone)";
			refresh(copy);
			return map[original];
		}

		static GameObject clone(GameObject s, Dictionary<Object, Object> map)
		{
			GameObject c = new GameObject(s.name) { tag = s.tag, layer = s.layer, active = s.active };
			map[s] = c;
			map[s.transform] = c.transform;
			foreach (Component x in s.components)
				if (!(x is Transform))
				{
					Component n = (Component)Activator.CreateInstance(x.GetType(), true);
					c.attach(n);
					map[x] = n;
				}
			foreach (Transform t in s.transform.children)
			{
				Transform k = clone(t.gameObject, map).transform;
				k._parent = c.transform;
				c.transform.children.Add(k);
			}
			return c;
		}

		static readonly object skip = new object();

		static void copyfields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v = copyvalue(f.GetValue(src), map);
					if (v != skip) f.SetValue(dst, v);
				}
			}
		}

		static object copyvalue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(copyvalue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(copyvalue(x, map));
				return n;
			}
			return skip;
		}

		// trigger enter between colliders that start to overlap, where one is a trigger and one has a Rigidbody2D
		static void physics()
		{
			Collider2D[] cols = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			List<(Collider2D, Collider2D)> enter = new List<(Collider2D, Collider2D)>();
			foreach (Collider2D a in cols.Where(c => c.attachedRigidbody != null))
				foreach (Collider2D b in cols)
				{
					if (a == b || !(a.isTrigger || b.isTrigger) || !a.bounds.Intersects(b.bounds)) continue;
					var key = (Math.Min(a.GetInstanceID(), b.GetInstanceID()), Math.Max(a.GetInstanceID(), b.GetInstanceID()));
					if (now.Add(key) && !touching.Contains(key)) enter.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in enter)
			{
				trigger(a, b);
				trigger(b, a);
			}
		}

		static void trigger(Collider2D self, Collider2D other)
		{
			if (!self || !other || !self.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToArray()) call(b, "OnTriggerEnter2D", other);
			Rigidbody2D r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject)
				foreach (MonoBehaviour b in r.gameObject.components.OfType<MonoBehaviour>().ToArray()) call(b, "OnTriggerEnter2D", other);
		}
	}
}
