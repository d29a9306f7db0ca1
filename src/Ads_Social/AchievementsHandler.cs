using System.Collections.Generic;
using UnityEngine;

public class AchievementsHandler
{
	private static AchievementsHandler mInstance;

	private List<AchievementObserver> mObservers = new List<AchievementObserver>();
	private bool mbLoaded;

	public static AchievementsHandler Instance
	{
		get
		{
			if(mInstance == null)
				mInstance = new AchievementsHandler();
			return mInstance;
		}
	}

	public void LoadData()
	{
		JSONObject lData = null;
		if(PlayerPrefs.HasKey(Common.AchievementData))
			lData = new JSONObject(PlayerPrefs.GetString(Common.AchievementData));

		if(lData == null || !lData.IsArray)
		{
#if UNITY_IOS
			TextAsset lAsset = Resources.Load<TextAsset>(Common.AchievementData_IOS);
#else
			TextAsset lAsset = Resources.Load<TextAsset>(Common.AchievementData_Android);
#endif
			if(lAsset == null)
			{
				Debug.Log("Achievement definitions not found");
				return;
			}
			lData = new JSONObject(lAsset.text);
		}

		mObservers.Clear();
		for(int i = 0; i < lData.Count; i++)
			mObservers.Add(new AchievementObserver(lData[i]));
		mbLoaded = true;
	}

	public void OnAchievementUpdate(string pTag, int piCount)
	{
		for(int i = 0; i < mObservers.Count; i++)
			mObservers[i].UpdateAchievement(pTag, piCount);
	}

	public void CheckAllAchievementsComplete()
	{
		for(int i = 0; i < mObservers.Count; i++)
			mObservers[i].IsCompleted();
	}

	public void CheckAndUnlockAchievement(string pName)
	{
		if(PlayerPrefs.GetInt(pName, 0) == 1)	return;

		PlayerPrefs.SetInt(pName, 1);
		PlayerPrefs.Save();

		string lId = GetAchievementId(pName);
		if(lId != null)
			Social.ReportProgress(lId, 100, null);

		UICanvasHandler.Instance.LoadScreen("ToastMessage", pScreen => pScreen.GetComponent<ToastMessage>().setInfoText(pName), true);
	}

	public void SaveAchievements()
	{
		if(!mbLoaded)	return;

		JSONObject lData = new JSONObject(JSONObject.Type.ARRAY);
		for(int i = 0; i < mObservers.Count; i++)
			lData.Add(mObservers[i].getAchievementData());
		PlayerPrefs.SetString(Common.AchievementData, lData.ToString());
		PlayerPrefs.Save();
	}

	private string GetAchievementId(string pName)
	{
		for(int i = 0; i < mObservers.Count; i++)
		{
			if(mObservers[i].getAchievementName() == pName)
			{
				JSONObject lId = mObservers[i].getAchievementData().GetField("AchievementId");
				return lId == null ? null : lId.str;
			}
		}
		return null;
	}
}
