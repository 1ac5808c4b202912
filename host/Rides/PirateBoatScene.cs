/*
 * The pirate boat's scene: the boat swinging on its sine drive, a virtual restraint, its compact
 * bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class PirateBoatScene {
	public static void Build() {
		PirateBoatController ride = SceneKit.Add<PirateBoatController>("PirateBoatController");
		ride.hauptMotorController = SceneKit.Add<SinRotationController>("boat", ride.transform);
		ride.hauptMotorController.speed = 15;
		ride.hauptMotorController.engineSound = ride.hauptMotorController.gameObject.AddComponent<AudioSource>();
		ride.restraintController = SceneKit.Add<VirtualRestraintController>("restraint", ride.transform);

		PirateBoatCompactGUI compact = SceneKit.Add<PirateBoatCompactGUI>("PirateBoatCompactGUI");
		PirateBoatPanelGUI panel = SceneKit.Add<PirateBoatPanelGUI>("PirateBoatPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 2);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondel", "running_lights_stage", "running_lights_back" };
	}
}
