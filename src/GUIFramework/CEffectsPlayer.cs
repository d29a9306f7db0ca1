using UnityEngine;

public class CEffectsPlayer : MonoBehaviour
{
	private const string mVolumeKey = "EffectsVolume";
	private const string mMuteKey = "EffectsMute";

	private static CEffectsPlayer mInstance;
	private AudioSource mSource;

	public static CEffectsPlayer Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject lObject = new GameObject("CEffectsPlayer");
				DontDestroyOnLoad(lObject);
				mInstance = lObject.AddComponent<CEffectsPlayer>();
				mInstance.mSource = lObject.AddComponent<AudioSource>();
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
		}
	}

	public void Play(string pName, float pfVolume = 1f)
	{
		if (Mute) return;
		AudioClip lClip = Resources.Load<AudioClip>(pName);
		if (lClip != null) mSource.PlayOneShot(lClip, pfVolume);
	}
}
