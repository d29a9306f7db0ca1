/*
 * Plays one-shot clips loaded by name through one lazily created effects player that persists
 * across scenes, and plays nothing while muted.
 */
using UnityEngine;

public class CEffectsPlayer : CAudioPlayer
{
	private static CEffectsPlayer mInstance;

	public static CEffectsPlayer Instance
	{
		get
		{
			if(mInstance == null)
				mInstance = Create<CEffectsPlayer>();
			return mInstance;
		}
	}

	public void Play(string pName, float pfVolume = 1f)
	{
		if(!Mute)
			mSource.PlayOneShot(Resources.Load<AudioClip>(pName), pfVolume);
	}
}
