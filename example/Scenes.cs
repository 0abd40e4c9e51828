using System;
using System.Collections.Generic;
using System.Threading;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parts of the scenes that the scripts expect, built in code with the fields a scene would set. The example
/// and the tests build on them.
/// </summary>
public static class Scenes
{
	/// <summary>Plays frames until done holds (for 5 s at most), as the engine goes on while a download runs.</summary>
	public static void PlayUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Host.Frame();
			Thread.Sleep(10);
		}
	}

	/// <summary>Fills the sign-in store: the player Ann, her friend Bob and her score, pictures at pictureUrl.</summary>
	public static void SignUp(string pictureUrl)
	{
		FB.Graph["/me"] = User("1", "Ann", pictureUrl);
		FB.Graph["/me/friends"] = new Dictionary<string, object> { ["data"] = new List<object> { User("2", "Bob", pictureUrl) } };
		FB.Graph["/me/scores"] = new Dictionary<string, object> { ["score"] = 42 };
	}

	static Dictionary<string, object> User(string id, string name, string pictureUrl)
	{
		var picture = new Dictionary<string, object> { ["data"] = new Dictionary<string, object> { ["url"] = pictureUrl } };
		return new Dictionary<string, object> { ["id"] = id, ["first_name"] = name, ["picture"] = picture };
	}

	/// <summary>The sign-in header and its manager, on the menu's object.</summary>
	public static FacebookManager SignIn(GameObject menu)
	{
		var fb = menu.AddComponent<FacebookManager>();
		fb.HeaderNotLoggedIn = new GameObject("SignedOut");
		fb.HeaderLoggedIn = new GameObject("SignedIn");
		fb.LoadingText = new GameObject("Loading");
		fb.LoginButton = menu.AddComponent<Button>();
		fb.ProfilePic = menu.AddComponent<RawImage>();
		fb.WelcomeText = menu.AddComponent<Text>();
		fb.ScoreText = menu.AddComponent<Text>();
		fb.CoinText = menu.AddComponent<Text>();
		fb.BombText = menu.AddComponent<Text>();
		return fb;
	}

	/// <summary>The second scene's sign-in panel; its loading text sits two levels below the panel.</summary>
	public static SecondaryFBUI SecondaryPanel()
	{
		var ui = new GameObject("Panel").AddComponent<SecondaryFBUI>();
		var box = new GameObject("Box");
		box.transform.parent = ui.transform;
		ui.LoadingText = new GameObject("Loading");
		ui.LoadingText.transform.parent = box.transform;
		ui.HeaderNotLoggedIn = new GameObject("SignedOut");
		ui.HeaderLoggedIn = new GameObject("SignedIn");
		ui.LoginButton = ui.gameObject.AddComponent<Button>();
		ui.ProfilePic = ui.gameObject.AddComponent<RawImage>();
		ui.WelcomeText = ui.gameObject.AddComponent<Text>();
		return ui;
	}

	/// <summary>The ads manager, in test mode, with its test menu canvas as a child.</summary>
	public static AdsManagerRG Ads(GameObject parent, string interstitialId, string gameId)
	{
		var ads = parent.AddComponent<AdsManagerRG>();
		new GameObject("TestMenu").AddComponent<Canvas>().transform.parent = parent.transform;
		ads.admobAndroidInterstitialID = interstitialId;
		ads.admobAndroidBannerID = "banner";
		ads.admobTestMode = true;
		ads.unityAdsAndroidGameID = gameId;
		return ads;
	}
}
