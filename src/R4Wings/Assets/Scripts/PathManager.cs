/*
 * Builds an endless track along z from section prefabs and keeps at most _AllowedTrackSections of
 * them alive in a ring of slots. Each frame, Update turns the target's z into a position index.
 * When that index passes the last generated one, GenerateNextSectionAtPositionIndex picks a prefab
 * according to the current PathType's generation mode. The WithPrefab method then places it, frees
 * and replaces the oldest slot, and links the new section after the previous one. Modes ending in
 * Once queue the type named by _NextPathName, which is switched in before the next section is
 * built.
 */
using UnityEngine;

public class PathManager : MonoBehaviour
{	
	public Vector3 _Offset = new Vector3(0, 0, 0);
	
	public float _PathObjectSize = 148.8f;
	
	public int _AllowedTrackSections = 3;
	
	public GameObject _DebugPath;
	
	public PathType[] _PathType;
	
	public Transform _TargetGameObject;
	
	PathType mCurPathType;
	PathType mNextPathType;
	
	GameObject[] _PathArray;
	
	public bool _TutorialOn = true;
	
	#region Cache Variables
	PathComponent mCurPathComponent;
	int[] mShuffleIndices;
	int miCurPositionIndex;
	int miPathSectionIndex;
	#endregion
	
	void Awake()
	{		
	}
	
	void Start ()
	{
		// Start seeds the first sections from the Tutorial type, and then Default takes over. A
		// type that a Once mode queued during the loop still applies at the next generation.
		_PathArray = new GameObject[_AllowedTrackSections];
		
		SetCurrentPathType("Tutorial");
		
		for(int i = 0; i < _AllowedTrackSections; i++)
		{
			GenerateNextSectionAtPositionIndex(i);
		}
		
		SetCurrentPathType("Default");
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if(_TargetGameObject == null)
			return;
		
		// Example with offset 0 and size 148.8: z 300 gives 2, and adding 2 gives 4. Only that
		// index is built, so any index skipped within one frame stays empty.
		int index = (int)((_TargetGameObject.transform.position.z - _Offset.z)/ _PathObjectSize) ;
		
		index += 2; //one for next, one for roaming
		
		if(index > miCurPositionIndex)
		{
			GenerateNextSectionAtPositionIndex(index);
		}
	}
	
	PathType GetPathSetType(string pPathTypeName)
	{
		PathType lPathType = null;
		for(int i = 0; i < _PathType.Length; i++)
		{
			if(_PathType[i]._PathTypeName == pPathTypeName)
			{
				lPathType = _PathType[i];
				break;
			}
		}
		return lPathType;
	}
	
	public void SetNextPathSetType(string pPathTypeName)
	{
		// If the name is not found, the pending type stays null and the current type keeps
		// generating.
		mNextPathType = GetPathSetType(pPathTypeName);
		
		if(mNextPathType == null)
		{
			Debug.Log("Next path type not found : " +pPathTypeName);
			return;
		}
		
		miPathSectionIndex = 0;
	}
	
	void GenerateNextSectionAtPositionIndexWithPrefab(int pPosIndex, GameObject tPrefab)
	{	
		miCurPositionIndex = pPosIndex;
		int index = miCurPositionIndex % _AllowedTrackSections;
		// The slot is (pos - 1) mod N. With N = 3, positions 0, 1, 2, 3 map to slots 2, 0, 1, 2,
		// so each new section replaces the one N positions behind it.
		index = ((index + _AllowedTrackSections) - 1) % _AllowedTrackSections;
		
		if(_PathArray[index] != null)
			GameObject.Destroy(_PathArray[index]);
		
		if(_DebugPath != null)
		{
			tPrefab = _DebugPath;
		}
		
		Vector3 lPosition = new Vector3(0, 0, _PathObjectSize) * miCurPositionIndex + _Offset;
		
		//keep x of target
		lPosition.x = _TargetGameObject.transform.position.x;
		
		GameObject go = GameObject.Instantiate(tPrefab, lPosition, tPrefab.transform.rotation);
		
		PathComponent lPreviousPathComponent;
		
		// Destroy takes effect at the end of the frame, so the outgoing section is still reachable
		// here and its pooled objects are freed before the slot is reused.
		if(_PathArray[index] != null)
		{
			lPreviousPathComponent = _PathArray[index].GetComponent<PathComponent>();
			lPreviousPathComponent.RemoveDependancies();
		}
		
		_PathArray[index] = go;
		
		PathComponent lCurrentPathComponent = go.GetComponent<PathComponent>();
		
		if(mCurPathComponent)
		{
			mCurPathComponent.NextPathComponent = lCurrentPathComponent;
		}
		
		mCurPathComponent = lCurrentPathComponent;
	}
	
	void GenerateNextSectionAtPositionIndex(int pPosIndex)
	{
		// A queued type replaces the current one before a prefab is chosen. SetCurrentPathType
		// also restarts the section index and reshuffles for the shuffle modes.
		if(mNextPathType != null)
		{
			SetCurrentPathType(mNextPathType._PathTypeName);
			mNextPathType = null;
		}
		
		int iPathIndex = 0;

		switch(mCurPathType._GenrationType)
		{
		case ePathSectionGenerationType.Generate_Random_Continious:
			iPathIndex = Random.Range(0, mCurPathType._Paths.Length);
			GenerateNextSectionAtPositionIndexWithPrefab(pPosIndex, mCurPathType._Paths[iPathIndex]);
			break;
			
		case ePathSectionGenerationType.Generate_Random_Once:
			iPathIndex = Random.Range(0, mCurPathType._Paths.Length);
			GenerateNextSectionAtPositionIndexWithPrefab(pPosIndex, mCurPathType._Paths[iPathIndex]);
			SetNextPathSetType(mCurPathType._NextPathName);
			break;
			
		case ePathSectionGenerationType.Generate_Sequential_Continious:
			iPathIndex = miPathSectionIndex;
			miPathSectionIndex++;
			// After the last path it wraps to the first, so with 3 paths the order is 0, 1, 2, 0.
			miPathSectionIndex %= mCurPathType._Paths.Length;
			GenerateNextSectionAtPositionIndexWithPrefab(pPosIndex, mCurPathType._Paths[iPathIndex]);
			break;
			
		case ePathSectionGenerationType.Generate_Sequential_Once:
			{
				iPathIndex = miPathSectionIndex;
				miPathSectionIndex++;
				GenerateNextSectionAtPositionIndexWithPrefab(pPosIndex, mCurPathType._Paths[iPathIndex]);
				if(miPathSectionIndex >= mCurPathType._Paths.Length)
				{
					SetNextPathSetType(mCurPathType._NextPathName);
				}
			}
			break;
			
		case ePathSectionGenerationType.Generate_Shuffle_Once:
			{
				iPathIndex = mShuffleIndices[miPathSectionIndex];
				miPathSectionIndex++;
				
				GenerateNextSectionAtPositionIndexWithPrefab(pPosIndex, mCurPathType._Paths[iPathIndex]);
				if(miPathSectionIndex >= mCurPathType._Paths.Length)
				{
					SetNextPathSetType(mCurPathType._NextPathName);
				}
			}
			break;
			
		case ePathSectionGenerationType.Generate_Shuffle_Continious:
			{
				iPathIndex = mShuffleIndices[miPathSectionIndex];
				miPathSectionIndex++;
				// The shuffle order is built only in SetCurrentPathType, so each cycle repeats the
				// same permutation.
				miPathSectionIndex %= mCurPathType._Paths.Length;
				GenerateNextSectionAtPositionIndexWithPrefab(pPosIndex, mCurPathType._Paths[iPathIndex]);
			}
			break;
		}
	}
	
	void SetCurrentPathType(string pName)
	{
		mCurPathType = GetPathSetType(pName);
		
		// Expects pName to match an entry in _PathType.
		if(mCurPathType._GenrationType == ePathSectionGenerationType.Generate_Shuffle_Continious
			|| mCurPathType._GenrationType == ePathSectionGenerationType.Generate_Shuffle_Once)
		{
			GenerateShuffleIndicesFor(mCurPathType._Paths);
		}
		
		miPathSectionIndex = 0;
	}
	
	public void DisableAllObstacles()
	{
		// Acts only on the newest section, the one furthest ahead.
		mCurPathComponent.DisableAllObstacles();
	}
	
	void GenerateShuffleIndicesFor(GameObject[] pArray)
	{
		mShuffleIndices = new int[pArray.Length];
		
		for(int i = 0; i < mShuffleIndices.Length;i++)
		{
			mShuffleIndices[i] = i;
		}
		
		// Swapping each position with a random one keeps the array a permutation, so each path
		// appears once per pass.
		for(int i = 0; i < mShuffleIndices.Length; i++)
		{
			int rand = Random.Range(0, mShuffleIndices.Length);
			
			int temp = mShuffleIndices[i];
			mShuffleIndices[i] = mShuffleIndices[rand];
			mShuffleIndices[rand] = temp;
		}
	}
}
