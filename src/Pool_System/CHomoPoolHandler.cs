/*
 * Pool of _PoolCapacity copies of a single prefab, using CPoolHandler's checkout and release.
 */
using UnityEngine;

public class CHomoPoolHandler : CPoolHandler
{
	public GameObject _PoolObjectPrefab;

	void Awake()
	{
		LoadPool();
	}
	// Use this for initialization
	protected override void LoadPool ()
	{
		miInitialCapacity = _PoolCapacity;

        // Registration happens before the prefab check, so a rejected prefab still leaves an empty
        // handler that can be found by name.
        CPoolHandlerManager.Instance.AddPoolHandler(this.gameObject.name, this);
		
		CPoolObject PrefabObj = _PoolObjectPrefab.GetComponent<CPoolObject>();
		
		// A prefab without a CPoolObject component stops loading here, leaving zero objects in the
		// pool.
		if(PrefabObj == null)
		{
			Debug.Log("PoolObject is not supported: "+ gameObject.name);
			return;
		}
		
		for(int i = 0; i < _PoolCapacity ; i ++)
		{
			AddNewObject();
		}
	}	
	
	
	 protected override CPoolObject AddNewObject()
	{
			GameObject PoolObj = Instantiate(_PoolObjectPrefab , _OffScreenHoldingArea , _PoolObjectPrefab.transform.rotation);
			PoolObj.name = _PoolPrefix + "_" + miMaxPoolObject;
			PoolObj.transform.parent  = this.transform;
		
		    if(!_LocalHoldingArea)
		    	PoolObj.transform.position = _OffScreenHoldingArea;
		    else
		    	PoolObj.transform.localPosition = _OffScreenHoldingArea;
            miMaxPoolObject ++;		

            CPoolObject PObject = PoolObj.GetComponent<CPoolObject>();
            // The counter is incremented first, so _PoolIndex starts at 1 and equals
            // miMaxPoolObject for the newest object.
            PObject._PoolIndex = miMaxPoolObject;
            PObject.Handler = this;

            mFreePoolObjectList.Add(PObject);
			
		return PObject;
	}
}
