/*
 * The outer space ride's scene: the gondola shot up the mast and dropped, its restraint bars, its
 * compact bar and panel, and the parts every ride scene has.
 */
using UnityEngine;

public static class OuterSpaceScene {
	public static void Build() {
		OuterSpaceRideController ride = SceneKit.Add<OuterSpaceRideController>("OuterSpaceRideController");
		VerticalGondelShot shot = SceneKit.Add<VerticalGondelShot>("gondel", ride.transform);
		shot.maxHeight = 30;
		shot.maxSpeed = 15;
		shot.gameObject.AddComponent<AudioSource>();
		ride.verticalGondelShot = shot;
		// The gondola turns half round the mast as it rises (a tilt would lead it off the mast, as the shot
		// moves it along its own up).
		InterpolateRotationAccordingYPos turn = shot.gameObject.AddComponent<InterpolateRotationAccordingYPos>();
		turn.yToEndInterpolate = shot.maxHeight;
		turn.localEulersInterpolationEnd = new Vector3(0, 180, 0);
		ride.restraintController = SceneKit.ComplexRestraint("restraint", shot.transform);

		OuterSpaceCompactGUI compact = SceneKit.Add<OuterSpaceCompactGUI>("OuterSpaceCompactGUI");
		OuterSpacePanelGUI panel = SceneKit.Add<OuterSpacePanelGUI>("OuterSpacePanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_mast", "running_lights_back" };
		panel.liftButton.gameObject.AddComponent<tk2dUIToggleButton>().uiItem = panel.liftButton;
	}
}
