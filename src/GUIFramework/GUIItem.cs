/*
 * A UI element that scales in from zero to its remembered scale and back out to zero over 0.25 s,
 * run through the shared action handler. It tracks at most one running animation, and hiding or
 * exiting stops that animation first. The colour passes through to any Graphic on the same object,
 * so the colour tweens in the action framework can fade it.
 */
using UnityEngine;
using UnityEngine.UI;
using CAnimationFramework.CAction;

public class GUIItem : MonoBehaviour
{
	public bool _AnimateOnInit = true;

	private const float mfAnimationTime = 0.25f;

	private Vector3 mSize;
	private bool mbSizeKnown;
	private Color mColor = Color.white;
	private CActionSet mSet;

	protected virtual void Awake()
	{
		KeepSize();
	}

	public void BeginEntryAnimation(System.Action pDone = null)
	{
		Run(CreateEntryAction(), pDone);
	}

	public void BeginExitAnimation(System.Action pDone = null)
	{
		Run(CreateExitAction(), pDone);
	}

	public CAction CreateEntryAction()
	{
		// Hide first sets the scale to zero. CScaleTo reads its start scale at Begin, so the entry
		// always grows from nothing.
		Hide();
		return CScaleTo.Scale(transform, mSize, mfAnimationTime);
	}

	public CAction CreateExitAction()
	{
		KeepSize();
		StopAnimation();
		return CScaleTo.Scale(transform, Vector3.zero, mfAnimationTime);
	}

	public void Hide()
	{
		KeepSize();
		StopAnimation();
		transform.localScale = Vector3.zero;
	}

	public void SetColor(Color pColor)
	{
		mColor = pColor;
		Graphic lGraphic = GetComponent<Graphic>();
		if(lGraphic != null) lGraphic.color = pColor;
	}

	public Color GetColor()
	{
		Graphic lGraphic = GetComponent<Graphic>();
		return lGraphic != null ? lGraphic.color : mColor;
	}

	private void KeepSize()
	{
		// Only the first scale seen is kept, so a later call made while the item is hidden at zero
		// does not replace the real size.
		if(mbSizeKnown) return;
		mSize = transform.localScale;
		mbSizeKnown = true;
	}

	private void StopAnimation()
	{
		if(mSet == null) return;
		CSharedActionsHandler.Instance.StopActionSet(mSet);
		mSet = null;
	}

	private void Run(CAction pAction, System.Action pDone)
	{
		CActionSet lSet = null;
		lSet = CActionSet.CreateWithMainAction(pAction, () =>
		{
			// mSet is cleared only if it still points at this set, so a newer animation started in
			// the meantime stays tracked.
			if(mSet == lSet) mSet = null;
			if(pDone != null) pDone();
		});
		mSet = lSet;
		CSharedActionsHandler.Instance.RunActionSet(mSet);
	}
}
