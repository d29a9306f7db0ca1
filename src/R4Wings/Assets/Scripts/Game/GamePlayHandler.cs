/*
 * Holds scene references to the gameplay handlers. In Awake it passes itself to the player, camera
 * and collection handlers so they can reach each other.
 */
using UnityEngine;

public interface GamePlayInterface
{
	void Initialize(GamePlayHandler handler);
}

public class GamePlayHandler : MonoBehaviour
{	
	public PlayerHandler _PlayerHandler;
	public CameraHandler _CameraHandler;
	public CollectionHandler _CollectionHandler;
	public PathManager _PathManager;
	// Use this for initialization
	void Awake()
	{
		_PlayerHandler.Initialize(this);
		_CameraHandler.Initialize(this);
		_CollectionHandler.Initialize(this);
	}
	
	void Start ()
	{
	}
}
