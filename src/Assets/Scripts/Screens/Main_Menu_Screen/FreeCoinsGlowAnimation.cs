/*
 * Pulses a yellow glow image's alpha between 0.2 and 1.0, starting active as soon as it wakes.
 * MakeActive toggles the pulse, and on a real change it resets the glow to transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeCoinsGlowAnimation : MonoBehaviour
{
    public Image _Glow;

    private bool mbActive;
    private Color mBgColor;

    void Awake()
    {
        mBgColor = new Color(1f, 1f, 0f, 0f);
        _Glow.color = mBgColor;
        mbActive = true;
    }

    void Update()
    {
        if (mbActive)
        {
            // Time is scaled by 0.225, so a full cycle takes 1.6 / 0.225, about 7.1 s.
            mBgColor.a = 0.2f + Mathf.PingPong(Time.time*0.225f, 0.8f);
            _Glow.color = mBgColor;
        }
    }

    public void MakeActive(bool active)
    {
        if (mbActive != active)
        {
            mbActive = active;
            mBgColor = new Color(1f, 1f, 0f, 0f);
            _Glow.color = mBgColor;
        }
    }        
}
