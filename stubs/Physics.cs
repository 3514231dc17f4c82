// Stand-in for UnityEngine's physics, kept plain: every enabled collider is its object's box
// (BoxCollider.size, else 1x1x1) taken through the transform to an axis-aligned world box. There is
// no simulation: Rigidbody only keeps what it is told, and marks who gets OnTriggerEnter.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		internal virtual Vector3 Size { get { return Vector3.one; } }

		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 h = Size * 0.5f;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Size { get { return size; } }
	}

	/// <summary>
	/// Counts as a unit box around its object's origin, with no radius or height; Unity's default
	/// capsule is two units tall with radius 0.5.
	/// </summary>
	public class CapsuleCollider : Collider { }

	public enum RigidbodyConstraints { None }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in Engine.objects)
				if (g.live)
					foreach (Component c in g.components)
						if (c is Collider && ((Collider)c).enabled) all.Add((Collider)c);
			return all;
		}

		static bool On(Collider c) { return !c.destroyed && c.enabled && c.gameObject.live; }

		// The boxes the ray meets within its length, not those it starts inside.
		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float length = (float)Math.Sqrt(d[0] * d[0] + d[1] * d[1] + d[2] * d[2]);
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				c.WorldBox(out min, out max);
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float enter = float.MinValue, exit = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float dir = d[i] / length;
					if (dir == 0)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) exit = float.MinValue;
						continue;
					}
					float a = (lo[i] - o[i]) / dir, b = (hi[i] - o[i]) / dir;
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				// The object's layer is never checked, so colliders on the Ignore Raycast layer
				// are hit too; Unity's default mask leaves them out.
				if (enter > 0 && enter <= exit && enter <= distance) hits.Add(new RaycastHit { transform = c.transform });
			}
			return hits.ToArray();
		}

		// An object with a Rigidbody gets OnTriggerEnter(other) when one of its colliders starts to
		// overlap another object's collider.
		internal static void Step()
		{
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider a in all)
			{
				if (a.gameObject.rigidbody == null) continue;
				Vector3 amin, amax, bmin, bmax;
				a.WorldBox(out amin, out amax);
				foreach (Collider b in all)
				{
					if (b.gameObject == a.gameObject || !On(a) || !On(b)) continue;
					b.WorldBox(out bmin, out bmax);
					if (amin.x >= bmax.x || bmin.x >= amax.x || amin.y >= bmax.y || bmin.y >= amax.y || amin.z >= bmax.z || bmin.z >= amax.z) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					// Only the object with the Rigidbody is told; Unity also sends OnTriggerEnter
					// to the other object.
					if (!touching.Contains(pair)) a.gameObject.SendMessage("OnTriggerEnter", b);
				}
			}
			touching = now;
		}
	}
}
