using UnityEngine;

/// <summary>
/// The first-person canvas: its level fail and complete screens, and the weapons it offers.
/// </summary>
public class InputCanvasUIController : MonoBehaviour
{
	public GameObject LevelFailScreen;
	public GameObject LevelCompleteScreen;
	public GameObject[] Weapons = new GameObject[0];

	public void ShowLevelFail ()
	{
		Debug.Log ("Showing Level Fail Screen");
		LevelFailScreen.SetActive (true);
	}

	public void ShowLevelComplete ()
	{
		Debug.Log ("Showing Level Complete Screen");
		LevelCompleteScreen.SetActive (true);
	}

	public void GiveAllWeapons ()
	{
		for (int i = 0; i < Weapons.Length; i++) {
			Debug.Log ("Weapon available " + Weapons [i].name);
			Weapons [i].SetActive (true);
		}
	}
}
