using UnityEngine;
using System;

/// <summary>
/// The keys that the player holds, on the object named "KeysHolder".
/// </summary>
public class KeysHolder : MonoBehaviour
{
	public int[] KeyIDs = new int[0];

	public bool SearchKeyID (int id)
	{
		return Array.IndexOf (KeyIDs, id) >= 0;
	}
}
