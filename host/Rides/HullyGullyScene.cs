/*
 * The hully gully's scene: the parkable turner carrying the tilting hub with the turning gondola,
 * moving restraints, its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class HullyGullyScene {
	public static void Build() {
		HullyGullyRideController ride = SceneKit.Add<HullyGullyRideController>("HullyGullyRideController");
		ride.dreherMotorController = SceneKit.Motor<ParkableMotorController>("dreher", ride.transform, Vector3.up);
		ride.dreherMotorController.angleIndex = 1;
		ride.hubController = SceneKit.Add<AdjustableHubController>("hub", ride.dreherMotorController.transform);
		ride.hubController.axisIndex = 2;
		ride.hubController.rotationUp = 30;
		SceneKit.Sound(ride.hubController.gameObject);
		ride.gondelMotorController = SceneKit.Motor<ParkableMotorController>("gondelMotor", ride.hubController.transform, Vector3.up);
		ride.gondelMotorController.angleIndex = 1;
		ride.restraintController = SceneKit.Restraint("restraint", ride.gondelMotorController.transform);

		HullyGullyCompactGUI compact = SceneKit.Add<HullyGullyCompactGUI>("HullyGullyCompactGUI");
		HullyGullyPanelGUI panel = SceneKit.Add<HullyGullyPanelGUI>("HullyGullyPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondel" };
		compact.dreherMotorSlider.initialValue = compact.gondelMotorSlider.initialValue = 0.5f;
	}
}
