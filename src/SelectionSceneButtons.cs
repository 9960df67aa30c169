/*
 * Sets up the level selection screen. Start shows only the button-style group chosen in the
 * gameplay settings, then locks or unlocks its child buttons based on the saved unlocked count.
 * The button handlers store a return scene or the chosen level in PlayerPrefs, then load the next
 * scene.
 */
using UnityEngine;

public class SelectionSceneButtons : MonoBehaviour
{
	private int TotalLevels = 10;

	private int sLevelNo;

	private GameObject LevelButtonsParent;

	public GameObject[] LevelButtons;

	private int UnlockedLevelsCount;


	public GameObject[] LevelButtonStyleParents;

	[Tooltip("Overrides MASH->Gameplay Settings Values")]
	public int SelectedLevelButtonStyle = 0;

	private bool NoStyleParentSet;

	// Use this for initialization
	void Start ()
	{
		// The inspector value is replaced here, so the settings value alone picks the style group.
		SelectedLevelButtonStyle = MASHGameplaySettings.getButtonsTypeInLevelSelectionIndex ();

		PlayerPrefs.SetInt ("TotalLevels", 14);

		NoStyleParentSet = true;

		for (int i = 0; i < LevelButtonStyleParents.Length; i++) {

			if (LevelButtonStyleParents [i] != null) {
				NoStyleParentSet = false;
			}
		}

		if (NoStyleParentSet) {
			return;
		}


		for (int i = 0; i < LevelButtonStyleParents.Length; i++) {

			if (LevelButtonStyleParents [i] != null) {
				LevelButtonStyleParents [i].SetActive (false);
			}
		}


		LevelButtonsParent = LevelButtonStyleParents [SelectedLevelButtonStyle];
		LevelButtonsParent.SetActive (true);


		// This reads back the 14 written above, so TotalLevels is 14 whatever the field started
		// as.
		TotalLevels = PlayerPrefs.GetInt ("TotalLevels");

		Debug.Log ("Getting Total Levels " + TotalLevels);

		UnlockedLevelsCount = PlayerPrefs.GetInt ("UnlockedLevelsCount");

		// A fresh save reads 0, so level one is unlocked and stored.
		if (UnlockedLevelsCount == 0) {
			UnlockedLevelsCount = 1;
			PlayerPrefs.SetInt ("UnlockedLevelsCount", UnlockedLevelsCount);
		}

		LevelButtons = new GameObject[TotalLevels];

		int buttonIndex = 0;

		// Children fill LevelButtons in hierarchy order, so child i becomes level button i.
		foreach ( Transform child in LevelButtonsParent.transform) {

			LevelButtons [buttonIndex] = child.gameObject;

			buttonIndex++;
		}


		for (int i = 0; i < TotalLevels; i++) {

			LevelSelectionButton _buttonScript = LevelButtons [i].GetComponent <LevelSelectionButton> ();

			// With UnlockedLevelsCount 3, buttons 0 to 2 unlock and the other 11 lock.
			if (i < UnlockedLevelsCount) {
				_buttonScript.UnlockButton ();
			} else {
				_buttonScript.LockButton ();
			}
		}
	}

	public void StoreButtonPressed ()
	{
		PlayerPrefs.SetString ("StoreBackScene", "LevelSelection");
		MASHApplication.LoadLevel ("Store"); 
	}

	public void ProductsPurchaseButtonPressed ()
	{
		PlayerPrefs.SetString ("ProductBackScene", "MainMenu");
		MASHApplication.LoadLevel ("ProductPurchase");
	}

	public void BackButtonPress ()
	{
		MASHApplication.LoadLevel ("MainMenu"); 
	}

	public void NextButtonPressed ()
	{
		// sLevelNo holds the last value from LevelDidSelected, or 0 if none was picked.
		PlayerPrefs.SetInt ("SelectedLevel", sLevelNo);
		MASHApplication.LoadLevel ("Gameplay");
	}

	public void LevelDidSelected (int no)
	{
		sLevelNo = no;
	}

	void Update ()
	{

	}

}
