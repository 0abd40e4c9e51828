using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Reward = GameState.AdRewardType;

public class AdsTests : SceneTest
{
	GameObject menu;
	AdRewardPopup popup;

	AdsManagerRG Scene(string interstitialId = "interstitial-1", string gameId = "game-1", bool showMenu = false)
	{
		var ads = Inactive<AdsManagerRG>("Ads");
		menu = new GameObject("TestMenu");
		menu.AddComponent<Canvas>();
		menu.transform.parent = ads.transform;
		ads.admobAndroidInterstitialID = interstitialId;
		ads.admobTestMode = true;
		ads.unityAdsAndroidGameID = gameId;
		ads.showMenu = showMenu;
		popup = Inactive<AdRewardPopup>("Popup");
		popup.popupPanel = new GameObject("Panel");
		popup.popupPanel.SetActive(false);
		popup.amountText = popup.gameObject.AddComponent<Text>();
		ads.gameObject.SetActive(true);
		popup.gameObject.SetActive(true);
		Host.Frame();
		return ads;
	}

	void AssertPopup(string amount)
	{
		Assert.Equal(amount != null, popup.popupPanel.activeSelf);
		Assert.Equal(amount, popup.amountText.text);
	}

	[Fact]
	public void StartRequestsTheAdsHidesTheBannerAndTheTestMenu()
	{
		var ads = Scene();
		Assert.Contains("interstitial requested, test devices: SIMULATOR, YOUR_TEST_DEVICE_ID", Log);
		Assert.Contains("Unity Ads: initialized game-1 in test mode", Log);
		Assert.Contains("AdMob: banner hidden", Log);
		Assert.Equal("ADMOB SUCCESS: ", ads.adsDebug);
		Assert.False(menu.activeSelf);
		Assert.Same(ads, AdsManagerRG.Instance);
	}

	[Fact]
	public void EmptyAdUnitIdFailsToLoadAndShowMenuShowsTheMenu()
	{
		var ads = Scene(interstitialId: "", showMenu: true);
		Assert.Equal("ADMOB FAIL: No ad unit id", ads.adsDebug);
		Assert.True(menu.activeSelf);
	}

	[Fact]
	public void UnityVideoShowsOnlyWhenReady()
	{
		var ads = Scene();
		Assert.True(ads.UnityAdAvailable());
		ads.UnityShowAd();
		Assert.Contains("Unity Ads: showing video", Log);

		Host.Reset();
		ads = Scene(gameId: "");
		ClearLog();
		Assert.False(ads.UnityAdAvailable());
		ads.UnityShowAd();
		Assert.DoesNotContain("showing", Log);
	}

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
		ads.UnityShowRewardedAd(incentive, amountToAdd: 3);
		Host.Frame();
		Assert.Equal(expected, PlayerPrefs.GetInt(pref));
		AssertPopup(shown);
		Assert.Contains("Analytics: watch ad " + incentive, Log);
	}

	[Fact]
	public void AdditionalCashIsAShareOfTheLevelsMissionCash()
	{
		var ads = Scene();
		new GameObject("Stats").AddComponent<GameStatisticsManager>().missionCashOnSuccess = new[] { 100, 200 };
		var gui = new GameObject("InGame").AddComponent<GUIManagerInGame>();
		gui.totalCahsOnSuccessText = gui.gameObject.AddComponent<Text>();
		gui.randomCash = 10;
		PlayerPrefs.SetInt("currentLevel", 2);
		ads.UnityShowRewardedAd(Reward.additional_cash, amountToAdd: 25);
		Host.Frame();
		Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
		Assert.Equal("60", gui.totalCahsOnSuccessText.text);
		AssertPopup("+50");
	}

	[Fact]
	public void HealthIsAShareOfTheMissionsHealthUpToTheMaximum()
	{
		var ads = Scene();
		var player = new GameObject("Player") { tag = "Player" }.AddComponent<FPSPlayer>();
		player.maximumHitPoints = 200;
		MissionDetails.GetInstance.missionsList = new() { new MissionDetails.MissionData { playerHealth = 300 }, new MissionDetails.MissionData { playerHealth = 200 } };
		GameState.GetInstance.currentMission = GameState.Mission.Mission2;
		player.hitPoints = 50;
		ads.UnityShowRewardedAd(Reward.hp_refill, amountToAdd: 50);
		Host.Frame();
		Assert.Equal(150, player.hitPoints);
		AssertPopup("+100");
		ads.UnityShowRewardedAd(Reward.hp_refill, amountToAdd: 50);
		Host.Frame();
		Assert.Equal(200, player.hitPoints);
	}

	[Fact]
	public void AmmoFillsTheCurrentWeaponUpToMaxAmmoAndRefillsTheClip()
	{
		var ads = Scene();
		var weapons = new[] { new GameObject("Pistol").AddComponent<WeaponBehavior>(), new GameObject("Rifle").AddComponent<WeaponBehavior>() };
		new GameObject("Weapons").AddComponent<PlayerWeapons>().weaponOrder = new[] { weapons[0].gameObject, weapons[1].gameObject };
		var rifle = weapons[1];
		rifle.ammo = 90;
		rifle.maxAmmo = 100;
		rifle.bulletsPerClip = 30;
		rifle.bulletsLeft = 3;
		GameState.GetInstance.currentWeapon = 1;
		ads.UnityShowRewardedAd(Reward.ammo_refill, amountToAdd: 25);
		Host.Frame();
		Assert.Equal(100, rifle.ammo);
		Assert.Equal(30, rifle.bulletsLeft);
		Assert.Equal(0, weapons[0].ammo);
		AssertPopup("+25");

		rifle.ammo = 50;
		rifle.maxAmmo = 100;
		ads.UnityShowRewardedAd(Reward.ammo_refill, amountToAdd: 25);
		Host.Frame();
		Assert.Equal(75, rifle.ammo);
	}

	[Fact]
	public void TimerSecondsGoToTheHostageTimerElseTheBombTimer()
	{
		var ads = Scene();
		var hostage = new GameObject("Hostages").AddComponent<HostageManager>();
		var bomb = new GameObject("Bomb").AddComponent<BombManager>();
		AdButton.timerAdWatched = false;
		ads.UnityShowRewardedAd(Reward.timer_refill, amountToAdd: 15);
		Host.Frame();
		Assert.False(AdButton.timerAdWatched);
		AssertPopup(null);

		bomb.activeInScene = true;
		ads.UnityShowRewardedAd(Reward.timer_refill, amountToAdd: 15);
		Host.Frame();
		Assert.Equal(15, bomb.timeLeft);
		Assert.True(AdButton.timerAdWatched);
		AssertPopup("+15");

		hostage.activeInScene = true;
		ads.UnityShowRewardedAd(Reward.timer_refill, amountToAdd: 20);
		Host.Frame();
		Assert.Equal(20, hostage.timeLeft);
		Assert.Equal(15, bomb.timeLeft);
	}

	[Fact]
	public void NothingIsGrantedWhenNoAdIsReady()
	{
		var ads = Scene(gameId: "");
		new GameObject("Stats").AddComponent<GameStatisticsManager>();
		GameState.GetInstance.medalsRewardAmount = 7;
		ads.UnityShowRewardedAd(Reward.IAP_medals, amountToAdd: 3);
		Host.Frame();
		Assert.Contains("ADS NOT READY", Log);
		Assert.Equal(0, PlayerPrefs.GetInt("Medals"));
		AssertPopup(null);
	}

	[Fact]
	public void InterstitialShowsOnlyAfterAMissionIsCompletedUnlessForced()
	{
		var ads = Scene();
		ads.AdmobShowInterstitial();
		Assert.DoesNotContain("showing interstitial", Log);

		PlayerPrefs.SetInt("MissionsCompleted", 1);
		ads.AdmobShowInterstitial();
		Assert.Contains("showing interstitial", Log);
		Assert.Equal("ADMOB CLOSED: ", ads.adsDebug);

		ClearLog();
		ads.AdmobShowForceInterstitial();
		Assert.DoesNotContain("showing interstitial", Log);
		Assert.Contains("interstitial requested", Log);
		Host.Frame();
		ads.AdmobShowForceInterstitial();
		Assert.Contains("showing interstitial", Log);
	}

	[Fact]
	public void BannerShowsOnlyAfterAMissionIsCompleted()
	{
		var ads = Scene();
		ads.AdmobShowBanner();
		Assert.DoesNotContain("banner shown", Log);
		PlayerPrefs.SetInt("MissionsCompleted", 1);
		ads.AdmobShowBanner();
		Assert.Equal("Banner Show Called", ads.adsDebug);
		Assert.Contains("banner shown", Log);
		ads.AdmobHideBanner();
		Assert.Equal("Banner Hide Called", ads.adsDebug);
	}

	[Fact]
	public void GameEndShowsTheInterstitialOnFailureElseTheVideo()
	{
		var ads = Scene();
		var gui = new GameObject("InGame").AddComponent<GUIManagerInGame>();
		gui.stateGame = GUIManagerInGame.GamePlayState.FAILED;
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
