/*
 * Pool filled with _PoolCapacity objects drawn from several prefabs in turn, with checkout,
 * release, growth and shrinking inherited from CPoolHandler. With capacity 5 and prefabs A and B
 * it creates A, B, A, B, A.
 */
using UnityEngine;

public class CHetroPoolHandler : CPoolHandler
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

		for(int i = 0; i < _PoolCapacity ; i ++)
		{
			AddNewObject();
		}
	}	
	
	 protected override CPoolObject AddNewObject()
	{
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
		PObject._PoolIndex = miMaxPoolObject;		
		PObject.Handler  = this;
		
		mFreePoolObjectList.Add(PObject);
		
		mIndex ++;
		return PObject;
	}

	void OnDestroy()
	{
		// Destroying this handler empties the whole manager, including other pools' registrations.
		CPoolHandlerManager.Instance.Clear();
	}
}
