/*
 * The machine's scene: the main hub lifting the turner, which carries the parkable traverse with
 * the turning gondola, upper and lower moving restraints, its compact bar and panel, and the parts
 * every ride scene has.
 */
using UnityEngine;

public static class MachineScene {
	public static void Build() {
		MachineRideController ride = SceneKit.Add<MachineRideController>("MachineRideController");
		ride.mainHubController = SceneKit.Add<VerticalHubController>("mainHub", ride.transform);
		ride.mainHubController.yPositionToAdd = 3;
		ride.mainHubController.gameObject.AddComponent<AudioSource>();
		ride.dreherMotorController = SceneKit.Add<RotationMotorController>("dreherMotor", ride.mainHubController.transform);
		ride.dreherMotorController.gameObject.AddComponent<AudioSource>();
		ride.traverseMotorController = SceneKit.Motor<ParkableMotorController>("traverseMotor", ride.dreherMotorController.transform, Vector3.forward);
		ride.gondelMotorController = SceneKit.Add<RotationMotorController>("gondelMotor", ride.traverseMotorController.transform);
		ride.gondelMotorController.gameObject.AddComponent<AudioSource>();
		ride.restraintController = SceneKit.Restraint("restraint", ride.gondelMotorController.transform);
		ride.restraintControllerUnten = SceneKit.Restraint("restraintUnten", ride.gondelMotorController.transform);

		MachineCompactGUI compact = SceneKit.Add<MachineCompactGUI>("MachineCompactGUI");
		MachinePanelGUI panel = SceneKit.Add<MachinePanelGUI>("MachinePanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 2);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondels", "running_lights_turner", "running_lights_traverse" };
		compact.dreherMotorSlider.initialValue = compact.gondelMotorSlider.initialValue = compact.traverseMotorSlider.initialValue = 0.5f;
	}
}
