/*
 * The starship's scene: the parkable main arm carrying the turning cross with its swinging gondolas,
 * the plate lowered under them, moving restraints, its compact bar and panel, and the parts every
 * ride scene has.
 */
using UnityEngine;

public static class StarshipScene {
	public static void Build() {
		StarshipRideController ride = SceneKit.Add<StarshipRideController>("StarshipRideController");
		ride.hauptMotorController = SceneKit.Motor<ParkableMotorController>("hauptMotor", ride.transform, Vector3.forward);
		RotationMotorController cross = SceneKit.Add<RotationMotorController>("kreuzMotor", ride.hauptMotorController.transform);
		cross.gameObject.AddComponent<AudioSource>();
		ride.kreuzMotorController = cross;
		ride.gondelHinges = new HingeJoint[4];
		for (int i = 0; i < ride.gondelHinges.Length; i++) {
			GameObject gondel = SceneKit.Obj("gondel" + i, cross.transform);
			gondel.AddComponent<Rigidbody>();
			ride.gondelHinges[i] = gondel.AddComponent<HingeJoint>();
		}
		ride.restraintController = SceneKit.Restraint("restraint", cross.transform);
		// The lowering's controller moves a plate of its own, which stands a little below the ride's root.
		LoweringController lowering = SceneKit.Add<LoweringController>("lowering", ride.transform);
		lowering.objectToLower = SceneKit.Obj("loweringPlate", ride.transform);
		lowering.objectToLower.transform.localPosition = new Vector3(0, -1, 0);
		lowering.relativePositionDifference = new Vector3(0, -2, 0);
		lowering.duration = 3;
		lowering.gameObject.AddComponent<AudioSource>();
		ride.loweringController = lowering;

		StarshipCompactGUI compact = SceneKit.Add<StarshipCompactGUI>("StarshipCompactGUI");
		StarshipPanelGUI panel = SceneKit.Add<StarshipPanelGUI>("StarshipPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 2);
		SceneKit.HintAlias("liftButton", compact.loweringToggle);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondels", "running_lights_arm", "running_lights_back" };
		compact.hauptMotorSlider.initialValue = compact.gondelMotorSlider.initialValue = 0.5f;
	}
}
