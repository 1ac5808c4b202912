/*
 * The techno ride's scene: the turner carrying the main lift ("Hub") with the gondola lifts and their
 * gondolas, moving restraints, its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class TechnoScene {
	public static void Build() {
		TechnoRideController ride = SceneKit.Add<TechnoRideController>("TechnoRideController");
		ride.dreherMotorController = SceneKit.Motor<ParkableMotorController>("dreher", ride.transform, Vector3.up);
		ride.dreherMotorController.angleIndex = 1;
		VerticalHubController hub = SceneKit.Add<VerticalHubController>("Hub", ride.dreherMotorController.transform);
		hub.yPositionToAdd = 2;
		hub.gameObject.AddComponent<AudioSource>();
		for (int i = 0; i < 4; i++) {
			// Each gondola lift tilts its arm by its joint's limits; the gondola turns on it.
			GameObject lift = SceneKit.Obj("gondelHub" + i, hub.transform);
			HingeJoint joint = lift.AddComponent<HingeJoint>();
			joint.axis = Vector3.right;
			joint.useLimits = true;
			lift.AddComponent<AudioSource>();
			LimitMotorController limit = lift.AddComponent<LimitMotorController>();
			limit.maxAngle = 30;
			limit.factor = 10;
			SceneKit.Motor<GondelMotorController>("gondel", lift.transform, Vector3.up);
		}
		SceneKit.Restraint("restraint", hub.transform);
		// The lift's hydraulic cylinder: the outer part on the turner, the inner part on the lift, each
		// turned toward the other's joint.
		MovableHydraulik hydraulik = SceneKit.Add<MovableHydraulik>("hydraulik", ride.dreherMotorController.transform);
		hydraulik.outer = hydraulik.outerJoint = SceneKit.Obj("outer", hydraulik.transform).transform;
		hydraulik.outer.localPosition = new Vector3(3, 0, 0);
		hydraulik.inner = hydraulik.innerJoint = SceneKit.Obj("inner", hub.transform).transform;
		hydraulik.inner.localPosition = new Vector3(1, 0, 0);

		TechnoCompactGUI compact = SceneKit.Add<TechnoCompactGUI>("TechnoCompactGUI");
		TechnoPanelGUI panel = SceneKit.Add<TechnoPanelGUI>("TechnoPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 1, 1, 2, 3);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondels", "running_lights_turner", "running_lights_lifts", "running_lights_podium" };
	}
}
