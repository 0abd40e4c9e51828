/*
 * Shows ads from two SDKs: Unity Ads for plain and rewarded videos, and AdMob for an interstitial
 * and a bottom banner. Awake publishes the static instance, requests the AdMob interstitial and
 * banner, and initializes Unity Ads, and Start hides the banner. A rewarded request first writes
 * the amount for its incentive into one of the public reward fields and, once the video is shown,
 * stores the incentive in lastIncentive. The Unity Ads result callback reads both to grant the
 * reward and open a popup. Each Unity Ads show destroys the AdMob interstitial, which is requested
 * again when it closes or when a forced show finds it not loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;

public class AdsManagerRG : MonoBehaviour
{
	/// <summary>
	/// Of these three IDs, AdmobRequestInterstitial reads only the Android one.
	/// </summary>
	public string admobAndroidInterstitialID;
	public string admobIOSInterstitialID;
	public string admobDefaultInterstitialID;

	public string admobAndroidBannerID;
	public string admobIOSBannerID;
	public string admobDefaultBannerID;
	/// <summary>
	/// When true, the interstitial request adds test devices; the banner request does not read this
	/// flag.
	/// </summary>
	public bool admobTestMode;

	/// <summary>
	/// Passed to Advertisement.Initialize as its test-mode argument.
	/// </summary>
	public bool unityAdsTestMode = true;
	public bool showMenu = false;
	private string heyzapID = "YOUR_HEYZAP_ID";

	public string unityAdsAndroidGameID = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
	public string unityAdsIOSGameID = "YOUR_UNITY_ADS_IOS_GAME_ID";

	/// <summary>
	/// Defaults only: UnityShowRewardedAd overwrites the field that matches the incentive with
	/// amountToAdd before showing, and the callback reads it back after the video.
	/// </summary>
	public int cashAmountReward = 50;
	public int medalAmountReward = 5;
	public int armorAmountReward = 2;
	public int grenadeAmountReward = 2;
	public int hpAmountReward = 25;
	public int ammoAmountReward = 25;
	public int timerAmountReward = 15;
	/// <summary>
	/// Status text written by the banner calls and the AdMob event handlers.
	/// </summary>
	public string adsDebug = "empty";

	private InterstitialAd interstitial;
	private BannerView bannerView;
	private BannerView bannerViewBottom;
	/// <summary>
	/// Set only after a rewarded video is actually shown; the result callback switches on it.
	/// </summary>
	private GameState.AdRewardType lastIncentive;

	private static AdsManagerRG instance;
	public static AdsManagerRG Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		// The last Awake to run sets the shared instance.
		instance = this;
		AdmobRequestInterstitial ();
		AdmobRequestBanner ();

		// Initializes once. The Android game ID is passed on every platform; unityAdsIOSGameID is
		// not read.
		if (Advertisement.isSupported && !Advertisement.isInitialized) {
			Advertisement.Initialize (unityAdsAndroidGameID, unityAdsTestMode);
			Debug.Log("ADS INIT CALLED FOR ANDROID " + unityAdsAndroidGameID);
		}
	}

	void Start()
	{
		// The banner loaded in Awake stays hidden until AdmobShowBanner is called.
		AdmobHideBanner ();
		if (showMenu) {
			ShowTestMenu ();
		} else {
			HideTestMenu ();
		}
	}

	public void ShowTestMenu()
	{
		// Toggles the first Canvas returned for this object's children; nothing happens when none
		// is returned.
		if (GetComponentInChildren<Canvas> ()) {
			GetComponentInChildren<Canvas> ().gameObject.SetActive (true);
		}
	}
	public void HideTestMenu()
	{
		if (GetComponentInChildren<Canvas> ()) {
			GetComponentInChildren<Canvas> ().gameObject.SetActive (false);
		}
	}

	/// ////////////////////////////////////////////////////////// UNITY ////////////

	public bool UnityAdAvailable(string zone = "video")
	{
		if (Advertisement.IsReady(zone))
		{
			return true;
		}
		return false;
	}

	public void UnityShowAd(string zone = "video")
	{
		if (Advertisement.IsReady(zone))
		{
			// Releases the AdMob interstitial before the Unity video plays. The field still holds
			// the destroyed object afterwards.
			if (interstitial != null)
				interstitial.Destroy ();
			
			Advertisement.Show(zone);
		}
	}

	/// ////////////////////////////////////////////////////////// REWARDED AD

	public bool UnityRewardedAdAvailable(string zone = "rewardedVideo")
	{
		if (Advertisement.IsReady(zone))
		{
			return true;
		}
		return false;
	}

	public void UnityShowRewardedAd(GameState.AdRewardType incentive, string zone = "rewardedVideo", int amountToAdd = 0)
	{
	// Only incentive values below 14 are reported to analytics.
	if ((int)incentive < 14) {
			AnalyticsManager.GetInstance.WatchAd (incentive);
		}
		if (incentive == GameState.AdRewardType.IAP_medals || incentive == GameState.AdRewardType.low_currency_medals) {
			medalAmountReward = amountToAdd;
		} else if (incentive == GameState.AdRewardType.IAP_cash || incentive == GameState.AdRewardType.additional_cash) {
			cashAmountReward = amountToAdd;
		} else if (incentive == GameState.AdRewardType.ammo_refill) {
			ammoAmountReward = amountToAdd;
		} else if (incentive == GameState.AdRewardType.hp_refill) {
			// Mission numbers start at 1, so subtracting one gives the index into missionsList.
			var missionNumber = MissionDetails.GetInstance.GetMissionNumberFromEnum(GameState.GetInstance.currentMission) - 1;
			// amountToAdd is a percentage of the mission's player health: 25 with playerHealth 200
			// gives 0.25 × 200 = 50.
			hpAmountReward = (int)((amountToAdd / 100f) * MissionDetails.GetInstance.missionsList [missionNumber].playerHealth) ;
		} else if (incentive == GameState.AdRewardType.armor_buy || incentive == GameState.AdRewardType.armor_equip) {
			armorAmountReward = amountToAdd;
		} else if (incentive == GameState.AdRewardType.grenade_buy) {
			grenadeAmountReward = amountToAdd;
		} else if (incentive == GameState.AdRewardType.timer_refill) {
			timerAmountReward = amountToAdd;
		}

		if(string.Equals(zone, string.Empty))
			zone = null;
		Debug.Log ("My ZONE = " + zone);
		ShowOptions options = new ShowOptions();
		// The callback runs when the video ends and receives the result.
		options.resultCallback = RewardedAdCallbackhandler;
		
		// When the zone isn't ready, nothing is shown and lastIncentive keeps its old value, but
		// the reward field above has already been overwritten.
		if (Advertisement.IsReady (zone)) 
		{
			Debug.Log ("ADs READY");
			if (interstitial != null) 
			{
				interstitial.Destroy();
			}

			Advertisement.Show(zone, options);
		lastIncentive = incentive;

		} else {
			Debug.Log ("ADS NOT READY");

		}
	}

	/// <summary>
	/// Only a Finished result grants a reward.
	/// </summary>
	private void RewardedAdCallbackhandler(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			switch (lastIncentive) 
			{
			case GameState.AdRewardType.IAP_medals:
			case GameState.AdRewardType.low_currency_medals:
				// Medal rewards use GameState's medalsRewardAmount, not medalAmountReward.
				GameStatisticsManager.Instance.IncrementMedals (GameState.GetInstance.medalsRewardAmount);

				if (AdRewardPopup.Instance) {
					AdRewardPopup.Instance.ShowPopup (lastIncentive, GameState.GetInstance.medalsRewardAmount, true);
				}

				break;
				
			case GameState.AdRewardType.IAP_cash:
			// Both cash incentives grant GameState's cashRewardAmount; additional_cash is handled
			// in its own case.
			case GameState.AdRewardType.low_currency_cash:
				GameStatisticsManager.Instance.IncrementCash (GameState.GetInstance.cashRewardAmount);

				if (AdRewardPopup.Instance) {
					AdRewardPopup.Instance.ShowPopup (lastIncentive, GameState.GetInstance.cashRewardAmount, true);
				}
				break;

            // For Additinal Cash
            case GameState.AdRewardType.additional_cash:
                // Here cashAmountReward holds a percentage of the current level's success cash.
                // With currentLevel 3, missionCashOnSuccess[2] = 400 and 50, the result is 400 ×
                // 0.5 = 200. The field then keeps 200 until the next request sets it again.
                cashAmountReward = (int)(GameStatisticsManager.Instance.missionCashOnSuccess[PlayerPrefs.GetInt("currentLevel") - 1] * (cashAmountReward/100f));
                GameStatisticsManager.Instance.IncrementCash(cashAmountReward);

                // Adds the bonus to the displayed success total.
                GUIManagerInGame.Instance.randomCash += cashAmountReward;
                GUIManagerInGame.Instance.totalCahsOnSuccessText.text = GUIManagerInGame.Instance.randomCash.ToString();

                if (AdRewardPopup.Instance)
                    AdRewardPopup.Instance.ShowPopup(lastIncentive, cashAmountReward, true);

                break;
			case GameState.AdRewardType.armor_buy:
				if (GUIManagerInGame.Instance) {
					GUIManagerInGame.Instance.IncrementArmor (armorAmountReward);
				}
				if (AdRewardPopup.Instance) {
					AdRewardPopup.Instance.ShowPopup (lastIncentive, armorAmountReward, true);
				}
				break;

			// The equip variant opens no popup.
			case GameState.AdRewardType.armor_equip:
				if (GUIManagerInGame.Instance) {
					GUIManagerInGame.Instance.IncrementArmorAndEquip (armorAmountReward);
				}
				break;

			case GameState.AdRewardType.grenade_buy:
				if (GUIManagerInGame.Instance) {
					GUIManagerInGame.Instance.IncrementGrenades (grenadeAmountReward);
				}
				if (AdRewardPopup.Instance) {
					AdRewardPopup.Instance.ShowPopup (lastIncentive, grenadeAmountReward, true);
				}

				break;

			case GameState.AdRewardType.hp_refill:
				// Heals the object tagged "Player" by the amount computed when the ad was
				// requested.
				GameObject.FindGameObjectWithTag ("Player").GetComponent<FPSPlayer> ().HealPlayer (hpAmountReward);

				if (AdRewardPopup.Instance) 
				{
					AdRewardPopup.Instance.ShowPopup(lastIncentive, hpAmountReward, true);
				}

				break;

			case GameState.AdRewardType.ammo_refill:
				AddAmmo (ammoAmountReward);

				if (AdRewardPopup.Instance) 
				{
					AdRewardPopup.Instance.ShowPopup (lastIncentive, ammoAmountReward, true);
				}

				break;

			case GameState.AdRewardType.timer_refill:
				// Grants nothing when no timer is available. The hostage timer takes precedence
				// over the bomb timer.
				if (GameState.GetInstance.TimerAvailable ()) 
				{
					if (HostageManager.Instance && HostageManager.Instance.activeInScene) 
					{
						HostageManager.Instance.IncreaseHostageTime (timerAmountReward);
					} else if (BombManager.Instance && BombManager.Instance.activeInScene) 
					{
						BombManager.Instance.IncreaseBombTime (timerAmountReward);
					}

                    // Set even when neither manager is active.
                    AdButton.timerAdWatched = true;

					if (AdRewardPopup.Instance) 
					{
						AdRewardPopup.Instance.ShowPopup (lastIncentive, timerAmountReward, true);
					}
				}
					
				break;			

			case GameState.AdRewardType.mission_unlock:
				// This incentive carries no amount.
				GUIManager.Instance.ForceUnlockNextMission ();
				break;

			default:
				break;
			}
			break;
	
		// Skipped and failed results grant nothing.
		case ShowResult.Skipped:
			Debug.Log("Ad skipped. Son, I am dissapointed in you");
			break;
	
		case ShowResult.Failed:
			Debug.Log("I swear this has never happened to me before");
			break;
		}  
	}

	/// <summary>
	/// Freezes game time while a Unity ad plays. It waits one frame so isShowing can become true,
	/// polls until it is false, then restores the previous time scale.
	/// </summary>
	IEnumerator WaitForAd()
	{
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing)
			yield return null;

		Time.timeScale = currentTimeScale;
	}



	/// ////////////////////////////////////////////////////////// ADMOB ////////////

	private void AdmobRequestBanner()
	{
		// The banner always uses the Android ID and ignores admobTestMode.
		string adUnitId = admobAndroidBannerID;
		// Create a 320x50 banner at the bottom of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}

	private void AdmobRequestInterstitial()
	{
		// A failed load or leaving the application destroys the interstitial. Awake, a close and
		// AdmobShowForceInterstitial request a new one.
		string adUnitId = admobAndroidInterstitialID;
		
		// Destroys the previous interstitial before the field is replaced.
		if (interstitial != null)
			interstitial.Destroy ();
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);
		
		// Register for ad events.
		interstitial.OnAdLoaded += HandleOnAdLoadedI;
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoadI;
		interstitial.OnAdClosed += HandleAdClosed;
		interstitial.OnAdLeavingApplication += HandleAdLeftApplication;
		interstitial.OnAdOpening += HandleOnAdOpened;
		
		// Create an empty ad request.
		AdRequest request;
		if (!admobTestMode)
			request = new AdRequest.Builder().Build();
		else
			request = new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("YOUR_TEST_DEVICE_ID").Build();

		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}

	public void AdmobShowInterstitial()
	{
		// Shows only after at least one completed mission and when an ad is loaded; otherwise it
		// does nothing.
		int missionsCompleted = PlayerPrefs.GetInt ("MissionsCompleted", 0);
		if(missionsCompleted > 0 && interstitial.IsLoaded())
		{
			interstitial.Show ();
		}
	}
	
	public void AdmobShowForceInterstitial()
	{
		// Unlike AdmobShowInterstitial, this ignores the completed-missions count.
		if (interstitial.IsLoaded())
		{
			interstitial.Show ();
		}
		else
		{
			// One that is not loaded is destroyed and requested again; a shown one is requested
			// again when it closes.
			interstitial.Destroy();
			AdmobRequestInterstitial();
		}
	}

	public void AdmobShowBanner()
	{
		// The same mission gate as the interstitial applies to showing; hiding is never gated.
		int missionsCompleted = PlayerPrefs.GetInt("MissionsCompleted", 0);
		if(missionsCompleted > 0)
		{
			bannerView.Show ();
			adsDebug = "Banner Show Called"; 	
		}
	}

	public void AdmobHideBanner()
	{
		bannerView.Hide ();
		adsDebug = "Banner Hide Called"; 	
	}

	/// <summary>
	/// Refills only the current weapon. This happens when its reserve ammo is below max or its clip
	/// is not full.
	/// </summary>
	private void AddAmmo(int ammoToAdd)
	{
		var playerWeapons = FindObjectOfType<PlayerWeapons>();
		int _position = GameState.GetInstance.currentWeapon;

		WeaponBehavior _tempWeapon = playerWeapons.weaponOrder[_position].GetComponent<WeaponBehavior>();
		if(_tempWeapon.ammo < _tempWeapon.maxAmmo || _tempWeapon.bulletsLeft < _tempWeapon.bulletsPerClip)
		{
			// Caps reserve ammo at maxAmmo: with ammo 80, max 100 and 25 added, ammo becomes 100,
			// not 105.
			if(_tempWeapon.ammo + ammoToAdd > _tempWeapon.maxAmmo)
			{
				_tempWeapon.ammo = _tempWeapon.maxAmmo;
			}
			else
			{
				_tempWeapon.ammo += ammoToAdd;
			}  
			// The clip is refilled to full without drawing from the reserve.
			_tempWeapon.bulletsLeft = _tempWeapon.bulletsPerClip;
		}
	}

	public enum IncentiveType
	{
		MissionUnlock,
		GunUnlock,
		GiftBox,
		Medals,
		Cash,
		None
	}

	void HandleOnAdLoadedI(object sender, System.EventArgs args){
		adsDebug = "ADMOB SUCCESS: ";
	}
	
	void HandleOnAdFailedToLoadI(object sender, AdFailedToLoadEventArgs args)
	{
		adsDebug = "ADMOB FAIL: " + args.Message;
		interstitial.Destroy();
	}

	void HandleAdClosed(object sender, System.EventArgs args){
		adsDebug = "ADMOB CLOSED: ";
		// Requests a fresh interstitial so the next show has a loaded one.
		AdmobRequestInterstitial();
	}

	void HandleAdLeftApplication(object sender, System.EventArgs args){
		adsDebug = "ADMOB LeftApp: "; 	
		interstitial.Destroy();
	}
	
	void HandleOnAdOpened(object sender, System.EventArgs args){
		adsDebug = "ADMOB OPENED: "; 	
	}


/// <summary>
/// Invoke looks the method up by name and waits sec seconds of scaled game time.
/// </summary>
public void InvokeGameEndInterstitial(float sec) {
	Invoke ("ShowInterstitial", sec);
}

void ShowInterstitial() {

	// Outside a scene with the in-game GUI, nothing is shown.
	if (GUIManagerInGame.Instance == null)
		return;

	// NoAds at 0 means ads are allowed. A failed mission gets the AdMob interstitial; any other
	// state gets the Unity video in the "video" zone.
	if (PlayerPrefs.GetInt ("NoAds", 0) == 0) {
		if (GUIManagerInGame.Instance.stateGame == GUIManagerInGame.GamePlayState.FAILED) {
			AdsManagerRG.Instance.AdmobShowForceInterstitial ();
		} else {
			AdsManagerRG.Instance.UnityShowAd ();
		}
	}
}

	/// <summary>
	/// Releases both AdMob objects together with this component.
	/// </summary>
	void OnDestroy()
	{
		interstitial.Destroy ();
		bannerView.Destroy ();
	}
}
