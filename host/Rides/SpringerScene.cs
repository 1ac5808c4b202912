/*
 * The springer's scene: the parkable turning motor with the hub raised while its button is held,
 * restraint bars, its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class SpringerScene {
	public static void Build() {
		SpringerRideController ride = SceneKit.Add<SpringerRideController>("SpringerRideController");
		ride.dreherMotorController = SceneKit.Motor<ParkableMotorController>("dreher", ride.transform, Vector3.up);
		ride.dreherMotorController.angleIndex = 1;
		ride.hubController = SceneKit.Add<AdjustableHubController>("hub", ride.dreherMotorController.transform);
		ride.hubController.rotationUp = 30;
		SceneKit.Sound(ride.hubController.gameObject);
		ride.restraintController = SceneKit.ComplexRestraint("restraint", ride.hubController.transform);

		SpringerCompactGUI compact = SceneKit.Add<SpringerCompactGUI>("SpringerCompactGUI");
		SpringerPanelGUI panel = SceneKit.Add<SpringerPanelGUI>("SpringerPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondel", "running_lights_back" };
		compact.dreherMotorSlider.initialValue = 0.5f;
	}
}
