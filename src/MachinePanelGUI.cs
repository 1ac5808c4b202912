/*
 * Full-size version of the machine controls, using tk2dUIScrollbar sliders and one toggle per
 * running light group, with its own mapping between slider positions and factors. The sliders
 * start at 0.5 and go back to 0.5 on park, and Lerp over -1 to 1 turns that into a factor of 0,
 * which means stop. Update sends the three values to the MachineRideController each frame unless a
 * park is in progress, and the first scroll after a park copies the controller's targets into the
 * other sliders. The toggles are set to the controller's actual state after each request.
 */
using UnityEngine;

public class MachinePanelGUI : BasicPanelRideGUI {
	
	private MachineRideController machineController;
	public tk2dUIScrollbar dreherMotorSlider;
	public tk2dUIScrollbar gondelMotorSlider;
	public tk2dUIScrollbar traverseMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIToggleButtonX mainHubToggle;
	public tk2dUIItem parkButton;
	public tk2dUIToggleButtonX gondolaLLToggle;
	public tk2dUIToggleButtonX turnerLLToggle;
	public tk2dUIToggleButtonX traverseLLToggle;
	
	/// <summary>
	/// Set by park and cleared by the next scroll; while it is set, Update writes no speeds.
	/// </summary>
	private bool isParking = false;
	
	void Awake() {
		machineController = FindObjectOfType(typeof(MachineRideController)) as MachineRideController;
		initialize();
		registerEvents();
	}
	
	
	private void initialize() {
		// 0.5 is the centre: Lerp(-1, 1, 0.5) gives 0, so every motor starts stopped.
		dreherMotorSlider.Value = 0.5f;
		gondelMotorSlider.Value = 0.5f;
		traverseMotorSlider.Value = 0.5f;
	}
	
	private void registerEvents() {
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		mainHubToggle.OnToggle += HandleMainHubToggleOnToggle;
		gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
		turnerLLToggle.OnToggle += HandleTurnerLLToggleOnToggle;
		traverseLLToggle.OnToggle += HandleTraverseLLToggleOnToggle;
		dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		traverseMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
	}
	
	void Update() {
		if (!isParking) {
			machineController.setDreherSpeedFactor(CalcFactorValueToApply(-1, 1, dreherMotorSlider.Value));
			machineController.setSpeedFactorOfGondel(CalcFactorValueToApply(-1, 1, gondelMotorSlider.Value));
			machineController.setTraverseSpeedFactor(CalcFactorValueToApply(-1, 1, traverseMotorSlider.Value));
		}
	}
	
	/// <summary>
	/// Lerp followed by a dead zone of 0.05, so a slider resting near the centre does not creep.
	/// Example: val 0.52 gives 0.04, which returns 0; val 0.6 gives 0.2, which is returned.
	/// </summary>
	private float CalcFactorValueToApply(float min, float max, float val){
		float value = Mathf.Lerp(min, max, val);
		if (Mathf.Abs(value) > 0.05f) {
			return value;
		}
		return 0;
	}
	
	
	
	private void HandleParkButtonOnClickUIItem (tk2dUIItem obj){
		// The sliders are reset before isParking is set, so any scroll handler the reset triggers
		// cannot clear the new park state.
		initialize();
		machineController.park();
		isParking = true;
	}

	private void HandleSliderOnScrollStopsParking(tk2dUIScrollbar obj){
		
		// The scrolled slider is passed as the exception so the user's movement is kept while the
		// other two are set from the controller's targets.
		if(isParking){
			overtakeSliderValues(obj);
		}
		isParking = false;
	}
	
	private void HandleTraverseLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		// Group indices match the compact panel: 0 gondola, 1 turner, 2 traverse.
		machineController.togglePauseOfLauflichterOfGroup(2);
	}
	
	private void HandleTurnerLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{	
		machineController.togglePauseOfLauflichterOfGroup(1);
	}	
	
	private void HandleGondolaLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		machineController.togglePauseOfLauflichterOfGroup(0);

	}
	
	private void HandleMainHubToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		
		// setIsOnWithoutEvents sets the toggle to the real hub state without calling this handler
		// again; a refused request springs back.
		machineController.setMainHub(obj.IsOn);
		obj.setIsOnWithoutEvents(machineController.isMainHubGoingUp());
		
	}
	
	private void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		machineController.setRestraints(obj.IsOn);
		obj.setIsOnWithoutEvents(machineController.restraintsAreClosingOrClosed());
	}

	/// <summary>
	/// Besides the sliders and the restraint and hub toggles, each light toggle is set from
	/// isLaufLichterGroupOn for its group.
	/// </summary>
	protected override void customOvertakeRideStatus ()
	{	
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(machineController.restraintsAreClosingOrClosed());
		mainHubToggle.setIsOnWithoutEvents(machineController.isMainHubSafeUp() || machineController.isMainHubGoingUp());
		gondolaLLToggle.setIsOnWithoutEvents(machineController.isLaufLichterGroupOn(0));
		turnerLLToggle.setIsOnWithoutEvents(machineController.isLaufLichterGroupOn(1));
		traverseLLToggle.setIsOnWithoutEvents(machineController.isLaufLichterGroupOn(2));
	}
		
	void overtakeSliderValues(MonoBehaviour exceptFrom = null)
	{
		// For each slider the scroll handler is detached while Value is written, so the write does
		// not count as a user scroll and end the park.
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(dreherMotorSlider)) ){
			dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			dreherMotorSlider.Value = calcScrollbarValueToApply(-1, 1, machineController.getDreherSpeedFactor(true) / machineController.maxAllowedFactor());
			dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
		if(exceptFrom == null ||(exceptFrom != null && !exceptFrom.Equals(gondelMotorSlider)) ){
			gondelMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			gondelMotorSlider.Value = calcScrollbarValueToApply(-1, 1, machineController.getTargetSpeedOfGondel(true) / machineController.maxAllowedFactor());
			gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
		if(exceptFrom == null ||(exceptFrom != null && !exceptFrom.Equals(traverseMotorSlider)) ){
			traverseMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			traverseMotorSlider.Value = calcScrollbarValueToApply(-1, 1, machineController.getTraverseSpeedFactor(true));
			traverseMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
	}
	
	/// <summary>
	/// Inverse of Lerp: a factor of 0.2 over -1 to 1 gives a slider position of 0.6.
	/// </summary>
	private float calcScrollbarValueToApply(float min, float max, float val){
		return Mathf.InverseLerp(min, max, val);
	}
	
}
