/*
 * Drives the Facebook sign-in flow through FacebookManager and the secondary panel, checking
 * headers, welcome text, profile data, posted scores, shares and menu tags. Scene builds both from
 * an inactive menu and by default runs start-up. SignUp registers an account with the temporary
 * picture and sets coins and bombs, and LogIn waits until the panel shows the result. Login
 * succeeds only after SignUp, so several tests show the failed path first.
 */
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class SignInTests : SceneTest
{
	FacebookManager fb;
	SecondaryFBUI ui;
	/// <summary>
	/// File URI of a temporary file, used as the signed-up account's picture.
	/// </summary>
	static readonly string picture = new System.Uri(Path.GetTempFileName()).AbsoluteUri;

	void Scene(bool start = true)
	{
		// These GameStateManager fields are static, so friends and pictures are cleared before
		// each scene.
		GameStateManager.Friends = null;
		GameStateManager.UserTexture = null;
		GameStateManager.FriendImages.Clear();
		var menu = Hidden("Menu");
		menu.AddComponent<GameStateManager>();
		fb = Scenes.SignIn(menu);
		ui = Scenes.SecondaryPanel();
		menu.SetActive(true);
		if (start)
			Host.Frame();
	}

	void SignUp()
	{
		Scenes.SignUp(picture);
		GameStateManager.CoinBalance = 5;
		GameStateManager.NumBombs = 2;
	}

	void LogIn()
	{
		fb.OnLoginClick();
		FramesUntil(() => ui.WelcomeText.text != null);
	}

	[Fact]
	public void StartInitializesAndShowsTheHeadersOfTheSignedInState()
	{
		Scene();
		Assert.Contains("FB: app activated", Log);
		Assert.Same(fb, ui.fbManager);
		Assert.True(ui.HeaderNotLoggedIn.activeSelf);
		Assert.False(ui.HeaderLoggedIn.activeSelf);

		// Logging in before the scene exists makes start-up show the logged-in header, while the
		// welcome text arrives frames later.
		Host.Reset();
		SignUp();
		FB.LogInWithReadPermissions();
		Scene();
		Assert.True(ui.HeaderLoggedIn.activeSelf);
		FramesUntil(() => fb.WelcomeText.text == "Welcome Ann!");
	}

	[Fact]
	public void ResumeLogsTheLaunchOrInitializes()
	{
		// With no frame run, the first resume initialises. A pause logs nothing, and a later
		// resume logs activation.
		Scene(start: false);
		Host.Broadcast("OnApplicationPause", false);
		Assert.True(FB.IsInitialized);
		ClearLog();
		Host.Broadcast("OnApplicationPause", true);
		Assert.DoesNotContain("FB: app activated", Log);
		Host.Broadcast("OnApplicationPause", false);
		Assert.Contains("FB: app activated", Log);
	}

	[Fact]
	public void LoginFetchesTheProfileAndDrawsBothHeaders()
	{
		Scene();
		SignUp();
		fb.OnLoginClick();
		Assert.False(fb.LoginButton.interactable);
		Assert.True(fb.LoadingText.activeSelf);
		FramesUntil(() => ui.WelcomeText.text != null);
		Assert.Equal("Welcome Ann!", fb.WelcomeText.text);
		Assert.Equal("Welcome Ann!", ui.WelcomeText.text);
		Assert.False(fb.LoadingText.activeSelf);
		Assert.NotNull(fb.ProfilePic.texture.bytes);
		Assert.Same(fb.ProfilePic.texture, ui.ProfilePic.texture);
		// Coin and bomb text match what SignUp stored.
		Assert.Equal("Score: 42", fb.ScoreText.text);
		Assert.Equal("5", fb.CoinText.text);
		Assert.Equal("2", fb.BombText.text);
	}

	[Fact]
	public void CancelledLoginEnablesBothLoginButtons()
	{
		Scene();
		// With no account the login fails and both buttons are re-enabled, including the one
		// disabled here.
		ui.LoginButton.interactable = false;
		fb.OnLoginClick();
		Assert.False(FB.IsLoggedIn);
		Assert.True(fb.LoginButton.interactable);
		Assert.True(ui.LoginButton.interactable);
	}

	[Fact]
	public void BackAtTheMenuAPendingHighScoreIsPostedOnce()
	{
		Scene();
		SignUp();
		LogIn();
		GameStateManager.HighScore = 77;
		GameStateManager.highScorePending = true;
		// Loading level 0 posts the pending 77 once; the later 80 is not posted.
		Application.LoadLevel(0);
		Assert.Equal("Score: 77", fb.ScoreText.text);
		Assert.Equal("77", FB.Graph["/me/scores"]["score"]);
		GameStateManager.HighScore = 80;
		Application.LoadLevel(0);
		Assert.Equal("77", FB.Graph["/me/scores"]["score"]);
	}

	[Fact]
	public void TournamentAndLeaderboardLoginsOpenTheirBoards()
	{
		Scene();
		var tournament = new GameObject("Tournament").AddComponent<TournamentManager>();
		tournament.tournamentLeaderBoard = Hidden("Board");
		tournament.loading = new GameObject("Loading");
		tournament.connectionError = Hidden("Error");
		var menu = new GameObject("Menu").AddComponent<GUIManager>();
		menu.leaderBoardMenu = Hidden("Leaderboard");

		// Without an account the tournament login shows the connection error and hides loading.
		fb.OnLoginClickTournament();
		Assert.False(tournament.loading.activeSelf);
		Assert.True(tournament.connectionError.activeSelf);

		SignUp();
		fb.OnLoginClickTournament();
		Assert.True(tournament.loading.activeSelf);
		Assert.True(tournament.tournamentLeaderBoard.activeSelf);
		Assert.False(menu.leaderBoardMenu.activeSelf);
		fb.OnLoginClickLeaderBoard();
		Assert.True(menu.leaderBoardMenu.activeSelf);
	}

	[Fact]
	public void PlayPicksAFriendKeepsItsPictureAndLoadsTheGame()
	{
		Scene();
		GameStateManager.FriendName = "Zed";
		// Not logged in, Play keeps the chosen friend and still loads level 1.
		fb.OnPlayClicked();
		Assert.Equal("Zed", GameStateManager.FriendName);
		Assert.Contains("Level 1 loaded", Log);

		SignUp();
		LogIn();
		fb.OnPlayClicked();
		Assert.Equal("Bob", GameStateManager.FriendName);
		Assert.Equal("2", GameStateManager.FriendID);
		Assert.Equal(-1, GameStateManager.CelebFriend);
		// The friend's picture loads over frames and is kept under id 2, and the next Play reuses
		// that same texture.
		FramesUntil(() => GameStateManager.FriendTexture != null);
		var kept = GameStateManager.FriendImages["2"];
		GameStateManager.FriendTexture = null;
		fb.OnPlayClicked();
		Assert.Same(kept, GameStateManager.FriendTexture);
	}

	[Fact]
	public void BragAndChallengeAreTaggedWithTheMenu()
	{
		Scene();
		GameStateManager.HighScore = 42;
		var menu = new GameObject("Menu").AddComponent<GUIManager>();
		menu.statsGui = new GameObject("Stats");
		menu.leaderBoardMenu = new GameObject("Leaderboard");
		var tournament = new GameObject("Tournament").AddComponent<TournamentManager>();
		tournament.tournamentLeaderBoard = new GameObject("Board");
		// The tag comes from the first visible menu in this order: tournament board, stats,
		// leaderboard, else splash. With only the in-game GUI it is Menu_Ingame, and with neither
		// it is 0. Brag puts it in parentheses and Challenge in brackets.
		fb.OnBragClicked();
		Assert.Contains("FB share: Brag: I scored 42! (Menu_Tournament)", Log);
		tournament.tournamentLeaderBoard.SetActive(false);
		fb.OnChallengeClicked();
		Assert.Contains("Can you beat my score of 42? [Menu_GameOver]", Log);
		menu.statsGui.SetActive(false);
		fb.OnBragClicked();
		Assert.Contains("(Menu_Leaderboard)", Log);
		menu.leaderBoardMenu.SetActive(false);
		fb.OnBragClicked();
		Assert.Contains("(Menu_Splash)", Log);

		Object.Destroy(menu.gameObject);
		var inGame = new GameObject("InGame").AddComponent<GUIManagerInGame>();
		fb.OnChallengeClicked();
		Assert.Contains("[Menu_Ingame]", Log);
		Object.Destroy(inGame.gameObject);
		fb.OnBragClicked();
		Assert.Contains("I scored 42! (0)", Log);
	}

	[Fact]
	public void StoreOpensThePaymentPanel()
	{
		Scene();
		fb.PaymentPanel = Hidden("Payment");
		fb.OnStoreClicked();
		Assert.True(fb.PaymentPanel.activeSelf);
	}

	[Fact]
	public void SecondaryPanelFollowsAndGoesThroughTheManager()
	{
		Scene();
		fb.LoadingText.SetActive(true);
		Host.Frame();
		Assert.True(ui.LoadingText.activeSelf);
		fb.LoadingText.SetActive(false);
		Host.Frame();
		Assert.False(ui.LoadingText.activeSelf);

		SignUp();
		// The panel's login, challenge and brag go through the manager and produce its log lines.
		ui.OnLoginClicked();
		Assert.True(FB.IsLoggedIn);
		ui.OnChallengeClicked(0);
		ui.OnBragClicked(0);
		Assert.Contains("FB app request: Challenge", Log);
		Assert.Contains("FB share: Brag", Log);
		ui.Close();
		Assert.False(ui.gameObject.activeSelf);
	}
}
