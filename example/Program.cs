/*
 * Drives a scripted play-through of the level selection and both Gameplay levels. It loads a
 * scene, lets Scenes.Play build it and run half-second frames, then calls the public methods and
 * SendMessage calls that the player's presses and uses would make. Each step logs the state it
 * reads back through Say. Lookups such as FindObjectOfType only find anything after a Play has
 * built the current scene, and after each load the controller is looked up again because the old
 * scene's objects are dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

/// <summary>
/// The start: plays the game through the level selection and two levels, pressing and using what the
/// player would. "Use" is the first-person player's SendMessage("PickUpItem", player).
/// </summary>
static class Program
{
	static void Say (string step)
	{
		Debug.Log ("> " + step);
	}

	static void Use (string name, GameObject player)
	{
		Say ("Use " + name);
		// Find only looks at active objects, so a name that is missing or sits on an inactive
		// object gives null and SendMessage then throws.
		GameObject.Find (name).SendMessage ("PickUpItem", player);
	}

	static void ShowLevelButtons ()
	{
		Say ("Level 1 open: " + GameObject.Find ("Level 1").GetComponent<Button> ().interactable
			+ ", level 2 open: " + GameObject.Find ("Level 2").GetComponent<Button> ().interactable);
	}

	static void ShowLift ()
	{
		Elevator lift = Object.FindObjectOfType<Elevator> ();
		// GetBool gives false for a parameter that was never set, so a door that has not been
		// animated reads as closed.
		Say ("Lift at " + lift.transform.position + ", floor 0 door open: " + lift.FloorInfos [0].ConnectedElevatorDoor.Anim.GetBool ("Open")
			+ ", floor 1 door open: " + lift.FloorInfos [1].ConnectedElevatorDoor.Anim.GetBool ("Open"));
	}

	static void Main ()
	{
		// The load builds nothing yet; the level selection's objects appear in the first frame of
		// the next Scenes.Play.
		MASHApplication.LoadLevel ("LevelSelection");
		Scenes.Play (0.5f);
		ShowLevelButtons ();
		SelectionSceneButtons selection = Object.FindObjectOfType<SelectionSceneButtons> ();
		Say ("Pick level 1, then Next");
		selection.LevelDidSelected (0);
		selection.NextButtonPressed ();

		// This Play builds the Gameplay scene if the Next press has loaded it, and the finds below
		// depend on that.
		Scenes.Play (0.5f);
		GameplayController controller = Object.FindObjectOfType<GameplayController> ();
		TaskBasedHelp help = Object.FindObjectOfType<TaskBasedHelp> ();
		Say ("Start canvas shows: " + controller.objectiveText.text);
		controller.HideStartCanvas ();
		Scenes.Play (1);
		Say ("Help shows: " + help.DisplayText.text);
		// Toggling the use button by hand stands in for the player coming within reach, so that
		// the help text can be read with and without it.
		controller.useButton.SetActive (true);
		Scenes.Play (0.5f);
		Say ("Use button shows, help shows: " + help.DisplayText.text);
		controller.useButton.SetActive (false);
		Scenes.Play (0.5f);
		Say ("Use button hides, help shows: " + help.DisplayText.text);

		GameObject player = controller.FirstPersonplayer;
		Use ("LockedDoor", player);
		Use ("Door", player);
		Use ("Door", player);
		Say ("Pick up key 7");
		// SearchKeyID looks through this array, so key 7 now matches the LockedDoor that Scenes
		// builds with KeyID 7.
		GameObject.Find ("KeysHolder").GetComponent<KeysHolder> ().KeyIDs = new int[] { 7 };
		Use ("LockedDoor", player);
		// 4.5 seconds is nine frames of half a second: the loop runs at played = 0, 0.5, up to 4.
		Scenes.Play (4.5f);

		Use ("LiftCallButton1", player);
		Scenes.Play (6.5f);
		ShowLift ();
		Use ("LiftGOButton0", player);
		ShowLift ();
		Scenes.Play (9);
		ShowLift ();
		Say ("Help task 2 done: " + help.TestTaskCompletedWithIdAndLevelId (2, 0) + ", help shows: " + help.TaskHelpParent.activeSelf);

		GameObject guard = GameObject.Find ("Guard");
		// Only the agent's velocity is set, and nothing moves the guard; (3, 0, 4) has a magnitude
		// of 5.
		guard.GetComponent<NavMeshAgent> ().velocity = new Vector3 (3, 0, 4);
		Scenes.Play (0.5f);
		Say ("Guard walks, animator Speed " + guard.GetComponent<Animator> ().GetFloat ("Speed"));

		controller.TriggerAlram ();
		Scenes.Play (1);
		controller.TurnAlramOff ();
		Say ("Kill the guard");
		// The death flag is set directly instead of through damage, and the guard is named by
		// level 1's completion condition.
		guard.GetComponent<CharacterDamage> ().isDead = true;
		Scenes.Play (5);
		Say ("Next level");
		controller.NextLevelClick ();

		Scenes.Play (0.5f);
		controller = Object.FindObjectOfType<GameplayController> ();
		Say ("Start canvas shows: " + controller.objectiveText.text);
		controller.HideStartCanvas ();
		controller.pauseScreenThirdPerson ();
		// With the time scale at 0, each frame adds no time, so no Invoke comes due while the game
		// is paused.
		Scenes.Play (1);
		Say ("Paused: pause screen " + controller.PauseScreen.activeSelf + ", time scale " + Time.timeScale);
		controller.ResumeScreenThirdPerson ();
		controller.TriggerAlram ();
		// 5.5 seconds is 11 frames, past the 5 seconds after which the tests expect the alarm to
		// fail level 2.
		Scenes.Play (5.5f);
		Say ("Fail screen shows: " + controller.levelFailedScreen.activeSelf);
		Say ("Replay");
		controller.ReplayLevel ();
		Scenes.Play (0.5f);
		Say ("Home");
		Object.FindObjectOfType<GameplayController> ().HomeClick ();
		Scenes.Play (0.5f);

		Say ("From the main menu to the level selection");
		// Scenes builds nothing for MainMenu, so the level selection is loaded straight from it.
		MASHApplication.LoadLevel ("LevelSelection");
		Scenes.Play (0.5f);
		// PlayerPrefs stay in memory for the whole run, so the buttons are rebuilt after the
		// unlocks made earlier.
		ShowLevelButtons ();
	}
}
