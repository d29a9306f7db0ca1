/*
 * End-of-run screen that shows the run's score, best score and coin totals, and routes buttons to
 * home, a new run, sharing, a store page or the leaderboard. Navigation first sets NextScreen and
 * then asks UICanvasHandler to close this screen; OnScreenClosed destroys it and loads whichever
 * screen NextScreen names.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : GUIItemsManager {
	
	public Text _Score;
	public Text _BestScore;
	public Text _TotalCoins;
	public Text _CoinsCollected;
	string NextScreen;

	void Start ()
    {
        Init();
		CMusicPlayer.Instance.Play(Common.Music_MainMenu);
		CAdmobHelper.Instance.RemoveAds(false);
		CAdmobHelper.Instance.ShowInterstitialAds();
		CSocialHandler.Instance.CheckRatePopUp();
		NextScreen = "MainMenu";
		SetScoreText ();
		SetCoinsCount ();
    }
	
	void SetCoinsCount()
	{
		int Count = PlayerPrefs.GetInt("Coins");
		_TotalCoins.text = string.Empty + Count;
		_CoinsCollected.text = string.Empty + GameVariable._iCoinsCollected;
	}

	void SetScoreText()
	{
		_Score.text = string.Empty + CRegister._ScoreHandler.Score;
        // The best score is stored as a float and cast to int, so 12.7 shows as 12.
        _BestScore.text = string.Empty + (int)PlayerPrefs.GetFloat("HighScore");
	}
		
	public override void OnButtonCallBack(GUIItem item)
	{
        if (mbIsAnimating)
            return;
        string lsItemName = item.name;
        Debug.Log("Button Pressed: " + lsItemName);
        switch (lsItemName)
        {
			case "Home":
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				NextScreen = "MainMenu";
				UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed);
				break;
			case "Retry":
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				// Retry goes through the loading screen, which resets the run's counters before
				// the game scene loads.
				NextScreen = "GameLoading";
				UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed);
				break;
			case "ShareButton":
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				CSocialHandler.Instance.DoShare();
				break;
			case "MoreGames":
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID&hl=en");
				break;
			case "LeaderBoard":
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				CSocialHandler.Instance.ShowLeaderboardUI();
				break;
        }
	}

    void OnScreenClosed()
    {
        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen(NextScreen);
    }

    public override void OnBackButton()
    {
        if (mbIsAnimating)
            return;
		CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
		// Back behaves like Retry and starts a new run rather than returning to the main menu.
		NextScreen = "GameLoading";
		UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed);
    }
	
}
