/*
 * Settings screen: the slider starts at the current music volume, and any later change is copied
 * each frame to both music and effects volume. The Sound and Music toggles flip their button
 * graphic and then invert the matching mute flag. Back and Credits close the screen and then load
 * ScreenName, while the social buttons open external pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : GUIItemsManager {

	/// <summary>
	/// The target for OnScreenClosed, set by each button that closes this screen.
	/// </summary>
	string ScreenName;
	public Slider _VolumeController;

	// Use this for initialization
	void Awake()
	{
		// Set in Awake, before any Update, so the first Update sees no difference and does not
		// overwrite the effects volume.
		_VolumeController.value = CMusicPlayer.Instance.Volume;
	}
	void Start () {
		Init();
	}
	
	public override void OnButtonCallBack(GUIItem item)
	{
		if(mbIsAnimating)	return;
		
		string itemName = item.name;
		
		switch (itemName)
		{
			case "BackButton":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 ScreenName = "MainMenu";
				 UICanvasHandler.Instance.CloseScreen(this.gameObject.name,OnScreenClosed);
			 break;
			
		   case "CreditsButton":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 ScreenName = "CreditPage";
				 UICanvasHandler.Instance.CloseScreen(this.gameObject.name,OnScreenClosed);
		         break;
			
		   case "SoundButton":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 GUIToggleButton btn_Sound = (GUIToggleButton)item;
				 btn_Sound.onNextButton();
				 SetSound();
				 break;
			
			case "MusicButton":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 GUIToggleButton btn_Music = (GUIToggleButton)item;
				 btn_Music.onNextButton();
				 SetMusic();
				 break;
				case "FBButton":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 Application.OpenURL("https://www.facebook.com/examplegamestudio/");
				 break;
				 
				case "TwitterButton":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 Application.OpenURL("https://twitter.com/examplegamestudio");
				 break;
				case "YouTube":
				 CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
				 Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
				 break;
		}
	}

	void OnScreenClosed()
	{
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);	
		UICanvasHandler.Instance.LoadScreen(ScreenName,null,true);
	}
	
	void SetSound()
	{
		// Each press inverts the current effects mute state.
		if(!CEffectsPlayer.Instance.Mute)
		{
			CEffectsPlayer.Instance.Mute = true;
			
		}
		else
		{
			CEffectsPlayer.Instance.Mute = false;
		}
	}
	
	void SetMusic()
	{
		// Music is paused as well as muted, and resumed when unmuted.
		if(!CMusicPlayer.Instance.Mute)
		{
			CMusicPlayer.Instance.Pause();
			CMusicPlayer.Instance.Mute = true;
			
		}
		else
		{
			CMusicPlayer.Instance.Resume();
			CMusicPlayer.Instance.Mute = false;
		}
	}

	void Update()
	{
		// This writes only when the slider differs from the music volume, so the effects volume
		// follows the slider only after the user moves it.
		if(_VolumeController.value != CMusicPlayer.Instance.Volume)
		{
			CMusicPlayer.Instance.Volume = _VolumeController.value;
			CEffectsPlayer.Instance.Volume = _VolumeController.value;
		}
	}

	public override void OnBackButton()
	{
		if(mbIsAnimating)	return;
		
		CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
		ScreenName = "MainMenu";
		UICanvasHandler.Instance.CloseScreen(this.gameObject.name,OnScreenClosed);
	}
}
