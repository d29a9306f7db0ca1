/*
 * Pop-up that plays a 3, 2, 1, GO! countdown before gameplay. Each step spawns an animated label
 * under _Panel, and the label's finish callback advances miCurrentVal and starts the next step, so
 * the steps are chained through the animations rather than a timer. After the fourth callback it
 * shows the gameplay UI, removes itself and switches the game to play.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownScreen : GUIItemsManager {

	public GameObject _CountDownAnimation;
	public GameObject _Panel;
	int miCurrentVal;
	
	// Use this for initialization
	void Start ()
	{
		GameVariable._IsPopUp = true;
		GameVariable._eGameState = eGameState.GAME_STATE_COUNT_DOWN;
		miCurrentVal = 0;
		StartCoundDown();
	}

	public void StartCoundDown()
	{
		switch(miCurrentVal)
		{
		case 0:
			CEffectsPlayer.Instance.Play (Common.SFX_CountDown_3);
			LoadCountDown("3");
			break;
		case 1:
			CEffectsPlayer.Instance.Play (Common.SFX_CountDown_2);
			LoadCountDown("2");
			break;
		case 2:
			CEffectsPlayer.Instance.Play (Common.SFX_CountDown_1);
			LoadCountDown("1");
			break;
		case 3:
			CEffectsPlayer.Instance.Play (Common.SFX_CountDown_Go);
			LoadCountDown("GO!");
			break;
		}
	}

	void LoadCountDown(string tString)
	{
		GameObject lCountDownAnimation = Instantiate(_CountDownAnimation);
		lCountDownAnimation.transform.SetParent (_Panel.transform);
		lCountDownAnimation.transform.localScale = new Vector3 (0,0,0);
		lCountDownAnimation.transform.position = new Vector3 (_Panel.transform.position.x,_Panel.transform.position.y,_Panel.transform.position.z);

		Text text = lCountDownAnimation.GetComponent<Text>();

		if(text != null)
		{
			text.text = tString;
		}

		CountDownAnimation CountDown = lCountDownAnimation.GetComponent<CountDownAnimation>();

		CountDown._ScaleByAmount = new Vector3 (1f, 1f, 1f);

		if(CountDown != null)
		{
			CountDown._AnimationCallback = AnimationCallback;
			CountDown.BeginAnimation(null);
		}
	}

	void AnimationCallback()
	{
		miCurrentVal += 1;
		StartCoundDown ();

		// Value 4 matches no case in StartCoundDown, so nothing spawns and this branch ends the
		// countdown: 0 gives "3", 1 gives "2", 2 gives "1", 3 gives "GO!", and 4 finishes.
		if (miCurrentVal == 4)
		{
			GameObject lPlayScreen = UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI");
			if(lPlayScreen != null)
			{
				lPlayScreen.GetComponent<GamePlayUI>().SetUIVisible(true);
			}
			UICanvasHandler.Instance.DestroyScreen(gameObject);

			GameVariable._eGameState = eGameState.GAME_STATE_PLAY;
			GameVariable._eJetState = eJetState.JET_STATE_FLYING;
			CMusicPlayer.Instance.Resume();
			GameVariable._IsPopUp = false;
		}
	}
}
