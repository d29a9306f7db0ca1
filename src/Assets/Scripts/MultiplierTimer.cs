/*
 * Counts down a 30-second multiplier window and shows the time left as an Image fill that drains
 * from 1 to 0. SetTimerEnable(true) restarts the count. Update advances it each frame, and once
 * the count passes the limit it disables the timer and invokes _TimerCallback. If
 * GameVariable._IsMultiplierOn goes false, the count freezes and the fill stays where it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplierTimer : MonoBehaviour
{
    public delegate void CallBackFromTimer();
    
    public Image _MultiplierTimerFrame;
    public Image _Timer;
    public CallBackFromTimer _TimerCallback;
    
    private float mfTimer;
    private bool mbTimer;
    private float mfMaxTime;
    private float mfFillAmount;

    public Text _MultiplierText;

	// Use this for initialization
	void Awake () 
    {
        mbTimer = false;        
        mfTimer =0f;
        mfMaxTime = 30.0f;
        mfFillAmount = 0f;
        _MultiplierText.text = string.Empty + 2 + "X";
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (mbTimer)
        {
            mfTimer += Time.deltaTime;
            if (mfTimer <= mfMaxTime)
            {
                // Gives the fraction of time elapsed. For example, 12 s of 30 gives 0.4, so the
                // fill shown is 0.6.
                mfFillAmount = mfTimer * (1f / mfMaxTime);                                                
                _Timer.fillAmount = 1f-mfFillAmount;
            }
            if (!GameVariable._IsMultiplierOn)
            {
                mbTimer = false;               
            }
            // This check runs after the multiplier check, so the frame that passes 30 s still
            // fires the callback even if the multiplier just went off.
            if (mfTimer > mfMaxTime)
            {
                mfTimer = 0f;
                SetTimerEnable(false);
                if (_TimerCallback != null)
                {
                    _TimerCallback();
                }
            }
        }
	}

    public void SetTimerEnable(bool pbEnable)
    {
        mbTimer = pbEnable;
        if (mbTimer)
        {
            mfTimer = 0f;
            _Timer.fillAmount = 1f;
        }
        else
        {
            // Disabling empties the fill instead of leaving it where it was.
            _Timer.fillAmount = 0;
        }
    }

    public void SetMultilplierText(string pText)
    {
        _MultiplierText.text = pText;
    }
}
