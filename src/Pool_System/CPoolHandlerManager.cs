using UnityEngine;
using System.Collections;

/// <summary>
/// Lazily created registry mapping GameObject names to pool handlers.
/// </summary>
public class CPoolHandlerManager
{
	private static CPoolHandlerManager mInstance = null;
	Hashtable mPoolManagerTable= new Hashtable();
	
	public static CPoolHandlerManager Instance {
		get {
			if (mInstance == null)
			{
				mInstance = new CPoolHandlerManager();
			}
			return mInstance;
		}
	}
	
	public bool AddPoolHandler(string pPoolHandlerName , CPoolHandler pPoolHandler)
	{		
		if(pPoolHandler == null || pPoolHandlerName == null)
		{
			Debug.Log("Pool Manager: AddPoolHandler failed due to no handler or handler name specified.");
			return false;
		}
		
		//------Check whether mPoolManagerTable already contains pPoolHandlerName and if this is the case delete the old entry first
		if(mPoolManagerTable.Contains(pPoolHandlerName))		
		{
			mPoolManagerTable.Remove(pPoolHandlerName);
		}
		//--- Add given pPoolHandlerName and pPoolHandler as a new entry to mPoolManagerTable
		mPoolManagerTable.Add(pPoolHandlerName , pPoolHandler);			
		
		return true;
	}
	
	public CPoolHandler GetHandler(string pPoolHandlerName)
	{
		CPoolHandler PoolHander = null;
		
		// Unknown names return null.
		if(mPoolManagerTable.ContainsKey(pPoolHandlerName))
		{
			PoolHander = mPoolManagerTable[pPoolHandlerName] as CPoolHandler;
		}
		
		return PoolHander;
	}
	
	/// <summary>
	/// Empties the table and drops the instance. The next Instance access creates a fresh, empty
	/// manager, and handlers registered earlier are no longer found.
	/// </summary>
	public void Clear()
	{
		if(mInstance != null)
		{
			mPoolManagerTable.Clear();
			mInstance = null;
		}
	}
}
