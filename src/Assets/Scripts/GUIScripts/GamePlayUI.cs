/*
 * Drives the in-game HUD. On start it shows the score, coins and best score, shows four tutorial
 * hints briefly, and after a short delay starts gameplay music and the top banner ad, then sets
 * the shared game and jet state to play. During play, other code pushes score, fuel, multiplier
 * and pickup notices into it. The multiplier and the notifier each have a show/hide pair guarded
 * by GameVariable flags, so a second hide does nothing. Pausing or the back button hides the HUD
 * and opens Pause; game over closes this screen, restores music volume, reloads MenuScene and
 * opens GameOver.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using CAnimationFramework.CAction;

public class GamePlayUI : GUIItemsManager
{
	public Text 			_ScoreText;
	public Text 			_HighScoreText;

	public GUIItemButton	_PauseButton;
	public Image 			_FuelBar;
	
	public GUIItemImage		_CollectedItemNotifier;
	public GUIItemImage		_MultiplierTimer;
	public GUIItemImage		_ScoreBoard;
	
	public Text				_CollectedItemNotifierText;
	public Text 			_CollectedCoinsText;

	private CActionSet 		mSet;

	public GUIItem _LeftText;
	public GUIItem _LeftImage;
	public GUIItem _RightText;
	public GUIItem _RightImage;
	/// <summary>
	/// Music volume as it was when the screen woke; Start caps playback at 0.5 and OnScreenClosed
	/// puts this value back when leaving gameplay.
	/// </summary>
	private float mfVolume;
//--------------------------------------------------------
	private void Awake()
	{
		_CollectedItemNotifierText.text = string.Empty;
		mSet = null;
		mfVolume = CMusicPlayer.Instance.Volume;
	}
//--------------------------------------------------------
	private void Start()
	{			
		Init();
		GameVariable._IsPopUp = false;
		
		setCurrentScore((int)CRegister._ScoreHandler.Score);
		setCollectedCoins();
		setHighScore();

		// This only ever lowers the volume: a stored 0.8 plays at 0.5 during gameplay, while 0.3
		// stays at 0.3.
		if(mfVolume>0.5f)
		{
			CMusicPlayer.Instance.Volume = 0.5f;
		}

		_LeftText.BeginEntryAnimation();
		_LeftImage.BeginEntryAnimation();
		_RightText.BeginEntryAnimation();
		_RightImage.BeginEntryAnimation();
		
		// StartGame at 0.1 s switches the state to play, and HideTutorial at 0.5 s slides the four
		// hint items out again, so the hints stay up for roughly that gap.
		Invoke("StartGame",0.1f);
		Invoke("HideTutorial",0.5f);

	}
	
	public void setCollectedCoins()
	{
		_CollectedCoinsText.text = "COINS: "+GameVariable._iCoinsCollected;	
	}

	private void HideTutorial()
	{
		_LeftText.BeginExitAnimation();
		_LeftImage.BeginExitAnimation();
		_RightText.BeginExitAnimation();
		_RightImage.BeginExitAnimation();
	}

	private void StartGame()
	{	
		CMusicPlayer.Instance.Play(Common.Music_GamePlay);
		CMusicPlayer.Instance.Resume();
		
		CAdmobHelper.Instance.ShowBannerAds(eAdMobHelperBannerPosition.TOP_CENTER);
		
		SetUIVisible(true);

		GameVariable._eGameState	=	eGameState.GAME_STATE_PLAY;
		GameVariable._eJetState		=	eJetState.JET_STATE_FLYING;
	}
	
	/// <summary>
	/// With true, slides in the pause button and score board. With false, the default, it also
	/// drops any running multiplier back to 1 and hides any pickup notice, stopping its pending
	/// delay so HideCollectionNotifier does not fire later.
	/// </summary>
	public void SetUIVisible(bool pbEnable = false)
	{
		if(pbEnable)
		{
			_PauseButton.BeginEntryAnimation();
			_ScoreBoard.BeginEntryAnimation();
		}
		else
		{	
			_PauseButton.BeginExitAnimation();
			_ScoreBoard.BeginExitAnimation();
			
			if(GameVariable._IsMultiplierOn)
			{
				GameVariable._IsMultiplierOn = false;
				GameVariable._fMultiplierValue = 1f;
				_MultiplierTimer.BeginExitAnimation();
			}

			if(GameVariable._IsCollectionNotifierOn)
			{
				GameVariable._IsCollectionNotifierOn = false;
				_CollectedItemNotifier.BeginExitAnimation();
			}

			if(mSet != null)
			{
				CSharedActionsHandler.Instance.StopActionSet(mSet);
				mSet = null;
			}
		}
	}

	/// <summary>
	/// Called by the Pause screen on resume; it freezes the jet and sets the popup flag, so
	/// OnBackButton ignores input while CountDownScreen is shown.
	/// </summary>
	public void StartCounDown()
	{
		GameVariable._IsPopUp = true;
		GameVariable._eGameState	=	eGameState.GAME_STATE_COUNT_DOWN;
		GameVariable._eJetState		= 	eJetState.JET_STATE_STATIC;
		
		UICanvasHandler.Instance.LoadScreen("CountDownScreen", null, true);
	}
	
	public override  void OnButtonCallBack(GUIItem item)
	{
		// Presses are ignored while this screen is still animating in or out.
		if(mbIsAnimating)	return;
		
		string itemName = item.name;
		
		switch (itemName)
		{
		   case "PauseButton":
		   {
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
			     UICanvasHandler.Instance.LoadScreen("Pause",null,true);
				 SetUIVisible(false);
				 break;
		   }
		
		}
	}

	public void setHealthBar(float pfValue)
	{	
		_FuelBar.GetComponent<FuelBar>().SetProgress(pfValue);
	}
	
	/// <summary>
	/// Each score update also compares against the saved best, so the BEST text changes live as
	/// soon as it is beaten.
	/// </summary>
	public void setCurrentScore(int iscore)
	{
		_ScoreText.text = "SCORE: "+iscore;
		CheckAndUpdateHighScore();	
	}

	void setHighScore()
	{
		// The best score is stored as a float under HighScore and truncated for display; a missing
		// key reads as 0.
		int ihighScore = (int)PlayerPrefs.GetFloat("HighScore");
		_HighScoreText.text = "BEST: "+ihighScore;
	}

	private void CheckAndUpdateHighScore()
	{
		int ihighScore = (int)PlayerPrefs.GetFloat("HighScore");
		int iCurrScore = (int)CRegister._ScoreHandler.Score;
		
		// Only a strictly higher whole-number score is saved: 12.7 against a best of 12 truncates
		// to 12 and is not written, while 13.4 stores 13.4.
		if(iCurrScore > ihighScore)
		{
			PlayerPrefs.SetFloat("HighScore",CRegister._ScoreHandler.Score);
			PlayerPrefs.Save();
			setHighScore();
		}
	}

	public void ResetMultiplierTimer()
	{
		_MultiplierTimer.GetComponent<MultiplierTimer>().SetTimerEnable(true);
	}

	/// <summary>
	/// Sets the text and flag, then starts the countdown only once the entry animation ends; when
	/// the timer fires, HideMultiplier resets the multiplier to 1 and slides the widget out.
	/// </summary>
	public void StartMultiplierTimer(string pString)
	{
		GameVariable._IsMultiplierOn = true;
		_MultiplierTimer.GetComponent<MultiplierTimer>().SetMultilplierText(pString);
		_MultiplierTimer.BeginEntryAnimation(ShowMultiplier);
		_MultiplierTimer.GetComponent<MultiplierTimer>()._TimerCallback = HideMultiplier; 
	}
	
	private void ShowMultiplier()
	{
		_MultiplierTimer.GetComponent<MultiplierTimer>().SetTimerEnable(true);
	}

	private void HideMultiplier()
	{
		// The flag check makes this do nothing if SetUIVisible has already hidden the multiplier.
		if(GameVariable._IsMultiplierOn)
		{
			GameVariable._IsMultiplierOn = false;
			GameVariable._fMultiplierValue = 1f;
			_MultiplierTimer.BeginExitAnimation();
		}
	}

	/// <summary>
	/// The notice stays up for 2 seconds after its entry animation, timed by
	/// StartCollectionNotifierAnimation.
	/// </summary>
	public void ShowCollectionNotifier(string pString)
	{
		_CollectedItemNotifierText.text	=	pString;
		_CollectedItemNotifier.BeginEntryAnimation(StartCollectionNotifierAnimation);
		
		GameVariable._IsCollectionNotifierOn = true;
	}
	
	private void StartCollectionNotifierAnimation()
	{
		// A notice that arrives while another is shown cancels the old delay, so the 2-second
		// countdown restarts from the latest pickup.
		if(mSet != null)
		{
			CSharedActionsHandler.Instance.StopActionSet(mSet);
			mSet	=	null;
		}

		CDelayTime delayAction	= 	CDelayTime.Delay(2f);
		mSet = CActionSet.CreateWithMainAction(delayAction,HideCollectionNotifier,eActionUpdateMode.Update,eActionTimeMode.FPSDependant);
		
		CSharedActionsHandler.Instance.RunActionSet(mSet);

	}
	
	private void HideCollectionNotifier()
	{			
		if(GameVariable._IsCollectionNotifierOn)
		{
			GameVariable._IsCollectionNotifierOn = false;
			_CollectedItemNotifier.BeginExitAnimation();
		}

		if(mSet != null)
		{
			CSharedActionsHandler.Instance.StopActionSet(mSet);
			mSet	=	null;
		}	
	}
	
	/// <summary>
	/// Closes with an exit animation; OnScreenClosed then restores the volume, loads MenuScene and
	/// opens GameOver.
	/// </summary>
	public void OnGameOver()
	{
		UICanvasHandler.Instance.CloseScreen(this.name,OnScreenClosed);
	}
	
	void OnRetry()
	{
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);
	}
	
	void OnScreenClosed()
	{
		CMusicPlayer.Instance.Volume = mfVolume;
		SceneManager.LoadScene("MenuScene");
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);		
		UICanvasHandler.Instance.LoadScreen("GameOver",null,true);
	}
	
	public override void OnBackButton()
	{	
		// Back is ignored during animation or while a popup such as the countdown is up. Only the
		// PLAY state acts, the same way as the pause button, and the other states just play the
		// click.
		if(mbIsAnimating || GameVariable._IsPopUp)	return;
		
		CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
		
		switch(GameVariable._eGameState)
		{
			case eGameState.GAME_STATE_NONE:
			break;
			
			case eGameState.GAME_STATE_PLAY:
				UICanvasHandler.Instance.LoadScreen("Pause",null,true);
				SetUIVisible(false);
			break;
			
			case eGameState.GAME_STATE_PAUSE:
			break;
			
			case eGameState.GAME_STATE_COUNT_DOWN:
			break;

			case eGameState.GAME_STATE_OVER:
			break;
		}		
	}
}
