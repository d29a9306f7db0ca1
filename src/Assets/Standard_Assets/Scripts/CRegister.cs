/*
 * Static slot holding the shared ScoreHandler reference for global access.
 */
using UnityEngine;

public class CRegister {

    public static ScoreHandler _ScoreHandler;
}
