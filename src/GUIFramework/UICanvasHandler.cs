/*
 * Keeps one persistent root object that holds screen prefabs loaded from Resources/Screens and
 * routes the back key to them. Screens are children named after their prefab, and their order
 * among siblings is their stacking order, with the last child on top. Lookups and the Escape key
 * scan from the last child down, so the topmost active screen wins.
 */
using UnityEngine;

public class UICanvasHandler : MonoBehaviour
{
	private static UICanvasHandler mInstance;

	public static UICanvasHandler Instance
	{
		get
		{
			// Created on first use when no handler has registered itself yet.
			if(mInstance == null)
			{
				GameObject lObject = new GameObject("UICanvasHandler");
				DontDestroyOnLoad(lObject);
				mInstance = lObject.AddComponent<UICanvasHandler>();
			}
			return mInstance;
		}
	}

	void Awake()
	{
		// A second handler leaves the first in place, and its Update then ignores input.
		if(mInstance != null && mInstance != this) return;
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LoadScreen(string pName, System.Action<GameObject> pOnLoaded = null, bool pbOnTop = false)
	{
		GameObject lPrefab = Resources.Load<GameObject>("Screens/" + pName);
		if(lPrefab == null)
		{
			Debug.Log("UICanvasHandler: no screen " + pName);
			return;
		}

		GameObject lScreen = Instantiate(lPrefab);
		lScreen.name = pName;
		lScreen.transform.SetParent(transform);
		if(pbOnTop)
			lScreen.transform.SetAsLastSibling();
		else
			lScreen.transform.SetAsFirstSibling();

		if(pOnLoaded != null) pOnLoaded(lScreen);
	}

	public GameObject GetActiveCanvasByName(string pName)
	{
		for(int i = transform.childCount - 1; i >= 0; i--)
		{
			GameObject lScreen = transform.GetChild(i).gameObject;
			if(lScreen.name == pName && lScreen.activeSelf) return lScreen;
		}
		return null;
	}

	public void CloseScreen(string pName, System.Action pDone)
	{
		GameObject lScreen = GetActiveCanvasByName(pName);
		GUIItemsManager lManager = lScreen != null ? lScreen.GetComponent<GUIItemsManager>() : null;
		// With no such active screen, or no manager on it, pDone is never called.
		if(lManager != null) lManager.BeginExitAnimation(pDone);
	}

	public void DestroyScreen(GameObject pScreen)
	{
		if(pScreen == null) return;
		pScreen.SetActive(false);
		Destroy(pScreen);
	}

	void Update()
	{
		if(mInstance != this || !Input.GetKeyDown(KeyCode.Escape)) return;
		for(int i = transform.childCount - 1; i >= 0; i--)
		{
			GameObject lScreen = transform.GetChild(i).gameObject;
			if(!lScreen.activeSelf) continue;
			GUIItemsManager lManager = lScreen.GetComponent<GUIItemsManager>();
			if(lManager == null) continue;
			lManager.OnBackButton();
			return;
		}
	}
}
