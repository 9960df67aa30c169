using UnityEngine;
using System;

/// <summary>
/// One completion condition of a level: every object with the component, with the tag, and in the
/// list is gone or dead.
/// </summary>
[Serializable]
public class LevelCompleteConditions
{
	[Tooltip("Full name of a component type in the game's scripts")]
	public string AllObjectsWithComponentAreNoneOrDeadINSP = "";
	public Type AllObjectsWithComponentAreNoneOrDead;
	public string AllObjectsWithTagAreNoneOrDead = "";
	public GameObject[] AllObjectsInArrayAreNULLOrDead = new GameObject[0];
}
