/*
 * Blinks the red low-fuel warning text by cycling its alpha between 0.2 and 1.0 while active, and
 * sets the fuel label. Whenever the state changes, MakeActive resets the text to fully
 * transparent, so switching off hides the warning.
 */
using UnityEngine;
using UnityEngine.UI;

public class LowFuelAnimation : MonoBehaviour
{
    public Text _LowFuelText;

    public Text _FuelText;

    private bool mbActive;
    private Color mBgColor;
    private Color mTextColor;

    void Awake()
    {
        mBgColor = new Color(1f, 0f, 0f, 0f);
        mTextColor = new Color(1f, 0f, 0f, 0f);
        _LowFuelText.color = mTextColor;
        _FuelText.text = "FUEL";
    }

    void Update()
    {
        if (mbActive)
        {
            mBgColor.a = 0.2f + Mathf.PingPong(Time.time, 0.8f);
            // PingPong keeps alpha between 0.2 and 1.0. For example, at 1.1 s the alpha is 0.2 +
            // 0.5 = 0.7.
            mTextColor.a = 0.2f + Mathf.PingPong(Time.time, 0.8f);
            _LowFuelText.color = mTextColor;
        }
    }

    public void MakeActive(bool active)
    {
        // Repeated calls with the same state are ignored, so calling this every frame does not
        // keep blanking the text.
        if (mbActive != active)
        {
            mbActive = active;
            mBgColor = new Color(1f, 0f, 0f, 0f);
            mTextColor = new Color(1f, 0f, 0f, 0f);
            _LowFuelText.color = mTextColor;
        }
    }

    public void setFuelText(string pText)
    {
        _FuelText.text = pText;
    }
}
