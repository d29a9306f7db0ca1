/*
 * Pulses a green glow image's alpha between 0.2 and 1.0 while active, with a full cycle every 8 s.
 * The glow starts transparent and inactive until MakeActive(true).
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusGlowAnimation : MonoBehaviour
{
    public Image _Glow;

    private bool mbActive;
    private Color mBgColor;

    void Awake()
    {
        mBgColor = new Color(0f, 1f, 0f, 0f);
        _Glow.color = mBgColor;
    }

    void Update()
    {
        if (mbActive)
        {
            mBgColor.a = 0.2f + Mathf.PingPong(Time.time*0.2f, 0.8f);
            _Glow.color = mBgColor;
        }
    }

    public void MakeActive(bool active)
    {
        // Only a real change of state resets the glow to transparent.
        if (mbActive != active)
        {
            mbActive = active;
            mBgColor = new Color(0f, 1f, 0f, 0f);
            _Glow.color = mBgColor;
        }
    }        
}
