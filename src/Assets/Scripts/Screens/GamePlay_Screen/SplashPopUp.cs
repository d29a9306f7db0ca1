/*
 * Pops this object to its start scale in 0.2 s, then after a 1 s delay scales it to the end scale
 * over 0.9 s.
 */
using UnityEngine;

public class SplashPopUp : MonoBehaviour
{
    public float _StartX;
    public float _StartY;
    public float _StartZ;
    public float _EndX;
    public float _EndY;
    public float _EndZ;

	// Use this for initialization
	void Start ()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", _StartX, "y", _StartY, "z", _StartZ, "time", 0.2f));
        iTween.ScaleTo(gameObject, iTween.Hash("x", _EndX, "y", _EndY, "z", _EndZ, "time", 0.9f, "delay", 1.0f));
        // Destroying at 2 s comes just after the second tween ends at 1.9 s.
        Destroy(gameObject, 2.0f);
	}
}
