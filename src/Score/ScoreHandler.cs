/*
 * Holds the running score and registers itself in CRegister during Awake so other scripts can read
 * it; Start resets it to zero.
 */
using UnityEngine;

public class ScoreHandler : MonoBehaviour {

    float mfScore;
	// Use this for initialization
	void Awake()
    {
        CRegister._ScoreHandler = this;
    }
	void Start ()
    {
        mfScore = 0;
	}

    public float Score
    {
        get
        {
            return mfScore;
        }

        set
        {
            mfScore = value;
        }
    }
}
