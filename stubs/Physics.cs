// Stand-in for the Unity engine's 2D physics: bodies move by velocity and drag, box colliders report the overlaps that begin.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Impulse
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, drag, mass = 1;

		public void AddRelativeForce(Vector2 force, ForceMode2D mode)
		{
			Vector2 turned = transform.rotation * force;
			velocity = velocity + turned * (1 / mass);
		}

		internal void Step(float dt)
		{
			velocity = velocity * (1 / (1 + dt * drag));
			var p = transform.position;
			transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
			transform.rotation = transform.rotation * Quaternion.Euler(new Vector3(0, 0, angularVelocity * dt));
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject;
	}

	public static class Physics2D
	{
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore)
			{
				ignored.Add((layer1, layer2));
				ignored.Add((layer2, layer1));
			}
			else
			{
				ignored.Remove((layer1, layer2));
				ignored.Remove((layer2, layer1));
			}
		}

		// Boxes are taken unrotated, as their size about the body's position.
		static bool Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position;
			return System.Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && System.Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
		}

		internal static void Step(float dt)
		{
			if (dt == 0)
				return;
			foreach (var body in Engine.objects.Select(o => o.rigidbody2D).Where(b => b).ToArray())
				body.Step(dt);
			// Any two boxes get OnCollisionEnter2D, even without a Rigidbody2D, and overlapping
			// bodies are never pushed apart. Unity needs a body on at least one side to send the
			// message and separates the bodies.
			var boxes = Engine.objects.Select(o => o.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D).Where(b => b).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					if (!a.enabled || !b.enabled || ignored.Contains((a.gameObject.layer, b.gameObject.layer)) || !Overlap(a, b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b, gameObject = b.gameObject });
					Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a, gameObject = a.gameObject });
				}
			touching = now;
		}
	}
}
