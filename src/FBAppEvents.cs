using Facebook.Unity;

public static class FBAppEvents
{
	/// <summary>Logs an app launch.</summary>
	public static void LaunchEvent()
	{
		FB.ActivateApp();
	}
}
