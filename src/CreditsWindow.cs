/*
 * Opens and closes a credits window from three buttons: one opens it, one closes it, and the third
 * hands off to an external page. The window starts hidden.
 */
using UnityEngine;

public class CreditsWindow : MonoBehaviour 
{
	public GameObject windowObject;
	public tk2dUIItem closeButton;
	public tk2dUIItem symetroButton;
	public tk2dUIItem creditsButton;

	void Start () {

		this.creditsButton.OnClickUIItem += HandleCreditsButtonOnClickUIItem;

		this.closeButton.OnClickUIItem += HandleCloseButtonOnClickUIItem;

		this.symetroButton.OnClickUIItem += HandleSymetroButtonOnClickUIItem;

		// Hides the window at startup, whatever its state in the scene.
		this.close();
	}

	void HandleCreditsButtonOnClickUIItem (tk2dUIItem obj)
	{
		open();
	}

	void HandleSymetroButtonOnClickUIItem (tk2dUIItem obj)
	{
		Facebook.openFacebook();
	}

	void HandleCloseButtonOnClickUIItem (tk2dUIItem obj)
	{
		this.close();
	}

	public void open(){
		windowObject.SetActive(true);
	}

	public void close(){
		windowObject.SetActive(false);
	}
}
