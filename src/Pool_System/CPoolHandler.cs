/*
 * Base pool that keeps free and used lists of CPoolObject; subclasses fill it through AddNewObject
 * in LoadPool. GetPooledObject moves an object from free to used and marks it InActive, and the
 * object's Free state calls ReleasePoolObject to move it back. Optional growth adds objects on
 * demand, and optional shrinking destroys the newest surplus ones.
 */
using UnityEngine;
using System.Collections.Generic; 

public class CPoolHandler : MonoBehaviour
{
	public Vector3 _OffScreenHoldingArea = new Vector3(0,0,0);
	public int _PoolCapacity = 10;
	public string _PoolPrefix = "Lst";
	
	public bool _LocalHoldingArea;
	public bool _ExpandIfRequired;
	public bool _ContractIfRequired;

	protected int miInitialCapacity ;
	protected int miIsExcessCount ;
	protected int miMaxPoolObject ;
	
	public float _PercentageAvailable = 1.0f;
	
	protected List<CPoolObject> mFreePoolObjectList = new List<CPoolObject>();
	protected List<CPoolObject> mUsedPoolObjectList = new List<CPoolObject>();
	
	// Use this for initialization
	protected virtual void LoadPool()
	{
		
	}
	
	public virtual CPoolObject GetPooledObject()
	{
		CPoolObject Obj = null;			
			
		if(mFreePoolObjectList.Count > 0)
		{		
			Obj = mFreePoolObjectList[0];
			mUsedPoolObjectList.Add(Obj);
			mFreePoolObjectList.Remove(Obj);
			Obj.State = ePoolObjectState.InActive;
			_PercentageAvailable = (float)mFreePoolObjectList.Count / _PoolCapacity;
		}
		else
		{
			if(_ExpandIfRequired)
			{
				// AddNewObject puts the new object on the free list, so it is removed again at
				// once and counted as in use.
				Obj = AddNewObject();
				_PoolCapacity++;
				mUsedPoolObjectList.Add(Obj);
				mFreePoolObjectList.Remove(Obj);
				Obj.State = ePoolObjectState.InActive;
			}
			_PercentageAvailable = (float)mFreePoolObjectList.Count / _PoolCapacity;
		}

		return Obj;
	}
	
	
	public virtual void ReleasePoolObject(CPoolObject pObject)
	{
			mFreePoolObjectList.Add(pObject);		

			mUsedPoolObjectList.Remove(pObject);			
		
		if(!_LocalHoldingArea)
			pObject.transform.position = _OffScreenHoldingArea;
		else
			pObject.transform.localPosition = _OffScreenHoldingArea;
		
		_PercentageAvailable = (float)mFreePoolObjectList.Count / _PoolCapacity;
		
		if(_ContractIfRequired)
		{
			// Shrinking counts releases made while free objects exceed the initial capacity; from
			// the fourth such release on, only the object with the highest _PoolIndex is
			// destroyed.
			if(mFreePoolObjectList.Count > miInitialCapacity)
			{
				miIsExcessCount ++;
				
				if(miIsExcessCount > 3 && pObject._PoolIndex == miMaxPoolObject)
				{
					mFreePoolObjectList.Remove(pObject);		
					
					Destroy(pObject.gameObject);
					miMaxPoolObject --;
					--_PoolCapacity;
					miIsExcessCount = 0;
				}
			}
			else
			{
				if(miIsExcessCount>0)
					miIsExcessCount  = 0;
			}
		}
	}
	
	
	protected virtual CPoolObject AddNewObject()
	{
		return null;
	}
}
