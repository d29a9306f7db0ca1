/*
 * Main menu: on start it plays menu music, removes ads and shows the saved coin count. Play and
 * Settings close this screen and then open the screen stored in NextScreen. Share, store,
 * leaderboard and free-coins buttons act in place, and Escape opens a native quit dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Common;

public class MainMenu : GUIItemsManager {

	public CoinAnimations _FreeCoins;
	public Text 		  _CoinsText;

	/// <summary>
	/// Set just before CloseScreen so OnScreenClosed knows which screen to load once the exit
	/// animation ends.
	/// </summary>
	private string NextScreen;
	private bool mbIsQuit = true;

	void Start()
	{
		Init();

		CMusicPlayer.Instance.Play(Common.Music_MainMenu);

		CAdmobHelper.Instance.RemoveAds();

		SetCoinTexts();
	}

	public void SetCoinTexts()
	{
		int iCoins = PlayerPrefs.GetInt("Coins");
		_CoinsText.text = string.Empty + iCoins;
	}

	void Update()
	{
		// Escape handling runs only while mbIsQuit is true; EnableQuit sets it.
		if(!mbIsQuit)	return;

		if(Input.GetKeyDown(KeyCode.Escape) && !mbIsAnimating)
		{
			Debug.Log("Key BackButton");
			AndroidNativeDialogueData data	=	new AndroidNativeDialogueData();

			data._Title						=	"Quit Application";
			data._Message					=	"Are you sure you want to quit ?";

			data._ButtonPositive			=	"YES";
			data._ButtonNegative			=	"NO";

			data._PositiveResponse			=	OnQuit;
			data._NegativeResponse			=	OnDontQuit;

			AndroidNativeDialogue.CreateNewDialogue(data);
		}
	}
	
	public override  void OnButtonCallBack(GUIItem item)
	{
		if(mbIsAnimating)	return;
		
		string itemName = item.name;
		Debug.Log("Button Pressed: "+itemName);
		switch (itemName)
		{
		   case "Play":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 NextScreen = "GameLoading";
				 UICanvasHandler.Instance.CloseScreen(this.name,OnScreenClosed);
		         break;
			
		   case "Settings":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 NextScreen = "Settings";
				 UICanvasHandler.Instance.CloseScreen(this.name,OnScreenClosed);
				 break;
			case "Share":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 CSocialHandler.Instance.DoShare();
			   	 break;
			
			case "MoreGames":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");
				 break;

			case "LeaderBoard":
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				CSocialHandler.Instance.ShowLeaderboardUI();
			 	 break;

			case "FreeCoins":
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				CAdmobHelper.Instance.ShowRewardedAd(OnVideoReward);
			 break;
		}
	}

	/// <summary>
	/// Callback for the rewarded ad. The saved coins go up at once by amount, 10 when none is
	/// passed, but the shown count changes only when the coin animation calls back, so 40 shows 40
	/// until then and 50 after.
	/// </summary>
	private void OnVideoReward(int amount = 10)
	{
		PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins") + amount);

		_FreeCoins._AnimationCallback = AnimationCompleteCallBack;
		_FreeCoins._ScoreCount = amount;		
		_FreeCoins.InitCoinAnimation();
	}

	void AnimationCompleteCallBack()
	{
		SetCoinTexts();
	}
	
	public void EnableQuit()
	{
		mbIsQuit = true;
	}
	
	void OnScreenClosed()
	{
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);	
		UICanvasHandler.Instance.LoadScreen(NextScreen,null,true);
	}

	void OnDontQuit()
	{
	}
	
	void OnQuit()
	{
		Application.Quit();	
	}
	
	
}
