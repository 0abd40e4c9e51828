using Facebook.Unity;

public static class FBRequest
{
	/// <summary>Challenges friends to beat the high score, saying from which menu (a SharingTasks value).</summary>
	public static void RequestChallenge(int menu)
	{
		FB.AppRequest("Can you beat my score of " + GameStateManager.HighScore + "?", data: ((SharingTasks)menu).ToString(), title: "Challenge");
	}
}
