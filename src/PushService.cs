using UnityEngine;

public class PushService : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
		DontDestroyOnLoad(this.gameObject);
		
		gameObject.AddComponent<PushNotificationsAndroid>();	
	}
}
