/*
 * The centrifuge's scene: the lift raising the mast motor with the turning dreher and its swinging
 * gondolas, a virtual restraint, its compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class CentrifugeScene {
	public static void Build() {
		CentrifugeRideController ride = SceneKit.Add<CentrifugeRideController>("CentrifugeRideController");
		ride.liftController = SceneKit.Add<AdjustableVerticalHubController>("lift", ride.transform);
		ride.liftController.transform.localPosition = new Vector3(0, ride.liftController.yPositionDown, 0);
		SceneKit.Sound(ride.liftController.gameObject);
		ride.mastMotorController = SceneKit.Add<RotationMotorController>("mastMotor", ride.liftController.transform);
		ride.mastMotorController.gameObject.AddComponent<AudioSource>();
		ride.dreherMotorController = SceneKit.Motor<SmoothMotorController>("dreher", ride.mastMotorController.transform, Vector3.up);
		ride.gondelHinges = new HingeJoint[4];
		for (int i = 0; i < ride.gondelHinges.Length; i++) {
			GameObject gondel = SceneKit.Obj("gondel" + i, ride.dreherMotorController.transform);
			gondel.AddComponent<Rigidbody>();
			ride.gondelHinges[i] = gondel.AddComponent<HingeJoint>();
			// The swinging gondola keeps its place on its hinge.
			gondel.AddComponent<ResetLocalPositionConstantly>();
		}
		ride.restraintController = SceneKit.Add<VirtualRestraintController>("restraint", ride.transform);

		CentrifugeCompactGUI compact = SceneKit.Add<CentrifugeCompactGUI>("CentrifugeCompactGUI");
		CentrifugePanelGUI panel = SceneKit.Add<CentrifugePanelGUI>("CentrifugePanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 1);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_mast", "running_lights_turner" };
		compact.mastMotorSlider.initialValue = 0.5f;
	}
}
