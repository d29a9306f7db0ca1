/*
 * A lazily created, looping music player that persists across scenes. Play switches clips unless
 * the same clip is already playing, and the mute setting drives pause and resume.
 */
using UnityEngine;

public class CMusicPlayer : CAudioPlayer
{
	private static CMusicPlayer mInstance;

	public static CMusicPlayer Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = Create<CMusicPlayer>();
				mInstance.mSource.loop = true;
			}
			return mInstance;
		}
	}

	// Muting pauses the music, unmuting resumes it.
	public override bool Mute
	{
		get { return base.Mute; }
		set
		{
			base.Mute = value;
			if(value)
				Pause();
			else
				Resume();
		}
	}

	public void Play(string pName)
	{
		// A request for the clip that is already playing leaves playback uninterrupted.
		if(mSource.clip != null && mSource.clip.name == pName && mSource.isPlaying)	return;
		mSource.clip = Resources.Load<AudioClip>(pName);
		if(!Mute)
			mSource.Play();
	}

	public void Pause()
	{
		mSource.Pause();
	}

	public void Resume()
	{
		if(Mute || mSource.clip == null || mSource.isPlaying)	return;
		mSource.UnPause();
		// If the clip was loaded while muted and never started, UnPause leaves it stopped, so it
		// is started from the beginning.
		if(!mSource.isPlaying)
			mSource.Play();
	}
}
