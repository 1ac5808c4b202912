/*
 * The merry-go-round's scene: one parkable turning motor, a virtual restraint, its compact bar and
 * panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class MerryGoRoundScene {
	public static void Build() {
		MerryGoRoundRideController ride = SceneKit.Add<MerryGoRoundRideController>("MerryGoRoundRideController");
		ride.dreherMotorController = SceneKit.Motor<ParkableMotorController>("dreher", ride.transform, Vector3.up);
		ride.dreherMotorController.angleIndex = 1;
		ride.restraintController = SceneKit.Add<VirtualRestraintController>("restraint", ride.transform);
		// The poles on the turntable bob with its speed.
		MoveStangenUpAndDown poles = ride.dreherMotorController.gameObject.AddComponent<MoveStangenUpAndDown>();
		poles.relativeEngine = ride.dreherMotorController;
		poles.stangen = new Transform[4];
		for (int i = 0; i < poles.stangen.Length; i++) {
			poles.stangen[i] = SceneKit.Obj("stange" + i, ride.dreherMotorController.transform).transform;
			poles.stangen[i].localPosition = Quaternion.Euler(0, 90 * i, 0) * new Vector3(4, 0, 0);
		}

		MerryGoRoundCompactGUI compact = SceneKit.Add<MerryGoRoundCompactGUI>("MerryGoRoundCompactGUI");
		MerryGoRoundPanelGUI panel = SceneKit.Add<MerryGoRoundPanelGUI>("MerryGoRoundPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_turner" };
	}
}
