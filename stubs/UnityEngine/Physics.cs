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
		public Vector3 velocity, angularVelocity;
		public float drag, maxAngularVelocity = 7;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public bool freezeRotation {
			get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
			set { if (value) constraints |= RigidbodyConstraints.FreezeRotation; else constraints &= ~RigidbodyConstraints.FreezeRotation; }
		}
		public void MovePosition(Vector3 position) => transform.position = position;
	}

	public struct JointMotor { public float targetVelocity, force; }
	public struct JointLimits { public float min, max; }
	public struct JointSpring { public float spring, damper, targetPosition; }

	[RequireComponent(typeof(Rigidbody))]
	public class Joint : Component {
		public Rigidbody connectedBody;
		public Vector3 axis = Vector3.right, anchor;
	}
	public class FixedJoint : Joint { }

	public class HingeJoint : Joint {
		public JointMotor motor;
		public JointLimits limits;
		public JointSpring spring;
		public bool useMotor, useLimits, useSpring;
		Quaternion start;
		bool started;
		float lastAngle, speed;
		public float angle => started ? Twist() : 0;
		public float velocity => speed;

		float Twist() {
			Quaternion q = Quaternion.Inverse(start) * transform.localRotation;
			Vector3 a = axis.normalized;
			return Mathf.DeltaAngle(0, 2 * Mathf.Atan2(q.x * a.x + q.y * a.y + q.z * a.z, q.w) * Mathf.Rad2Deg);
		}
		// One fixed step: motor turns the body about the axis (in its parent's space), limits clamp the angle; a fixed joint holds it
		internal void Step(float dt) {
			if (!started) { start = transform.localRotation; started = true; }
			Rigidbody body = rigidbody;
			float a = Twist(), from = a;
			if (body && (body.isKinematic || (body.constraints & RigidbodyConstraints.FreezeRotation) != 0) || GetComponent<FixedJoint>()) { speed = 0; return; }
			if (useMotor) a += motor.targetVelocity * dt;
			if (useLimits) a = Mathf.Clamp(a, Mathf.Min(limits.min, limits.max), Mathf.Max(limits.min, limits.max));
			if (useMotor || useLimits) transform.localRotation = start * Quaternion.AngleAxis(a, axis);
			speed = dt > 0 ? (a - from) / dt : 0;
			if (body) body.angularVelocity = transform.TransformDirection(axis.normalized) * (speed * Mathf.Deg2Rad);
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

	// Contacts, plain: after each fixed step a box with a Rigidbody that newly overlaps another box sends
	// OnCollisionEnter to both objects. Boxes are axis-aligned (rotation ignored) and scaled.
	internal static class Contacts {
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		internal static void Step() {
			BoxCollider[] boxes = Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>()).Where(c => c.enabled).ToArray();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			foreach (BoxCollider a in boxes.Where(c => c.rigidbody))
				foreach (BoxCollider b in boxes)
					if (a != b && !now.Contains((b, a)) && Overlap(a, b)) {
						now.Add((a, b));
						if (!touching.Contains((a, b)) && !touching.Contains((b, a))) { Hit(a, b); Hit(b, a); }
					}
			touching = now;
		}
		static bool Overlap(BoxCollider a, BoxCollider b) {
			Vector3 d = a.transform.TransformPoint(a.center) - b.transform.TransformPoint(b.center);
			Vector3 r = (Vector3.Scale(a.size, a.transform.lossyScale) + Vector3.Scale(b.size, b.transform.lossyScale)) * 0.5f;
			return Mathf.Abs(d.x) < Mathf.Abs(r.x) && Mathf.Abs(d.y) < Mathf.Abs(r.y) && Mathf.Abs(d.z) < Mathf.Abs(r.z);
		}
		static void Hit(Collider c, Collider other) {
			foreach (MonoBehaviour b in c.gameObject.GetComponents<MonoBehaviour>())
				if (Object.Alive(b) && b.onEnabled) Messages.Send(b, "OnCollisionEnter", new Collision { collider = other });
		}
	}
}
