// Stand-in for the GameAnalytics SDK (GA.API.Design.NewEvent): logs each design event.
using UnityEngine;

public class GA
{
	public static readonly GA_API API = new GA_API();
}

public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
}

public class GA_Design
{
	public void NewEvent(string eventName)
	{
		Debug.Log("GA design event: " + eventName);
	}
}
