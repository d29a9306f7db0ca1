using UnityEngine;

public class ScoreHandler : MonoBehaviour {

    float mdScore;
	// Use this for initialization
	void Awake()
    {
        CRegister._ScoreHandler = this;
    }
	void Start ()
    {
        mdScore = 0;
	}

    public float Score
    {
        get
        {
            return mdScore;
        }

        set
        {
            mdScore = value;
        }
    }
}
