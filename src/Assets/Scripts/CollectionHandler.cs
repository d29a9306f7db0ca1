/*
 * Applies the effect of each collected pickup and tracks the coin multiplier. A Collection sets
 * _eCollectionType and then calls CollectionCollected, which awards coins at the current
 * multiplier, refills fuel, or steps the multiplier up. It pushes notifier text, coin totals and
 * achievement progress to the game UI and the achievements handler. Multiplier state lives in the
 * static GameVariable fields shared with other scripts. Every branch does its work only while the
 * "GamePlayUI" canvas is active.
 */
using UnityEngine;

public enum eCollectionType {
	 COLLECTION_NONE,
	 COLLECTION_COIN,
	 COLLECTION_FUEL,
	 COLLECTION_COIN_MULTIPLIER
}

public enum eCollectionMultiplierType {
	COLLECTION_MULTIPLIER_NONE,
	COLLECTION_MULTIPLIER_2X,
	COLLECTION_MULTIPLIER_3X,
	COLLECTION_MULTIPLIER_4X,
	COLLECTION_MULTIPLIER_5X,
	COLLECTION_MULTIPLIER_6X
}

public class CollectionHandler : MonoBehaviour, GamePlayInterface {

	public eCollectionType _eCollectionType;
	public eCollectionMultiplierType _eCollectionMultiplierType;

	private string mStrMultiplierText;
	private string mStrCoinCount;

	public void Initialize(GamePlayHandler handler) {
		mGamePlayHandler = handler;
	}
    GamePlayHandler mGamePlayHandler;

	/// <summary>
	/// Resets the shared multiplier and the per-run coin count to their 1X starting values when
	/// this handler is created.
	/// </summary>
	void Awake () {
		GameVariable._IsCollectionNotifierOn=false;
		GameVariable._IsMultiplierOn=false;
		GameVariable._fMultiplierValue = 1;
		GameVariable._iCoinsCollected = 0;
		mStrMultiplierText="1X";
		mStrCoinCount = "+1 COIN ";
	}

	public void CollectionCollected () {

		GameObject GamePlayCanvas = UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI");

		switch(_eCollectionType) {
		case eCollectionType.COLLECTION_COIN:
			Debug.Log ("COIN COLLECTED");

			if(GamePlayCanvas!=null) {
				// With no multiplier running, the type drops to NONE, so UpdateMultiplierValue
				// falls to its default and each coin counts once.
				if(!GameVariable._IsMultiplierOn) {
					ResetMultiplierType();
					UpdateMultiplierValue();
				}

				// The float multiplier is truncated to whole coins. At 3X, for example, both the
				// saved "Coins" total and this run's count grow by 3.
				int iCoinValue = (int)GameVariable._fMultiplierValue;
				PlayerPrefs.SetInt("Coins",iCoinValue + PlayerPrefs.GetInt("Coins"));
				GameVariable._iCoinsCollected = GameVariable._iCoinsCollected + iCoinValue;

				string strCoinNotifierText = mStrCoinCount + "\nCOLLECTED";
				GamePlayCanvas.GetComponent<GamePlayUI>().ShowCollectionNotifier(strCoinNotifierText);


				GamePlayCanvas.GetComponent<GamePlayUI>().setCollectedCoins();


				AchievementsHandler.Instance.OnAchievementUpdate("Coins", iCoinValue);
				AchievementsHandler.Instance.CheckAllAchievementsComplete();
			}
			break;
		case eCollectionType.COLLECTION_FUEL:
			Debug.Log ("FUEL COLLECTED");
			if(GamePlayCanvas!=null) {
				GamePlayCanvas.GetComponent<GamePlayUI>().ShowCollectionNotifier("FUEL\nRESTORED");
				GamePlayCanvas.GetComponent<GamePlayUI>()._FuelBar.GetComponent<FuelBar>().ResetProgress();

				AchievementsHandler.Instance.OnAchievementUpdate("Fuel", 1);
				AchievementsHandler.Instance.CheckAllAchievementsComplete();
			}
			break;
		case eCollectionType.COLLECTION_COIN_MULTIPLIER:
			if(GamePlayCanvas!=null)
			{
				// A pickup while a multiplier is running raises it one step, from 2X to 3X and so
				// on, capped at 6X. Otherwise the multiplier starts at 2X.
				if(GameVariable._IsMultiplierOn) {
					UpdateMultiplier();
				} else {
					_eCollectionMultiplierType = eCollectionMultiplierType.COLLECTION_MULTIPLIER_2X;
				}
				UpdateMultiplierValue();
				Debug.Log ("COIN MULTIPLIER IS COLLECTED AND VALUE IS: "+mStrMultiplierText);
				GamePlayCanvas.GetComponent<GamePlayUI>().ShowCollectionNotifier("MULTIPLIER\nCOLLETCTED");
				GamePlayCanvas.GetComponent<GamePlayUI>().StartMultiplierTimer(mStrMultiplierText);

			}
			break;
		}
	}

	void UpdateMultiplier() {
		// Advances one multiplier step; 6X maps to itself and NONE is left unchanged.
		switch(_eCollectionMultiplierType){
		case eCollectionMultiplierType.COLLECTION_MULTIPLIER_2X:
			_eCollectionMultiplierType = eCollectionMultiplierType.COLLECTION_MULTIPLIER_3X;
			break;
		case eCollectionMultiplierType.COLLECTION_MULTIPLIER_3X:
			_eCollectionMultiplierType = eCollectionMultiplierType.COLLECTION_MULTIPLIER_4X;
			break;
		case eCollectionMultiplierType.COLLECTION_MULTIPLIER_4X:
			_eCollectionMultiplierType = eCollectionMultiplierType.COLLECTION_MULTIPLIER_5X;
			break;
		case eCollectionMultiplierType.COLLECTION_MULTIPLIER_5X:
			_eCollectionMultiplierType = eCollectionMultiplierType.COLLECTION_MULTIPLIER_6X;
			break;
		case eCollectionMultiplierType.COLLECTION_MULTIPLIER_6X:
			_eCollectionMultiplierType = eCollectionMultiplierType.COLLECTION_MULTIPLIER_6X;
			break;
		}
	}

	/// <summary>
	/// Derives the notifier text, the label and GameVariable._fMultiplierValue from the current
	/// type, and NONE falls to the default 1X. Reaching 6X, or collecting another multiplier while
	/// at 6X, sends 1 to the "Multiplier" achievement each time.
	/// </summary>
	void UpdateMultiplierValue() {
		switch(_eCollectionMultiplierType) {
		case eCollectionMultiplierType.COLLECTION_MULTIPLIER_2X:
			mStrCoinCount = "+2 COIN";
			mStrMultiplierText = "2X";
			GameVariable._fMultiplierValue = 2; 
			break;
		case eCollectionMultiplierType.COLLECTION_MULTIPLIER_3X:
			mStrCoinCount = "+3 COIN";
			mStrMultiplierText = "3X";
			GameVariable._fMultiplierValue = 3;
			break;
		case eCollectionMultiplierType.COLLECTION_MULTIPLIER_4X:
			mStrCoinCount = "+4 COIN";
			mStrMultiplierText = "4X";
			GameVariable._fMultiplierValue = 4;
			break;
		case eCollectionMultiplierType.COLLECTION_MULTIPLIER_5X:
			mStrCoinCount = "+5 COIN";
			mStrMultiplierText = "5X";
			GameVariable._fMultiplierValue = 5; 
			break;
		case eCollectionMultiplierType.COLLECTION_MULTIPLIER_6X:
			mStrCoinCount = "+6 COIN";
			mStrMultiplierText = "6X";
			GameVariable._fMultiplierValue = 6;

				AchievementsHandler.Instance.OnAchievementUpdate("Multiplier", 1);
				AchievementsHandler.Instance.CheckAllAchievementsComplete();

			break;
		default:
			mStrCoinCount = "+1 COIN";
			mStrMultiplierText = "1X";
			GameVariable._fMultiplierValue = 1;
			break;
		}
	}
	
	public void ResetMultiplierType() {
		_eCollectionMultiplierType = eCollectionMultiplierType.COLLECTION_MULTIPLIER_NONE;
	}
}
