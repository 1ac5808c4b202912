// Stand-in for the Etcetera plugin's Android dialogs (EtceteraAndroid): logs the alert or review
// prompt and remembers the last alert so the tests can see it.
using UnityEngine;

public class EtceteraAndroid
{
	// title, message, button of the last alert shown
	public static string[] lastAlert;

	public static void showAlert(string title, string message, string positiveButton)
	{
		lastAlert = new string[] { title, message, positiveButton };
		Debug.Log("Alert: " + title + " | " + message + " [" + positiveButton + "]");
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool stopPromptingOnceClicked)
	{
		Debug.Log("Review prompt (after " + launchesUntilPrompt + " launches): " + title + " | " + message);
	}
}
