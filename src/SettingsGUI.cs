/*
 * Settings screen bound to SettingsController.instance. Each toggle, the volume scrollbar and the
 * home button forward their new value to the matching controller setter, and the home button loads
 * the main menu scene.
 */
using UnityEngine;
using System.Collections;

public class SettingsGUI : MonoBehaviour {

	public tk2dUIItem homeButton;
	public tk2dUIScrollbar volumeScrollbar;
	public tk2dUIToggleControl showPassengersToggle;
	public tk2dUIToggleControl bloomEffectToggle;
	public tk2dUIToggleControl halfResolutionToggle;
	public tk2dUIToggleControl enviormentToggle;

	private SettingsController settingsController;

	// Use this for initialization
	void Start () {
		settingsController=SettingsController.instance;
		// Current values are pushed into the controls before the handlers are registered, so these
		// initial assignments are not forwarded back to the controller.
		setCurrentSettingRepresentations();
		registerEvents();
	}

	IEnumerator relayoutBecauseHomeButtonRemoved(VerticalLayout l){
		yield return 1;
		l.doLayout();
	}

	void setCurrentSettingRepresentations(){
		volumeScrollbar.Value=settingsController.getVolume();
		showPassengersToggle.IsOn=settingsController.isPassengers();
		bloomEffectToggle.IsOn=settingsController.isBloom();
		halfResolutionToggle.IsOn=settingsController.isHalfResolution();
		enviormentToggle.IsOn=settingsController.isEnviorment();
	}

	void registerEvents(){
		homeButton.OnClickUIItem+=HandleHomeButtonOnClickUIItem;
		volumeScrollbar.OnScroll+=HandleVolumeScrollbarOnScroll;
		showPassengersToggle.OnToggle+=HandleShowPassengersToggleOnToggle;
		bloomEffectToggle.OnToggle+=HandleBloomEffectToggleOnToggle;
		halfResolutionToggle.OnToggle+=HandleHalfResolutionToggleOnToggle;
		enviormentToggle.OnToggle+=HandleEnviormentToggleOnToggle;
	}

	void HandleEnviormentToggleOnToggle (tk2dUIToggleButton obj)
	{
		settingsController.setEnviorment(obj.IsOn);
	}

	void HandleHomeButtonOnClickUIItem (tk2dUIItem obj)
	{
		loadMainMenu();
	}

	void HandleHalfResolutionToggleOnToggle (tk2dUIToggleButton obj)
	{
		settingsController.setHalfResolution(obj.IsOn);
	}

	void HandleBloomEffectToggleOnToggle (tk2dUIToggleButton obj)
	{
		settingsController.setBloom(obj.IsOn);
	}

	void HandleShowPassengersToggleOnToggle (tk2dUIToggleButton obj)
	{
		settingsController.setPassengers(obj.IsOn);
	}

	void HandleVolumeScrollbarOnScroll (tk2dUIScrollbar obj)
	{
		settingsController.setVolume(obj.Value);
	}

	public void loadMainMenu(){
		// Loads the scene by name, so a scene called MainMenu must be included in the build.
		Application.LoadLevel("MainMenu");
	}
}
