// Stand-in for the Unity engine (not Unity's code): plain physics of axis-aligned boxes, gravity,
// collisions, triggers and rays, written from what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>An axis-aligned box of size around its object's position; rotation is ignored.</summary>
	public class Collider : Component {
		public Vector3 size = new Vector3 (1, 1, 1);
		public bool isTrigger;

		internal bool Overlaps (Collider other) {
			Vector3 gap = transform.position - other.transform.position;
			for (int i = 0; i < 3; i++) {
				// Using >= means boxes whose faces only touch do not overlap; scale is ignored,
				// unlike a Unity BoxCollider.
				if (System.Math.Abs (gap [i]) * 2 >= size [i] + other.size [i]) return false;
			}
			return true;
		}
	}

	/// <summary>Mass 1.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		internal Vector3 force;
		bool kinematic;

		/// <summary>Setting it true stops the body.</summary>
		public bool isKinematic {
			get { return kinematic; }
			set { kinematic = value; if (value) velocity = Vector3.zero; }
		}

		public void AddForce (Vector3 force) { this.force = this.force + force; }
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit {
		public float distance;
		public Vector3 point;
	}

	public static class Physics {
		static readonly Vector3 gravity = new Vector3 (0, -9.81f, 0);
		static Dictionary<Collider, List<Collider>> contacts = new Dictionary<Collider, List<Collider>> ();
		static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)> ();

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit) {
			return Raycast (origin, direction, out hit, Mathf.Infinity, -1);
		}

		/// <summary>The nearest box the ray enters, triggers included; a box holding the origin is skipped.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit ();
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Collider box in Colliders ()) {
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 centre = box.transform.position;
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int i = 0; i < 3 && near <= far; i++) {
					float min = centre [i] - box.size [i] / 2, max = centre [i] + box.size [i] / 2;
					inside &= origin [i] > min && origin [i] < max;
					if (dir [i] == 0) {
						if (origin [i] < min || origin [i] > max) near = float.PositiveInfinity;
						continue;
					}
					float t1 = (min - origin [i]) / dir [i], t2 = (max - origin [i]) / dir [i];
					near = System.Math.Max (near, System.Math.Min (t1, t2));
					far = System.Math.Min (far, System.Math.Max (t1, t2));
				}
				if (inside || near > far || (found && near >= hit.distance)) continue;
				hit.distance = near;
				hit.point = origin + dir * near;
				found = true;
			}
			return found;
		}

		static List<Collider> Colliders () {
			List<Collider> colliders = new List<Collider> ();
			foreach (GameObject g in GameObject.all) {
				Collider box = g.GetComponent<Collider> ();
				if (box != null && g.activeInHierarchy) colliders.Add (box);
			}
			return colliders;
		}

		internal static void Clear () {
			contacts.Clear ();
			triggers.Clear ();
		}

		/// <summary>Moves the bodies, then sends the trigger messages of the pairs that begin or end.</summary>
		internal static void Step (float deltaTime) {
			List<Collider> colliders = Colliders ();
			HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)> ();
			foreach (Collider box in colliders) {
				Rigidbody body = box.GetComponent<Rigidbody> ();
				if (body == null) continue;
				if (!body.isKinematic) Move (body, box, colliders, deltaTime);
				foreach (Collider other in colliders) {
					if (other != box && (box.isTrigger || other.isTrigger) && !overlapping.Contains ((other, box)) && box.Overlaps (other)) overlapping.Add ((box, other));
				}
			}
			HashSet<(Collider, Collider)> before = triggers;
			triggers = overlapping;
			foreach ((Collider a, Collider b) in overlapping) {
				if (before.Contains ((a, b)) || before.Contains ((b, a))) continue;
				PlayerLoop.Send (a.gameObject, "OnTriggerEnter", b);
				PlayerLoop.Send (b.gameObject, "OnTriggerEnter", a);
			}
			foreach ((Collider a, Collider b) in before) {
				if (overlapping.Contains ((a, b)) || overlapping.Contains ((b, a))) continue;
				PlayerLoop.Send (a.gameObject, "OnTriggerExit", b);
				PlayerLoop.Send (b.gameObject, "OnTriggerExit", a);
			}
		}

		/// <summary>Gravity and forces, then a move that is taken back if it runs into a solid box.</summary>
		static void Move (Rigidbody body, Collider box, List<Collider> colliders, float deltaTime) {
			body.velocity = body.velocity + (gravity + body.force) * deltaTime;
			body.force = Vector3.zero;
			Vector3 from = body.transform.position;
			body.transform.position = from + body.velocity * deltaTime;
			List<Collider> touched = colliders.FindAll (other => other != box && !other.isTrigger && box.Overlaps (other));
			contacts.TryGetValue (box, out List<Collider> touching);
			contacts [box] = touched;
			if (touched.Count == 0) return;
			// On any contact the whole move is undone and the velocity zeroed, with no bounce,
			// sliding or penetration solving as in Unity.
			Vector3 impact = body.velocity;
			body.transform.position = from;
			body.velocity = Vector3.zero;
			foreach (Collider other in touched) {
				// Only new contacts send OnCollisionEnter; there is no OnCollisionStay or
				// OnCollisionExit, and relativeVelocity is the mover's own velocity rather than
				// the difference between both bodies.
				if (touching != null && touching.Contains (other)) continue;
				PlayerLoop.Send (box.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject, relativeVelocity = impact });
				PlayerLoop.Send (other.gameObject, "OnCollisionEnter", new Collision { gameObject = box.gameObject, relativeVelocity = impact });
			}
		}
	}
}
