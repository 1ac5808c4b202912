/*
 * The circus ride's scene: the parkable arm carrying the gondola arm and its gondola, moving
 * restraints, its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class CircusScene {
	public static void Build() {
		CircusRideController ride = SceneKit.Add<CircusRideController>("CircusRideController");
		ride.armMotorController = SceneKit.Motor<ParkableMotorController>("armMotor", ride.transform, Vector3.forward);
		// The gondola arm turns on a mount fixed to the arm, whose angle its own is read against: carried as
		// the arm's child here, its own angle is already taken from the arm.
		Rigidbody mount = SceneKit.Add<Rigidbody>("armMount", ride.armMotorController.transform);
		ride.gondelArmMotorController = SceneKit.Motor<GondelArmMotorController>("gondelArmMotor", mount.transform, Vector3.forward);
		ride.gondelArmMotorController.hingeJoint.connectedBody = mount;
		ride.gondelMotorController = SceneKit.Motor<ParkableMotorController>("gondelMotor", ride.gondelArmMotorController.transform, Vector3.forward);
		ride.restraintController = SceneKit.Restraint("restraint", ride.gondelMotorController.transform);

		CircusCompactGUI compact = SceneKit.Add<CircusCompactGUI>("CircusCompactGUI");
		CircusPanelGUI panel = SceneKit.Add<CircusPanelGUI>("CircusPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 1, 2, 3);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_arm", "running_lights_gondelarm", "running_lights_gondel", "running_lights_back" };
		compact.gondelMotorSlider.initialValue = compact.gondelArmMotorSlider.initialValue = compact.armMotorSlider.initialValue = 0.5f;
	}
}
