/*
 * The T-scan's scene: the mast lifted by its hub, the parkable arm on it and the turner with the
 * gondolas and their moving restraints, named as the controller looks them up, its compact bar and
 * panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class TScanScene {
	public static void Build() {
		TScanRideController ride = SceneKit.Add<TScanRideController>("TScanRideController");
		ride.hubController = SceneKit.Add<HubController>("Mast", ride.transform);
		ride.hubController.gameObject.AddComponent<AudioSource>();
		ride.hauptMotorController = SceneKit.Motor<ArmMotorController>("Arm", ride.hubController.transform, Vector3.up);
		ride.dreherMotorController = SceneKit.Motor<ParkableMotorController>("Dreher", ride.hauptMotorController.transform, Vector3.up);
		ride.dreherMotorController.angleIndex = 1;
		ride.restraintController = SceneKit.Restraint("Gondeln", ride.dreherMotorController.transform);

		TScanCompactGUI compact = SceneKit.Add<TScanCompactGUI>("TScanCompactGUI");
		TScanPanelGUI panel = SceneKit.Add<TScanPanelGUI>("TScanPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 1, 2, 3, 4);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_mast", "running_lights_arm",
				"running_lights_turner", "running_lights_gondels", "running_lights_back" };
		compact.hauptMotorSlider.initialValue = compact.dreherMotorSlider.initialValue = 0.5f;
	}
}
