// The host: starts the game on the engine stand-in, runs its frames and takes typed commands.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Each public action below ends by stepping the engine at least one frame through Frames, so a
/// tap, key or answer has been handled before the caller reads the scene.
/// </summary>
public class Game
{
	/// <summary>
	/// Order matters: the engine is reset before the prefs file loads, content is registered before
	/// the first scene is loaded, and one frame runs so that scene's objects have started.
	/// </summary>
	public Game(string pPrefsPath)
	{
		Engine.Reset();
		PlayerPrefs.Load(pPrefsPath);
		Content.Register();
		SceneManager.LoadScene(Content.FirstScene);
		Frames(1);
	}

	public bool Quit { get { return Engine.QuitRequested; } }

	/// <summary>
	/// Stops early once Quit turns true, so no frame runs after a quit request; a count of zero or
	/// less steps nothing.
	/// </summary>
	public void Frames(int piCount)
	{
		for(int i = 0; i < piCount && !Quit; i++)
			Engine.Step();
	}

	public void Key(KeyCode peKey)
	{
		Input.PressKey(peKey);
		Frames(1);
	}

	/// <summary>
	/// Touches mid-height at three quarters of the width for right or one quarter for left, e.g.
	/// 600 or 200 on an 800-wide screen, holds for piFrames frames, then lifts.
	/// </summary>
	public void Hold(bool pbRight, int piFrames)
	{
		Input.SetTouch(true, new Vector3(pbRight ? UnityEngine.Screen.width * 0.75f : UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.5f, 0f));
		Frames(piFrames);
		Input.SetTouch(false, Vector3.zero);
	}

	/// <summary>
	/// Returns the first T under the canvas whose object has that name, in GetComponentsInChildren
	/// order, or null when none matches.
	/// </summary>
	public T Find<T>(string pName) where T : Component
	{
		foreach(T lFound in UICanvasHandler.Instance.GetComponentsInChildren<T>())
			if(lFound.name == pName)
				return lFound;
		return null;
	}

	// A click on the button NAME when it can be seen.
	public bool Tap(string pName)
	{
		// A button whose Image is not Visible counts as absent: nothing is clicked and false is
		// returned, but the frame still runs.
		Button lButton = Find<Button>(pName);
		if(lButton != null && !Visible(lButton.GetComponent<Image>()))
			lButton = null;
		if(lButton != null)
			lButton.onClick.Invoke();
		Frames(1);
		return lButton != null;
	}

	public bool Slide(string pName, float pfValue)
	{
		Slider lSlider = Find<Slider>(pName);
		if(lSlider != null)
			lSlider.value = pfValue;
		Frames(1);
		return lSlider != null;
	}

	public void Answer(bool pbYes)
	{
		AndroidNativeDialogue.Answer(pbYes);
		Frames(1);
	}

	public void SendToBackground(bool pbPause)
	{
		Engine.SendApplicationPause(pbPause);
		Frames(1);
	}

	public void End()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The first word picks the command, the second is its argument, the third its number, so "hold
	/// right 20" holds right 20 frames and "slide Volume 0.25" parses with the invariant culture;
	/// an empty reply means success.
	/// </summary>
	public string Execute(string pLine)
	{
		string[] lWords = pLine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(lWords.Length == 0)
			return "";
		string lArg = lWords.Length > 1 ? lWords[1] : "";
		string lNumber = lWords.Length > 2 ? lWords[2] : "";
		bool lbOk = true;
		switch(lWords[0])
		{
			case "frames": if(!int.TryParse(lArg, out int liFrames)) return "frames needs a number"; Frames(liFrames); break;
			case "tap": lbOk = Tap(lArg); break;
			case "key": if(!Enum.TryParse(lArg, true, out KeyCode leKey)) return "no such key: " + lArg; Key(leKey); break;
			case "hold": if(!int.TryParse(lNumber, out int liHold)) return "hold needs left or right and a number"; Hold(lArg == "right", liHold); break;
			case "slide": if(!float.TryParse(lNumber, NumberStyles.Float, CultureInfo.InvariantCulture, out float lfValue)) return "slide needs a name and a number"; lbOk = Slide(lArg, lfValue); break;
			case "answer": Answer(lArg == "yes"); break;
			case "pause": SendToBackground(true); break;
			case "resume": SendToBackground(false); break;
			case "show": return Show();
			case "quit": Application.Quit(); break;
			default: return "unknown command: " + lWords[0];
		}
		// lbOk turns false only through tap or slide, when the named control was missing or
		// hidden.
		return lbOk ? "" : "not shown: " + lArg;
	}

	/// <summary>
	/// Hidden when any transform from the graphic up to the root has an x scale of exactly zero;
	/// otherwise visible only if alpha is above zero.
	/// </summary>
	static bool Visible(Graphic pGraphic)
	{
		for(Transform lTransform = pGraphic.transform; lTransform != null; lTransform = lTransform.parent)
			if(lTransform.localScale.x == 0f)
				return false;
		return pGraphic.color.a > 0f;
	}

	/// <summary>
	/// For each active screen under the canvas, lists its visible non-empty texts outside buttons,
	/// partly filled images, scroll positions and visible buttons; then the jet and active pick-ups
	/// ahead of it in z; then coins, scores, states and audio.
	/// </summary>
	public string Show()
	{
		StringBuilder lOut = new StringBuilder();
		foreach(Transform lScreen in UICanvasHandler.Instance.transform)
		{
			if(!lScreen.gameObject.activeSelf)
				continue;
			lOut.Append("[" + lScreen.name + "]");
			foreach(Text lText in lScreen.GetComponentsInChildren<Text>())
				if(lText.GetComponentInParent<Button>() == null && lText.text != "" && Visible(lText))
					lOut.Append(" " + lText.name + "=\"" + lText.text.Replace("\n", " ") + "\"");
			foreach(Image lImage in lScreen.GetComponentsInChildren<Image>())
				if(lImage.fillAmount < 1f && Visible(lImage))
					lOut.Append(" " + lImage.name + "=" + lImage.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
			foreach(ScrollRect lScroll in lScreen.GetComponentsInChildren<ScrollRect>())
				lOut.Append(string.Format(CultureInfo.InvariantCulture, " {0} scrolled {1:0.0}", lScroll.name, lScroll.content.localPosition.y));
			lOut.Append("\n  buttons:");
			foreach(Button lButton in lScreen.GetComponentsInChildren<Button>())
			{
				if(!Visible(lButton.GetComponent<Image>()))
					continue;
				Text lLabel = lButton.GetComponentInChildren<Text>();
				// The label goes in brackets only when it differs from the name, e.g. button Play
				// labelled PLAY prints Play(PLAY).
				lOut.Append(" " + lButton.name + (lLabel != null && lLabel.text != lButton.name ? "(" + lLabel.text + ")" : ""));
			}
			lOut.Append("\n");
		}
		GameObject lPlayer = GameObject.Find("Player");
		if(lPlayer != null)
		{
			lOut.Append(string.Format(CultureInfo.InvariantCulture, "jet at x={0:0.0} z={1:0.0}; ahead:", lPlayer.transform.position.x, lPlayer.transform.position.z));
			foreach(CPoolObject lObject in lPlayer.transform.parent.GetComponentsInChildren<CPoolObject>())
				if(lObject.State == ePoolObjectState.Active && lObject.transform.position.z > lPlayer.transform.position.z)
					lOut.Append(string.Format(CultureInfo.InvariantCulture, " {0}({1:0},{2:0})", lObject.GetComponent<Collection>() != null ? lObject.GetComponent<Collection>()._eCollectionType.ToString().Substring(11) : lObject.name,
						lObject.transform.position.x, lObject.transform.position.z));
			lOut.Append("\n");
		}
		AudioSource lMusic = CMusicPlayer.Instance.GetComponent<AudioSource>();
		// The best score is stored as a float and printed truncated; the score reads 0 while no
		// score handler is registered.
		lOut.Append(string.Format(CultureInfo.InvariantCulture, "coins {0}, best {1}, score {2}, game {3}, jet {4}, music {5} {6} volume {7:0.00}{8}",
			PlayerPrefs.GetInt("Coins"), (int)PlayerPrefs.GetFloat("HighScore"), CRegister._ScoreHandler == null ? 0 : (int)CRegister._ScoreHandler.Score,
			GameVariable._eGameState, GameVariable._eJetState, lMusic.clip == null ? "none" : lMusic.clip.name,
			lMusic.isPlaying ? "playing" : "stopped", lMusic.volume, lMusic.mute ? " muted" : "") + (CEffectsPlayer.Instance.Mute ? ", sound muted" : ""));
		return lOut.ToString();
	}
}
