/*
 * Connects the tornado ride's panel to its controller. Every frame, unless parking is in progress,
 * the dreher and kreuze sliders set the motor speeds. The restraint toggle, park button and three
 * light-group toggles forward single actions. Parking freezes slider output until a slider is
 * scrolled, and the toggles are rewritten from the controller's real state.
 */
using System;
using UnityEngine;

public class TornadoPanelGUI : BasicPanelRideGUI {

	//exports
	private TornadoRideController tornadoController;
	
	//outgoings
	public tk2dUIScrollbar dreherMotorSlider;
	public tk2dUIScrollbar kreuzeMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIItem parkButton;
	public tk2dUIToggleButtonX gondolasLLToggle;
	public tk2dUIToggleButtonX podiumLLToggle;
	public tk2dUIToggleButtonX turnerLLToggle;
	
	//Helper
	bool isParking = false;

	//initialize
	private void Awake(){
		tornadoController = FindObjectOfType(typeof(TornadoRideController)) as TornadoRideController;
		initalize();
		registerEvents();
		
	}
	private void initalize(){
		// The dreher slider maps onto -1..1, so 0.5 is its centre. The kreuze slider starts at
		// zero.
		dreherMotorSlider.Value = 0.5f;
		kreuzeMotorSlider.Value = 0;
	}
	private void registerEvents(){
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		
		dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		kreuzeMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		
		gondolasLLToggle.OnToggle += HandleGondolasLLToggleOnToggle;
		turnerLLToggle.OnToggle += HandleTurnerLLToggleOnToggle;
		podiumLLToggle.OnToggle += HandlePodiumLLToggleOnToggle;
		
	}

	//update---------------------------
	void Update () {
		if(!isParking){
			tornadoController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1,1,dreherMotorSlider.Value));
			// The kreuze speed is passed raw, and the controller applies the dreher's direction to
			// it.
			tornadoController.setKreuzeSpeed(kreuzeMotorSlider.Value);
		}
	
	}
	
	private void HandleSliderOnScrollStopsParking( tk2dUIScrollbar obj){
		// The first scroll after parking resyncs the other slider from the controller's current
		// speed. Slider output resumes on the next frame.
		if(isParking){
			overtakeSliderValues(obj);
		}
		isParking = false;
	}
	private void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
	{
		// The sliders are reset first and isParking is raised last, so a scroll event caused by
		// the reset cannot cancel the parking.
		initalize();
		tornadoController.park();
		isParking = true;

	}
	private void HandlePodiumLLToggleOnToggle(tk2dUIToggleButtonX obj)
	{
		tornadoController.togglePauseOfLauflichterOfGroup(2);
	}

	private void HandleTurnerLLToggleOnToggle(tk2dUIToggleButtonX obj)
	{
		tornadoController.togglePauseOfLauflichterOfGroup(1);
	}

	private void HandleGondolasLLToggleOnToggle(tk2dUIToggleButtonX obj)
	{
		tornadoController.togglePauseOfLauflichterOfGroup(0);
	}

	private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
	{
		tornadoController.setRestraints(obj.IsOn);
		obj.setIsOnWithoutEvents(tornadoController.restraintsAreClosingOrClosed());
	}
	
	protected override void customOvertakeRideStatus ()
	{
		overtakeSliderValues();
		// Control states are rewritten without events, so syncing does not trigger the controller
		// again. The group indices match the toggle handlers above.
		restraintToggle.setIsOnWithoutEvents(tornadoController.restraintsAreClosingOrClosed());
		turnerLLToggle.setIsOnWithoutEvents(tornadoController.isLaufLichterGroupOn(1));
		gondolasLLToggle.setIsOnWithoutEvents(tornadoController.isLaufLichterGroupOn(0));
		podiumLLToggle.setIsOnWithoutEvents(tornadoController.isLaufLichterGroupOn(2));
	}
	
	private void overtakeSliderValues(MonoBehaviour exceptFrom = null){
		// Each slider is unhooked from the scroll handler while it is set, so the resync is not
		// taken for operator input. The slider passed in is skipped.
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(dreherMotorSlider))){
			dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			dreherMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply( -1,1, tornadoController.getDreherSpeedFactor());
			dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(kreuzeMotorSlider))){
			kreuzeMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			kreuzeMotorSlider.Value = Mathf.Abs(tornadoController.getKreuzeSpeed());
			kreuzeMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
	}
	
}
