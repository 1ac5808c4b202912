/*
 * The top spin's scene: the parkable arm and the gondola (named "Gondel", as TopSpinStatus looks it
 * up) hanging free on its hinge at the arm's end, both turning about x; water fountains, restraint
 * handles, the loop counter, its compact bar and panel, and the parts every ride scene has. The gondola
 * swings under gravity and is swung round by a fast arm; the brake's fixed joint holds it to the arm, and
 * the scene starts braked.
 */
using UnityEngine;

public static class TopSpinScene {
	public static void Build() {
		TopSpinRideController ride = SceneKit.Add<TopSpinRideController>("TopSpinRideController");
		// The arm hangs from a mount turned to face along x, so that its own angle about z runs all round.
		Transform mount = SceneKit.Obj("armMount", ride.transform).transform;
		ride.armController = SceneKit.Motor<ArmController>("arm", mount, Vector3.forward, 120);
		mount.localPosition = new Vector3(0, 8, 0);
		mount.localRotation = Quaternion.Euler(0, 90, 0);
		GameObject gondel = SceneKit.Obj("Gondel", ride.transform);
		gondel.transform.localPosition = new Vector3(0, 2, 0);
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
