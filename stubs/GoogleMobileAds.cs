// Stand-in for Google Mobile Ads (an ad service): every request fills at once unless AdSettings.Fill is off; shown ads are printed.
using System;

namespace GoogleMobileAds.Common
{
	public static class AdSettings
	{
		public static bool Fill = true;
		public static string RewardType = "coins";
		public static double RewardAmount = 10;
	}
}

namespace GoogleMobileAds.Api
{
	using GoogleMobileAds.Common;

	public static class MobileAds
	{
		/// <summary>
		/// Empty here, while the real SDK starts itself up.
		/// </summary>
		public static void Initialize(string pAppId)
		{
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition
	{
		Top
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	// What every ad shares: its unit id, and a load that fills at once unless filling is off.
	public abstract class Ad
	{
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		protected string mAdUnitId;
		protected bool mbLoaded;

		public void LoadAd(AdRequest pRequest)
		{
			// Fills at once from AdSettings.Fill, where the real SDK loads asynchronously.
			mbLoaded = AdSettings.Fill;
			if(!mbLoaded && OnAdFailedToLoad != null)
				OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded()
		{
			return mbLoaded;
		}
	}

	public class BannerView : Ad
	{
		private AdPosition mePosition;
		private bool mbVisible;

		public BannerView(string pAdUnitId, AdSize pSize, AdPosition pePosition)
		{
			mAdUnitId = pAdUnitId;
			mePosition = pePosition;
		}

		public void Show()
		{
			if(!mbLoaded || mbVisible)	return;
			mbVisible = true;
			Console.WriteLine("[Ads] banner shown: " + mAdUnitId + " at " + mePosition);
		}

		public void Hide()
		{
			if(!mbVisible)	return;
			mbVisible = false;
			Console.WriteLine("[Ads] banner hidden: " + mAdUnitId);
		}

		public void Destroy()
		{
			mbVisible = false;
			mbLoaded = false;
			Console.WriteLine("[Ads] banner destroyed: " + mAdUnitId);
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string pAdUnitId)
		{
			mAdUnitId = pAdUnitId;
		}

		public void Show()
		{
			if(!mbLoaded)	return;
			mbLoaded = false;
			Console.WriteLine("[Ads] interstitial shown: " + mAdUnitId);
		}

		public void Destroy()
		{
			mbLoaded = false;
		}
	}

	public class RewardBasedVideoAd : Ad
	{
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		private static RewardBasedVideoAd mInstance;

		public static RewardBasedVideoAd Instance
		{
			get
			{
				if(mInstance == null)
					mInstance = new RewardBasedVideoAd();
				return mInstance;
			}
		}

		public void LoadAd(AdRequest pRequest, string pAdUnitId)
		{
			mAdUnitId = pAdUnitId;
			LoadAd(pRequest);
		}

		public void Show()
		{
			if(!mbLoaded)	return;
			mbLoaded = false;
			Console.WriteLine("[Ads] rewarded video shown: " + mAdUnitId);
			// Reward and close fire inside Show here; the real SDK fires them after the video is
			// watched and closed.
			if(OnAdRewarded != null)
				OnAdRewarded(this, new Reward { Type = AdSettings.RewardType, Amount = AdSettings.RewardAmount });
			if(OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}
	}
}
