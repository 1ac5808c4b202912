/*
 * Drives the tornado ride from the compact controls. Snapping sliders feed both motors every frame
 * unless parking is in progress. A stepped slider picks a running-light group to pause or resume,
 * and progress bars mirror the motors' current values. Moving a motor slider after parking resyncs
 * the other slider from the controller.
 */
using UnityEngine;

public class TornadoCompactGUI : BasicCompactRideGUI {

	//exports
	public TornadoRideController tornadoController;
	
	//outgoings
	public SnappingSlider dreherMotorSlider;
	public SnappingSlider kreuzeMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public SteppedSnappingSlider lauflichtSlider;
	public tk2dUIItem parkButton;
	
	//Helper
	bool isParking = false;
	public AdjustableUIProgressBar engine1status;
	public AdjustableUIProgressBar engine2status;

	//initialize
	private void Awake(){
		tornadoController = FindObjectOfType(typeof(TornadoRideController)) as TornadoRideController;
		initializeToggles();
		registerEvents();
	}
	
	//update
	void Update () {
		if(!isParking){
			print(dreherMotorSlider.Value);
			tornadoController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1,1,dreherMotorSlider.Value));
			tornadoController.setKreuzeSpeed(kreuzeMotorSlider.Value);
		}
		
		engine1status.Value = Mathf.Abs(tornadoController.getDreherSpeedFactor());
		engine2status.Value = Mathf.Abs(tornadoController.getKreuzeSpeed());
	
	}
	
	private void initializeToggles(){
		restraintToggle.IsOn = false;
	}
	
	private void registerEvents(){
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		
		dreherMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
		kreuzeMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
	}
	
	private void HandleSliderOnScrollStopsParking(SnappingSlider obj)
	{
		if(isParking){
			overtakeSliderValues(obj);
		}
		isParking = false;
		
	}
	
	private void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
	{
		// Unlike the panel, the sliders are not reset here. They keep their positions until the
		// first scroll resyncs the other slider.
		tornadoController.park();
		isParking = true;
	}

	private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
	{
		tornadoController.setRestraints(obj.IsOn);
		// The toggle is forced to the controller's resulting state without firing OnToggle, so a
		// refused change snaps it back.
		obj.setIsOnWithoutEvents(tornadoController.restraintsAreClosingOrClosed());
	}

	private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj)
	{
		// Each state string names a light group: gondels is 0, turner is 1 and podium is 2, or it
		// names all groups. Any other state does nothing.
		switch (obj.CurrentState)
		{
		case "running_lights_all":
			tornadoController.togglePauseOfAllLauflichter();
			break;

		case "running_lights_gondels":
			tornadoController.togglePauseOfLauflichterOfGroup(0);
			break;
		case "running_lights_turner":
			tornadoController.togglePauseOfLauflichterOfGroup(1);
			break;
		case "running_lights_podium":
			tornadoController.togglePauseOfLauflichterOfGroup(2);
			break;
		}
	}
	
	protected override void customOvertakeRideStatus ()
	{
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(tornadoController.restraintsAreClosingOrClosed());
	}
	
	private void overtakeSliderValues(MonoBehaviour exceptFrom = null){
		// The dreher factor in -1..1 is converted back into a slider position. The slider passed
		// as exceptFrom is left as the operator set it.
		FRSGUIHelper.overtakeSliderValue(dreherMotorSlider, 
		                                 FRSGUIHelper.calcScrollbarValueToApply(-1,1,tornadoController.getDreherSpeedFactor()), exceptFrom);
		FRSGUIHelper.overtakeSliderValue(kreuzeMotorSlider, Mathf.Abs(tornadoController.getKreuzeSpeed()), exceptFrom);
	}
	
}
