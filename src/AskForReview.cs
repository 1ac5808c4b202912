using UnityEngine;

public class AskForReview : MonoBehaviour
{

	public string AppName;
	public string AppNameFallback;
	public string AppleAppId;
	
	public bool appNameAsLocalizable = true;
	
	public int launchCount = 3; // the number of game launches before the rating window is shown
	public int hoursBetweenPrompts = 5; // the number of hours between prompts. If set to 0, the prompt will show every time the game is opened more than launchCount times
	public int hoursToWaitForFirst = 1; // the number of hours the user has to use the app before the first time they're prompted

	void Start()
	{
		
		string title = Localization.Instance.getString("pleaseratetitle","Please rate {TITLE}");
		string name = appNameAsLocalizable ? Localization.Instance.getString(AppName,AppNameFallback) : AppName; 
		title = title.Replace("{TITLE}",name);
		
		string message = Localization.Instance.getString("pleaseratemessage","If you enjoy using {TITLE}, would you mind taking a moment to rate it? It won't take more than a minute. Thanks for your support!");
		message = message.Replace("{TITLE}",name);
		
		bool stopPromptingOnceClicked = false; // if true, once the user clicks rate or cancel they will never be prompted again
		
		EtceteraAndroid.askForReview(launchCount, hoursToWaitForFirst, hoursBetweenPrompts, title, message, stopPromptingOnceClicked);
	}

}
