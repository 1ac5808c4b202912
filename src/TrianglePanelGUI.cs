/*
 * Connects a tk2d control panel to the TriangleRideController found in the scene. Update feeds the
 * two motor sliders and the lift slider into the controller each frame unless a park is running.
 * The park button starts a park, and the first slider scroll after it ends the park after copying
 * the controller's values into the other sliders. Toggles forward a request and then show the
 * state the controller actually reached.
 */
using UnityEngine;

public class TrianglePanelGUI : BasicPanelRideGUI {

	//main controller
	private TriangleRideController triangleController;

	public tk2dUIScrollbar dreherMotorSlider;
	public tk2dUIScrollbar kreuzMotorSlider;
	public tk2dUIScrollbar liftMotorSlider;

	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIItem parkButton;

	public tk2dUIToggleButtonX gondolaLLToggle;
	public tk2dUIToggleButtonX kreuzLLToogle;
	public tk2dUIToggleButtonX armLLToggle;

	/// <summary>
	/// True from a park click until the next slider scroll. While it is set, Update stops sending
	/// slider values, so they cannot override the park.
	/// </summary>
	private bool isParking;

	private void Awake() {
		triangleController = FindObjectOfType(typeof(TriangleRideController)) as TriangleRideController;
		initalize ();
		registerEvents ();
	}

	/// <summary>
	/// Centres both motor sliders; this runs at startup and again on each park click.
	/// </summary>
	private void initalize() {
		dreherMotorSlider.Value = 0.5f;
		kreuzMotorSlider.Value = 0.5f;
	}

	private void registerEvents() {
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
		kreuzLLToogle.OnToggle += HandleKreuzLLToggleOnToggle;
		armLLToggle.OnToggle += HandleArmToggleOnToggle;
		
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
	}

	void Update() {
		if (!isParking) {

			triangleController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply (-1f, 1f, dreherMotorSlider.Value));
			triangleController.setKreuzSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1f, 1f, kreuzMotorSlider.Value));
			triangleController.setLiftFactor(liftMotorSlider.Value);
		}
	}

	/// <summary>
	/// Only overtakeSliderValues attaches this to OnScroll. During a park it copies the
	/// controller's values into every slider except the one scrolled, so the untouched sliders
	/// resume from the parked speeds instead of their old positions.
	/// </summary>
	private void HandleSliderOnScrollStopsParking(tk2dUIScrollbar obj) {
		if (isParking) {
			overtakeSliderValues(obj);
		}

		isParking = false;
	}

	private void HandleParkButtonOnClickUIItem(tk2dUIItem obj) {
		initalize ();
		triangleController.park ();
		isParking = true;
	}

	private void HandleArmToggleOnToggle(tk2dUIToggleButtonX obj) {
		triangleController.togglePauseOfLauflichterOfGroup(2);
	}
	
	
	private void HandleKreuzLLToggleOnToggle(tk2dUIToggleButtonX obj) {
		triangleController.togglePauseOfLauflichterOfGroup(1);
	}
	
	
	private void HandleGondolaLLToggleOnToggle(tk2dUIToggleButtonX obj) {
		triangleController.togglePauseOfLauflichterOfGroup(0);
	}


	/// <summary>
	/// The controller may refuse the change, because it only moves restraints while parked, so the
	/// toggle is reset to the real restraint state.
	/// </summary>
	private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj) {
		triangleController.setRestraints(obj.IsOn);
		obj.setIsOnWithoutEvents(triangleController.restraintsAreClosingOrClosed());
	}


	protected override void customOvertakeRideStatus() {
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents (triangleController.restraintsAreClosingOrClosed());
		gondolaLLToggle.setIsOnWithoutEvents(triangleController.isLaufLichterGroupOn(0));
		kreuzLLToogle.setIsOnWithoutEvents(triangleController.isLaufLichterGroupOn(1));
		armLLToggle.setIsOnWithoutEvents(triangleController.isLaufLichterGroupOn(2));
	}

	/// <summary>
	/// The handler is detached before Value is set and reattached after, so any OnScroll raised by
	/// this write cannot end parking. Because -= runs before +=, repeated calls never stack
	/// duplicate subscriptions.
	/// </summary>
	private void overtakeSliderValues(MonoBehaviour exceptFrom = null) {


		if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals (dreherMotorSlider))) {
			dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			dreherMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply (-1f, 1f, triangleController.getDreherSpeedFactor ());
			dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}

		if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals (kreuzMotorSlider))) {
			kreuzMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			kreuzMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply (-1f, 1f, triangleController.getKreuzSpeedFactor ());
			kreuzMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}


		if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals (liftMotorSlider))) {
			liftMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			liftMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply (0f, 1f, triangleController.getLiftFactor ());
			liftMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}

	}
}
