/*
 * Wraps the ad service in one lazily created instance that shows banners, interstitials and
 * rewarded videos. Initialize adds the rewarded-video handlers once and requests an interstitial
 * and a rewarded video; ShowRewardedAd calls it itself when needed. Banners and interstitials show
 * only when ads are enabled and the ShouldShowAds pref is 1, while rewarded videos skip that
 * check. A rewarded video hands its reward amount to the callback given when it was shown, and a
 * new video is requested after each close.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public enum eAdMobHelperBannerPosition
{
	TOP_CENTER
}

public class CAdmobHelper
{
	private const string mAppId = "ca-app-pub-XXXX~app";
	private const string mBannerId = "ca-app-pub-XXXX/banner";
	private const string mInterstitialId = "ca-app-pub-XXXX/interstitial";
	private const string mRewardedId = "ca-app-pub-XXXX/rewarded";

	private static CAdmobHelper mInstance;

	private BannerView mBanner;
	private InterstitialAd mInterstitial;
	private RewardBasedVideoAd mRewardedAd;
	private Action<int> mRewardCallback;

	public static CAdmobHelper Instance
	{
		get
		{
			if(mInstance == null)
				mInstance = new CAdmobHelper();
			return mInstance;
		}
	}

	public void Initialize()
	{
		// A null rewarded ad marks the first call, so its handlers are added once; later calls
		// only request fresh ads.
		if(mRewardedAd == null)
		{
			MobileAds.Initialize(mAppId);

			mRewardedAd = RewardBasedVideoAd.Instance;
			mRewardedAd.OnAdRewarded += OnRewarded;
			mRewardedAd.OnAdClosed += OnRewardedClosed;
			mRewardedAd.OnAdFailedToLoad += OnRewardedFailedToLoad;
		}

		RequestInterstitial();
		RequestRewardedAd();
	}

	public void ShowBannerAds(eAdMobHelperBannerPosition pePosition)
	{
		if(!AreAdsAllowed())	return;

		if(mBanner == null)
		{
			mBanner = new BannerView(mBannerId, AdSize.SmartBanner, AdPosition.Top);
			mBanner.OnAdFailedToLoad += OnBannerFailedToLoad;
			mBanner.LoadAd(new AdRequest.Builder().Build());
		}
		mBanner.Show();
	}

	public void RemoveAds(bool pbDestroy = true)
	{
		if(mBanner == null)	return;

		mBanner.Hide();
		if(pbDestroy)
		{
			mBanner.Destroy();
			mBanner = null;
		}
	}

	public void ShowInterstitialAds()
	{
		if(!AreAdsAllowed())	return;

		// A new interstitial replaces the old one after every call, whether or not it was shown.
		if(mInterstitial != null && mInterstitial.IsLoaded())
			mInterstitial.Show();
		RequestInterstitial();
	}

	public void ShowRewardedAd(Action<int> pOnReward)
	{
		if(mRewardedAd == null)
			Initialize();

		if(mRewardedAd.IsLoaded())
		{
			// The callback is set only when a video really shows; OnRewarded clears it before
			// calling, so each reward pays once.
			mRewardCallback = pOnReward;
			mRewardedAd.Show();
			return;
		}

		RequestRewardedAd();
		// With no video loaded, a new one is requested and the player gets an info popup instead.
		UICanvasHandler.Instance.LoadScreen("InfoPopUp", OnInfoPopUpLoaded, true);
	}

	private bool AreAdsAllowed()
	{
		return Common.AdsEnabled && PlayerPrefs.GetInt(Common.ShouldShowAds, 1) == 1;
	}

	private void RequestInterstitial()
	{
		if(mInterstitial != null)
			mInterstitial.Destroy();
		mInterstitial = new InterstitialAd(mInterstitialId);
		mInterstitial.OnAdFailedToLoad += OnInterstitialFailedToLoad;
		mInterstitial.LoadAd(new AdRequest.Builder().Build());
	}

	private void RequestRewardedAd()
	{
		mRewardedAd.LoadAd(new AdRequest.Builder().Build(), mRewardedId);
	}

	private void OnInfoPopUpLoaded(GameObject pScreen)
	{
		pScreen.GetComponent<InfoPopUp>()._InfoText.text = "Video is not ready yet.\nPlease try again later.";
	}

	private void OnRewarded(object pSender, Reward pReward)
	{
		Action<int> lCallback = mRewardCallback;
		mRewardCallback = null;
		if(lCallback != null)
			lCallback((int)pReward.Amount);
	}

	private void OnRewardedClosed(object pSender, EventArgs pArgs)
	{
		RequestRewardedAd();
	}

	private void OnBannerFailedToLoad(object pSender, AdFailedToLoadEventArgs pArgs)
	{
		Debug.Log("Banner failed to load: " + pArgs.Message);
	}

	private void OnInterstitialFailedToLoad(object pSender, AdFailedToLoadEventArgs pArgs)
	{
		Debug.Log("Interstitial failed to load: " + pArgs.Message);
	}

	private void OnRewardedFailedToLoad(object pSender, AdFailedToLoadEventArgs pArgs)
	{
		Debug.Log("Rewarded video failed to load: " + pArgs.Message);
	}
}
