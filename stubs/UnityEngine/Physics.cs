// A plain stand-in for the Unity engine: physics on plain boxes, each sized by its object's localScale.
using System;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;

		internal static Collider[] All () {
			return Engine.scene.FindAll(obj => obj.active).ConvertAll(obj => obj.GetComponent<Collider>()).FindAll(c => c != null).ToArray();
		}

		// Strict: touching faces is no contact.
		internal bool Overlaps (Vector3 center, Vector3 size) {
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(center[i] - transform.position[i]) >= (size[i] + transform.localScale[i]) / 2) {
					return false;
				}
			}
			return true;
		}
	}

	public class CharacterController : Collider {
		/// <summary>
		/// Any solid box at the target cancels the whole move and sends OnCollisionEnter to this
		/// object, where Unity slides the controller along the surface and reports
		/// OnControllerColliderHit.
		/// </summary>
		public void Move (Vector3 motion) {
			Vector3 from = transform.position, to = from + motion, size = transform.localScale;
			Collider[] others = Array.FindAll(All(), c => c != this && c.Overlaps(to, size));
			Collider[] solids = Array.FindAll(others, c => !c.isTrigger);
			foreach (Collider solid in solids) {
				gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = solid.gameObject });
			}
			if (solids.Length > 0) {
				return;
			}
			transform.position = to;
			foreach (Collider trigger in others) {
				if (!trigger.Overlaps(from, size)) {
					// Only the mover gets OnTriggerEnter here; Unity also tells the trigger.
					gameObject.SendMessage("OnTriggerEnter", trigger);
				}
			}
		}
	}

	public class Rigidbody : Component {
		// The push of one physics step; the stand-in keeps no velocity.
		public void AddForce (Vector3 force) {
			transform.position += force * Time.deltaTime * Time.deltaTime;
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public float distance;
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics {
		// The nearest box that the ray enters; a box that holds the origin is passed.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			Vector3 d = direction.normalized;
			foreach (Collider box in Collider.All()) {
				float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float a = (box.transform.position[i] - box.transform.localScale[i] / 2 - origin[i]) / d[i];
					float b = (box.transform.position[i] + box.transform.localScale[i] / 2 - origin[i]) / d[i];
					enter = Math.Max(enter, Math.Min(a, b));
					leave = Math.Min(leave, Math.Max(a, b));
				}
				if (enter > 0 && enter <= leave && enter <= distance && enter < hitInfo.distance) {
					hitInfo = new RaycastHit { distance = enter, point = origin + d * enter, collider = box };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
