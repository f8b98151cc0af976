// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): banners keep shown/hidden/destroyed,
// ads load at once, an interstitial's Show opens and closes it; every step is logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) => Host.Write("AdMob: initialized " + appId);
	}

	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// The id is ignored; the real Builder adds it to the request's test devices.
			/// </summary>
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	// A loaded banner shows itself, as AdMob's does.
	public class BannerView
	{
		readonly string adUnitId;
		public bool IsShown { get; private set; }
		public bool IsDestroyed { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) => Set(true, "loaded and shown");
		public void Show() => Set(true, "shown");
		public void Hide() => Set(false, "hidden");

		public void Destroy()
		{
			Set(false, "destroyed");
			IsDestroyed = true;
		}

		void Set(bool shown, string what)
		{
			if (IsDestroyed) { Host.Write("AdMob: banner " + adUnitId + " is destroyed, not " + what); return; }
			IsShown = shown;
			Host.Write("AdMob: banner " + adUnitId + " " + what);
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Host.Write("AdMob: interstitial " + adUnitId + " loaded");
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Host.Write("AdMob: interstitial " + adUnitId + " shown");
			// Opening and closing fire back to back here; a real interstitial closes only when the
			// user dismisses it.
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			loaded = false;
			Host.Write("AdMob: interstitial " + adUnitId + " destroyed");
		}
	}

	public class RewardBasedVideoAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
			Host.Write("AdMob: rewarded video " + adUnitId + " loaded");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Host.Write("AdMob: rewarded video shown");
			// A fixed reward here; the real amount and type come from the ad unit's settings.
			OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
