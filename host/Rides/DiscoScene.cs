/*
 * The disco ride's scene: the swinging arm carrying the parkable turning gondola with its moving
 * restraints, its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class DiscoScene {
	public static void Build() {
		DiscoRideController ride = SceneKit.Add<DiscoRideController>("DiscoRideController");
		ride.hauptMotorController = SceneKit.Add<SinRotationController>("hauptMotor", ride.transform);
		ride.hauptMotorController.speed = 10;
		ride.hauptMotorController.engineSound = ride.hauptMotorController.gameObject.AddComponent<AudioSource>();
		ride.gondelMotorController = SceneKit.Motor<ParkableMotorController>("gondelMotor", ride.hauptMotorController.transform, Vector3.up);
		ride.gondelMotorController.angleIndex = 1;
		ride.restraintController = SceneKit.Restraint("restraint", ride.gondelMotorController.transform);
		// The disco's extra lights: a strobe and a colour fade, and a blinking sign.
		SceneKit.Add<Light>("strobeLight", ride.transform).gameObject.AddComponent<StrobeLight>();
		SceneKit.Add<Light>("fadingLight", ride.transform).gameObject.AddComponent<LightColorFade>().colors = new[] { Color.red, Color.green, Color.blue };
		SceneKit.Add<MeshRenderer>("sign", ride.transform).gameObject.AddComponent<BlinkingMeshRenderer>().isActive = true;

		DiscoCompactGUI compact = SceneKit.Add<DiscoCompactGUI>("DiscoCompactGUI");
		DiscoPanelGUI panel = SceneKit.Add<DiscoPanelGUI>("DiscoPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 1, 2);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_stage", "running_lights_gondel", "running_lights_back" };
		compact.gondelMotorSlider.initialValue = 0.5f;
	}
}
