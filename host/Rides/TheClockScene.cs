/*
 * The clock's scene: the swinging arm with its turning gondola, the plate lowered under it, moving
 * restraints, its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class TheClockScene {
	public static void Build() {
		TheClockRideController ride = SceneKit.Add<TheClockRideController>("TheClockRideController");
		SinRotationController arm = SceneKit.Add<SinRotationController>("Arm", ride.transform);
		arm.rotationVector = Vector3.forward;
		arm.speed = 20;
		arm.engineSound = arm.gameObject.AddComponent<AudioSource>();
		ride.hauptMotorController = arm;
		ride.gondelMotorController = SceneKit.Motor<ParkableMotorController>("gondel", arm.transform, Vector3.forward);
		ride.restraintController = SceneKit.Restraint("restraint", ride.gondelMotorController.transform);
		LoweringController plate = SceneKit.Add<LoweringController>("loweringPlate", ride.transform);
		plate.relativePositionDifference = new Vector3(0, -2, 0);
		plate.duration = 3;
		plate.gameObject.AddComponent<AudioSource>();
		ride.loweringController = plate;

		TheClockCompactGUI compact = SceneKit.Add<TheClockCompactGUI>("TheClockCompactGUI");
		TheClockPanelGUI panel = SceneKit.Add<TheClockPanelGUI>("TheClockPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1);
		SceneKit.HintAlias("liftButton", compact.loweringToggle);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_stage", "running_lights_gondel" };
		compact.gondelMotorSlider.initialValue = 0.5f;
	}
}
