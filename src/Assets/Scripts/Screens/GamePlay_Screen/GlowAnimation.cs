/*
 * Pulses this object's x and y scale between 1.75 and 3.95 and back, at one unit per second, while
 * it is active. MakeActive(false) destroys the object rather than pausing it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlowAnimation : MonoBehaviour
{
    private bool mbActive;
    private Transform mTransform;
    private float mScaleFactor;
    // Use this for initialization
    void Awake()
    {
        mTransform = gameObject.transform;
        mbActive = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (mbActive)
        {
            // For example, at 3 s PingPong gives 4.4 - 3 = 1.4, so the scale is 3.15.
            mScaleFactor = 1.75f+Mathf.PingPong(Time.time*1.0f, 2.20f);
            mTransform.localScale = new Vector3(mScaleFactor, mScaleFactor, 1.0f);
        }
    }

    public void MakeActive(bool active)
    {
        mbActive = active;
        if (!active)
        {
            Destroy(gameObject);
        }
    }
}
