/*
 * Shows a toast: the background slides in on start and slides out as soon as the entry animation
 * completes, then the screen destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastMessage : GUIItemsManager {
	public GUIItemImage _ToastBg;
	public Text _InfoText;
	// Use this for initialization
	void Start () {
		Init();
		_ToastBg.BeginEntryAnimation();
	}

	 public override void OnEntryAnimationCompleted()
    {
        _ToastBg.BeginExitAnimation(OnScreenClosed);
    }

	public void setInfoText(string pText)
	{
		_InfoText.text = pText;
	}

	void OnScreenClosed(){
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);
	}
	
}
