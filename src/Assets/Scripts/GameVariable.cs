using UnityEngine;

public class GameVariable {

    public static eGameState _eGameState;
    public static eJetState _eJetState;

    public static bool _IsMultiplierOn;
    public static bool _IsCollectionNotifierOn;

    public static int _iCoinsCollected = 0;
    public static float _fMultiplierValue = 1;
    public static bool _IsPopUp = false;


}
