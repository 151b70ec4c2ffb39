// Stand-in for the Google Mobile Ads SDK (not the SDK): only what the game calls. No ad is fetched
// or drawn: an ad has loaded as soon as it is requested, unless a test sets InterstitialAd.noFill.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public AdSize(int width, int height) { Height = height; }

		public int Height { get; private set; }
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }

	public class InterstitialAd
	{
		public static bool noFill;
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { loaded = !noFill; }

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			Debug.Log("Interstitial ad shown");
			loaded = false;
		}
	}

	public class BannerView
	{
		readonly AdSize size;

		public event EventHandler<EventArgs> OnAdLoaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { size = adSize; }

		public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }

		public float GetHeightInPixels() { return size.Height; }
	}
}
