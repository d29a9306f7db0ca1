/*
 * At start, creates one instance of the _GamePlayHandler prefab, first destroying any instance it
 * created before, so only one exists.
 */
using UnityEngine;

public class GameHandler : MonoBehaviour
{	
	public GameObject _GamePlayHandler;
	
	GameObject mGOGamePlayHandler;
	
	// Use this for initialization
	void Start ()
	{
		LoadGamePlay();
	}
	
	void LoadGamePlay()
	{
		UnLoadGamePlay();
		mGOGamePlayHandler = GameObject.Instantiate(_GamePlayHandler);
	}
	
	void UnLoadGamePlay()
	{
		if(mGOGamePlayHandler != null)
			GameObject.Destroy(mGOGamePlayHandler);
	}
}
