// Stand-in for the Unity engine's 2D-box physics: rigidbodies, box colliders, push-out and collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// The velocity changes at once by force times deltaTime, with no mass taken into account.
	/// Unity's AddForce divides the force by the body's mass and applies it during the next physics
	/// step.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;

		public void AddForce(float x, float y, float z) {
			velocity += new Vector3(x, y, z) * Time.deltaTime;
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true) {
			if (ignore) {
				ignored.Add((collider1, collider2));
				ignored.Add((collider2, collider1));
			} else {
				ignored.Remove((collider1, collider2));
				ignored.Remove((collider2, collider1));
			}
		}

		internal static void Clear() {
			ignored.Clear();
			contacts.Clear();
		}

		internal static void Step() {
			List<Collider> colliders = Engine.Objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			foreach (Collider c in colliders) {
				Rigidbody body = c.rigidbody;
				if (body != null && !body.isKinematic) {
					c.transform.position += body.velocity * Time.deltaTime;
				}
			}
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders.Where(c => c.rigidbody != null)) {
				foreach (Collider b in colliders) {
					if (a != b && (b.rigidbody == null || !touching.Contains((b, a))) && !ignored.Contains((a, b)) && Overlap(a, b, out _)) {
						touching.Add((a, b));
					}
				}
			}
			foreach ((Collider a, Collider b) in touching) {
				PushOut(a, b);
				PushOut(b, a);
			}
			foreach ((Collider a, Collider b) in contacts.Where(p => !touching.Contains(p)).ToList()) {
				Tell(a, b, "OnCollisionExit");
			}
			foreach ((Collider a, Collider b) in touching) {
				Tell(a, b, contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter");
			}
			contacts = touching;
		}

		static bool Overlap(Collider a, Collider b, out Vector3 push) {
			Vector3 d = a.transform.position - b.transform.position;
			Vector3 size = (a.transform.lossyScale + b.transform.lossyScale) * 0.5f;
			float x = size.x - System.Math.Abs(d.x), y = size.y - System.Math.Abs(d.y);
			push = x < y ? new Vector3(d.x < 0 ? -x : x, 0, 0) : new Vector3(0, d.y < 0 ? -y : y, 0);
			return x > 0 && y > 0;
		}

		static void PushOut(Collider a, Collider b) {
			Rigidbody body = a.rigidbody;
			if (body == null || body.isKinematic || b.rigidbody != null) {
				return;
			}
			Vector3 push;
			if (!Overlap(a, b, out push)) {
				return;
			}
			a.transform.position += push;
			if (push.x != 0) {
				body.velocity.x = 0;
			}
			if (push.y != 0) {
				body.velocity.y = 0;
			}
		}

		static void Tell(Collider a, Collider b, string message) {
			if (a && b) {
				a.SendMessage(message, new Collision { gameObject = b.gameObject });
				b.SendMessage(message, new Collision { gameObject = a.gameObject });
			}
		}
	}
}
