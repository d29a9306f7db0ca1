using UnityEngine;

[System.Serializable]
public class PathType
{
	public string _PathTypeName = "Default";
	public GameObject[] _Paths;
	public ePathSectionGenerationType _GenrationType;
	public string _NextPathName = "Default";
}
