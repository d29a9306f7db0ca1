using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown on death with time frozen. It offers a revive for 5 coins, or by rewarded video when the
/// player has fewer than 5.
/// </summary>
public class ReviveScreen : GUIItemsManager {

	public GameObject _CoinRevive;
	public GameObject _VideoRevive;
	public GameObject _Congratulations;

	public Text		  _CoinCountText;
	public Text 	  _InfoText;

	/// <summary>
	/// Stays true until any button is pressed. After that, back is ignored so a second close cannot
	/// start.
	/// </summary>
	private bool mbIsExit;

	// Use this for initialization
	void Start ()
	{
		Init();
		Time.timeScale = 0f;
		mbIsExit = true;
		GameVariable._IsPopUp = true;

		_Congratulations.SetActive(false);
		// The threshold matches the 5 deducted in UpdateCoins, so paying from this panel never
		// drops the balance below 0.
		if(PlayerPrefs.GetInt("Coins") >= 5)
		{
			_CoinRevive.SetActive(true);
			_VideoRevive.SetActive(false);
		}
		else
		{
			_CoinRevive.SetActive(false);
			_VideoRevive.SetActive(true);
		}

		SetCoinText();
	}

	void SetCoinText()
	{
		_CoinCountText.text = string.Empty + PlayerPrefs.GetInt("Coins");
	}

	public override void OnButtonCallBack(GUIItem item)
	{
		if(mbIsAnimating)	return;
		
		string itemName = item.name;
		Debug.Log("Button Pressed: "+itemName);

		switch(itemName)
		{
			case "Yes":
				mbIsExit = false;
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				UpdateCoins();
				UICanvasHandler.Instance.CloseScreen(this.name,OnReviveSucceed);
			break;

			case "No":
				mbIsExit = false;
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				UICanvasHandler.Instance.CloseScreen(this.name,OnReviveFailed);
			break;

			case "WatchVideo":
				mbIsExit = false;
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				// The screen stays open here. The reward swaps in the Congratulations panel, whose
				// Resume button performs the revive.
				CAdmobHelper.Instance.ShowRewardedAd(OnVideoReward);
			break;

			case "CancelVideo":
				mbIsExit = false;
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				UICanvasHandler.Instance.CloseScreen(this.name,OnReviveFailed);
			break;

			case "Resume":
				mbIsExit = false;
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				UICanvasHandler.Instance.CloseScreen(this.name,OnReviveSucceed);
			break;
		}
	}

	/// <summary>
	/// amount is ignored; the reward is the revive itself, not coins.
	/// </summary>
	void OnVideoReward(int amount)
	{
		_VideoRevive.SetActive(false);
		_Congratulations.SetActive(true);
	}

	void UpdateCoins()
	{
		PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins") - 5);
	}

	void OnReviveSucceed()
	{
		// 1.2 is the game's running speed, as set in Pause.
		Time.timeScale = 1.2f;
		GameVariable._IsPopUp = false;
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);

		// GameObject.Find returns null when no active object named "Player" exists.
		GameObject goPlayer  = GameObject.Find("Player");
		goPlayer.GetComponent<PlayerHandler>().OnReviveSucceed();
	}
	
	void OnReviveFailed()
	{
		GameVariable._IsPopUp = false;
		Time.timeScale = 1.2f;
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);

		GameObject goPlayer  = GameObject.Find("Player");
		goPlayer.GetComponent<PlayerHandler>().OnReviveFailed();
	}

	public override void OnBackButton()
	{
		if(mbIsAnimating || !mbIsExit)	return;
		
		CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
		UICanvasHandler.Instance.CloseScreen(this.name,OnReviveFailed);
	}

}
