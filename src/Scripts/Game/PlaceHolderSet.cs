/*
 * Fills one section with pooled objects. PopulateObjects gathers the PlaceHolder components on
 * direct children, asks the pool handler named after each placeholder's type for an object, places
 * it at that spot, and keeps every placed object in a list. ClearPooledObjects marks those objects
 * free and empties both lists. PathComponent calls PopulateObjects from Awake and
 * ClearPooledObjects when disabling obstacles.
 */
using UnityEngine;
using System.Collections.Generic;

#region PlaceHolderSet

public class PlaceHolderSet : MonoBehaviour
{
	public int _Difficulty;
	
	PathComponent mPathComponent;
	
	List<PlaceHolder> mPlaceHolders = new List<PlaceHolder>();
	List<CPoolObject> mPooledObjectList = new List<CPoolObject>();
	
	public void PopulateObjects(PathComponent pPathComponent)
	{
		mPathComponent = pPathComponent;
		// Iterating a Transform visits only direct children, so placeholders nested deeper are not
		// found.
		foreach(Transform child in transform)
		{
			PlaceHolder placeHolder = child.GetComponent<PlaceHolder>();
			
			if(placeHolder != null)
			{
				mPlaceHolders.Add(placeHolder);
			}
		}
		
		foreach(PlaceHolder placeHolder in mPlaceHolders)
		{
			switch(placeHolder._Type)
			{
				
				case ePlaceHolderObjectType.Obstacle_Triangle:
					PlacePooledObjectAtPosition(placeHolder.transform.position, placeHolder._RotationOffset, "Obstacle_Triangle", true);
					break;
					
				case ePlaceHolderObjectType.Obstacle_1:
					PlacePooledObjectAtPosition(placeHolder.transform.position, placeHolder._RotationOffset, "Obstacle_1", true);
					break;
					
				case ePlaceHolderObjectType.Obstacle_2:
					PlacePooledObjectAtPosition(placeHolder.transform.position, placeHolder._RotationOffset, "Obstacle_2", true);
					break;
				case ePlaceHolderObjectType.Obstacle_3:
					PlacePooledObjectAtPosition(placeHolder.transform.position, placeHolder._RotationOffset, "Obstacle_3", true);
					break;
					
				case ePlaceHolderObjectType.Obstacle_4:
					PlacePooledObjectAtPosition(placeHolder.transform.position, placeHolder._RotationOffset, "Obstacle_4", true);
					break;
					
				case ePlaceHolderObjectType.Obstacle_5:
					PlacePooledObjectAtPosition(placeHolder.transform.position, placeHolder._RotationOffset, "Obstacle_5", true);
					break;
					
				case ePlaceHolderObjectType.Obstacle_6:
					PlacePooledObjectAtPosition(placeHolder.transform.position, placeHolder._RotationOffset, "Obstacle_6", true);
					break;
					
				case ePlaceHolderObjectType.Obstacle_7:
					PlacePooledObjectAtPosition(placeHolder.transform.position, placeHolder._RotationOffset, "Obstacle_7", true);
					break;
					
				case ePlaceHolderObjectType.Platform:
					PlacePooledObjectAtPosition(placeHolder.transform.position, placeHolder._RotationOffset, "Platform", true);
					break;
					
				case ePlaceHolderObjectType.Coin:
					// Coins come from the handler named CoinPool; every other type uses its enum
					// name as the handler name.
					PlacePooledObjectAtPosition(placeHolder.transform.position, placeHolder._RotationOffset, "CoinPool", true);
					break;
			}
		}
	}
	
	void PlacePooledObjectAtPosition(Vector3 pPos, Vector3 pRotOffset, string pPoolHandlerName, bool pStatic)
	{
		CPoolHandler lPoolHandler = CPoolHandlerManager.Instance.GetHandler(pPoolHandlerName);
		CPoolObject lPoolObject = lPoolHandler.GetPooledObject();
		// When the pool has no object to give, that placeholder is left empty.
		if(lPoolObject != null)
		{
			lPoolObject.transform.position = pPos;
			// The offset is added to the object's current local rotation rather than replacing it.
			lPoolObject.transform.localEulerAngles += pRotOffset;
			lPoolObject.State = ePoolObjectState.Active;
			
			// Every call passes true, so each placed object is tracked for later freeing.
			if(pStatic)
			{
				mPooledObjectList.Add(lPoolObject);
			}
		}		
	}
	
	//disable all array

	public void ClearPooledObjects()
	{
		foreach(CPoolObject lPoolObject in mPooledObjectList)
		{
			lPoolObject.State = ePoolObjectState.Free;
		}
		mPooledObjectList.Clear();
		// Clearing the placeholders as well lets a later PopulateObjects start from an empty list.
		mPlaceHolders.Clear();
	}
}

#endregion
