/*
 * One track section. On Awake it picks one of its placeholder sets at random and fills it with
 * pooled objects. When destroyed, it frees them and destroys its obstacle container.
 * NextPathComponent links it to the section built after it.
 */
using UnityEngine;
using System.Collections.Generic;

#region Path Component

public class PathComponent : MonoBehaviour
{
	/*
	 * Places holders to query from and populate arry
	 * 
	 * Obstacles will be populated
	 * 
	 * View points will be populated
	 **/
	
	public PlaceHolderSet[] _PlaceHolderSet;
	public GameObject _ObstacleContainer;
	
	[HideInInspector]
	public List<CPoolObject> _PooledObjectList = new List<CPoolObject>(); //Free all the objects, on pathcomponent deat
	
	PathComponent mNextPathComponent;
	
	PlaceHolderSet _CurrentPlaceHolderSet;
	
	void Awake()
	{
		// With no sets, the section stays empty and _CurrentPlaceHolderSet remains null, which
		// DisableAllObstacles checks for.
		if(_PlaceHolderSet.Length > 0)
		{
			int index = Random.Range(0, _PlaceHolderSet.Length);
			
			_CurrentPlaceHolderSet = _PlaceHolderSet[index];
			
			_CurrentPlaceHolderSet.PopulateObjects(this);
		}
	}
	
	public PathComponent NextPathComponent
	{
		get
		{
			return mNextPathComponent;
		}
		
		set
		{
			mNextPathComponent = value;
		}
	}
	
	public void RemoveDependancies()
	{
		foreach(CPoolObject lPoolObject in _PooledObjectList)
		{
			// Clearing the list afterwards keeps a second call from freeing the same objects
			// again.
			lPoolObject.State = ePoolObjectState.Free;
		}
		_PooledObjectList.Clear();
	}
	
	public void DisableAllObstacles()
	{
		if(_CurrentPlaceHolderSet != null)
			_CurrentPlaceHolderSet.ClearPooledObjects();
		if(_ObstacleContainer != null)
			GameObject.Destroy(_ObstacleContainer);
	}
	
	void OnDestroy()
	{
		DisableAllObstacles();
	}
}
#endregion
