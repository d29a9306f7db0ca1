/*
 * Object pool that builds one instance per prefab in the list and hands out a randomly chosen free
 * one, but only while no object is checked out. It registers itself with CPoolHandlerManager under
 * its GameObject name in Awake, so lookups by that name work only after Awake. Released objects go
 * back on the free list and are parked at the holding area.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCollectionPoolHandler : CPoolHandler
{
	public GameObject[] _PoolObjectPrefabs;

	int mIndex ;

	void Awake()
	{
		LoadPool();
	}
	// Use this for initialization
	protected override void LoadPool ()
	{
		miInitialCapacity = _PoolCapacity;

		CPoolHandlerManager.Instance.AddPoolHandler(gameObject.name , this);

		for(int i = 0; i < _PoolObjectPrefabs.Length ; i ++)
		{
			AddNewObject();
		}		
	}	
	
	
	 protected override CPoolObject AddNewObject()
	{
		// mIndex walks the prefab array round robin; with three prefabs, successive calls use 0,
		// 1, 2, then wrap to 0.
		mIndex = mIndex % _PoolObjectPrefabs.Length;
		
		GameObject PoolObj = Instantiate(_PoolObjectPrefabs[mIndex] , _OffScreenHoldingArea , _PoolObjectPrefabs[mIndex].transform.rotation);
		PoolObj.name = _PoolPrefix + "_" + miMaxPoolObject;
		PoolObj.transform.parent  = this.transform;
		
		if(!_LocalHoldingArea)
			PoolObj.transform.position = _OffScreenHoldingArea;
		else
			PoolObj.transform.localPosition = _OffScreenHoldingArea;
		
		miMaxPoolObject ++;		
		
		CPoolObject PObject = PoolObj.GetComponent<CPoolObject>();
		// The counter is bumped before this assignment, so the object named with suffix 0 gets
		// _PoolIndex 1.
		PObject._PoolIndex = miMaxPoolObject;		
		PObject.Handler  = this;
		
		mFreePoolObjectList.Add(PObject);
		
		mIndex ++;
		return PObject;
	}
	
	
	public override CPoolObject GetPooledObject()
	{
		CPoolObject Obj = null;					
				
		// Only one object can be out at a time; while any is in use this returns null.
		if(mUsedPoolObjectList.Count <= 0)
		{		
			Obj = mFreePoolObjectList[UnityEngine.Random.Range(0,mFreePoolObjectList.Count)];
			mUsedPoolObjectList.Add(Obj);
			mFreePoolObjectList.Remove(Obj);
			Obj.State = ePoolObjectState.InActive;
			_PercentageAvailable = (float)mFreePoolObjectList.Count / _PoolCapacity;
		}
		return Obj;
	}
	
	
	public override void ReleasePoolObject(CPoolObject pObject)
	{
			mFreePoolObjectList.Add(pObject);
			mUsedPoolObjectList.Remove(pObject);
		
		if(!_LocalHoldingArea)
			pObject.transform.position = _OffScreenHoldingArea;
		else
			pObject.transform.localPosition = _OffScreenHoldingArea;
		
		_PercentageAvailable = (float)mFreePoolObjectList.Count / _PoolCapacity;
	}

	void OnDestroy()
	{
		// Clear drops every registered handler and resets the manager, so the next Instance call
		// builds an empty one.
		CPoolHandlerManager.Instance.Clear();
	}
}
