/*
 * The top spin's scene: the parkable arm and the gondola (named "Gondel", as TopSpinStatus looks it
 * up) hanging free on its hinge to the arm, both turning about x; water fountains, restraint handles,
 * the loop counter, its compact bar and panel, and the parts every ride scene has. The gondola swings
 * under gravity and is dragged round by a fast arm; the brake's fixed joint holds it to the arm, and
 * the scene starts braked.
 */
using UnityEngine;

public static class TopSpinScene {
	public static void Build() {
		TopSpinRideController ride = SceneKit.Add<TopSpinRideController>("TopSpinRideController");
		ride.armController = SceneKit.Motor<ArmController>("arm", ride.transform, Vector3.right, 120);
		ride.armController.angleIndex = 0;
		GameObject gondel = SceneKit.Obj("Gondel", ride.transform);
		gondel.AddComponent<HingeJoint>().connectedBody = ride.armController.rigidbody;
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
