// Stand-in for the Unity engine's physics (the engine is not rebuilt), plain: boxes aligned with the
// world's axes, trigger enter and exit messages, and a character controller that stands on the top of
// a solid collider under it and falls where there is none. No forces and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects(Bounds b)
		{
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The box in world space; a plain collider is a unit box scaled with its object.</summary>
		public virtual Bounds bounds { get { return WorldBox(Vector3.zero, Vector3.one); } }

		protected Bounds WorldBox(Vector3 center, Vector3 size)
		{
			Vector3 half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			Quaternion r = transform.rotation;
			Vector3 ax = r * new Vector3(half.x, 0, 0), ay = r * new Vector3(0, half.y, 0), az = r * new Vector3(0, 0, half.z);
			Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
				Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			return new Bounds(transform.TransformPoint(center), e * 2);
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return WorldBox(center, size); } }
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		public float height = 2f;
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;
		public float stepOffset = 0.3f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		public override Bounds bounds
		{
			get { return new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2)); }
		}

		/// <summary>Moves by `motion`; the feet stop on the top of a solid collider under them.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			float foot = center.y - height / 2;
			Vector3 from = transform.position;
			Vector3 to = from + motion;
			float ground = float.NegativeInfinity;
			foreach (Collider c in Physics.Colliders())
			{
				// Unlike Unity's CharacterController, this Move never blocks or slides along walls
				// or other controllers: it only lifts the feet onto the highest top under them,
				// and it never reports Sides or Above.
				if (c.isTrigger || c.gameObject == gameObject || c is CharacterController) continue;
				Bounds b = c.bounds;
				if (to.x < b.min.x - radius * 0.5f || to.x > b.max.x + radius * 0.5f || to.z < b.min.z - radius * 0.5f || to.z > b.max.z + radius * 0.5f) continue;
				float top = b.max.y;
				if (top <= from.y + foot + stepOffset && top > ground) ground = top;
			}
			isGrounded = false;
			if (to.y + foot <= ground + 1e-3f && from.y + foot >= ground - stepOffset)
			{
				to.y = ground - foot;
				isGrounded = true;
			}
			transform.position = to;
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching.Clear(); }

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).Live) yield return (Collider)c;
			}
		}

		/// <summary>Tests the colliders of moving objects (with a Rigidbody or a CharacterController)
		/// against triggers, and sends OnTriggerEnter / OnTriggerExit to both objects.</summary>
		internal static void Step()
		{
			// Only OnTriggerEnter and OnTriggerExit are sent here; unlike Unity, no OnTriggerStay
			// arrives on each frame of an overlap, and solid pairs get no OnCollisionEnter, Stay
			// or Exit.
			List<Collider> all = Colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all)
			{
				if (!(a is CharacterController) && a.gameObject.GetComponent<Rigidbody>() == null) continue;
				Bounds ab = a.bounds;
				foreach (Collider b in all)
				{
					if (b.gameObject == a.gameObject || !(a.isTrigger || b.isTrigger)) continue;
					if (now.Contains((b, a)) || !ab.Intersects(b.bounds)) continue;
					now.Add((a, b));
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
				Send(a, b, "OnTriggerEnter");
			}
			foreach ((Collider a, Collider b) in touching)
			{
				if (now.Contains((a, b)) || now.Contains((b, a))) continue;
				if (a.Live && b.Live) Send(a, b, "OnTriggerExit");
			}
			touching = now;
		}

		static void Send(Collider a, Collider b, string message)
		{
			foreach (Component c in a.gameObject.components.ToArray()) if (c is MonoBehaviour && a.Live) Engine.Call(c, message, b);
			foreach (Component c in b.gameObject.components.ToArray()) if (c is MonoBehaviour && b.Live) Engine.Call(c, message, a);
		}
	}
}
