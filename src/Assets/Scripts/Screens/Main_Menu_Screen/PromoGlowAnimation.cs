/*
 * Pulses the alpha of this object's own Image between 0.2 and 1.0, keeping the RGB the image
 * already has, and starts active on wake.
 */
using UnityEngine;

public class PromoGlowAnimation : MonoBehaviour
{
    private UnityEngine.UI.Image _Glow;
    
    private bool mbActive;
    private Color mBgColor;

    void Awake()
    {
        // The Image must be on the same GameObject; it starts transparent.
        _Glow = GetComponent<UnityEngine.UI.Image>();
        mBgColor = _Glow.color;
        mBgColor.a = 0f;
        _Glow.color = mBgColor;
        mbActive = true;
    }

    void Update()
    {
        if (mbActive)
        {
            // Unscaled time gives a full cycle every 1.6 s.
            mBgColor.a = 0.2f + Mathf.PingPong(Time.time, 0.8f);
            _Glow.color = mBgColor;
        }
    }

    public void MakeActive(bool active)
    {
        if (mbActive != active)
        {
            mbActive = active;
            // Only the alpha is reset, so the original colour survives toggling.
            mBgColor.a = 0f;
            _Glow.color = mBgColor;
        }
    }        
}
