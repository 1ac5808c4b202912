/*
 * The triangle's scene: the turner carrying the angle lift with the turning cross, moving restraints,
 * its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class TriangleScene {
	public static void Build() {
		TriangleRideController ride = SceneKit.Add<TriangleRideController>("TriangleRideController");
		ride.dreherMotorController = SceneKit.Motor<SmoothMotorController>("dreher", ride.transform, Vector3.up);
		AngleLiftController lift = SceneKit.Add<AngleLiftController>("lift", ride.dreherMotorController.transform);
		lift.angleIndex = 2;
		lift.maxAngle = 45;
		lift.factor = 10;
		lift.gameObject.AddComponent<AudioSource>();
		ride.liftController = lift;
		ride.kreuzMotorController = SceneKit.Add<RotationMotorController>("kreuz", lift.transform);
		ride.kreuzMotorController.gameObject.AddComponent<AudioSource>();
		ride.restraintController = SceneKit.Restraint("restraint", ride.kreuzMotorController.transform);

		TriangleCompactGUI compact = SceneKit.Add<TriangleCompactGUI>("TriangleCompactGUI");
		TrianglePanelGUI panel = SceneKit.Add<TrianglePanelGUI>("TrianglePanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 2);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondels", "running_lights_crosses", "running_lights_arm" };
		compact.dreherMotorSlider.initialValue = compact.kreuzMotorSlider.initialValue = 0.5f;
	}
}
