/*
 * The mythical bird's scene: the turning motor with the hub that lifts the birds, moving restraints,
 * its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class MythicalBirdScene {
	public static void Build() {
		MythicalBirdRideController ride = SceneKit.Add<MythicalBirdRideController>("MythicalBirdRideController");
		ride.dreherMotorController = SceneKit.Motor<SmoothMotorController>("dreher", ride.transform, Vector3.up);
		ride.hubController = SceneKit.Add<AdjustableHubController>("hub", ride.dreherMotorController.transform);
		ride.hubController.rotationUp = 30;
		SceneKit.Sound(ride.hubController.gameObject);
		ride.restraintController = SceneKit.Restraint("restraint", ride.hubController.transform);

		MythicalBirdCompactGUI compact = SceneKit.Add<MythicalBirdCompactGUI>("MythicalBirdCompactGUI");
		MythicalBirdPanelGUI panel = SceneKit.Add<MythicalBirdPanelGUI>("MythicalBirdPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 2);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondels", "running_lights_turner", "running_lights_back" };
	}
}
