/*
 * A small tweening framework in which each action maps a progress from 0 to 1 onto its target, and
 * Duration gives that progress a length in seconds. CSequence runs actions one after another and
 * CSpawnAction runs them side by side, both by splitting one progress value among their children.
 * A CActionSet holds a root action and its elapsed time. The CSharedActionsHandler singleton
 * advances every set once a frame by a fixed step. Begin must run before the first SetProgress so
 * that the actions that read start values capture them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CAnimationFramework.CAction
{
	public enum eActionUpdateMode
	{
		Update
	}

	public enum eActionTimeMode
	{
		FPSDependant
	}

	public abstract class CAction
	{
		protected float mfDuration;

		public float Duration { get { return mfDuration; } }

		public virtual void Begin()
		{
		}

		public abstract void SetProgress(float pfProgress);

		/// <summary>
		/// This is a plain linear blend, so a progress above 1 overshoots past pTo.
		/// </summary>
		protected static Vector3 Interpolate(Vector3 pFrom, Vector3 pTo, float pfProgress)
		{
			return pFrom + (pTo - pFrom) * pfProgress;
		}
	}

	public class CRotateFromTo : CAction
	{
		private Transform mTarget;
		private Vector3 mFrom;
		private Vector3 mTo;
		private bool mbLocal;

		/// <summary>
		/// The Euler angles are blended per component. From (0,350,0) to (0,10,0) the rotation
		/// therefore sweeps back through 180 rather than taking the 20-degree short way.
		/// </summary>
		public static CRotateFromTo Rotate(Transform pTarget, Vector3 pFrom, Vector3 pTo, float pfTime, bool pbLocal)
		{
			return new CRotateFromTo { mTarget = pTarget, mFrom = pFrom, mTo = pTo, mfDuration = pfTime, mbLocal = pbLocal };
		}

		public override void SetProgress(float pfProgress)
		{
			if(mTarget == null) return;
			Vector3 lAngles = Interpolate(mFrom, mTo, pfProgress);
			if(mbLocal)
				mTarget.localEulerAngles = lAngles;
			else
				mTarget.eulerAngles = lAngles;
		}
	}

	public class CScaleTo : CAction
	{
		private Transform mTarget;
		private Vector3 mFrom;
		private Vector3 mTo;

		public static CScaleTo Scale(Transform pTarget, Vector3 pTo, float pfTime)
		{
			return new CScaleTo { mTarget = pTarget, mTo = pTo, mfDuration = pfTime };
		}

		/// <summary>
		/// The start scale is read when the action begins, not when it is created, so it reflects
		/// the scale at run time.
		/// </summary>
		public override void Begin()
		{
			if(mTarget != null) mFrom = mTarget.localScale;
		}

		public override void SetProgress(float pfProgress)
		{
			if(mTarget != null) mTarget.localScale = Interpolate(mFrom, mTo, pfProgress);
		}
	}

	public class CMoveBy : CAction
	{
		private Transform mTarget;
		private Vector3 mFrom;
		private Vector3 mBy;

		public static CMoveBy Move(Transform pTarget, Vector3 pBy, float pfTime)
		{
			return new CMoveBy { mTarget = pTarget, mBy = pBy, mfDuration = pfTime };
		}

		public override void Begin()
		{
			if(mTarget != null) mFrom = mTarget.position;
		}

		public override void SetProgress(float pfProgress)
		{
			// The move is an offset in world space from the position recorded at Begin.
			if(mTarget != null) mTarget.position = mFrom + mBy * pfProgress;
		}
	}

	public class CChangeGUIItemColorTo : CAction
	{
		private GUIItem mItem;
		private Color mFrom;
		private Color mTo;

		public static CChangeGUIItemColorTo ChangeColor(GUIItem pItem, Color pTo, float pfTime)
		{
			return new CChangeGUIItemColorTo { mItem = pItem, mTo = pTo, mfDuration = pfTime };
		}

		public override void Begin()
		{
			if(mItem != null) mFrom = mItem.GetColor();
		}

		public override void SetProgress(float pfProgress)
		{
			if(mItem == null) return;
			float t = pfProgress;
			mItem.SetColor(new Color(mFrom.r + (mTo.r - mFrom.r) * t, mFrom.g + (mTo.g - mFrom.g) * t,
				mFrom.b + (mTo.b - mFrom.b) * t, mFrom.a + (mTo.a - mFrom.a) * t));
		}
	}

	public class CDelayTime : CAction
	{
		public static CDelayTime Delay(float pfTime)
		{
			return new CDelayTime { mfDuration = pfTime };
		}

		public override void SetProgress(float pfProgress)
		{
		}
	}

	public class CCallFunc : CAction
	{
		private System.Action mCallBack;
		private bool mbCalled;

		/// <summary>
		/// Duration stays 0, so an enclosing sequence fires the callback as soon as it reaches this
		/// action. mbCalled limits it to one call per Begin.
		/// </summary>
		public static CCallFunc CallBackWith(System.Action pCallBack)
		{
			return new CCallFunc { mCallBack = pCallBack };
		}

		public override void Begin()
		{
			mbCalled = false;
		}

		public override void SetProgress(float pfProgress)
		{
			if(mbCalled) return;
			mbCalled = true;
			if(mCallBack != null) mCallBack();
		}
	}

	public class CSequence : CAction
	{
		private CAction[] mActions;
		private int miCurrent;
		private float mfCurrentStart;
		private bool mbCurrentBegun;

		public static CSequence SequenceWithActions(params CAction[] pActions)
		{
			// Null entries are dropped, and the total duration is the sum of the remaining
			// actions.
			CSequence lSequence = new CSequence { mActions = NonNull(pActions) };
			foreach(CAction lAction in lSequence.mActions)
				lSequence.mfDuration += lAction.Duration;
			return lSequence;
		}

		internal static CAction[] NonNull(CAction[] pActions)
		{
			List<CAction> lActions = new List<CAction>();
			if(pActions != null)
			{
				foreach(CAction lAction in pActions)
					if(lAction != null) lActions.Add(lAction);
			}
			return lActions.ToArray();
		}

		public override void Begin()
		{
			miCurrent = 0;
			mfCurrentStart = 0f;
			mbCurrentBegun = false;
		}

		/// <summary>
		/// Converts progress to time and walks forward through the actions. Each passed action gets
		/// a final SetProgress(1) once. The index never moves back, so a falling progress does not
		/// rewind. Example: with actions of 1 s and 2 s, progress 0.5 gives t = 1.5. The first
		/// action ends at 1 and is set to 1, and the second gets (1.5 - 1) / 2 = 0.25.
		/// </summary>
		public override void SetProgress(float pfProgress)
		{
			float lfTime = pfProgress * mfDuration;
			while(miCurrent < mActions.Length)
			{
				CAction lAction = mActions[miCurrent];
				if(!mbCurrentBegun)
				{
					lAction.Begin();
					mbCurrentBegun = true;
				}

				float lfEnd = mfCurrentStart + lAction.Duration;
				// The small tolerance lets a time just short of a boundary count as complete. A
				// progress of 1 completes every remaining action. Zero-length actions fall
				// straight through to completion.
				if(pfProgress < 1f && lAction.Duration > 0f && lfTime < lfEnd - 0.00001f)
				{
					lAction.SetProgress((lfTime - mfCurrentStart) / lAction.Duration);
					return;
				}

				lAction.SetProgress(1f);
				miCurrent++;
				mfCurrentStart = lfEnd;
				mbCurrentBegun = false;
			}
		}
	}

	public class CSpawnAction : CAction
	{
		private CAction[] mActions;

		public static CSpawnAction SpawnWithActions(params CAction[] pActions)
		{
			CSpawnAction lSpawn = new CSpawnAction { mActions = CSequence.NonNull(pActions) };
			foreach(CAction lAction in lSpawn.mActions)
				lSpawn.mfDuration = Mathf.Max(lSpawn.mfDuration, lAction.Duration);
			return lSpawn;
		}

		public override void Begin()
		{
			foreach(CAction lAction in mActions)
				lAction.Begin();
		}

		public override void SetProgress(float pfProgress)
		{
			float lfTime = pfProgress * mfDuration;
			// Each child is capped at 1 unless the overall progress itself overshoots past 1.
			// Example: with children of 2 s and 1 s, progress 0.75 gives t = 1.5, so the first
			// child gets 0.75 and the second min(1.5, 1) = 1.
			float lfMax = Mathf.Max(1f, pfProgress);
			foreach(CAction lAction in mActions)
			{
				float lfProgress = lAction.Duration > 0f ? Mathf.Min(lfTime / lAction.Duration, lfMax) : 1f;
				lAction.SetProgress(lfProgress);
			}
		}
	}

	public class CEaseWRTCurve : CAction
	{
		private CAction mInner;
		private AnimationCurve mCurve;

		public static CEaseWRTCurve EaseWith(CAction pInner, AnimationCurve pCurve)
		{
			return new CEaseWRTCurve { mInner = pInner, mCurve = pCurve, mfDuration = pInner != null ? pInner.Duration : 0f };
		}

		public override void Begin()
		{
			if(mInner != null) mInner.Begin();
		}

		public override void SetProgress(float pfProgress)
		{
			// The curve remaps progress before it reaches the inner action. A curve that leaves
			// 0..1 makes the inner action overshoot.
			if(mInner != null) mInner.SetProgress(mCurve != null ? mCurve.Evaluate(pfProgress) : pfProgress);
		}
	}

	public class CActionSet
	{
		private CAction mMainAction;
		private System.Action mOnDone;
		private float mfElapsed;
		private bool mbBegun;
		internal int miRunFrame;

		public static CActionSet CreateWithMainAction(CAction pMainAction, System.Action pOnDone = null,
			eActionUpdateMode peUpdateMode = eActionUpdateMode.Update, eActionTimeMode peTimeMode = eActionTimeMode.FPSDependant)
		{
			return new CActionSet { mMainAction = pMainAction, mOnDone = pOnDone };
		}

		/// <summary>
		/// Begins the action on the first call and adds pfDelta to the elapsed time. It reports
		/// done once the elapsed time is within 0.0001 of the duration. A zero-length action is
		/// done on its first advance, which also keeps the division from running with a zero
		/// duration.
		/// </summary>
		internal bool Advance(float pfDelta)
		{
			if(mMainAction == null) return true;
			if(!mbBegun)
			{
				mMainAction.Begin();
				mbBegun = true;
			}

			mfElapsed += pfDelta;
			float lfDuration = mMainAction.Duration;
			bool lbDone = mfElapsed >= lfDuration - 0.0001f;
			mMainAction.SetProgress(lbDone ? 1f : mfElapsed / lfDuration);
			return lbDone;
		}

		internal void Finish()
		{
			if(mOnDone != null) mOnDone();
		}
	}

	public class CSharedActionsHandler : MonoBehaviour
	{
		private static CSharedActionsHandler mInstance;
		private readonly List<CActionSet> mSets = new List<CActionSet>();

		public static CSharedActionsHandler Instance
		{
			get
			{
				if(mInstance == null)
				{
					GameObject lObject = new GameObject("CSharedActionsHandler");
					DontDestroyOnLoad(lObject);
					mInstance = lObject.AddComponent<CSharedActionsHandler>();
				}
				return mInstance;
			}
		}

		public void RunActionSet(CActionSet pSet)
		{
			if(pSet == null || mSets.Contains(pSet)) return;
			// Recording the frame keeps a set from advancing in the same frame it was started.
			pSet.miRunFrame = Time.frameCount;
			mSets.Add(pSet);
		}

		public void StopActionSet(CActionSet pSet)
		{
			if(pSet != null) mSets.Remove(pSet);
		}

		void Update()
		{
			if(mSets.Count == 0) return;
			// The step is fixed per frame rather than measured, so animation speed follows the
			// frame count. Application.targetFrameRate is -1 when unset, which gives 1/30 here. At
			// a target of 60, a 0.25 s animation takes 15 frames.
			float lfDelta = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			// The loop runs over a copy so that callbacks which start or stop sets don't break it.
			// The Contains check skips any set that an earlier callback stopped during this frame.
			foreach(CActionSet lSet in mSets.ToArray())
			{
				if(lSet.miRunFrame == Time.frameCount || !mSets.Contains(lSet)) continue;
				// Finish runs only if this call removed the set, so each completion callback fires
				// once.
				if(lSet.Advance(lfDelta) && mSets.Remove(lSet)) lSet.Finish();
			}
		}
	}
}
