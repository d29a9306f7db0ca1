/*
 * Pause overlay: on start it freezes the jet, sets the state to PAUSE, pauses music and stops game
 * time with timeScale 0. Resume, Retry and Home each close it with an animation and then set time
 * to 1.2. Resume hands over to GamePlayUI's countdown; Retry and Home tear down both screens,
 * reload MenuScene and open GameLoading or MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : GUIItemsManager {

	// Use this for initialization
	void Start () {
		Init();
		GameVariable._eJetState		= eJetState.JET_STATE_STATIC;
		GameVariable._eGameState	= eGameState.GAME_STATE_PAUSE;
		CMusicPlayer.Instance.Pause();
		Time.timeScale = 0f;
	}
	
	public override  void OnButtonCallBack(GUIItem item)
	{
		if(mbIsAnimating)	return;
		
		string itemName = item.name;
		Debug.Log("Button Pressed: "+itemName);
		switch (itemName)
		{
		   case "Resume":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
		         UICanvasHandler.Instance.CloseScreen(this.name,OnScreenClosed);
		         break;
			
		   case "Retry":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 UICanvasHandler.Instance.CloseScreen(this.name,OnRetry);
				 break;
			
			case "Home":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 UICanvasHandler.Instance.CloseScreen(this.name,OnHome);
				 break;
		}
	}
	
	void OnScreenClosed()
	{
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);

		// Time restarts at 1.2, not 1, before the countdown; GamePlayUI is found by canvas name
		// and skipped when it is not active.
		Time.timeScale = 1.2f;
		GameObject o = UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI");
		if(o != null)
		{
			o.GetComponent<GamePlayUI>().StartCounDown();
		}
	}
	
	void OnRetry()
	{
		Time.timeScale = 1.2f;
		// Unlike Home, Retry also clears the jet state to NONE before starting over.
		GameVariable._eGameState	=	eGameState.GAME_STATE_NONE;
		GameVariable._eJetState		=	eJetState.JET_STATE_NONE;
		SceneManager.LoadScene("MenuScene");
		GameVariable._IsPopUp		= false;
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);	
		UICanvasHandler.Instance.DestroyScreen(UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI"));
		UICanvasHandler.Instance.LoadScreen("GameLoading",null,true);
	}
	
	void OnHome()
	{
		Time.timeScale = 1.2f;
		GameVariable._eGameState	=	eGameState.GAME_STATE_NONE;
		SceneManager.LoadScene("MenuScene");
		GameVariable._IsPopUp		= false;
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);
		UICanvasHandler.Instance.DestroyScreen(UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI"));
		UICanvasHandler.Instance.LoadScreen("MainMenu",null,true);
	}
	
	/// <summary>
	/// Back behaves exactly like the Resume button.
	/// </summary>
	public override void OnBackButton()
	{
		if(mbIsAnimating)	return;
		
		CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
		UICanvasHandler.Instance.CloseScreen(this.name,OnScreenClosed);
	}	
}
