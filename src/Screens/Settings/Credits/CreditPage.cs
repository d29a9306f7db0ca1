/*
 * Credits screen that scrolls its content continuously and opens social pages from buttons. Both
 * the BackButton item and OnBackButton close it and return to Settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditPage : GUIItemsManager {	

	public ScrollRect _ScrollRect;
	public Vector2 _Velocity;
	string ScreenName;
	
	// Use this for initialization
	void Start ()
    {
        Init();
    }
	
	void FixedUpdate() 
	{		
		// Writing the velocity every physics step keeps the scroll at a constant speed instead of
		// letting ScrollRect's inertia slow it.
		_ScrollRect.velocity = _Velocity;
	}
		
	public override void OnButtonCallBack(GUIItem item)
	{
        if (mbIsAnimating)
            return;
        string lsItemName = item.name;
        Debug.Log("Button Pressed: " + lsItemName);
        switch (lsItemName)
        {
            case "BackButton":
                CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
                // ScreenName must be set before CloseScreen, because OnScreenClosed reads it to
                // pick the next screen.
                ScreenName = "Settings";
                UICanvasHandler.Instance.CloseScreen(gameObject.name, OnScreenClosed);
                break;
            case "FBButton":
                CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
			    // Each social button only plays the click sound and opens a page; the screen stays
			    // open.
			    Application.OpenURL("https://www.facebook.com/examplestudio/");
                break;
            case "TwitterButton":
                CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
			    Application.OpenURL("https://twitter.com/examplestudio");
                break;
			case "YouTube":
                CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
			    Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID");
                break;
        }
	}

    void OnScreenClosed()
    {
        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen(ScreenName);
    }
	
    public override void OnBackButton()
    {
        if (mbIsAnimating)
            return;
            CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
            ScreenName = "Settings";
            UICanvasHandler.Instance.CloseScreen(gameObject.name, OnScreenClosed);
    }
}
