/*
 * The top spin's scene: the parkable arm carrying the gondola (named "Gondel", as TopSpinStatus
 * looks it up) on its own hinge, water fountains, restraint handles, the loop counter, its compact
 * bar and panel, and the parts every ride scene has. Gravity is not simulated, so the gondola's
 * hinge motor stands for its swing; the brake's fixed joint holds it, and the scene starts braked.
 */
using UnityEngine;

public static class TopSpinScene {
	public static void Build() {
		TopSpinRideController ride = SceneKit.Add<TopSpinRideController>("TopSpinRideController");
		ride.armController = SceneKit.Motor<ArmController>("arm", ride.transform, Vector3.forward);
		GameObject gondel = SceneKit.Obj("Gondel", ride.armController.transform);
		gondel.AddComponent<Rigidbody>();
		HingeJoint hinge = gondel.AddComponent<HingeJoint>();
		hinge.useMotor = true;
		hinge.motor = new JointMotor { targetVelocity = -100, force = 10 };
		gondel.AddComponent<FixedJoint>().connectedBody = ride.armController.rigidbody;
		ride.gondelController = gondel.AddComponent<GondelController>();
		ride.gondelController.arm = ride.armController.gameObject;
		ride.gondelController.breakSound = gondel.AddComponent<AudioSource>();
		ride.restraintController = SceneKit.Restraint("restraint", gondel.transform);
		ride.waterFountains = new[] { SceneKit.Add<ParticleEmitter>("waterFountain0", ride.transform), SceneKit.Add<ParticleEmitter>("waterFountain1", ride.transform) };
		SceneKit.Add<TopSpinStatus>("TopSpinStatus");

		TopSpinCompactGUI compact = SceneKit.Add<TopSpinCompactGUI>("TopSpinCompactGUI");
		TopSpinPanelGUI panel = SceneKit.Add<TopSpinPanelGUI>("TopSpinPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondel", "running_lights_back" };
		compact.hauptMotorSlider.initialValue = 0.5f;
		compact.gondelBrakeToggle.isOnAtStart = true;

		// The last camera rides on board the gondola.
		CopyTransformValuesFromOther onBoard = GameObject.Find("camera" + (SceneKit.Cameras - 1)).AddComponent<CopyTransformValuesFromOther>();
		onBoard.source = GameObject.Find("Gondel").transform;
		onBoard.takeGlobalValues = true;
	}
}
