/*
 * Handles Facebook login and the menu UI that shows its state. Start initialises the SDK or, if it
 * is already initialised, sets the headers and continues down the logged-in path. InitCallback and
 * the login handlers request player info, friends and scores through FBGraph, and RedrawUI fills
 * the headers, profile picture and counters from GameStateManager. When a SecondaryFBUI exists,
 * this manager is handed to it and its headers, buttons and loading text are kept in step. The
 * play, brag and challenge handlers choose a random friend or read the active menu before passing
 * control to other classes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook.Unity;

public class FacebookManager : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so other scripts can reach it from Start onward; a later instance's Awake
    /// replaces it.
    /// </summary>
    private static FacebookManager instance;
    public static FacebookManager Instance
    {
        get { return instance; }
    }

    public GameObject HeaderNotLoggedIn, HeaderLoggedIn;
    public GameObject LoadingText;
    public Button LoginButton;

    public RawImage ProfilePic;
    public Text WelcomeText, EmailText, ScoreText, CoinText, BombText;

    public GameObject LeaderboardPanel;
    public GameObject LeaderboardItemPrefab;
    public ScrollRect LeaderboardScrollRect;

    public GameObject PaymentPanel;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // While the SDK still needs initialising, the headers keep their scene state; InitCallback
        // reaches OnLoginComplete only for a session that is already logged in.
        if (!FB.IsInitialized)
		{
			FB.Init(InitCallback);
		}
		else if (!FB.IsLoggedIn)
		{
            HeaderNotLoggedIn.SetActive(true);
            HeaderLoggedIn.SetActive(false);
		}
		else
		{
            HeaderNotLoggedIn.SetActive(false);
            HeaderLoggedIn.SetActive(true);
            OnLoginComplete();
		}

        //2nd scene
        if (SecondaryFBUI.Instance)
        {
            SecondaryFBUI.Instance.fbManager = this;

            if (!FB.IsLoggedIn)
            {
                SecondaryFBUI.Instance.HeaderNotLoggedIn.SetActive(true);
                SecondaryFBUI.Instance.HeaderLoggedIn.SetActive(false);
            }
            else
            {
                SecondaryFBUI.Instance.HeaderNotLoggedIn.SetActive(false);
                SecondaryFBUI.Instance.HeaderLoggedIn.SetActive(true);
                OnLoginComplete();
            }
        }
    }

	private void OnApplicationPause(bool pauseStatus)
	{
		// Skipped in the editor. On a device, each resume either logs a launch event or
		// initialises the SDK if that has not happened yet.
		if(Application.isEditor)
			return;

		if(!pauseStatus)
		{
			//app resume
			if(FB.IsInitialized)
			{
                FBAppEvents.LaunchEvent();
			}
			else
			{
				FB.Init(InitCallback);
			}
		}
	}

    void OnLevelWasLoaded(int level)
    {
        // Scene index 0 is the main menu, as the log message says, and nothing here runs before
        // the SDK is initialised.
        if (level == 0 && FB.IsInitialized)
        {
            Debug.Log("Returned to main menu");

            //Make sure to redraw UI elements if we're logged in as we return to the main menu.
            if (FB.IsLoggedIn)
            {
                RedrawUI();

                // The flag is cleared before posting, so a pending high score is posted once and
                // not again on the next return to the menu.
                if (GameStateManager.highScorePending)
                {
                    GameStateManager.highScorePending = false;
                    FBShare.PostScore(GameStateManager.HighScore);
                }
            }
		}
    }

    /// <summary>
    /// Called by FB.Init. It records a launch event and, for a session already logged in, runs the
    /// same path as a fresh login.
    /// </summary>
    private void InitCallback ()
	{
        Debug.Log("InitCallback");
        FBAppEvents.LaunchEvent();
		if(FB.IsLoggedIn)
		{
			Debug.Log("Already logged in");
			OnLoginComplete();
		}
	}

	public void OnLoginClick()
	{
        Debug.Log("!!!OnLoginClick");
		// Stays disabled until OnLoginComplete runs, which re-enables it only when the user is not
		// logged in afterwards.
		LoginButton.interactable = false;
        FBLogin.PromptForLogin(OnLoginComplete);
	}

    /// <summary>
    /// Login variant for the tournament screen: it shows that screen's loading state and reports a
    /// connection error if login does not succeed.
    /// </summary>
    public void OnLoginClickTournament()
    {
        Debug.Log("OnLoginClick");
        TournamentManager.Instance.EnableLoading();
        FBLogin.PromptForLogin(OnLoginCompleteTournament);
    }

    public void OnLoginClickLeaderBoard()
    {
        Debug.Log("OnLoginClickLB");
        FBLogin.PromptForLogin(OnLoginCompleteLeaderBoard);
    }

    void OnLoginCompleteTournament()
    {
        Debug.Log ("OnLoginComplete");
        if (!FB.IsLoggedIn)
        {
            TournamentManager.Instance.ConnectionError();
            return;
        }
        // Tournament login passes (true, false) here, while leaderboard login passes (false,
        // true).
        FBGraph.GetPlayerInfo(true, false);
    }

    void OnLoginCompleteLeaderBoard()
    {
        Debug.Log("OnLoginCompleteLB");
        if (!FB.IsLoggedIn)
        {
            // A failed leaderboard login changes nothing on screen.
            return;
        }
        FBGraph.GetPlayerInfo(false, true);
    }

	/// <summary>
	/// Shared completion path for button login, InitCallback and Start. On failure it re-enables
	/// both login buttons. On success it shows the loading text, starts the three Graph requests
	/// and redraws right away with whatever GameStateManager holds.
	/// </summary>
	void OnLoginComplete()
	{
        Debug.Log ("OnLoginComplete");
		if(!FB.IsLoggedIn)
		{
			LoginButton.interactable = true;

            if (SecondaryFBUI.Instance)
            {
                SecondaryFBUI.Instance.LoginButton.interactable = true;
            }
			return;
		}

		LoadingText.SetActive(true);

        if (SecondaryFBUI.Instance)
        {
            SecondaryFBUI.Instance.LoadingText.SetActive(true);
        }

		FBGraph.GetPlayerInfo();
		FBGraph.GetFriends();
		FBGraph.GetScores();

        RedrawUI();

        if (SecondaryFBUI.Instance)
        {
            SecondaryFBUI.Instance.RedrawUI();
        }
	}

    /// <summary>
    /// Like OnLoginComplete, but it touches only the SecondaryFBUI and does not redraw, so
    /// SecondaryFBUI.Instance must exist.
    /// </summary>
    void OnLoginCompleteSecondary()
    {
        Debug.Log ("OnLoginComplete");
        if(!FB.IsLoggedIn)
        {
            SecondaryFBUI.Instance.LoginButton.interactable = true;
            return;
        }

        SecondaryFBUI.Instance.LoadingText.SetActive(true);

        FBGraph.GetPlayerInfo();
        FBGraph.GetFriends();
        FBGraph.GetScores();
    }

	/// <summary>
	/// Counters refresh only when logged in, and the score text keeps its old value while HighScore
	/// is 0. The profile block runs whatever the login state, once both texture and username are
	/// present, and it is the only place this class hides the loading text.
	/// </summary>
	public void RedrawUI()
	{
		if(FB.IsLoggedIn)
		{
		    HeaderLoggedIn.SetActive(true);
		    HeaderNotLoggedIn.SetActive(false);

            if (GameStateManager.HighScore > 0)
            {
                ScoreText.text = "Score: " + GameStateManager.HighScore.ToString();
            }

            CoinText.text = GameStateManager.CoinBalance.ToString();
            BombText.text = GameStateManager.NumBombs.ToString();
		}

		if(GameStateManager.UserTexture != null && !String.IsNullOrEmpty(GameStateManager.Username))
		{
		    ProfilePic.enabled = true;
		    ProfilePic.texture = GameStateManager.UserTexture;

            if (SecondaryFBUI.Instance)
            {
                SecondaryFBUI.Instance.ProfilePic.enabled = true;
                SecondaryFBUI.Instance.ProfilePic.texture = GameStateManager.UserTexture;
            }

		    WelcomeText.text = "Welcome "+GameStateManager.Username + "!";
            LoadingText.SetActive(false);
		}
	}

	//play button on start menu
    public void OnPlayClicked()
    {
        Debug.Log("OnPlayClicked");
        // With no friends loaded, no friend is chosen and FriendName and FriendID keep their
        // earlier values.
        if (GameStateManager.Friends != null && GameStateManager.Friends.Count > 0)
        {
            // The int overload of Random.Range excludes the upper bound, so 3 friends give an
            // index of 0, 1 or 2.
            int index = UnityEngine.Random.Range(0, GameStateManager.Friends.Count);
            Dictionary<string, object> friend = GameStateManager.Friends[index] as Dictionary<string, object>;
            GameStateManager.FriendName = friend["first_name"] as string;
            GameStateManager.FriendID = friend["id"] as string;
            GameStateManager.CelebFriend = -1;

            //Check if already downloaded
            if (GameStateManager.FriendImages.ContainsKey(GameStateManager.FriendID))
            {
                GameStateManager.FriendTexture = GameStateManager.FriendImages[GameStateManager.FriendID];
            }
            else
            {
                //Not yet downloaded, download here
                string pictureURL = GraphUtil.DeserializePictureURL(friend);
                // Copied into a local so the callback stores the image under this friend even if
                // FriendID changes before the download finishes.
                string friendID = GameStateManager.FriendID;
                GraphUtil.LoadImgFromURL(pictureURL, (pictureTexture) =>
                {
                    if(pictureTexture != null)
                    {
                        GameStateManager.FriendImages[friendID] = pictureTexture;
                        GameStateManager.FriendTexture = pictureTexture;
                    }
                });
            }
        }

        // The game starts in every case, with or without friends.
        GameStateManager.Instance.StartGame();
    }

	public void OnBragClicked()
	{
        int menu = GetMenuIndex();
        Debug.Log("OnBragClicked:"+menu);
        FBShare.ShareBrag(menu);
	}

	public void OnChallengeClicked()
	{
        int menu = GetMenuIndex();
        Debug.Log("OnChallengeClicked:"+menu);
        FBRequest.RequestChallenge(menu);
	}

    /// <summary>
    /// Chooses the sharing context from the active menu, checked in this order: tournament
    /// leaderboard, stats, leaderboard, otherwise splash. It returns in-game when only
    /// GUIManagerInGame exists, and 0 when neither manager is present.
    /// </summary>
    private int GetMenuIndex()
    {
        if (GUIManager.Instance)
        {
            if (TournamentManager.Instance && TournamentManager.Instance.tournamentLeaderBoard.activeSelf)
            {
                return (int)SharingTasks.Menu_Tournament;

            }
            else if(GUIManager.Instance.statsGui.activeSelf)
            {
                return (int)SharingTasks.Menu_GameOver;
            }
            else if (GUIManager.Instance.leaderBoardMenu.activeSelf)
            {
                return (int)SharingTasks.Menu_Leaderboard;
            }
            else
            {
                return (int)SharingTasks.Menu_Splash;
            }
        }
        else if (GUIManagerInGame.Instance)
        {
            return (int)SharingTasks.Menu_Ingame;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Only opens the payment panel; nothing in this class closes it.
    /// </summary>
    public void OnStoreClicked()
    {
        Debug.Log ("OnStoreClicked");
        PaymentPanel.SetActive(true);
    }
}
