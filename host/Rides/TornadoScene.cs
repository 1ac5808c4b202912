/*
 * The tornado's scene: the turner carrying the turning crosses, moving restraints, its compact bar
 * and panel, and the parts every ride scene has.
 */
using UnityEngine;

/// <summary>
/// Builds the tornado from the turner outward, so the four crosses and the restraint, parented to
/// the turner, turn with it. The slider fields are set only after RideCommon, because its Fill is
/// what makes the compact bar's unset controls.
/// </summary>
public static class TornadoScene {
	public static void Build() {
		TornadoRideController ride = SceneKit.Add<TornadoRideController>("TornadoRideController");
		ride.dreherMotorController = SceneKit.Motor<SmoothMotorController>("dreher", ride.transform, Vector3.up);
		ride.kreuzMotorControllers = new RotationMotorController[4];
		for (int i = 0; i < ride.kreuzMotorControllers.Length; i++) {
			ride.kreuzMotorControllers[i] = SceneKit.Add<RotationMotorController>("kreuz" + i, ride.dreherMotorController.transform);
			ride.kreuzMotorControllers[i].gameObject.AddComponent<AudioSource>();
		}
		ride.restraintController = SceneKit.Restraint("restraint", ride.dreherMotorController.transform);

		TornadoCompactGUI compact = SceneKit.Add<TornadoCompactGUI>("TornadoCompactGUI");
		TornadoPanelGUI panel = SceneKit.Add<TornadoPanelGUI>("TornadoPanelGUI");
		// Four running lights: the first two share group 0, and the other two take groups 1 and 2.
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 2);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_gondels", "running_lights_turner", "running_lights_podium" };
		compact.dreherMotorSlider.initialValue = 0.5f;
	}
}
