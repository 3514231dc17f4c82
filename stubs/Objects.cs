// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform. Plain C#; the frame that sends their messages is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		/// <summary>
		/// A component passed here is only flagged and the delay t is dropped. It stays in its
		/// object's list, so GetComponent can still return it, though it then compares equal to
		/// null. Unity removes the component after the delay, at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			// An asset such as a texture goes at once.
			if (obj is GameObject) Engine.Destroy((GameObject)obj, t);
			else obj.destroyed = true;
		}
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		/// <summary>
		/// Only a GameObject is accepted: a component or an asset throws InvalidCastException on
		/// the cast, where Unity destroys any object at once.
		/// </summary>
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow((GameObject)obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			g.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool live, kept;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
			Refresh();
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (Root || transform.parentTransform.gameObject.activeInHierarchy); } }
		bool Root { get { return ReferenceEquals(transform.parentTransform, null); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Refresh();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			Engine.behaviours.Add(b);
			if (live) b.Wake();
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		/// <summary>
		/// Any string is compared as it is, so an unknown tag gives false; Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public bool CompareTag(string value) { return tag == value; }

		public void SendMessage(string methodName) { Send(methodName, new object[0]); }
		public void SendMessage(string methodName, object value) { Send(methodName, new object[] { value }); }

		// As in Unity, an inactive object gets no message.
		void Send(string methodName, object[] args)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Invoke((MonoBehaviour)c, methodName, args);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		// Sends Awake/OnEnable or OnDisable where being live in the hierarchy has changed.
		internal void Refresh()
		{
			bool now = !Engine.building && !destroyed && activeInHierarchy;
			if (now != live)
			{
				live = now;
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					if (now) b.Wake();
					else if (b.awake && b.enabled) Engine.Invoke(b, "OnDisable", new object[0]);
				}
			}
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.Refresh();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
		public bool CompareTag(string tag) { return owner.CompareTag(tag); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && b.awake && owner.live) Engine.Invoke(b, value ? "OnEnable" : "OnDisable", new object[0]);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		internal void Wake()
		{
			if (!awake)
			{
				awake = true;
				Engine.Invoke(this, "Awake", new object[0]);
			}
			if (enabled && owner.live) Engine.Invoke(this, "OnEnable", new object[0]);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;

		bool Root { get { return ReferenceEquals(parentTransform, null); } }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return Root ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = Root ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return Root ? localRot : parentTransform.rotation * localRot; }
			set { localRot = Root ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale { get { return Root ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Keeps the world position, rotation and scale, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (!Root) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null)) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = Root ? Vector3.one : value.lossyScale;
				localScl = new Vector3(Divide(s.x, ps.x), Divide(s.y, ps.y), Divide(s.z, ps.z));
				gameObject.Refresh();
			}
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPos + localRot * Vector3.Scale(localScl, p);
			return Root ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(localRot) * ((Root ? p : parentTransform.InverseTransformPoint(p)) - localPos);
			return new Vector3(Divide(local.x, localScl.x), Divide(local.y, localScl.y), Divide(local.z, localScl.z));
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
