/*
 * Plays a one-shot pop on this object. The object scales to _ScaleByAmount while its GUIItem
 * colour holds at _TextColor and then fades to transparent. When the set finishes, the callback
 * passed to BeginAnimation runs first, then _AnimationCallback, and then the object destroys
 * itself. OnDestroy stops the set if it is still running, so destroying the object early halts the
 * animation.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class CountDownAnimation:MonoBehaviour
{
	private CActionSet mSet;

    public delegate void CallBackFromAnimation();
    public CallBackFromAnimation _AnimationCallback;

	public Vector3 _ScaleByAmount = new Vector3(1,1,1);
	public Color   _TextColor     = new Color(1,1,1,1);

	private float mScaleTime    = 1.0f;
	private float mSettledTime  = 0.5f;
	private float mExitTime     = 0.5f; 

	void Start () 
	{
		// Start restores the default timings, so a setTime call made before Start is overwritten
		// and should come afterwards.
		mSet = null;

		mScaleTime    = 1.0f;
		mSettledTime  = 0.5f;
		mExitTime     = 0.5f; 
	}

	public void setTime(float pScaleTime, float pColorSettledTime, float pExitTime)
	{
		mScaleTime    = pScaleTime;
		mSettledTime  = pColorSettledTime;
		mExitTime     = pExitTime; 
	}

    public void BeginAnimation(System.Action callback)
    {
		Color startColor  = _TextColor;
		Color middleColor = _TextColor;
		Color endColor    = _TextColor;

		GetComponent<GUIItem>().SetColor(startColor);
		startColor.a  = 0.0f;
		// startColor was applied before its alpha was cleared, so the item starts opaque; only
		// endColor carries zero alpha into the fade.
		endColor.a    = 0.0f; 

		CAction    scaleAction     = CScaleTo.Scale(transform, _ScaleByAmount, mScaleTime);
		CAction    settledAction   = CChangeGUIItemColorTo.ChangeColor(GetComponent<GUIItem>(), middleColor, mSettledTime);
		CAction    exitAction      = CChangeGUIItemColorTo.ChangeColor(GetComponent<GUIItem>(), endColor, mExitTime);

		var        fade            = CSequence.SequenceWithActions(settledAction,exitAction);
		// Scale and fade run together. With the defaults the scale takes 1 s and the hold plus
		// fade take 0.5 + 0.5 s, so both end at 1 s.
		CSpawnAction updateAction  = CSpawnAction.SpawnWithActions(scaleAction,fade);

		CCallFunc  func            = CCallFunc.CallBackWith(callback);

		var        coinIn          = CSequence.SequenceWithActions(updateAction,func);

		mSet          = CActionSet.CreateWithMainAction(coinIn,Animationcomplete);
		
		CSharedActionsHandler.Instance.RunActionSet(mSet);
    }

	void Animationcomplete()
    {
		if(_AnimationCallback != null)
		{
			_AnimationCallback();
		}
		
		if(gameObject != null)
			Destroy(gameObject);
    }

	void OnDestroy()
	{
		if(mSet != null)
		{
			CSharedActionsHandler.Instance.StopActionSet(mSet);
			mSet = null;
		}
	}
}
