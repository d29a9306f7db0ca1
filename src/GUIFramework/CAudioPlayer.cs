using UnityEngine;

// The part the music and effects players share: an AudioSource kept across scenes, its Volume and Mute kept in PlayerPrefs.
public class CAudioPlayer : MonoBehaviour
{
	protected AudioSource mSource;

	protected static T Create<T>() where T : CAudioPlayer
	{
		GameObject lObject = new GameObject(typeof(T).Name);
		DontDestroyOnLoad(lObject);
		T lPlayer = lObject.AddComponent<T>();
		lPlayer.mSource = lObject.AddComponent<AudioSource>();
		lPlayer.mSource.volume = PlayerPrefs.GetFloat(lObject.name + "Volume", 1f);
		lPlayer.mSource.mute = PlayerPrefs.GetInt(lObject.name + "Mute", 0) == 1;
		return lPlayer;
	}

	public float Volume
	{
		get { return mSource.volume; }
		set
		{
			mSource.volume = value;
			PlayerPrefs.SetFloat(name + "Volume", value);
			PlayerPrefs.Save();
		}
	}

	public virtual bool Mute
	{
		get { return mSource.mute; }
		set
		{
			mSource.mute = value;
			PlayerPrefs.SetInt(name + "Mute", value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
