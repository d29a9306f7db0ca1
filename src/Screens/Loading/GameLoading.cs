/*
 * Loading screen that resets per-run coin and multiplier values, saves achievements and, after a
 * one-second delay, starts loading GameScene asynchronously. Update mirrors the load progress on a
 * fill bar; once the bar reaches 1, the screen closes and is replaced by the gameplay UI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLoading : GUIItemsManager {

	public Image _ProgressFill;	
	bool mbStartAnimation;
	float mfTimer;
	
	AsyncOperation async;
	
	// Use this for initialization
	void Start ()
    {
        Init();
        CAdmobHelper.Instance.RemoveAds(false);
		CMusicPlayer.Instance.Pause ();
        _ProgressFill.fillAmount = 0;
        mbStartAnimation = true;	
		GameVariable._iCoinsCollected = 0;
		GameVariable._fMultiplierValue = 1;
		GameVariable._IsCollectionNotifierOn = false;
		GameVariable._IsMultiplierOn = false;
		AchievementsHandler.Instance.SaveAchievements();
		Invoke("LoadGameScene", 1);
    }

	void LoadGameScene()
	{
		GameVariable._eGameState = eGameState.GAME_STATE_NONE;
		GameVariable._eJetState = eJetState.JET_STATE_NONE;
		async = SceneManager.LoadSceneAsync("GameScene");
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (mbStartAnimation)
        {
			// async stays null until the delayed LoadGameScene runs, so the bar sits at zero for
			// the first second.
			if(async!=null)
			{
				float lfLoaded = async.progress;
                _ProgressFill.fillAmount = lfLoaded;
			}

            if (_ProgressFill.fillAmount >= 1)
            {
                // The flag is cleared first so CloseScreen is requested only once.
                mbStartAnimation = false;
                UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed);
            }
            
        }
	}

    void OnScreenClosed()
    {
        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen("GamePlayUI");
    }
}
