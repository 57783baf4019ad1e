// Stand-in for the Unity engine, which cannot run here; not Unity's code. Simple 2D physics: bodies
// fall under gravity, colliders are boxes around their transforms, and overlaps send triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public float mass = 1;
		public float gravityScale = 1;
		public Vector2 velocity;

		/// <summary>A force over one fixed step changes the velocity by force / mass × the step.</summary>
		public void AddForce(Vector2 force)
		{
			velocity.x += force.x / mass * Engine.fixedStep;
			velocity.y += force.y / mass * Engine.fixedStep;
		}

		internal void Step()
		{
			velocity.y += Physics2D.gravity.y * gravityScale * Engine.fixedStep;
			transform.position = new Vector3(transform.position.x + velocity.x * Engine.fixedStep, transform.position.y + velocity.y * Engine.fixedStep, transform.position.z);
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Overlaps(Vector2 point, Vector2 extent)
		{
			return Math.Abs(point.x - transform.position.x) * 2 < size.x + extent.x && Math.Abs(point.y - transform.position.y) * 2 < size.y + extent.y;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public class CapsuleCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public Transform transform
		{
			get { return collider?.transform; }
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static Collider2D[] Colliders()
		{
			return Engine.Scene.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToArray();
		}

		/// <summary>With a zero direction: the collider under the point, or a null collider.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D { collider = Colliders().FirstOrDefault(c => c.Overlaps(origin, Vector2.zero)) };
		}

		/// <summary>Sends OnTriggerEnter2D to both objects of each pair of enabled colliders that
		/// has begun to overlap since the last step.</summary>
		internal static void Triggers()
		{
			Collider2D[] all = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if (all[i].Overlaps(all[j].transform.position, all[j].size)) now.Add((all[i], all[j]));
			(Collider2D, Collider2D)[] entered = now.Where(p => !touching.Contains(p)).ToArray();
			touching = now;
			foreach ((Collider2D a, Collider2D b) in entered)
			{
				Engine.Message(a.gameObject, "OnTriggerEnter2D", b);
				Engine.Message(b.gameObject, "OnTriggerEnter2D", a);
			}
		}
	}
}
