// Stand-in for Unity's physics components: fields kept; hinge joints turn by their motor and keep their limits,
// and swing under gravity without them; a joint keeps its body on the connected body; box colliders report
// the contacts of rigidbodies.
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
		Quaternion start, carrierWas, parentWas;
		Vector3 onCarrier, pivotWas, pivotSpeed;
		bool started;
		float spin; // a free hinge's turning speed about its axis in the world, degrees per second
		const float Gravity = 2, Drag = 4, G = 9.81f; // per second squared for a hanging body, per second for its bearing, the world's gravity

		float Twist() {
			Quaternion q = Quaternion.Inverse(start) * transform.localRotation;
			return Twist(q, axis.normalized);
		}
		static float Twist(Quaternion q, Vector3 a) => Mathf.DeltaAngle(0, 2 * Mathf.Atan2(q.x * a.x + q.y * a.y + q.z * a.z, q.w) * Mathf.Rad2Deg);
		// One fixed step: a body outside its connected body is carried with it at the point it started at; motor
		// turns the body about the axis (in its parent's space), limits clamp the angle; a fixed joint holds it
		internal void Step(float dt) {
			bool follows = connectedBody && connectedBody.transform != transform.parent;
			if (!started) {
				start = transform.localRotation;
				carrierWas = Carrier() ? Carrier().rotation : Quaternion.identity;
				parentWas = transform.parent ? transform.parent.rotation : Quaternion.identity;
				if (follows) onCarrier = connectedBody.transform.InverseTransformPoint(transform.position);
				pivotWas = transform.position;
				started = true;
			}
			Rigidbody body = rigidbody;
			if (body && (body.isKinematic || (body.constraints & RigidbodyConstraints.FreezeRotation) != 0)) return;
			if (follows) transform.position = connectedBody.transform.TransformPoint(onCarrier);
			if (!useMotor && !useLimits) { Swing(dt); return; }
			if (GetComponent<FixedJoint>()) return;
			float a = Twist();
			if (useMotor) a += motor.targetVelocity * dt;
			if (useLimits) a = Mathf.Clamp(a, Mathf.Min(limits.min, limits.max), Mathf.Max(limits.min, limits.max));
			transform.localRotation = start * Quaternion.AngleAxis(a, axis);
		}

		Transform Carrier() => connectedBody ? connectedBody.transform : transform.parent;
		// A plain damped pendulum: gravity, less the pivot's acceleration, turns the body's down toward it; the
		// bearing drags it with its carrier (the connected body, else the parent) by the spring's damper where
		// one is set, else by a fixed drag; and a fixed joint turns it with the carrier.
		void Swing(float dt) {
			Vector3 v = (transform.position - pivotWas) / dt, down = Vector3.down - (v - pivotSpeed) / (dt * G);
			pivotWas = transform.position;
			pivotSpeed = v;
			Vector3 a = transform.rotation * axis.normalized, c = transform.rotation * Vector3.down, t = Vector3.Cross(c, down);
			float carried = Spin(Carrier(), ref carrierWas, a, dt), moved = Spin(transform.parent, ref parentWas, a, dt);
			if (GetComponent<FixedJoint>()) spin = carried;
			else spin = carried + (spin + Gravity * (t.x * a.x + t.y * a.y + t.z * a.z) * Mathf.Rad2Deg * dt - carried) * (float) Math.Exp(-(spring.damper > 0 ? spring.damper : Drag) * dt);
			transform.localRotation = transform.localRotation * Quaternion.AngleAxis((spin - moved) * dt, axis);
		}
		// How fast t turned about the world axis a since the last step, degrees per second
		static float Spin(Transform t, ref Quaternion was, Vector3 a, float dt) {
			if (!t) return 0;
			float turned = Twist(t.rotation * Quaternion.Inverse(was), a);
			was = t.rotation;
			return turned / dt;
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
	// back against it along the shallowest axis; of two that both moved, the later one is put back.
	// Boxes are axis-aligned (rotation ignored) and scaled.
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
					if (Moved(a) || Moved(b)) {
						bool moveA = Moved(a) && !Moved(b);
						int k = depth.x <= depth.y && depth.x <= depth.z ? 0 : depth.y <= depth.z ? 1 : 2;
						Transform t = moveA ? a.transform : b.transform;
						Vector3 p = t.position;
						p[k] += (d[k] < 0 == moveA ? -1 : 1) * depth[k];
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
