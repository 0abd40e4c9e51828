/*
 * Checks the ad manager through its log lines, its adsDebug text, PlayerPrefs and the objects it
 * changes. Each test builds the manager with Scene, which also fills the menu and popup fields the
 * assertions read. Rewarded ads go through Watch, which needs one frame to finish. Statistics,
 * GUI, weapons or timers are created beside the manager only when the reward under test touches
 * them, and GameState values set before a watch decide the amounts granted.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Reward = GameState.AdRewardType;

public class AdsTests : SceneTest
{
	/// <summary>
	/// The manager's own canvas; its active state shows whether the test menu was kept.
	/// </summary>
	GameObject menu;
	AdRewardPopup popup;

	AdsManagerRG Scene(string interstitialId = "interstitial-1", string gameId = "game-1", bool showMenu = false)
	{
		// Kept inactive until showMenu and the popup are set, so the manager's start-up sees them.
		var go = Hidden("Ads");
		var ads = Scenes.Ads(go, interstitialId, gameId);
		ads.showMenu = showMenu;
		popup = new GameObject("Popup").AddComponent<AdRewardPopup>();
		popup.popupPanel = Hidden("Panel");
		popup.amountText = popup.gameObject.AddComponent<Text>();
		go.SetActive(true);
		menu = go.GetComponentInChildren<Canvas>().gameObject;
		// This frame runs start-up, where the ad requests, banner hiding and menu choice happen.
		Host.Frame();
		return ads;
	}

	// Shows the rewarded ad, which is watched to the end on the next frame.
	static void Watch(AdsManagerRG ads, Reward incentive, int amount)
	{
		ads.UnityShowRewardedAd(incentive, amountToAdd: amount);
		Host.Frame();
	}

	[Fact]
	public void StartRequestsTheAdsAndHidesTheBannerAndTheTestMenu()
	{
		var ads = Scene();
		// The default ids are both non-empty, so both networks start and adsDebug records an AdMob
		// success.
		Assert.Contains("interstitial requested, test devices: SIMULATOR, YOUR_TEST_DEVICE_ID", Log);
		Assert.Contains("Unity Ads: initialized game-1 in test mode", Log);
		Assert.Contains("AdMob: banner hidden", Log);
		Assert.Equal("ADMOB SUCCESS: ", ads.adsDebug);
		Assert.False(menu.activeSelf);
		Assert.True(ads.UnityAdAvailable());
		ads.UnityShowAd();
		Assert.Contains("Unity Ads: showing video", Log);

		// The reset logs the banner's destruction. The rebuilt scene has an empty interstitial id,
		// so it records a failure, and showMenu true keeps the menu active.
		Host.Reset();
		Assert.Contains("banner destroyed", Log);
		ads = Scene(interstitialId: "", showMenu: true);
		Assert.Equal("ADMOB FAIL: No ad unit id", ads.adsDebug);
		Assert.True(menu.activeSelf);
	}

	[Fact]
	public void NothingIsShownOrGrantedWhenNoAdIsReady()
	{
		// An empty game id leaves Unity Ads with nothing ready, so both videos log ADS NOT READY;
		// medals stay 0 and the popup hidden.
		var ads = Scene(gameId: "");
		new GameObject("Stats").AddComponent<GameStatisticsManager>();
		GameState.GetInstance.medalsRewardAmount = 7;
		Assert.False(ads.UnityAdAvailable());
		ads.UnityShowAd();
		Watch(ads, Reward.IAP_medals, 3);
		Assert.Contains("ADS NOT READY", Log);
		Assert.DoesNotContain("showing", Log);
		Assert.Equal(0, PlayerPrefs.GetInt("Medals"));
		Assert.False(popup.popupPanel.activeSelf);
	}

	/// <summary>
	/// Medals and cash take their amounts from GameState (7 and 30) and ignore the watched 3. Armor
	/// and grenades add the 3. The two unlock rewards store 1 and show no popup, which the null
	/// column stands for.
	/// </summary>
	[Theory]
	[InlineData(Reward.IAP_medals, "Medals", 7, "+7")]
	[InlineData(Reward.low_currency_cash, "Cash", 30, "+30")]
	[InlineData(Reward.armor_buy, "Armor", 3, "+3")]
	[InlineData(Reward.armor_equip, "ArmorEquipped", 1, null)]
	[InlineData(Reward.grenade_buy, "Grenades", 3, "+3")]
	[InlineData(Reward.mission_unlock, "MissionsUnlocked", 1, null)]
	public void RewardedAdGrantsItsIncentive(Reward incentive, string pref, int expected, string shown)
	{
		var ads = Scene();
		new GameObject("Stats").AddComponent<GameStatisticsManager>();
		new GameObject("InGame").AddComponent<GUIManagerInGame>();
		new GameObject("Menu").AddComponent<GUIManager>();
		GameState.GetInstance.medalsRewardAmount = 7;
		GameState.GetInstance.cashRewardAmount = 30;
		Watch(ads, incentive, 3);
		Assert.Equal(expected, PlayerPrefs.GetInt(pref));
		Assert.Equal(shown, popup.popupPanel.activeSelf ? popup.amountText.text : null);
		Assert.Contains("Analytics: watch ad " + incentive, Log);
	}

	[Fact]
	public void CashAndHealthAreSharesOfTheMissions()
	{
		var ads = Scene();
		new GameObject("Stats").AddComponent<GameStatisticsManager>().missionCashOnSuccess = new[] { 100, 200 };
		var gui = new GameObject("InGame").AddComponent<GUIManagerInGame>();
		gui.totalCahsOnSuccessText = gui.gameObject.AddComponent<Text>();
		gui.randomCash = 10;
		PlayerPrefs.SetInt("currentLevel", 2);
		// With currentLevel 2 the expected 50 is 25 percent of the second entry, 200. The success
		// total shows 60, the 50 plus randomCash 10.
		Watch(ads, Reward.additional_cash, 25);
		Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
		Assert.Equal("60", gui.totalCahsOnSuccessText.text);
		Assert.Equal("+50", popup.amountText.text);

		var player = new GameObject("Player") { tag = "Player" }.AddComponent<FPSPlayer>();
		player.hitPoints = 150;
		player.maximumHitPoints = 200;
		MissionDetails.GetInstance.missionsList = new() { new() { playerHealth = 300 }, new() { playerHealth = 200 } };
		GameState.GetInstance.currentMission = GameState.Mission.Mission2;
		// Mission2 gives the second entry's 200 health, and 25 percent of it is 50, taking
		// hitPoints from 150 to 200, the maximum.
		Watch(ads, Reward.hp_refill, 25);
		Assert.Equal(200, player.hitPoints);
		Assert.Equal("+50", popup.amountText.text);
	}

	[Fact]
	public void AmmoFillsTheCurrentWeaponUpToMaxAmmoAndRefillsTheClip()
	{
		var ads = Scene();
		var pistol = new GameObject("Pistol").AddComponent<WeaponBehavior>();
		var rifle = new GameObject("Rifle").AddComponent<WeaponBehavior>();
		new GameObject("Weapons").AddComponent<PlayerWeapons>().weaponOrder = new[] { pistol.gameObject, rifle.gameObject };
		rifle.ammo = 90;
		rifle.maxAmmo = 100;
		rifle.bulletsPerClip = 30;
		rifle.bulletsLeft = 3;
		GameState.GetInstance.currentWeapon = 1;
		// currentWeapon 1 is the rifle. 90 plus 25 would pass maxAmmo, so ammo ends at 100; the
		// clip goes from 3 to bulletsPerClip 30, and the pistol keeps 0.
		Watch(ads, Reward.ammo_refill, 25);
		Assert.Equal(100, rifle.ammo);
		Assert.Equal(30, rifle.bulletsLeft);
		Assert.Equal(0, pistol.ammo);
	}

	[Fact]
	public void TimerSecondsGoToTheHostageTimerElseTheBombTimer()
	{
		var ads = Scene();
		var hostage = new GameObject("Hostages").AddComponent<HostageManager>();
		var bomb = new GameObject("Bomb").AddComponent<BombManager>();
		// The flag is static, so it is reset first. With neither timer active the seconds go
		// nowhere and the flag stays false.
		AdButton.timerAdWatched = false;
		Watch(ads, Reward.timer_refill, 15);
		Assert.False(AdButton.timerAdWatched);

		bomb.activeInScene = true;
		Watch(ads, Reward.timer_refill, 15);
		Assert.Equal(15, bomb.timeLeft);
		Assert.True(AdButton.timerAdWatched);
		// With both timers active the hostage timer takes the 20 seconds and the bomb keeps 15.
		hostage.activeInScene = true;
		Watch(ads, Reward.timer_refill, 20);
		Assert.Equal(20, hostage.timeLeft);
		Assert.Equal(15, bomb.timeLeft);
	}

	[Fact]
	public void InterstitialAndBannerShowOnlyAfterAMissionIsCompletedUnlessForced()
	{
		var ads = Scene();
		// MissionsCompleted is not yet set, so neither call shows anything.
		ads.AdmobShowInterstitial();
		ads.AdmobShowBanner();
		Assert.DoesNotContain("AdMob: showing", Log);
		Assert.DoesNotContain("banner shown", Log);

		PlayerPrefs.SetInt("MissionsCompleted", 1);
		ads.AdmobShowBanner();
		Assert.Equal("Banner Show Called", ads.adsDebug);
		ads.AdmobShowInterstitial();
		Assert.Contains("AdMob: showing interstitial", Log);
		Assert.Contains("banner shown", Log);
		Host.Frame();
		Assert.Equal("ADMOB CLOSED: ", ads.adsDebug);

		ClearLog();
		// Right after a close the forced call finds nothing ready. One frame later it shows, and
		// the frame after its close brings back the success text.
		ads.AdmobShowForceInterstitial();
		Assert.DoesNotContain("showing", Log);
		Host.Frame();
		ads.AdmobShowForceInterstitial();
		Assert.Contains("showing interstitial", Log);
		Host.Frame();
		Assert.Equal("ADMOB CLOSED: ", ads.adsDebug);
		Host.Frame();
		Assert.Equal("ADMOB SUCCESS: ", ads.adsDebug);
	}

	[Fact]
	public void GameEndShowsTheInterstitialOnFailureElseTheVideo()
	{
		var ads = Scene();
		var gui = new GameObject("InGame").AddComponent<GUIManagerInGame>();
		gui.stateGame = GUIManagerInGame.GamePlayState.FAILED;
		// At 0.02 s a frame, 45 frames are 0.9 s, short of the 1 s delay. 10 more reach 1.1 s, and
		// the failed game then gets the interstitial, not the video.
		ads.InvokeGameEndInterstitial(1);
		Frames(45);
		Assert.DoesNotContain("showing", Log);
		Frames(10);
		Assert.Contains("showing interstitial", Log);
		Assert.DoesNotContain("showing video", Log);

		gui.stateGame = GUIManagerInGame.GamePlayState.SUCCESS;
		ads.InvokeGameEndInterstitial(0);
		Host.Frame();
		Assert.Contains("Unity Ads: showing video", Log);

		ClearLog();
		// Neither the NoAds flag nor a missing in-game GUI lets a game-end call show anything.
		PlayerPrefs.SetInt("NoAds", 1);
		ads.InvokeGameEndInterstitial(0);
		Host.Frame();
		PlayerPrefs.SetInt("NoAds", 0);
		Object.Destroy(gui.gameObject);
		ads.InvokeGameEndInterstitial(0);
		Host.Frame();
		Assert.DoesNotContain("showing", Log);
	}
}
