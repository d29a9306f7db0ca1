/*
 * Pulses the object's scale by up to ten percent around the scale saved by StartAnimation, one
 * cycle per 0.8 s of unscaled time; StopAnimating restores the saved scale.
 */
using UnityEngine;

public class GUIStaticAnimation : MonoBehaviour
{
	private const float mfPulseAmount = 0.1f;
	private const float mfPulsePeriod = 0.8f;

	private bool mbAnimating;
	private float mfTime;
	private Vector3 mScale;

	public void StartAnimation()
	{
		if(mbAnimating) return;
		mScale = transform.localScale;
		mfTime = 0f;
		mbAnimating = true;
	}

	public void StopAnimating()
	{
		if(!mbAnimating) return;
		mbAnimating = false;
		transform.localScale = mScale;
	}

	void Update()
	{
		if(!mbAnimating) return;
		mfTime += Time.unscaledDeltaTime;
		float lfPulse = 1f + mfPulseAmount * Mathf.Sin(mfTime * 2f * Mathf.PI / mfPulsePeriod);
		transform.localScale = mScale * lfPulse;
	}
}
