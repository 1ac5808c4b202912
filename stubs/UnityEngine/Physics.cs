// Stand-in for Unity's physics components: fields kept; hinge joints turn by their motor and keep their limits;
// box colliders report the contacts of rigidbodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public bool freezeRotation {
			get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
			set { if (value) constraints |= RigidbodyConstraints.FreezeRotation; else constraints &= ~RigidbodyConstraints.FreezeRotation; }
		}
		internal int movedAt = -1;
		public void MovePosition(Vector3 position) { transform.position = position; movedAt = Engine.fixedCount; }
	}

	public struct JointMotor { public float targetVelocity, force; }
	public struct JointLimits { public float min, max; }
	public struct JointSpring { public float damper; }

	[RequireComponent(typeof(Rigidbody))]
	public class Joint : Component {
		public Rigidbody connectedBody;
		public Vector3 axis = Vector3.right;
	}
	public class FixedJoint : Joint { }

	public class HingeJoint : Joint {
		public JointMotor motor;
		public JointLimits limits;
		public JointSpring spring;
		public bool useMotor, useLimits;
		Quaternion start;
		bool started;

		float Twist() {
			Quaternion q = Quaternion.Inverse(start) * transform.localRotation;
			Vector3 a = axis.normalized;
			return Mathf.DeltaAngle(0, 2 * Mathf.Atan2(q.x * a.x + q.y * a.y + q.z * a.z, q.w) * Mathf.Rad2Deg);
		}
		// One fixed step: motor turns the body about the axis (in its parent's space), limits clamp the angle; a fixed joint holds it
		internal void Step(float dt) {
			if (!started) { start = transform.localRotation; started = true; }
			Rigidbody body = rigidbody;
			float a = Twist();
			if (body && (body.isKinematic || (body.constraints & RigidbodyConstraints.FreezeRotation) != 0) || GetComponent<FixedJoint>()) return;
			if (useMotor) a += motor.targetVelocity * dt;
			if (useLimits) a = Mathf.Clamp(a, Mathf.Min(limits.min, limits.max), Mathf.Max(limits.min, limits.max));
			if (useMotor || useLimits) transform.localRotation = start * Quaternion.AngleAxis(a, axis);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}
	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
	}
	public class CharacterController : Collider { }

	public class Collision {
		public Collider collider;
		public GameObject gameObject => collider ? collider.gameObject : null;
	}

	// Contacts, plain: after each fixed step two boxes, one with a Rigidbody, that come to overlap send
	// OnCollisionEnter to both objects, and a body that moved (MovePosition) into a box that did not is put
	// back against it along the shallowest axis. Boxes are axis-aligned (rotation ignored) and scaled.
	internal static class Contacts {
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		internal static void Step() {
			BoxCollider[] boxes = Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>()).Where(c => c.enabled).ToArray();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					if (!a.rigidbody && !b.rigidbody || !Overlap(a, b, out Vector3 d, out Vector3 depth)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Hit(a, b);
					Hit(b, a);
					if (Moved(a) != Moved(b)) {
						int k = depth.x <= depth.y && depth.x <= depth.z ? 0 : depth.y <= depth.z ? 1 : 2;
						Transform t = Moved(a) ? a.transform : b.transform;
						Vector3 p = t.position;
						p[k] += (d[k] < 0 == Moved(a) ? -1 : 1) * depth[k];
						t.position = p;
						now.Remove((a, b));
					}
				}
			touching = now;
		}
		static bool Moved(BoxCollider c) => c.rigidbody && c.rigidbody.movedAt == Engine.fixedCount;
		// d: from b's centre to a's; depth: how far the boxes overlap along each axis
		static bool Overlap(BoxCollider a, BoxCollider b, out Vector3 d, out Vector3 depth) {
			d = a.transform.TransformPoint(a.center) - b.transform.TransformPoint(b.center);
			Vector3 r = (Vector3.Scale(a.size, a.transform.lossyScale) + Vector3.Scale(b.size, b.transform.lossyScale)) * 0.5f;
			depth = new Vector3(Mathf.Abs(r.x) - Mathf.Abs(d.x), Mathf.Abs(r.y) - Mathf.Abs(d.y), Mathf.Abs(r.z) - Mathf.Abs(d.z));
			return depth.x > 0 && depth.y > 0 && depth.z > 0;
		}
		static void Hit(Collider c, Collider other) {
			foreach (MonoBehaviour b in c.gameObject.GetComponents<MonoBehaviour>())
				if (Object.Alive(b) && b.onEnabled) Messages.Send(b, "OnCollisionEnter", new Collision { collider = other });
		}
	}
}
