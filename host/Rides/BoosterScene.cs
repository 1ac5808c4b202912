/*
 * The booster's scene: the turning arm (dreher) carrying at its ends the two crosses on their
 * gondola motors, each with two gondolas (tagged "Gondel") on hinges, restraint handles, its
 * compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class BoosterScene {
	public static void Build() {
		BoosterRideController ride = SceneKit.Add<BoosterRideController>("BoosterRideController");
		ride.dreherMotorController = SceneKit.Motor<ParkableMotorController>("dreher", ride.transform, Vector3.forward);
		ride.crossMotorControllers = new ParkableMotorController[2];
		for (int i = 0; i < 2; i++) {
			GondelMotorController cross = SceneKit.Motor<GondelMotorController>("cross" + i, ride.dreherMotorController.transform, Vector3.up);
			cross.transform.localPosition = new Vector3(0, i == 0 ? 10 : -10, 0);
			ride.crossMotorControllers[i] = cross;
			for (int j = 0; j < 2; j++) {
				GameObject gondel = SceneKit.Obj("gondel" + j, cross.transform);
				gondel.tag = "Gondel";
				gondel.AddComponent<Rigidbody>();
				gondel.AddComponent<HingeJoint>();
			}
		}
		ride.restraintController = SceneKit.Restraint("restraint", ride.transform, 8);

		BoosterCompactGUI compact = SceneKit.Add<BoosterCompactGUI>("BoosterCompactGUI");
		BoosterPanelGUI panel = SceneKit.Add<BoosterPanelGUI>("BoosterPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 1, 2);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondels", "running_lights_crosses", "running_lights_turner" };
	}
}
