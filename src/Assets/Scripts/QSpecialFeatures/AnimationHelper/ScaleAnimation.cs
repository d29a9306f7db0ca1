/*
 * Pulses this object's scale up to 1.2 and back to 1.0, taking 0.2 s each way, with each leg eased
 * by its own curve. A new call first stops any pulse still running. The set's completion also goes
 * through StopAnimating, which stops the set and forgets it.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class ScaleAnimation : MonoBehaviour 
{
	private CActionSet mAnimationSet;

    public AnimationCurve _Curve1 = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve _Curve2 = AnimationCurve.Linear(0, 0, 1, 1);
	
	public void doScaleAnimation()
	{
		// Stops the previous pulse so that two sets never drive the scale at once.
		StopAnimating();
        var scaleAction = CScaleTo.Scale(gameObject.transform,new Vector3(1.2f, 1.2f, 1.2f),0.2f);
        var scaleAction1 = CScaleTo.Scale(gameObject.transform, new Vector3(1.0f, 1.0f, 1.0f), 0.2f);
        
        var scaleActionWRTCurve = CEaseWRTCurve.EaseWith(scaleAction, _Curve1);
        var scaleActionWRTCurve1 = CEaseWRTCurve.EaseWith(scaleAction1, _Curve2);

		var sequenceAction = CSequence.SequenceWithActions(scaleActionWRTCurve, scaleActionWRTCurve1);

		mAnimationSet   = CActionSet.CreateWithMainAction(sequenceAction, StopAnimating);
		CSharedActionsHandler.Instance.RunActionSet(mAnimationSet);

	}

    private void StopAnimating()
    {
        if (mAnimationSet != null)
        {
            CSharedActionsHandler.Instance.StopActionSet(mAnimationSet);
            mAnimationSet = null;
        }
    }
}
