// Stand-in for the Unity engine's player loop. Engine is the host API (not Unity's): it runs a frame of
// 1/60 s, loads levels through sceneBuilder, sends the messages by name, clones, destroys and runs
// coroutines. Time, Input, KeyCode and the coroutine yields are Unity's names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> sceneBuilder;
		public static bool quit;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static bool building;
		internal static string pendingLevel;
		static List<KeyValuePair<GameObject, float>> pendingDestroys = new List<KeyValuePair<GameObject, float>>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public bool done;
		}

		public static void Frame()
		{
			if (pendingLevel != null) LoadLevel();
			Input.down = nextKeys;
			nextKeys = new HashSet<KeyCode>();
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			MonoBehaviour[] list = behaviours.ToArray();
			foreach (MonoBehaviour b in list)
			{
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Invoke(b, "Start", new object[0]);
				}
			}
			Send(list, "Update");
			StepRoutines(false);
			Send(list, "LateUpdate");
			// Physics steps after LateUpdate here, whereas Unity runs its physics step before
			// Update.
			Physics.Step();
			StepRoutines(true);
			foreach (KeyValuePair<GameObject, float> d in pendingDestroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				pendingDestroys.Remove(d);
				DestroyNow(d.Key);
			}
			Input.down = new HashSet<KeyCode>();
			Time.time += Time.deltaTime;
		}

		// Makes Input.GetKeyDown true for the next frame.
		public static void KeyDown(KeyCode key) { nextKeys.Add(key); }

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.owner.live) Invoke(b, "OnApplicationPause", new object[] { paused });
		}

		// Forgets every object and the frame's state, for a new start in the same process.
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			pendingDestroys.Clear();
			routines.Clear();
			nextKeys.Clear();
			pendingLevel = null;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			Social.Active = null;
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.owner.live; }

		static void Send(MonoBehaviour[] list, string message)
		{
			foreach (MonoBehaviour b in list)
				if (b.started && Runs(b)) Invoke(b, message, new object[0]);
		}

		static void LoadLevel()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && ReferenceEquals(g.transform.parentTransform, null) && !g.kept) DestroyNow(g);
			objects.RemoveAll(g => g.destroyed);
			int first = objects.Count;
			building = true;
			try { sceneBuilder(level); }
			finally { building = false; }
			Application.loadedLevelName = level;
			foreach (GameObject g in objects.GetRange(first, objects.Count - first))
				if (ReferenceEquals(g.transform.parentTransform, null)) g.Refresh();
		}

		// Calls the method of that name declared on the behaviour's class or its bases, private or
		// public, with the given argument or none.
		internal static void Invoke(MonoBehaviour b, string name, object[] args)
		{
			MethodInfo[] found;
			string key = b.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> all = new List<MethodInfo>();
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (m.Name == name && m.GetParameters().Length < 2) all.Add(m);
				methods[key] = found = all.ToArray();
			}
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && (args.Length == 0 || !p[0].ParameterType.IsInstanceOfType(args[0]))) continue;
				try { m.Invoke(b, p.Length == 0 ? null : args); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return;
			}
		}

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try { copy = CopyTree(source, map); }
			finally { building = wasBuilding; }
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPos = source.transform.position;
			copy.transform.localRot = source.transform.rotation;
			copy.Refresh();
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name);
			g.tag = source.tag;
			g.layer = source.layer;
			if (!source.activeSelf) g.SetActive(false);
			g.transform.localPos = source.transform.localPos;
			g.transform.localRot = source.transform.localRot;
			g.transform.localScl = source.transform.localScl;
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cg = CopyTree(child.gameObject, map);
				cg.transform.parentTransform = g.transform;
				g.transform.children.Add(cg.transform);
			}
			return g;
		}

		// Copies the component's fields; references into the cloned hierarchy point at the copies.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every field is copied, private ones included, and arrays are cloned. Unity's
			// Instantiate copies only serialized fields.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
			return copy;
		}

		internal static void Destroy(GameObject g, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<GameObject, float>(g, Time.time + delay));
		}

		internal static void DestroyNow(GameObject g)
		{
			if (!g.destroyed)
			{
				g.destroyed = true;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.awake)
					{
						if (g.live && b.enabled) Invoke(b, "OnDisable", new object[0]);
						Invoke(b, "OnDestroy", new object[0]);
					}
					c.destroyed = true;
				}
				g.live = false;
			}
			// OnDestroy may move children out, or in.
			while (g.transform.children.Count > 0) DestroyNow(g.transform.children[0].gameObject);
			if (!ReferenceEquals(g.transform.parentTransform, null)) g.transform.parentTransform.children.Remove(g.transform);
			g.transform.parentTransform = null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			Step(r);
			if (!r.done) routines.Add(r);
			return new Coroutine();
		}

		static void Step(Routine r)
		{
			if (!r.body.MoveNext()) { r.done = true; return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
		}

		static void StepRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.owner.live) r.done = true;
				if (r.done || (r.body.Current is WaitForEndOfFrame) != endOfFrame || r.until > Time.time) continue;
				Step(r);
			}
			routines.RemoveAll(r => r.done);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time;
		/// <summary>
		/// Every frame counts as exactly 1/60 s scaled by timeScale, while Unity measures the real
		/// time between frames.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
		// NGUI's tweens run on this, so they go on while timeScale is 0.
		public static float unscaledDeltaTime { get { return 1 / 60f; } }
	}

	/// <summary>
	/// Escape is the only key in this stub; Unity's KeyCode names every key.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public class Coroutine { }

	public class WaitForEndOfFrame { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
