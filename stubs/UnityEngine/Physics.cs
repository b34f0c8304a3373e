// A plain stand-in for the Unity engine: box colliders, bodies that move by their velocity, triggers and rays; no physics engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A box: size times the object's own localScale, centred on it, never rotated.</summary>
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal Vector3 Half
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) / 2f;
			}
		}

		/// <summary>The overlap depth on each axis (negative where apart).</summary>
		internal Vector3 Overlap(Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			Vector3 h = Half + other.Half;
			return new Vector3(h.x - Mathf.Abs(d.x), h.y - Mathf.Abs(d.y), h.z - Mathf.Abs(d.z));
		}

		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>A unit mass: the force is added to the velocity.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			// The position argument is ignored, and the force goes straight into velocity with no
			// time step or mass. Unity also adds torque about the centre of mass and, by default,
			// scales the force by the time step over the mass.
			velocity += force;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

		internal static void Clear()
		{
			touching.Clear();
			overlapping.Clear();
		}

		static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in EngineLoop.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is Collider col && !col.destroyed) list.Add(col);
				}
			}
			return list;
		}

		/// <summary>Once a frame after FixedUpdate: move the bodies, push them out of solids, then report triggers.</summary>
		internal static void Step()
		{
			List<Collider> colliders = Live();
			HashSet<(Collider, Collider)> nowTouching = new HashSet<(Collider, Collider)>();
			foreach (GameObject go in EngineLoop.objects.ToArray())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body == null || body.isKinematic || !go.activeInHierarchy) continue;
				if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
				Collider own = go.GetComponent<Collider>();
				if (own == null || own.isTrigger) continue;
				foreach (Collider other in colliders)
				{
					if (other == own || other.isTrigger || other.Body == body) continue;
					Vector3 o = own.Overlap(other);
					if (o.x < -0.001f || o.y < -0.001f || o.z < -0.001f) continue;
					if (o.x > 0 && o.y > 0 && o.z > 0) PushOut(body, own, other, o);
					nowTouching.Add((own, other));
				}
			}
			foreach ((Collider, Collider) pair in nowTouching)
			{
				if (touching.Contains(pair)) continue;
				// OnCollisionEnter is sent with no argument, where Unity passes a Collision. This
				// code sends no OnCollisionStay or OnCollisionExit.
				Notify(pair.Item1.gameObject, "OnCollisionEnter", null);
				Notify(pair.Item2.gameObject, "OnCollisionEnter", null);
			}
			touching = nowTouching;
			Triggers(Live());
		}

		/// <summary>Out on the shallowest axis; the velocity into that surface is lost.</summary>
		static void PushOut(Rigidbody body, Collider own, Collider other, Vector3 o)
		{
			int axis = o.x <= o.y && o.x <= o.z ? 0 : o.y <= o.z ? 1 : 2;
			float side = own.transform.position[axis] >= other.transform.position[axis] ? 1f : -1f;
			Vector3 p = body.transform.position;
			p[axis] += side * o[axis];
			body.transform.position = p;
			if (body.velocity[axis] * side < 0)
			{
				Vector3 v = body.velocity;
				v[axis] = 0;
				body.velocity = v;
			}
		}

		static void Triggers(List<Collider> colliders)
		{
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			Rigidbody[] bodies = new Rigidbody[colliders.Count];
			for (int i = 0; i < colliders.Count; i++) bodies[i] = colliders[i].Body;
			for (int i = 0; i < colliders.Count; i++)
			{
				if (bodies[i] == null) continue;
				Collider a = colliders[i];
				for (int j = 0; j < colliders.Count; j++)
				{
					if (j == i || (bodies[j] != null && j < i)) continue;
					Collider b = colliders[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					Vector3 o = a.Overlap(b);
					if (o.x <= 0 || o.y <= 0 || o.z <= 0) continue;
					now.Add(i < j ? (a, b) : (b, a));
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				if (a.destroyed || b.destroyed) continue;
				if (!overlapping.Contains((a, b)))
				{
					Notify(a.gameObject, "OnTriggerEnter", b);
					Notify(b.gameObject, "OnTriggerEnter", a);
				}
				if (a.destroyed || b.destroyed) continue;
				Notify(a.gameObject, "OnTriggerStay", b);
				Notify(b.gameObject, "OnTriggerStay", a);
			}
			// Pairs that stop overlapping are dropped without an OnTriggerExit, which Unity sends.
			overlapping = now;
		}

		static void Notify(GameObject go, string message, Collider other)
		{
			if (!go.destroyed) Messages.Send(go, message, other, other != null, false);
		}

		/// <summary>The nearest collider on the ray, leaving out any the ray starts in.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Live())
			{
				Vector3 lo = c.transform.position - c.Half, hi = c.transform.position + c.Half;
				float near = float.MinValue, far = float.MaxValue;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					if (Math.Abs(dir[k]) < 1e-6f)
					{
						miss = origin[k] < lo[k] || origin[k] > hi[k];
						continue;
					}
					float t1 = (lo[k] - origin[k]) / dir[k], t2 = (hi[k] - origin[k]) / dir[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (miss || near > far || near < 0 || near >= best) continue;
				best = near;
				hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}
	}
}
