/*
 * Holds shared string constants for audio clip names, PlayerPrefs keys and the rate and share
 * prompts, plus a few global flags. It also performs first-run setup of saved preferences when no
 * first-run key exists yet.
 */
using UnityEngine;
using System;

public class Common {
	
	//BGM FILES
	public static string Music_GamePlay = "Music_GamePlay";
	public static string Music_MainMenu = "Music_MainMenu";

	//SFX FILES
	public static string SFX_ButtonClick = "Click";
	public static string SFX_Fuel_PowerUp = "FuelPowerUp";
	public static string SFX_Coin_PowerUp = "CoinPowerUp";
	public static string SFX_Jet_Crash = "Crash";
	public static string SFX_Warning = "Warning";

	public static string SFX_CountDown_1 = "CountDown_1";
	public static string SFX_CountDown_2 = "CountDown_2";
	public static string SFX_CountDown_3 = "CountDown_3";
	public static string SFX_CountDown_Go = "CountDown_Go";

	public static string SFX_Loading1 = "Upper01";
	public static string SFX_Loading2 = "Rise05";

	public static bool AdsEnabled = true;
	public static int TotalFramesInGame=10;
	
	public static bool IsCoinAnimation;

	public static string ShouldShowAds = "ShouldShowAds";
	
	public static string AchievementData_IOS = "AchievementData_IOS";
	public static string AchievementData_Android = "AchievementData_Android";
	public static string AchievementData = "AchievementData";

	public static string RateGameCompleted = "RateGameCompleted";
	public static string MaxRateWaitCount = "MaxRateWaitCount";
	public static string RateWaitCount = "RateWaitCount";
	public static string RateGameTitle = "Rate Chase The Sun Neon Racer";
	public static string RateGameMessage = "If you enjoy playing this game, would you mind taking a moment to rate it? It won't take more than a minute. Thanks for your support!";
	public static string RateGameLink = "market://details?id=com.lorvador.chasethesunneonracer";
	public static string ShareGameTitle = "Chase The Sun Neon Racer";
	public static string ShareGameMessage = "Chase The Sun Neon Racer is pretty cool. Check it out on Google Play Games. See if you can beat me! \n\nhttps://play.google.com/store/apps/details?id=com.lorvador.chasethesunneonracer";
	public static bool IsBonusCoinAvailable = true;

	/// <summary>
	/// Caps the frame rate at 30 and keeps the screen awake on every call. The defaults below are
	/// written only once, guarded by the "FirstTimeCompleted" key, so later calls leave saved
	/// progress alone.
	/// </summary>
	public static void DoFirstTimeInitialization() {
		Application.targetFrameRate = 30;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		//First Time play PlayerPrefs
		if(!PlayerPrefs.HasKey("FirstTimeCompleted"))
		{
			PlayerPrefs.SetInt("IsBonusAvailable",1);
			//True
			PlayerPrefs.SetInt("FirstTimeCompleted", 1);
			
			PlayerPrefs.SetFloat("HighScore", 0);
			// A new player starts with 50 coins and a revive limit of 2, and each achievement flag
			// starts at 0.
			PlayerPrefs.SetInt("Coins", 50);
			
			PlayerPrefs.SetInt("MaxReviveCount", 2);
				
			// The current local time is stored as the decimal string of DateTime.ToBinary. Readers
			// must parse it as a long and pass it to DateTime.FromBinary.
			PlayerPrefs.SetString("BonusTimer", DateTime.Now.ToBinary()+"");

			PlayerPrefs.SetInt("BEGINNER", 0);

			PlayerPrefs.SetInt("REBORN", 0);

			PlayerPrefs.SetInt("COLLECTOR", 0);
			
			PlayerPrefs.SetInt("OVERCHARGED", 0);

			PlayerPrefs.SetInt("FULL_TANK", 0);
			
			// Save flushes the values to disk at once instead of waiting for the application to
			// quit.
			PlayerPrefs.Save();
			
			CMusicPlayer.Instance.Volume = 0.5f;		
			
		}
	}
}
