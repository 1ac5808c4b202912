/*
 * Opens a fixed Facebook page through Application.OpenURL.
 */
using UnityEngine;

public static class Facebook
{
	public static void openFacebook()
	{
		Application.OpenURL("https://www.facebook.com/pages/example-page/000000000000000");
	}
}
