// Stand-in for the AdMob SDK (GoogleMobileAds.Api): shows nothing and logs what it would show. An ad with an
// ad unit id loads on the next frame of Host; an empty ad unit id fails to load with a message.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public readonly List<string> testDevices = new List<string>();

		public class Builder
		{
			readonly AdRequest request = new AdRequest();
			public Builder AddTestDevice(string deviceId) { request.testDevices.Add(deviceId); return this; }
			public AdRequest Build() { return request; }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded, destroyed;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			Debug.Log("AdMob: interstitial requested, test devices: " + string.Join(", ", request.testDevices));
			Host.nextFrame.Add(() => {
				if (string.IsNullOrEmpty(adUnitId)) {
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
				} else {
					loaded = true;
					OnAdLoaded?.Invoke(this, EventArgs.Empty);
				}
			});
		}

		public bool IsLoaded() { return loaded; }

		// The player closes the ad on the next frame; a destroyed ad tells nothing more.
		public void Show()
		{
			Debug.Log("AdMob: showing interstitial " + adUnitId);
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			Host.nextFrame.Add(() => { if (!destroyed) OnAdClosed?.Invoke(this, EventArgs.Empty); });
		}

		public void Destroy() { loaded = false; destroyed = true; }
	}

	public class BannerView
	{
		readonly string adUnitId;
		public bool isShown = true;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { Debug.Log("AdMob: banner " + adUnitId + " requested"); }
		public void Show() { isShown = true; Debug.Log("AdMob: banner shown"); }
		public void Hide() { isShown = false; Debug.Log("AdMob: banner hidden"); }
		public void Destroy() { isShown = false; Debug.Log("AdMob: banner destroyed"); }
	}
}
