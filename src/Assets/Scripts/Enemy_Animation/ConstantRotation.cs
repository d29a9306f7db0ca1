/*
 * Starts one eased rotation of this object's transform when the component starts. The shared
 * action handler runs the rotation from then on.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class ConstantRotation : MonoBehaviour 
{
	public AnimationCurve _Curve = AnimationCurve.Linear(0, 0, 1, 1);

	void Start () 
	{
		// Turns from 720 degrees about x down to 0 over 3 seconds, and _Curve reshapes the timing.
		var rotationAction = CRotateFromTo.Rotate(transform,new Vector3(720.0f,0.0f,0.0f), new Vector3(0.0f,0.0f,0.0f),3.0f,true);
		var easedRotation = CEaseWRTCurve.EaseWith(rotationAction, _Curve);
		CActionSet animationSet =  CActionSet.CreateWithMainAction(easedRotation);
		CSharedActionsHandler.Instance.RunActionSet(animationSet);
	}
}
