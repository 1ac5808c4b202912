/*
 * Full-size merry-go-round controls with a tk2dUIScrollbar speed slider and one running light
 * toggle. Slider positions become speed factors through a 0 to 1 Lerp with a small dead zone and
 * are sent to the MerryGoRoundRideController each frame unless a park is in progress. The
 * restraint and light toggles are set to the controller's state without firing events.
 */
using UnityEngine;

public class MerryGoRoundPanelGUI : BasicPanelRideGUI {
	
	private MerryGoRoundRideController merryGoRoundController;
	public tk2dUIScrollbar dreherMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIItem parkButton;
	public tk2dUIToggleButtonX turnerLLToggle;
	private bool isParking = false;
	
	void Awake() {
		merryGoRoundController = FindObjectOfType(typeof(MerryGoRoundRideController)) as MerryGoRoundRideController;
		initalize();
		registerEvents();
	}
	
	private void initalize() {
		// 0 is the stop position because the range is 0 to 1, unlike the centred machine sliders.
		dreherMotorSlider.Value = 0f;
	}
	
	private void registerEvents() {
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		turnerLLToggle.OnToggle += HandleTurnerLLOnToggle;
	}
	
	void Update() {
		if (!isParking) {
			merryGoRoundController.setDreherSpeedFactor(CalcFactorValueToApply(0, 1, dreherMotorSlider.Value));
		}
	}
	
	private float CalcFactorValueToApply(float min, float max, float val){
		// Example: val 0.03 gives 0.03, which is inside the 0.05 dead zone and returns 0; val 0.5
		// returns 0.5.
		float value = Mathf.Lerp(min, max, val);
		if (Mathf.Abs(value) > 0.05f) {
			return value;
		}
		return 0;
	}
	
	private void HandleSliderOnScrollStopsParking(tk2dUIScrollbar obj){
		if(isParking){
			overtakeSliderValues(obj);
		}
		isParking = false;
	}
	
	private void HandleParkButtonOnClickUIItem (tk2dUIItem obj){
		// The slider goes back to 0 before isParking is set, so a scroll event from that reset
		// cannot end the park.
		initalize();
		merryGoRoundController.park();
		isParking = true;
	}
	
	private void HandleTurnerLLOnToggle (tk2dUIToggleButtonX obj)
	{
		merryGoRoundController.togglePauseOfLauflichterOfGroup(0);
	}
	
	private void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		merryGoRoundController.setRestraints(obj.IsOn);
		// The toggle is set to the real restraint state so a refused request springs back.
		obj.setIsOnWithoutEvents(merryGoRoundController.restraintsAreClosingOrClosed());
	}
	
	protected override void customOvertakeRideStatus ()
	{	
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(merryGoRoundController.restraintsAreClosingOrClosed());
		turnerLLToggle.setIsOnWithoutEvents(merryGoRoundController.isLaufLichterGroupOn(0));
	}
		
	void overtakeSliderValues(MonoBehaviour exceptFrom = null)
	{
		// The handler is detached during the write so the value change is not taken for a user
		// scroll.
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(dreherMotorSlider)) ){
			dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			dreherMotorSlider.Value = calcScrollbarValueToApply (0, 1, merryGoRoundController.getDreherSpeedFactor ());
			dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
	}
	
	private float calcScrollbarValueToApply(float min, float max, float val){
		// Inverse of Lerp, so factor 0.4 gives slider 0.4 over the range 0 to 1.
		return Mathf.InverseLerp(min, max, val);
	}
	
}
