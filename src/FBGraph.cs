using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Reads the player's profile, friends and score from the graph into GameStateManager.
/// </summary>
public static class FBGraph
{
	public static void GetPlayerInfo()
	{
		GetPlayerInfo(false, false);
	}

	/// <summary>After the profile, opens the tournament leaderboard or the leaderboard menu when asked.</summary>
	public static void GetPlayerInfo(bool tournament, bool leaderboard)
	{
		FB.API("/me?fields=id,first_name,picture", HttpMethod.GET, result =>
		{
			if (result.Error != null)
			{
				Debug.Log("GetPlayerInfo: " + result.Error);
				return;
			}
			GameStateManager.Username = result.ResultDictionary["first_name"] as string;
			GraphUtil.LoadImgFromURL(GraphUtil.DeserializePictureURL(result.ResultDictionary), pictureTexture =>
			{
				GameStateManager.UserTexture = pictureTexture;
				FacebookManager.Instance.RedrawUI();
				if (SecondaryFBUI.Instance)
					SecondaryFBUI.Instance.RedrawUI();
			});

			if (tournament)
				TournamentManager.Instance.tournamentLeaderBoard.SetActive(true);
			if (leaderboard)
				GUIManager.Instance.leaderBoardMenu.SetActive(true);
		});
	}

	public static void GetFriends()
	{
		FB.API("/me/friends", HttpMethod.GET, result =>
		{
			if (result.Error == null)
				GameStateManager.Friends = result.ResultDictionary["data"] as List<object>;
		});
	}

	/// <summary>The player's own score becomes the high score.</summary>
	public static void GetScores()
	{
		FB.API("/me/scores", HttpMethod.GET, result =>
		{
			if (result.Error == null)
				GameStateManager.HighScore = Convert.ToInt32(result.ResultDictionary["score"]);
		});
	}
}
