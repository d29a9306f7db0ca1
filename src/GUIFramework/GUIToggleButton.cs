/*
 * Cycles through _States and shows only the current one. The index is stored in PlayerPrefs under
 * the object's name, and an index out of range falls back to state 0.
 */
using UnityEngine;

public class GUIToggleButton : GUIItemButton
{
	public GameObject[] _States;

	private int miState;

	protected override void Awake()
	{
		base.Awake();
		miState = PlayerPrefs.GetInt(name, 0);
		ShowState();
	}

	public void onNextButton()
	{
		if(_States == null || _States.Length == 0) return;
		miState = (miState + 1) % _States.Length;
		PlayerPrefs.SetInt(name, miState);
		PlayerPrefs.Save();
		ShowState();
	}

	private void ShowState()
	{
		if(_States == null || _States.Length == 0) return;
		if(miState < 0 || miState >= _States.Length) miState = 0;
		for(int i = 0; i < _States.Length; i++)
		{
			if(_States[i] != null) _States[i].SetActive(i == miState);
		}
	}
}
