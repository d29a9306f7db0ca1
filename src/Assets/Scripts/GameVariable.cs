/*
 * Process-wide static game state read and written by many scripts: the game and jet state
 * machines, plus the coin multiplier and per-run coin count that CollectionHandler resets in
 * Awake.
 */
using UnityEngine;

public enum eGameState {
	GAME_STATE_NONE,
	GAME_STATE_PLAY,
	GAME_STATE_PAUSE,
	GAME_STATE_COUNT_DOWN,
	GAME_STATE_OVER
}

public enum eJetState {
	JET_STATE_NONE,
	JET_STATE_STATIC,
	JET_STATE_COLLIDE,
	JET_STATE_FLYING,
	JET_STATE_OUT_OF_FUEL
}

public class GameVariable {

    public static eGameState _eGameState;
    public static eJetState _eJetState;

    public static bool _IsMultiplierOn;
    public static bool _IsCollectionNotifierOn;

    public static int _iCoinsCollected = 0;
    public static float _fMultiplierValue = 1;
    public static bool _IsPopUp = false;


}
