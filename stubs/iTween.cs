// Stand-in for iTween (a tweening library): ScaleTo tweens a GameObject's localScale over scaled time, as a component on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutElastic, easeInOutSine, easeInBounce, linear }

	private Vector3 mFrom;
	private Vector3 mTo;
	private float mfTime;
	private float mfDelay;
	private float mfElapsed;
	private EaseType meEaseType;
	private bool mbRunning;
	private bool mbDone;

	public static Hashtable Hash(params object[] pArgs)
	{
		Hashtable lHash = new Hashtable();
		for(int i = 0; i + 1 < pArgs.Length; i += 2)
			lHash[pArgs[i]] = pArgs[i + 1];
		return lHash;
	}

	public static void ScaleTo(GameObject pTarget, Hashtable pArgs)
	{
		Vector3 lScale = pTarget.transform.localScale;
		bool lbHasX = pArgs.ContainsKey("x");
		bool lbHasY = pArgs.ContainsKey("y");
		bool lbHasZ = pArgs.ContainsKey("z");
		Vector3 lTo = new Vector3(lbHasX ? Convert.ToSingle(pArgs["x"]) : lScale.x,
		                          lbHasY ? Convert.ToSingle(pArgs["y"]) : lScale.y,
		                          lbHasZ ? Convert.ToSingle(pArgs["z"]) : lScale.z);
		float lfTime = pArgs.ContainsKey("time") ? Convert.ToSingle(pArgs["time"]) : 1f;
		float lfDelay = pArgs.ContainsKey("delay") ? Convert.ToSingle(pArgs["delay"]) : 0f;
		// With no easetype key, the ease is linear here, whereas iTween defaults to easeOutExpo.
		// Keys other than x, y, z, time, delay and easetype, such as completion callbacks, are
		// ignored.
		EaseType leEase = pArgs.ContainsKey("easetype") ? (EaseType)pArgs["easetype"] : EaseType.linear;

		if(lfTime <= 0f && lfDelay <= 0f)
		{
			StopRunning(pTarget, null);
			pTarget.transform.localScale = lTo;
			return;
		}

		iTween lTween = pTarget.AddComponent<iTween>();
		lTween.mTo = lTo;
		lTween.mfTime = lfTime;
		lTween.mfDelay = lfDelay;
		lTween.meEaseType = leEase;
	}

	private static void StopRunning(GameObject pTarget, iTween pExcept)
	{
		foreach(iTween lTween in pTarget.GetComponentsInChildren<iTween>(true))
		{
			if(lTween.gameObject == pTarget && lTween != pExcept && lTween.mbRunning && !lTween.mbDone)
				lTween.Finish();
		}
	}

	private void Update()
	{
		if(mbDone)	return;
		mfElapsed += Time.deltaTime;
		if(!mbRunning)
		{
			if(mfElapsed < mfDelay)	return;
			mfElapsed -= mfDelay;
			StopRunning(gameObject, this);
			mFrom = transform.localScale;
			mbRunning = true;
		}
		if(mfTime <= 0f || mfElapsed >= mfTime)
		{
			transform.localScale = mTo;
			Finish();
			return;
		}
		float lfEased = Ease(meEaseType, mfElapsed / mfTime);
		transform.localScale = new Vector3(mFrom.x + (mTo.x - mFrom.x) * lfEased,
		                                   mFrom.y + (mTo.y - mFrom.y) * lfEased,
		                                   mFrom.z + (mTo.z - mFrom.z) * lfEased);
	}

	private void Finish()
	{
		mbDone = true;
		Destroy(this);
	}

	private static float Ease(EaseType peEase, float pfT)
	{
		switch(peEase)
		{
			case EaseType.easeOutElastic:
				if(pfT <= 0f)	return 0f;
				if(pfT >= 1f)	return 1f;
				return (float)(Math.Pow(2, -10 * pfT) * Math.Sin((pfT - 0.075) * (2 * Math.PI) / 0.3) + 1);
			case EaseType.easeInOutSine:
				return (float)(-0.5 * (Math.Cos(Math.PI * pfT) - 1));
			case EaseType.easeInBounce:
				return 1f - BounceOut(1f - pfT);
			default:
				return pfT;
		}
	}

	private static float BounceOut(float pfT)
	{
		if(pfT < 1f / 2.75f)
			return 7.5625f * pfT * pfT;
		if(pfT < 2f / 2.75f)
		{
			pfT -= 1.5f / 2.75f;
			return 7.5625f * pfT * pfT + 0.75f;
		}
		if(pfT < 2.5f / 2.75f)
		{
			pfT -= 2.25f / 2.75f;
			return 7.5625f * pfT * pfT + 0.9375f;
		}
		pfT -= 2.625f / 2.75f;
		return 7.5625f * pfT * pfT + 0.984375f;
	}
}
