/*
 * Shows remaining fuel as an image fill that drops from 1 toward 0 as SetProgress is called with
 * percent steps. Between 0 and 0.3 it turns on the blink and low-fuel animations, and Update then
 * plays a warning sound about once a second. At 0 it sets the shared jet state to out of fuel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelBar : MonoBehaviour
{
	public Image _FuelImage;
	
	float mfProgVal = 1.0f;
	
	bool mbWarningOn;
	float mfTime;
	
	public BlinkAnimation _BlinkAnimation;
	public LowFuelAnimation _LowFuelAnimation;
	
	void Start()
	{
		mbWarningOn = false;
		mfTime = 0.0f;
		_FuelImage.fillAmount = mfProgVal;
	}
	
	public void ResetProgress()
	{
		mfProgVal = 1.0f;
		if(mbWarningOn)
		{
			ResetWarning();
		}
	}
	
	public void SetProgress(float pfFuelConsumePercentage)
	{
		// The percent becomes a fraction: consuming 5 from 0.32 leaves 0.27, which is inside the
		// warning band.
		mfProgVal = mfProgVal - (pfFuelConsumePercentage * 0.01f);
		
		if(mfProgVal >= 1.0f)
		{
			mfProgVal = 1.0f;
		}
		else if(mfProgVal <= 0.0f)
		{
			mfProgVal = 0.0f;
			GameVariable._eJetState = eJetState.JET_STATE_OUT_OF_FUEL;
		}
		
		if(mfProgVal < 0.3f && mfProgVal > 0.0f)
		{
			SetWarningEnable(true);
		}
		else
		{
			mbWarningOn = false;
		}
		
		
		_FuelImage.fillAmount = mfProgVal;
	}
	
	void SetWarningEnable(bool pbEnable)
	{	
		if(!mbWarningOn)
		{
			if(pbEnable)
			{
				mbWarningOn = pbEnable;
				_BlinkAnimation.MakeActive(mbWarningOn);
				_LowFuelAnimation.MakeActive(mbWarningOn);
				_LowFuelAnimation.setFuelText(string.Empty);
			}
		}
	}
	
	
	public void ResetWarning()
	{
		mbWarningOn = false;
		_BlinkAnimation.MakeActive(mbWarningOn);
		_LowFuelAnimation.MakeActive(mbWarningOn);
		
		_LowFuelAnimation.setFuelText("FUEL");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(mbWarningOn)
		{
			// mfTime starts at 0, so the first warning sound comes after about one second of
			// accumulated warning time.
			if(mfTime >= 1.0f)
			{
				mfTime = 0.0f;
				
				CEffectsPlayer.Instance.Play(Common.SFX_Warning, 1f);
			}
			mfTime = mfTime + Time.deltaTime;
		}
	}
}
