/*
 * The vortex's scene: the parkable turner carrying the tilting hub with the turning arms and their
 * gondolas, moving restraints, its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

/// <summary>
/// Builds the vortex as a chain of hinged bodies, each parented to the one that carries it: turner,
/// hub, and then two arms on the hub, each with its own gondola. Every parkable motor here gets
/// angleIndex 1. The GUI sliders are set only after RideCommon, whose Fill makes them.
/// </summary>
public static class VortexScene {
	public static void Build() {
		VortexRideController ride = SceneKit.Add<VortexRideController>("VortexRideController");
		ride.dreherMotorController = SceneKit.Motor<ParkableMotorController>("dreher", ride.transform, Vector3.up);
		ride.dreherMotorController.angleIndex = 1;
		ride.hubController = SceneKit.Add<AdjustableHubController>("hub", ride.dreherMotorController.transform);
		ride.hubController.rotationUp = 30;
		ride.hubController.speed = 10;
		SceneKit.Sound(ride.hubController.gameObject);
		ride.auslegerMotorControllers = new ParkableMotorController[2];
		ride.gondelMotorControllers = new ParkableMotorController[2];
		// Arm i and gondola i share index i, and the arm's transform is the gondola's parent, so
		// each gondola turns with its own arm.
		for (int i = 0; i < 2; i++) {
			ride.auslegerMotorControllers[i] = SceneKit.Motor<ParkableMotorController>("ausleger" + i, ride.hubController.transform, Vector3.up);
			ride.gondelMotorControllers[i] = SceneKit.Motor<ParkableMotorController>("gondel" + i, ride.auslegerMotorControllers[i].transform, Vector3.up);
			ride.auslegerMotorControllers[i].angleIndex = ride.gondelMotorControllers[i].angleIndex = 1;
		}
		ride.restraintController = SceneKit.Restraint("restraint", ride.hubController.transform);

		VortexCompactGUI compact = SceneKit.Add<VortexCompactGUI>("VortexCompactGUI");
		VortexPanelGUI panel = SceneKit.Add<VortexPanelGUI>("VortexPanelGUI");
		// Four running lights: the first two in group 0, then one each in groups 1 and 2.
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 2);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_turner", "running_lights_arm", "running_lights_back" };
		// The chained assignment starts all three motor sliders at half, 0.5.
		compact.dreherMotorSlider.initialValue = compact.gondelMotorSlider.initialValue = compact.auslegerMotorSlider.initialValue = 0.5f;
	}
}
