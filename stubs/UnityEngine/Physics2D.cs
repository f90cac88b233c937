// Stand-in for the Unity engine: 2D vectors, rigidbodies, box colliders, collisions, triggers and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude => (float)Math.Sqrt(this.x * this.x + this.y * this.y);

		public Vector2 normalized => this.magnitude > 0 ? this * (1 / this.magnitude) : new Vector2(0, 0);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		internal List<Collider2D> contacts = new List<Collider2D>();
		internal List<Collider2D> triggers = new List<Collider2D>();
	}

	// A box of this size around its object
	public class Collider2D : Behaviour
	{
		public Vector2 size;
		public bool isTrigger;

		internal bool Overlaps(Vector2 at, Collider2D other)
		{
			Vector2 d = at - other.transform.position;
			return Math.Abs(d.x) < (this.size.x + other.size.x) / 2 && Math.Abs(d.y) < (this.size.y + other.size.y) / 2;
		}
	}

	public class Collision2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		// Moves each rigidbody by its velocity unless a solid box is in the way, then tells who touches what
		internal static void Step()
		{
			Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				Collider2D own = body.collider2D;
				Collider2D[] others = colliders.Where(c => c.gameObject != body.gameObject).ToArray();
				if (body.velocity.magnitude > 0)
				{
					Vector2 to = body.transform.position + body.velocity * Time.deltaTime;
					List<Collider2D> hits = others.Where(c => !c.isTrigger && own.Overlaps(to, c)).ToList();
					if (hits.Count == 0)
						body.transform.position = to;
					else
						body.velocity = new Vector2(0, 0);
					Touch(own, hits.Except(body.contacts), "OnCollisionEnter2D", new Collision2D());
					Touch(own, body.contacts.Except(hits), "OnCollisionExit2D", new Collision2D());
					body.contacts = hits;
				}
				List<Collider2D> inside = others.Where(c => c.isTrigger && own.Overlaps(body.transform.position, c)).ToList();
				Touch(own, inside, "OnTriggerStay2D", null);
				Touch(own, body.triggers.Except(inside).Where(c => c), "OnTriggerExit2D", null);
				body.triggers = inside;
			}
		}

		// Both sides get the message, with the collision or the other collider
		private static void Touch(Collider2D own, IEnumerable<Collider2D> others, string message, Collision2D collision)
		{
			foreach (Collider2D other in others.ToArray())
			{
				other.SendMessage(message, collision ?? (object)own);
				own.SendMessage(message, collision ?? (object)other);
			}
		}

		// The nearest collider on a layer in the mask that the ray meets within the distance
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = float.PositiveInfinity;
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if ((layerMask & 1 << c.gameObject.layer) == 0)
					continue;
				float near = 0, far = distance;
				Slab(origin.x, direction.x, c.transform.position.x, c.size.x, ref near, ref far);
				Slab(origin.y, direction.y, c.transform.position.y, c.size.y, ref near, ref far);
				if (near <= far && near < nearest)
				{
					nearest = near;
					hit.collider = c;
				}
			}
			return hit;
		}

		// Narrows the stretch of the ray that lies within the box along one axis
		private static void Slab(float origin, float direction, float centre, float size, ref float near, ref float far)
		{
			float low = centre - size / 2, high = centre + size / 2;
			if (direction == 0)
			{
				if (origin < low || origin > high)
					near = float.PositiveInfinity;
				return;
			}
			float a = (low - origin) / direction, b = (high - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
		}
	}
}
