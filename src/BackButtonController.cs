/*
 * Escape toggles between the ride panel and the main menu: with the panel active it loads the main
 * menu, otherwise it opens the panel on tab 1.
 */
using UnityEngine;

public class BackButtonController : MonoBehaviour {

    public BasicPanelRideGUI panelGUI;
    public SettingsGUI settingsGUI;
	
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)) {
            if(panelGUI.gameObject.activeSelf) {
                getSettingsGui().loadMainMenu();
            } else {
                panelGUI.open();
                panelGUI.selectTab(1);
            }
        }
	}

    /// <summary>
    /// Finds the SettingsGUI in the scene on first use and caches it in the field for later
    /// presses.
    /// </summary>
    private SettingsGUI getSettingsGui() {
        if (settingsGUI == null)
        {
            settingsGUI = FindObjectOfType(typeof(SettingsGUI)) as SettingsGUI;
        }
        return settingsGUI;
    }
}
