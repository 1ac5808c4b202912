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

		MerryGoRoundCompactGUI compact = SceneKit.Add<MerryGoRoundCompactGUI>("MerryGoRoundCompactGUI");
		MerryGoRoundPanelGUI panel = SceneKit.Add<MerryGoRoundPanelGUI>("MerryGoRoundPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_turner" };
	}
}
