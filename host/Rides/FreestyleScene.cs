/*
 * The freestyle's scene: the turning dreher carrying the crosses on their gondola motors, the
 * gondolas' hinges about the crosses' axis, which the brake damps, restraint handles, its compact bar
 * and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class FreestyleScene {
	public static void Build() {
		FreestyleRideController ride = SceneKit.Add<FreestyleRideController>("FreestyleRideController");
		ride.dreherMotorController = SceneKit.Motor<ParkableMotorController>("dreher", ride.transform, Vector3.up);
		ride.dreherMotorController.angleIndex = 1;
		ride.crossMotorControllers = new ParkableMotorController[2];
		ride.gondelHinges = new HingeJoint[4];
		for (int i = 0; i < 4; i++) {
			if (i < 2) {
				ride.crossMotorControllers[i] = SceneKit.Motor<GondelMotorController>("cross" + i, ride.dreherMotorController.transform, Vector3.up);
				ride.crossMotorControllers[i].transform.localPosition = new Vector3(i == 0 ? 8 : -8, 0, 0);
			}
			GameObject gondel = SceneKit.Obj("gondel" + i, ride.crossMotorControllers[i / 2].transform);
			gondel.AddComponent<Rigidbody>();
			ride.gondelHinges[i] = gondel.AddComponent<HingeJoint>();
			ride.gondelHinges[i].axis = Vector3.up;
		}
		ride.restraintController = SceneKit.Restraint("restraint", ride.transform, 8);

		FreestyleCompactGUI compact = SceneKit.Add<FreestyleCompactGUI>("FreestyleCompactGUI");
		FreestylePanelGUI panel = SceneKit.Add<FreestylePanelGUI>("FreestylePanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 2, 2);
		SceneKit.HintAlias("brakeButton", compact.gondelBrakeToggle);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondels", "running_lights_back", "running_lights_crosses" };
		compact.gondelBrakeToggle.isOnAtStart = true;
	}
}
