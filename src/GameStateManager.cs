using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The signed-in player's state, the chosen opponent, and the start of a game.
/// </summary>
public class GameStateManager : MonoBehaviour
{
	private static GameStateManager instance;
	public static GameStateManager Instance
	{
		get { return instance; }
	}

	// A high score that is still to be posted, once the player is back at the menu.
	public static bool highScorePending;
	public static int HighScore;
	public static int CoinBalance;
	public static int NumBombs;

	public static string Username;
	public static Texture UserTexture;
	public static List<object> Friends;

	// The opponent, a friend picked at random; CelebFriend is -1 when it is a friend.
	public static string FriendName;
	public static string FriendID;
	public static int CelebFriend;
	public static Texture FriendTexture;
	// Downloaded friend pictures, by friend id.
	public static Dictionary<string, Texture> FriendImages = new Dictionary<string, Texture>();

	// The level that holds the game.
	public int gameLevel = 1;

	void Awake()
	{
		instance = this;
	}

	public void StartGame()
	{
		Application.LoadLevel(gameLevel);
	}
}
