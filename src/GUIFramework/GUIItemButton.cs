using UnityEngine.UI;

public class GUIItemButton : GUIItem
{
	private bool mbListening;

	protected override void Awake()
	{
		base.Awake();
		Button lButton = GetComponent<Button>();
		if(lButton == null || mbListening) return;
		lButton.onClick.AddListener(OnClick);
		mbListening = true;
	}

	private void OnClick()
	{
		GUIItemsManager lScreen = GetComponentInParent<GUIItemsManager>();
		if(lScreen != null) lScreen.OnButtonCallBack(this);
	}
}
