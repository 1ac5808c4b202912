/*
 * The helix's scene: the parkable turner carrying the tilting hub with its turning gondolas,
 * moving restraints, its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

/// <summary>
/// Builds the helix ride as a chain of transforms: the ride controller, its dreher motor, the hub
/// as the dreher's child, and four gondola motors and the restraint as the hub's children, so each
/// part is carried by the one above it; then it adds the compact bar and panel and hands them to
/// SceneKit.RideCommon.
/// </summary>
public static class HelixScene {
	public static void Build() {
		HelixRideController ride = SceneKit.Add<HelixRideController>("HelixRideController");
		ride.dreherMotorController = SceneKit.Motor<ParkableMotorController>("dreher", ride.transform, Vector3.up);
		ride.dreherMotorController.angleIndex = 1;
		ride.hubController = SceneKit.Add<AdjustableHubController>("hub", ride.dreherMotorController.transform);
		ride.hubController.axisIndex = 2;
		ride.hubController.rotationUp = 45;
		SceneKit.Sound(ride.hubController.gameObject);
		ride.gondelMotorControllers = new ParkableMotorController[4];
		// The loop bound follows the array just created, so changing its size changes how many
		// gondola motors are made, named gondel0 to gondel3.
		for (int i = 0; i < ride.gondelMotorControllers.Length; i++) {
			ride.gondelMotorControllers[i] = SceneKit.Motor<ParkableMotorController>("gondel" + i, ride.hubController.transform, Vector3.up);
			ride.gondelMotorControllers[i].angleIndex = 1;
		}
		ride.restraintController = SceneKit.Restraint("restraint", ride.hubController.transform);

		HelixCompactGUI compact = SceneKit.Add<HelixCompactGUI>("HelixCompactGUI");
		HelixPanelGUI panel = SceneKit.Add<HelixPanelGUI>("HelixPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 1, 2, 3);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_seats", "running_lights_gondels", "running_lights_turner", "running_lights_back" };
		compact.gondelMotorSlider.initialValue = 0.5f;
	}
}
