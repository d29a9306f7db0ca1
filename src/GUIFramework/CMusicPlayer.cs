using UnityEngine;

public class CMusicPlayer : MonoBehaviour
{
	private const string mVolumeKey = "MusicVolume";
	private const string mMuteKey = "MusicMute";

	private static CMusicPlayer mInstance;
	private AudioSource mSource;

	public static CMusicPlayer Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject lObject = new GameObject("CMusicPlayer");
				DontDestroyOnLoad(lObject);
				mInstance = lObject.AddComponent<CMusicPlayer>();
				mInstance.mSource = lObject.AddComponent<AudioSource>();
				mInstance.mSource.loop = true;
				mInstance.mSource.volume = PlayerPrefs.GetFloat(mVolumeKey, 1f);
				mInstance.mSource.mute = PlayerPrefs.GetInt(mMuteKey, 0) == 1;
			}
			return mInstance;
		}
	}

	public float Volume
	{
		get { return mSource.volume; }
		set
		{
			mSource.volume = value;
			PlayerPrefs.SetFloat(mVolumeKey, value);
			PlayerPrefs.Save();
		}
	}

	public bool Mute
	{
		get { return mSource.mute; }
		set
		{
			mSource.mute = value;
			PlayerPrefs.SetInt(mMuteKey, value ? 1 : 0);
			PlayerPrefs.Save();
			if (value)
				Pause();
			else
				Resume();
		}
	}

	public void Play(string pName)
	{
		if (mSource.clip != null && mSource.clip.name == pName && mSource.isPlaying) return;
		mSource.clip = Resources.Load<AudioClip>(pName);
		if (mSource.clip != null && !Mute) mSource.Play();
	}

	public void Pause()
	{
		if (mSource.isPlaying) mSource.Pause();
	}

	public void Resume()
	{
		if (Mute || mSource.clip == null || mSource.isPlaying) return;
		mSource.UnPause();
		if (!mSource.isPlaying) mSource.Play();
	}
}
