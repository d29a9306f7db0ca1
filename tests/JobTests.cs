using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of the game, played through the host as a player would.
public class JobTests : Play
{
	/// <summary>
	/// Read from prefs, so it can run ahead of the on-screen Coins text while a coin animation
	/// plays.
	/// </summary>
	int Coins { get { return PlayerPrefs.GetInt("Coins"); } }
	eJetState Jet { get { return GameVariable._eJetState; } }
	string Text(string pName) { return mGame.Find<Text>(pName).text; }
	/// <summary>
	/// Searches everything printed since the test began, so an earlier line also matches.
	/// </summary>
	bool Printed(string pLine) { return mOutput.ToString().Contains(pLine); }

	// Waits for a screen and its entry animation (buttons answer only after it).
	void Shown(string pScreen)
	{
		Until(() => Screen(pScreen) != null);
		mGame.Frames(10);
	}

	// Play from the main menu until the jet flies; a seed fixes the pick-ups met.
	void Fly(int piSeed = 0)
	{
		ToMainMenu();
		// Seed 0 leaves the random state as it is; the seed is set after the menu shows and before
		// Play is tapped.
		if(piSeed != 0)
			UnityEngine.Random.InitState(piSeed);
		mGame.Tap("Play");
		Until(() => Screen("GamePlayUI") != null && Jet == eJetState.JET_STATE_FLYING);
	}

	// Steers right into the first obstacle (6 to the right at z 100) until the revive offer shows.
	void Crash()
	{
		Until(() => CRegister._ScoreHandler.Score >= 55);
		mGame.Hold(true, 27);
		Until(() => Screen("ReviveScreen") != null);
		mGame.Frames(10);
	}

	// Crashes, declines the revive and waits for the game over screen; tells whether a toast showed.
	bool ToGameOver()
	{
		Crash();
		mGame.Tap("No");
		bool lbToast = false;
		// The toast is OR-ed in every frame because it may show and go again before the game over
		// screen appears.
		Until(() => { lbToast |= Screen("ToastMessage") != null; return Screen("GameOver") != null; });
		mGame.Frames(10);
		return lbToast;
	}

	[Fact]
	public void LaunchReachesMainMenuAndKeepsCoinsOnSecondStart()
	{
		ToMainMenu();
		Assert.Equal(50, Coins);
		Assert.Equal("50", Text("Coins"));
		mGame.Tap("Share");
		Assert.True(Printed("[Share] Chase The Sun Neon Racer: "));
		mGame.Tap("MoreGames");
		Assert.True(Printed("OpenURL: https://play.google.com/store/apps/dev?id="));
		mGame.Tap("LeaderBoard");
		Assert.True(Printed("Leaderboard:"));

		PlayerPrefs.SetInt("Coins", 7);
		Assert.Equal("frames needs a number", mGame.Execute("frames"));
		Assert.Equal("hold needs left or right and a number", mGame.Execute("hold left"));
		// Start ends the old game, which saves prefs, so the 7 set above is on file when the new
		// game loads; the two commands between only check Execute's error replies.
		Start();
		ToMainMenu();
		Assert.Equal("7", Text("Coins"));
	}

	[Fact]
	public void PlayFliesAndRaisesScoreAndBest()
	{
		Fly();
		mGame.Frames(30);
		float lfFirst = CRegister._ScoreHandler.Score;
		mGame.Frames(30);
		int liScore = (int)CRegister._ScoreHandler.Score;
		Assert.True(lfFirst > 0 && liScore > lfFirst);
		Assert.Equal(liScore, (int)PlayerPrefs.GetFloat("HighScore"));
		Assert.Equal("SCORE: " + liScore, Text("Score"));
		Assert.Equal("BEST: " + liScore, Text("Best"));
	}

	[Fact]
	public void HoldingRightOrLeftSteersTheJet()
	{
		Fly();
		Transform lJet = GameObject.Find("Player").transform;
		mGame.Hold(true, 10);
		Assert.True(lJet.position.x > 0f);
		mGame.Hold(false, 30);
		Assert.True(lJet.position.x < 0f);
	}

	[Fact]
	public void PickUpsGiveCoinFuelAndMultiplier()
	{
		Fly(8);	// the lane holds a coin, then a fuel can, then a multiplier
		Until(() => Text("CollectedCoins") == "COINS: 1");
		// The starting 50 plus the one coin picked up.
		Assert.Equal(51, Coins);
		Image lFuel = mGame.Find<Image>("FuelBar");
		Until(() => lFuel.fillAmount < 0.9f);
		Until(() => Text("NotifierText").StartsWith("FUEL"), 900);
		// The fuel can tops the bar back to full, checked to two decimals.
		Assert.Equal(1f, lFuel.fillAmount, 2);
		Until(() => GameVariable._fMultiplierValue == 2f, 900);
		Assert.Equal("2X", Text("MultiplierText"));
	}

	[Fact]
	public void FuelRunsOutWithWarningThenOffersRevive()
	{
		Fly(4);	// no fuel can before the tank runs dry
		Until(() => Text("FuelText") == "", 1500);
		// One more frame lets the low fuel warning appear after the fuel text empties.
		mGame.Frames(1);
		Assert.True(mGame.Find<Text>("LowFuelText").color.a > 0f);
		Until(() => Jet != eJetState.JET_STATE_FLYING, 600);
		Assert.Equal(eJetState.JET_STATE_OUT_OF_FUEL, Jet);
		Until(() => Screen("ReviveScreen") != null);
	}

	[Fact]
	public void CrashRevivesForFiveCoins()
	{
		Fly();
		Crash();
		mGame.Tap("Yes");
		Until(() => Jet == eJetState.JET_STATE_FLYING);
		Assert.Equal(45, Coins);
		Assert.Null(Screen("ReviveScreen"));
	}

	[Fact]
	public void CrashWithFewCoinsRevivesByVideo()
	{
		ToMainMenu();
		// Three coins are fewer than the five a revive costs, so the video path is taken; the
		// video plays inside the tap, before Resume is pressed.
		PlayerPrefs.SetInt("Coins", 3);
		Fly();
		Crash();
		mGame.Tap("WatchVideo");
		Assert.True(Printed("[Ads] rewarded video shown"));
		mGame.Tap("Resume");
		Until(() => Jet == eJetState.JET_STATE_FLYING);
		Assert.Null(Screen("ReviveScreen"));
	}

	[Fact]
	public void PauseThenResumeCountsDownAndFliesAgain()
	{
		Fly();
		mGame.Frames(10);
		mGame.Tap("PauseButton");
		Shown("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(eJetState.JET_STATE_STATIC, Jet);
		mGame.Tap("Resume");
		Until(() => Screen("CountDownScreen") != null);
		Until(() => Screen("CountDownScreen") == null);
		Assert.Equal(eJetState.JET_STATE_FLYING, Jet);
		float lfScore = CRegister._ScoreHandler.Score;
		mGame.Frames(5);
		Assert.True(CRegister._ScoreHandler.Score > lfScore);
	}

	[Fact]
	public void BackgroundPausesThenRetryFliesAnewAndHomeLeaves()
	{
		Fly();
		mGame.Frames(30);
		mGame.SendToBackground(true);
		Shown("Pause");
		mGame.Tap("Retry");
		Until(() => Screen("GameLoading") != null);
		Until(() => Screen("GamePlayUI") != null && Jet == eJetState.JET_STATE_FLYING);
		// A score under 10 shows the run restarted rather than continued.
		Assert.True(CRegister._ScoreHandler.Score < 10);
		mGame.Frames(10);
		mGame.Tap("PauseButton");
		Shown("Pause");
		mGame.Tap("Home");
		Shown("MainMenu");
	}

	[Fact]
	public void GameOverShowsResultsReportsScoreAndShares()
	{
		Fly();
		ToGameOver();
		int liScore = (int)CRegister._ScoreHandler.Score;
		Assert.Equal("" + liScore, Text("Score"));
		Assert.Equal("" + liScore, Text("Best"));
		// No coin was picked up before the crash, so the total stays at the starting 50.
		Assert.Equal("50", Text("TotalCoins"));
		Assert.Equal("0", Text("CoinsCollected"));
		Assert.True(Printed("[Ads] interstitial shown"));
		// Social.Scores holds the reported score under the leaderboard id.
		Assert.Equal(liScore, Social.Scores["YOUR_LEADERBOARD_ID"]);
		mGame.Tap("LeaderBoard");
		Assert.True(Printed("Leaderboard:\n  YOUR_LEADERBOARD_ID: " + liScore));
		mGame.Tap("ShareButton");
		Assert.True(Printed("[Share] Chase The Sun Neon Racer: Chase The Sun Neon Racer is pretty cool."));
		mGame.Tap("Retry");
		Until(() => Screen("GamePlayUI") != null && Jet == eJetState.JET_STATE_FLYING);
		ToGameOver();
		mGame.Tap("Home");
		Shown("MainMenu");
	}

	[Fact]
	public void FreeCoinsVideoAddsTenAfterCoinAnimation()
	{
		ToMainMenu();
		mGame.Tap("FreeCoins");
		Assert.True(Printed("[Ads] rewarded video shown"));
		// The coins are saved at once while the label still shows 50 until the coin animation
		// ends.
		Assert.Equal(60, Coins);
		Assert.Equal("50", Text("Coins"));
		Until(() => Text("Coins") == "60");
	}

	[Fact]
	public void BonusGivesTenCoinsOnceThenCountsDown()
	{
		ToMainMenu();
		mGame.Tap("Bonus");
		Until(() => Text("Coins") == "60");
		mGame.Tap("Bonus");
		mGame.Frames(90);
		Assert.Equal(60, Coins);
		// A second claim gives nothing, and the timer reading starts 00:19 or 00:20 since frames
		// have already passed.
		Assert.Matches("^00:(19|20):", Text("BonusTimer"));

		// Claimed again long after the last claim, with coins that fly longer than the timer's one-second tick.
		PlayerPrefs.SetInt("IsBonusAvailable", 1);
		// ToBinary of a time 30 minutes back makes the saved claim old enough for the bonus to be
		// offered again.
		PlayerPrefs.SetString("BonusTimer", System.DateTime.Now.AddMinutes(-30).ToBinary().ToString());
		Start();
		ToMainMenu();
		Resources.Load<GameObject>("CoinIcon").GetComponent<BezierCurve>()._Speed = 1f;
		mGame.Tap("Bonus");
		mGame.Frames(60);
		// False means the Bonus button is no longer visible after the claim.
		Assert.False(mGame.Tap("Bonus"));
		Until(() => Text("Coins") == "70");
		Assert.Matches("^00:(19|20):", Text("BonusTimer"));
	}

	[Fact]
	public void SettingsMuteSoundMusicAndSetVolumeKeptAcrossRestart()
	{
		ToMainMenu();
		mGame.Tap("Settings");
		Shown("Settings");
		mGame.Tap("SoundButton");
		mGame.Tap("MusicButton");
		mGame.Slide("Volume", 0.25f);
		AudioSource lMusic = CMusicPlayer.Instance.GetComponent<AudioSource>();
		Assert.True(CEffectsPlayer.Instance.Mute);
		Assert.False(lMusic.isPlaying);
		Assert.Equal(0.25f, CEffectsPlayer.Instance.Volume);
		Assert.Equal(0.25f, lMusic.volume);

		// After the restart the button labels, mute state, stopped music and slider value all come
		// back from prefs.
		Start();
		ToMainMenu();
		mGame.Tap("Settings");
		Shown("Settings");
		Assert.Equal("Sound OFF", mGame.Find<Button>("SoundButton").GetComponentInChildren<Text>().text);
		Assert.Equal("Music OFF", mGame.Find<Button>("MusicButton").GetComponentInChildren<Text>().text);
		Assert.True(CEffectsPlayer.Instance.Mute);
		Assert.False(CMusicPlayer.Instance.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0.25f, mGame.Find<Slider>("Volume").value);
	}

	[Fact]
	public void CreditsScrollOpenLinksAndGoBack()
	{
		ToMainMenu();
		mGame.Tap("Settings");
		Shown("Settings");
		mGame.Tap("CreditsButton");
		Shown("CreditPage");
		Transform lText = mGame.Find<Text>("CreditsText").transform;
		float lfY = lText.localPosition.y;
		mGame.Frames(10);
		Assert.True(lText.localPosition.y > lfY);
		mGame.Tap("FBButton");
		Assert.True(Printed("OpenURL: https://www.facebook.com/examplestudio/"));
		mGame.Tap("BackButton");
		Shown("Settings");
		mGame.Tap("CreditsButton");
		Shown("CreditPage");
		mGame.Key(KeyCode.Escape);
		Shown("Settings");
	}

	[Fact]
	public void FirstGameOverUnlocksBeginnerOnceAndProgressSurvivesRestart()
	{
		Fly();
		// The first game over shows a toast; after the restart the saved achievement data keeps
		// the crash progress, and the second game over shows no toast because the BEGINNER flag is
		// already 1.
		Assert.True(ToGameOver());
		Assert.Equal(1, PlayerPrefs.GetInt("BEGINNER"));
		Assert.Equal(100, Social.Progress["ACHIEVEMENT_ID_BEGINNER"]);
		mGame.Tap("Retry");
		Until(() => Screen("GamePlayUI") != null);
		Start();
		Fly();
		Assert.Contains("int_Crash_Greater_1_1", PlayerPrefs.GetString("AchievementData"));
		Assert.False(ToGameOver());
	}

	[Fact]
	public void ThirdGameOverAsksToRateOnceAndYesOpensTheStore()
	{
		for(int i = 1; i <= 6; i++)
		{
			Fly();
			ToGameOver();
			// The rate dialogue opens only after the third game over, and answering yes leads to
			// the store link checked below.
			Assert.Equal(i == 3, AndroidNativeDialogue.Open != null);
			if(i == 3)
				mGame.Answer(true);
			mGame.Tap("Home");
		}
		Assert.True(Printed("[Dialogue] Rate Chase The Sun Neon Racer"));
		Assert.True(Printed("OpenURL: market://details?id="));
	}

	[Fact]
	public void EscapeOnMainMenuAsksToQuit()
	{
		ToMainMenu();
		mGame.Key(KeyCode.Escape);
		Assert.True(Printed("[Dialogue] Quit Application"));
		mGame.Answer(false);
		mGame.Frames(5);
		// Answering no leaves the game running on the main menu; answering yes makes Quit true
		// within Answer's single frame.
		Assert.False(mGame.Quit);
		Assert.NotNull(Screen("MainMenu"));
		mGame.Key(KeyCode.Escape);
		mGame.Answer(true);
		Assert.True(mGame.Quit);
	}
}
