/*
 * Acts as the boot screen. It runs first-time setup, initializes ads and social services, plays a
 * sound and spins the logo around Y from 720° to 0° over 3 s, eased by _Curve. When the spin ends,
 * the screen closes, MenuScene loads and MainMenu opens. Achievement data loads 0.25 s in, and a
 * second sound plays 1 s after the entry animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using CAnimationFramework.CAction;

public class LoadingScreen : GUIItemsManager
{
	public Transform 	_Logo;
	public AnimationCurve _Curve = AnimationCurve.Linear(0f,0f,1f,1f);

	private void Start()
	{
		Init();
		Common.DoFirstTimeInitialization();
		CAdmobHelper.Instance.Initialize();
		CSocialHandler.Instance.Initialize();
        CEffectsPlayer.Instance.Play(Common.SFX_Loading1);
		CRotateFromTo		lRotate		=	CRotateFromTo.Rotate(_Logo,new Vector3(0f,720f,0f),new Vector3(0f,0f,0f),3f,true);
		CEaseWRTCurve 		lSequence 	= 	CEaseWRTCurve.EaseWith(lRotate,_Curve);
		CActionSet 			lSet 		= 	CActionSet.CreateWithMainAction(lSequence,LogoAnimationComplete,eActionUpdateMode.Update,eActionTimeMode.FPSDependant);
		CSharedActionsHandler.Instance.RunActionSet(lSet);

		Invoke("LoadAchievement", 0.25f);
	}

	void LoadAchievement()
	{
		AchievementsHandler.Instance.LoadData();
	}

	void Update()
	{
		// Pressing A skips straight to LoadGame without waiting for the logo spin to finish.
		if(Input.GetKeyDown(KeyCode.A))
		{
			LogoAnimationComplete();
		}
	}
	
	public override void OnEntryAnimationCompleted()
	{
		CDelayTime 	lDelay	= 	CDelayTime.Delay(1f);
		CActionSet 	lSet 	= 	CActionSet.CreateWithMainAction(lDelay,PlaySoundEffect,eActionUpdateMode.Update,eActionTimeMode.FPSDependant);
		CSharedActionsHandler.Instance.RunActionSet(lSet);
	}
	
	public override void OnExitAnimationCompleted()
	{
	}
	
	void LoadGame()
	{
		UICanvasHandler.Instance.CloseScreen(this.gameObject.name,OnScreenLoad);
	}
	
	void OnScreenLoad()
	{
		SceneManager.LoadScene("MenuScene");
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);
		UICanvasHandler.Instance.LoadScreen("MainMenu",null,true);
	}
	
	void PlaySoundEffect()
	{
		CEffectsPlayer.Instance.Play(Common.SFX_Loading2);
	}
	
	void LogoAnimationComplete()
	{
		LoadGame();
	}
}
