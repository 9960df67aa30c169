/*
 * Tests the level selection scene: which button style parent is shown, how many of the 14 level
 * buttons are unlocked, and what each menu button saves and loads. The theory seeds PlayerPrefs
 * before the scene loads. The fact checks the PlayerPrefs keys and active scene after each button.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelSelectionTests : SceneTest
{
	[Theory]
	[InlineData (0, 0, 1)]
	[InlineData (1, 3, 3)]
	public void ChosenStyleShowsWithTheUnlockedLevelsOpen (int style, int savedUnlocked, int open)
	{
		PlayerPrefs.SetInt ("ButtonsTypeInLevelSelectionIndex", style);
		PlayerPrefs.SetInt ("UnlockedLevelsCount", savedUnlocked);
		SelectionSceneButtons selection = Scenes.LevelSelection ();
		Scenes.Play (0.5f);

		// Only the parent at index style is active, and the level buttons sit under it.
		Assert.Equal (new[] { style == 0, style == 1 }, selection.LevelButtonStyleParents.Select (parent => parent.activeSelf));
		Assert.Same (selection.LevelButtonStyleParents [style].transform, selection.LevelButtons [0].transform.parent);
		// A saved count of 0 is raised to 1 and saved, while 3 stays 3. With 3 open, buttons 0 to
		// 2 are interactable and 3 to 13 are not.
		Assert.Equal (open, PlayerPrefs.GetInt ("UnlockedLevelsCount"));
		bool[] interactable = selection.LevelButtons.Select (button => button.GetComponent<Button> ().interactable).ToArray ();
		Assert.Equal (Enumerable.Range (0, 14).Select (i => i < open), interactable);
	}

	[Fact]
	public void ButtonsSaveTheirKeysAndLoadTheirScenes ()
	{
		SelectionSceneButtons selection = Scenes.LevelSelection ();
		Scenes.Play (0.5f);

		// SelectedLevel 1 makes the Gameplay controller pick Levels[1] after its first half
		// second.
		selection.LevelDidSelected (1);
		selection.NextButtonPressed ();
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedLevel"));
		Scenes.Play (0.5f);
		GameplayController controller = Object.FindObjectOfType<GameplayController> ();
		Assert.Same (controller.Levels [1], controller.SelectedLevel);

		// The store button records LevelSelection as the back scene, but the products button
		// records MainMenu.
		selection.StoreButtonPressed ();
		Assert.Equal ("LevelSelection", PlayerPrefs.GetString ("StoreBackScene"));
		Assert.Equal ("Store", SceneManager.GetActiveScene ().name);
		selection.ProductsPurchaseButtonPressed ();
		Assert.Equal ("MainMenu", PlayerPrefs.GetString ("ProductBackScene"));
		Assert.Equal ("ProductPurchase", SceneManager.GetActiveScene ().name);
		selection.BackButtonPress ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}
}
