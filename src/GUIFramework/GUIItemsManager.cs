/*
 * Runs the entry and exit animations of every GUIItem below this object, inactive ones included.
 * Init hides items not marked _AnimateOnInit and plays entry actions for the rest, while
 * BeginExitAnimation plays exit actions for all of them. Play runs a list as one action set, stops
 * any set still running, and keeps mbIsAnimating true until the set ends.
 */
using System.Collections.Generic;
using UnityEngine;
using CAnimationFramework.CAction;

public class GUIItemsManager : MonoBehaviour
{
	protected bool mbIsAnimating;

	private CActionSet mSet;

	protected void Init()
	{
		List<CAction> lEntries = new List<CAction>();
		foreach(GUIItem lItem in GetComponentsInChildren<GUIItem>(true))
		{
			if(lItem._AnimateOnInit)
				lEntries.Add(lItem.CreateEntryAction());
			else
				lItem.Hide();
		}
		Play(lEntries, OnEntryAnimationCompleted);
	}

	public void BeginExitAnimation(System.Action pDone = null)
	{
		List<CAction> lExits = new List<CAction>();
		foreach(GUIItem lItem in GetComponentsInChildren<GUIItem>(true))
			lExits.Add(lItem.CreateExitAction());

		Play(lExits, () =>
		{
			OnExitAnimationCompleted();
			if(pDone != null) pDone();
		});
	}

	public virtual void OnButtonCallBack(GUIItem pItem)
	{
	}

	public virtual void OnBackButton()
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}

	private void Play(List<CAction> pActions, System.Action pDone)
	{
		if(mSet != null) CSharedActionsHandler.Instance.StopActionSet(mSet);
		mbIsAnimating = true;

		CActionSet lSet = null;
		lSet = CActionSet.CreateWithMainAction(CSpawnAction.SpawnWithActions(pActions.ToArray()), () =>
		{
			// A set stopped by a later Play, or a manager whose object was destroyed, must not
			// reset state or call back.
			if(mSet != lSet || this == null) return;
			mSet = null;
			mbIsAnimating = false;
			pDone();
		});
		mSet = lSet;
		CSharedActionsHandler.Instance.RunActionSet(mSet);
	}
}
