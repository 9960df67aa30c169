using UnityEngine;

/// <summary>
/// The MASH->Gameplay Settings values, kept in PlayerPrefs.
/// </summary>
public class MASHGameplaySettings
{
	/// <summary>
	/// Which style of level buttons the level selection shows; 0 unless it is set.
	/// </summary>
	public static int getButtonsTypeInLevelSelectionIndex ()
	{
		return PlayerPrefs.GetInt ("ButtonsTypeInLevelSelectionIndex");
	}
}
