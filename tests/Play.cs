using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host on a fresh PlayerPrefs file, and captures what it prints.
public abstract class Play : IDisposable
{
	/// <summary>
	/// A separate prefs file per test, so saved coins and unlocks never carry over; Dispose deletes
	/// it.
	/// </summary>
	protected readonly string mPrefs = Path.Combine(Path.GetTempPath(), "r4wings-test-" + Guid.NewGuid().ToString("N") + ".prefs");
	protected readonly StringWriter mOutput = new StringWriter();
	/// <summary>
	/// Kept before the redirect so Dispose can put the console back.
	/// </summary>
	readonly TextWriter mConsole = Console.Out;
	protected Game mGame;

	protected Play()
	{
		Console.SetOut(mOutput);
		GoogleMobileAds.Common.AdSettings.Fill = true;
		AndroidNativeDialogue.Open = null;
		Start();
	}

	// Starts (or restarts) the game on the same PlayerPrefs file.
	protected void Start()
	{
		if(mGame != null)
			mGame.End();
		mGame = new Game(mPrefs);
	}

	// Runs frames until the condition holds; fails after pMax frames.
	protected void Until(Func<bool> pCondition, int pMax = 600)
	{
		// The condition is checked before each frame, so one already true costs no frames; at most
		// pMax frames run.
		for(int i = 0; !pCondition(); i++)
		{
			Assert.True(i < pMax, "condition not reached in " + pMax + " frames");
			mGame.Frames(1);
		}
	}

	protected GameObject Screen(string pName) { return UICanvasHandler.Instance.GetActiveCanvasByName(pName); }

	protected void ToMainMenu()
	{
		Until(() => Screen("MainMenu") != null);
		// Taps are ignored while a screen enters, so the menu gets time to settle.
		mGame.Frames(15);
	}

	protected void ToFlight()
	{
		ToMainMenu();
		mGame.Tap("Play");
		Until(() => Screen("GamePlayUI") != null && GameVariable._eJetState == eJetState.JET_STATE_FLYING);
	}

	public void Dispose()
	{
		Console.SetOut(mConsole);
		File.Delete(mPrefs);
	}
}
