/*
 * Inspector-editable description of a set of section prefabs: its name, the mode that controls how
 * PathManager picks from _Paths, and the type to switch to afterwards.
 */
using UnityEngine;

public enum ePathSectionGenerationType
{
	Generate_Random_Continious,
	Generate_Random_Once,
	Generate_Sequential_Continious,
	Generate_Sequential_Once,
	Generate_Shuffle_Continious,
	Generate_Shuffle_Once
}

[System.Serializable]
public class PathType
{
	public string _PathTypeName = "Default";
	public GameObject[] _Paths;
	public ePathSectionGenerationType _GenrationType;
	public string _NextPathName = "Default";
}
