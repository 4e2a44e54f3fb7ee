// Stand-in for the Unity engine's 2D physics: bodies fall and move, a collider covers its object's sprite, and triggers are told when they start to touch. No collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public float mass = 1, gravityScale = 1;
		public Vector2 velocity;

		// A force over the next step
		public void AddForce (Vector2 force)
		{
			velocity.x += force.x / mass * Engine.step;
			velocity.y += force.y / mass * Engine.step;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class PolygonCollider2D : Collider2D {}
	public class EdgeCollider2D : Collider2D {}

	static class Physics2D
	{
		internal static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)> ();

		internal static void Step ()
		{
			GameObject[] live = Engine.objects.Where (o => o.activeSelf).ToArray ();
			foreach (GameObject o in live) {
				Rigidbody2D body = o.GetComponent<Rigidbody2D> ();
				if (body == null)
					continue;
				body.velocity.y -= 9.81f * body.gravityScale * Engine.step;
				o.transform.position.x += body.velocity.x * Engine.step;
				o.transform.position.y += body.velocity.y * Engine.step;
			}
			// Pairs are checked one by one against the current state
			live = live.Where (o => o.GetComponent<Collider2D> () != null).ToArray ();
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)> ();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++) {
					GameObject a = live[i], b = live[j];
					if (!a.activeSelf || !b.activeSelf || (a.GetComponent<Rigidbody2D> () == null && b.GetComponent<Rigidbody2D> () == null) || !Overlap (a, b))
						continue;
					var pair = (from x in Enabled (a) from y in Enabled (b) where x.isTrigger || y.isTrigger select (x, y)).FirstOrDefault ();
					if (pair.x == null)
						continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)))
						continue;
					a.Send ("OnTriggerEnter2D", pair.y);
					b.Send ("OnTriggerEnter2D", pair.x);
				}
			touching = now;
		}

		static IEnumerable<Collider2D> Enabled (GameObject o) => o.components.OfType<Collider2D> ().Where (c => c.enabled);

		static bool Overlap (GameObject a, GameObject b)
		{
			Bounds p = a.GetComponent<SpriteRenderer> ().bounds, q = b.GetComponent<SpriteRenderer> ().bounds;
			return p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y;
		}
	}
}
