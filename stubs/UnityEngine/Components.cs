// Stand-in for the Unity engine: the built-in components the game uses (particles, audio state, UI) and the
// Social API (a sign-in and leaderboard service: the local user signs in at once, scores and progress are kept here).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string pName) { name = pName; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;
		bool mPaused;

		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; mPaused = false; }
		public void Pause() { mPaused = isPlaying; isPlaying = false; }
		public void UnPause() { isPlaying |= mPaused; mPaused = false; }
		/// <summary>
		/// PlayOneShot does nothing in this stub, while Unity plays the clip at the given volume.
		/// </summary>
		public void PlayOneShot(AudioClip pClip, float pVolume = 1f) { }
	}

	public static class Social
	{
		static Dictionary<string, long> sScores = new Dictionary<string, long>();
		static Dictionary<string, double> sProgress = new Dictionary<string, double>();

		public static LocalUser localUser { get; private set; } = new LocalUser();
		public static IDictionary<string, long> Scores { get { return sScores; } }
		public static IDictionary<string, double> Progress { get { return sProgress; } }

		public static void ReportScore(long pScore, string pBoard, Action<bool> pDone)
		{
			bool lOk = localUser.authenticated;
			if(lOk && (!sScores.TryGetValue(pBoard, out long lBest) || pScore > lBest))
				sScores[pBoard] = pScore;
			pDone?.Invoke(lOk);
		}

		public static void ReportProgress(string pId, double pProgress, Action<bool> pDone)
		{
			bool lOk = localUser.authenticated;
			if(lOk)
				sProgress[pId] = pProgress;
			pDone?.Invoke(lOk);
		}

		public static void ShowLeaderboardUI()
		{
			if(!localUser.authenticated)
				return;
			// Prints scores to the console for a signed-in user, while Unity opens the platform's
			// leaderboard view.
			Console.WriteLine("Leaderboard:");
			foreach(KeyValuePair<string, long> lScore in sScores)
				Console.WriteLine("  " + lScore.Key + ": " + lScore.Value);
		}

		internal static void Reset()
		{
			sScores.Clear();
			sProgress.Clear();
			localUser = new LocalUser();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> pDone)
		{
			// Sign-in always succeeds at once here, while in Unity the platform's service decides
			// and may fail.
			authenticated = true;
			pDone?.Invoke(true);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> mListeners = new List<UnityAction>();
		public void AddListener(UnityAction pAction) { mListeners.Add(pAction); }
		public void Invoke() { foreach(UnityAction lAction in mListeners.ToArray()) lAction(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		[NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : MonoBehaviour
	{
		public Vector2 velocity;
		public RectTransform content;

		void Update()
		{
			if(content != null)
				content.localPosition += new Vector3(velocity.x, velocity.y, 0f) * Time.unscaledDeltaTime;
		}
	}
}
