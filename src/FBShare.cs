using System.Collections.Generic;
using Facebook.Unity;

public static class FBShare
{
	public static void PostScore(int score)
	{
		FB.API("/me/scores", HttpMethod.POST, null, new Dictionary<string, string> { { "score", score.ToString() } });
	}

	/// <summary>Shares the high score, saying from which menu (a SharingTasks value).</summary>
	public static void ShareBrag(int menu)
	{
		FB.ShareLink(null, "Brag", "I scored " + GameStateManager.HighScore + "! (" + (SharingTasks)menu + ")");
	}
}
