/*
 * Forwards clicks on its Button to the nearest GUIItemsManager above it, looked up at the moment
 * of each click.
 */
using UnityEngine.UI;

public class GUIItemButton : GUIItem
{
	protected override void Awake()
	{
		base.Awake();
		Button lButton = GetComponent<Button>();
		if(lButton != null)
			lButton.onClick.AddListener(OnClick);
	}

	private void OnClick()
	{
		GUIItemsManager lScreen = GetComponentInParent<GUIItemsManager>();
		if(lScreen != null) lScreen.OnButtonCallBack(this);
	}
}
