// Stand-in for the Android push notification service component: logs its registration.
using UnityEngine;

public class PushNotificationsAndroid : MonoBehaviour
{
	void Start()
	{
		Debug.Log("PushNotificationsAndroid: registered for push notifications");
	}
}
