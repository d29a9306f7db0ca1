/*
 * Wraps Unity's Social API for sign-in, score reporting and the leaderboard, and adds native
 * sharing and a rate prompt. One lazily created instance serves every caller. All lasting state
 * lives in PlayerPrefs under keys from Common, so the rate counter and the completed flag survive
 * restarts.
 */
using System;
using UnityEngine;

public class CSocialHandler
{
	private static CSocialHandler mInstance;

	public static CSocialHandler Instance
	{
		get
		{
			if(mInstance == null)
				mInstance = new CSocialHandler();
			return mInstance;
		}
	}

	public void Initialize()
	{
		// Authenticate is skipped when a user is already signed in.
		if(Social.localUser.authenticated)	return;
		Social.localUser.Authenticate(OnSignedIn);
	}

	public void ReportScore(long plScore, string pLeaderboardId, Action<bool> pDone)
	{
		Social.ReportScore(plScore, pLeaderboardId, pbSuccess =>
		{
			Debug.Log("Score " + plScore + " reported: " + pbSuccess);
			if(pDone != null)
				pDone(pbSuccess);
		});
	}

	public void ShowLeaderboardUI()
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
			return;
		}
		// Signs in first; the leaderboard opens only if sign-in succeeds.
		Social.localUser.Authenticate(pbSuccess =>
		{
			OnSignedIn(pbSuccess);
			if(pbSuccess)
				Social.ShowLeaderboardUI();
		});
	}

	public void DoShare()
	{
		NativeShare.Share(Common.ShareGameTitle, Common.ShareGameMessage);
	}

	public void CheckRatePopUp()
	{
		if(PlayerPrefs.GetInt(Common.RateGameCompleted, 0) == 1)	return;

		// The counter rises by one per call. With the default limit of 3, calls one and two store
		// 1 and 2, and call three shows the dialog and stores 0. Once RateGameCompleted is 1, the
		// method returns at once.
		int liCount = PlayerPrefs.GetInt(Common.RateWaitCount, 0) + 1;
		if(liCount >= PlayerPrefs.GetInt(Common.MaxRateWaitCount, 3))
		{
			liCount = 0;

			AndroidNativeDialogueData lData = new AndroidNativeDialogueData();
			lData._Title = Common.RateGameTitle;
			lData._Message = Common.RateGameMessage;
			lData._ButtonPositive = "YES";
			lData._ButtonNegative = "LATER";
			lData._PositiveResponse = OnRateYes;
			lData._NegativeResponse = OnRateLater;
			AndroidNativeDialogue.CreateNewDialogue(lData);
		}
		PlayerPrefs.SetInt(Common.RateWaitCount, liCount);
		PlayerPrefs.Save();
	}

	private void OnSignedIn(bool pbSuccess)
	{
		Debug.Log("Sign in " + (pbSuccess ? "succeeded" : "failed"));
	}

	private void OnRateYes()
	{
		Application.OpenURL(Common.RateGameLink);
		// Setting this flag stops every later prompt.
		PlayerPrefs.SetInt(Common.RateGameCompleted, 1);
		PlayerPrefs.Save();
	}

	private void OnRateLater()
	{
	}
}
