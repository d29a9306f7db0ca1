/*
 * Pops the panel up to full size at 0.2 s, shrinks it to nothing from 1 s over 0.9 s, and destroys
 * the screen at 2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPopUp : GUIItemsManager {
	public GameObject _goPanel;
	public Text _InfoText;

	// Use this for initialization
	void Start () {
		Init();
		iTween.ScaleTo(_goPanel.gameObject, iTween.Hash("x",1,"y",1,"z",1,"time",0.2f,"delay",0.2f,"easetype",iTween.EaseType.easeInBounce));
		iTween.ScaleTo(_goPanel.gameObject, iTween.Hash("x",0,"y",0,"z",0,"time",0.9f,"delay",1f));
		Invoke("DestroyScreen",2f);
	}
	
	void DestroyScreen()
	{
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);	
	}
}
