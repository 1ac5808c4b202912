/*
 * Drives the triangle ride from the compact controls. Three snapping sliders feed the dreher,
 * kreuz and lift motors every frame unless parking is in progress. A stepped slider toggles light
 * groups, and three progress bars mirror the motors. Scrolling any slider after parking ends it
 * and resyncs the other sliders from the controller.
 */
using UnityEngine;

public class TriangleCompactGUI : BasicCompactRideGUI {

	//exports
	public TriangleRideController triangleController;
	
	//outgoings
	public SnappingSlider dreherMotorSlider;
	public SnappingSlider kreuzMotorSlider;
    public SnappingSlider liftMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public SteppedSnappingSlider lauflichtSlider;
	public tk2dUIItem parkButton;
	
	//Helper
	bool isParking = false;
	public AdjustableUIProgressBar engine1status;
	public AdjustableUIProgressBar engine2status;
    public AdjustableUIProgressBar engine3status;

	//initialize
	private void Awake(){
		triangleController = FindObjectOfType(typeof(TriangleRideController)) as TriangleRideController;
		initializeToggles();
		registerEvents();
	}
	
	//update
	void Update () {
		if(!isParking){
			triangleController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1,1,dreherMotorSlider.Value));
            // The dreher and kreuz sliders map onto -1..1 factors, while the lift slider value is
            // passed unchanged.
            triangleController.setKreuzSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1, 1, kreuzMotorSlider.Value));
            triangleController.setLiftFactor(liftMotorSlider.Value);
		}
		
		// Abs shows the two-way motors by magnitude: a kreuz factor of -0.4 fills the bar to 0.4.
		engine1status.Value = Mathf.Abs(triangleController.getDreherSpeedFactor());
        engine2status.Value = Mathf.Abs(triangleController.getKreuzSpeedFactor());
        engine3status.Value = triangleController.getLiftFactor();
        
	
	}
	
	private void initializeToggles(){
		restraintToggle.IsOn = false;
	}
	
	private void registerEvents(){
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		
		dreherMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
        kreuzMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
        liftMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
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
		// The sliders keep their positions. The first scroll after this resyncs the other sliders.
		triangleController.park();
		isParking = true;
	}

	private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
	{
		triangleController.setRestraints(obj.IsOn);
		// Unhooking the handler while IsOn is set keeps this assignment from calling setRestraints
		// again.
		obj.OnToggle -= HandleRestraintToggleOnToggle;
		obj.IsOn = triangleController.restraintsAreClosingOrClosed();
		obj.OnToggle += HandleRestraintToggleOnToggle;
	}

	private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj)
	{
		// Group indices are gondels 0, crosses 1 and arm 2. Other states are ignored.
		switch (obj.CurrentState)
		{
		case "running_lights_all":
			triangleController.togglePauseOfAllLauflichter();
			break;

		case "running_lights_gondels":
			triangleController.togglePauseOfLauflichterOfGroup(0);
			break;
		case "running_lights_crosses":
			triangleController.togglePauseOfLauflichterOfGroup(1);
			break;
		case "running_lights_arm":
			triangleController.togglePauseOfLauflichterOfGroup(2);
			break;
		}
	}
	
	protected override void customOvertakeRideStatus ()
	{
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(triangleController.restraintsAreClosingOrClosed());
	}
	
	/// <summary>
	/// Two-way factors are converted back into slider positions, and the lift factor is used
	/// directly. The slider named by exceptFrom keeps the operator's value.
	/// </summary>
	private void overtakeSliderValues(MonoBehaviour exceptFrom = null){
		FRSGUIHelper.overtakeSliderValue(dreherMotorSlider, 
		                                 FRSGUIHelper.calcScrollbarValueToApply(-1,1,triangleController.getDreherSpeedFactor()), exceptFrom);
		FRSGUIHelper.overtakeSliderValue(kreuzMotorSlider,
		                                 FRSGUIHelper.calcScrollbarValueToApply(-1, 1, triangleController.getKreuzSpeedFactor()), exceptFrom);
		FRSGUIHelper.overtakeSliderValue(liftMotorSlider, triangleController.getLiftFactor(), exceptFrom);
	}
	
}
