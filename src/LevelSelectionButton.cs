using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level's button in the level selection.
/// </summary>
public class LevelSelectionButton : MonoBehaviour
{
	public void LockButton ()
	{
		GetComponent<Button> ().interactable = false;
	}

	public void UnlockButton ()
	{
		GetComponent<Button> ().interactable = true;
	}
}
