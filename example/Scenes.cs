/*
 * Builds the LevelSelection and Gameplay scenes in code and plays half-second frames. Play checks
 * the active scene's handle before every frame and builds a scene the first time its handle
 * appears, so a load made during a frame is filled before the next one. Make and Add create each
 * object, and Gameplay wires the controller, players, canvases, guard, doors, lift and task help
 * into the fields that the scripts and the tests read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The engine's part: builds the LevelSelection and Gameplay scenes in code, with the fields that
/// the scripts read set as the scene files would set them, and plays frames.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Handle of the scene built last. Each load raises the handle by one, so reloading Gameplay
	/// under the same name still triggers a rebuild. Before any load, the active scene has handle 0
	/// and no name, so nothing is built.
	/// </summary>
	static int builtScene;

	/// <summary>
	/// Plays frames of half a second, building a scene that has just loaded first.
	/// </summary>
	public static void Play (float seconds)
	{
		// Seconds are rounded up to whole half-second frames: Play (1) runs two frames, Play (0.3)
		// runs one, and Play (0) runs none and builds nothing.
		for (float played = 0; played < seconds; played += 0.5f) {
			Scene scene = SceneManager.GetActiveScene ();
			if (scene.handle != builtScene) {
				if (scene.name == "LevelSelection") {
					LevelSelection ();
				}
				if (scene.name == "Gameplay") {
					Gameplay ();
				}
			}
			// The frame is half a second before scaling; the engine multiplies it by
			// Time.timeScale.
			Engine.PlayFrame (0.5f);
		}
	}

	static GameObject Make (string name, bool active = true, string tag = "Untagged")
	{
		GameObject made = new GameObject (name);
		made.tag = tag;
		// An inactive object is skipped by Find and FindObjectOfType, and its behaviours get no
		// Start or Update until it becomes active.
		made.SetActive (active);
		return made;
	}

	static T Add<T> (string name, bool active = true) where T : Component, new()
	{
		// Each component gets its own object, named by the caller, so for example Find
		// ("RaftCamera") reaches that SmoothFollow.
		return Make (name, active).AddComponent<T> ();
	}

	static AudioClip Clip (string name)
	{
		// A clip carries only a name; AudioSource.Play logs it, and the tests count those log
		// lines.
		return new AudioClip { name = name };
	}

	/// <summary>
	/// Two styles of level buttons, 14 buttons each, as many as the level selection counts.
	/// </summary>
	public static SelectionSceneButtons LevelSelection ()
	{
		builtScene = SceneManager.GetActiveScene ().handle;
		SelectionSceneButtons selection = Add<SelectionSceneButtons> ("SelectionSceneButtons");
		selection.LevelButtonStyleParents = new GameObject[] { Make ("LevelButtonsList"), Make ("LevelButtonsGrid") };
		foreach (GameObject style in selection.LevelButtonStyleParents) {
			for (int i = 1; i <= 14; i++) {
				// Both styles hold buttons named "Level 1" to "Level 14". Find skips buttons whose
				// parent is inactive and returns the first match in creation order, so it lands on
				// the shown style, or on the list when both styles are shown.
				Button button = Add<Button> ("Level " + i);
				button.gameObject.AddComponent<LevelSelectionButton> ();
				// Parenting makes each button's activeInHierarchy follow its style object and
				// lists the button among that Transform's children.
				button.transform.parent = style.transform;
			}
		}
		return selection;
	}

	/// <summary>
	/// Level 1 is first-person: doors, a lift, task help and a guard to kill. Level 2 is third-person
	/// and fails when the alarm goes off.
	/// </summary>
	public static GameplayController Gameplay ()
	{
		builtScene = SceneManager.GetActiveScene ().handle;
		GameplayController controller = Add<GameplayController> ("GameplayController");
		// The screens handler sits on the controller's object, so a SendMessage to that object
		// reaches both components.
		controller.gameObject.AddComponent<GameplayScreensHandler> ();
		controller.AlarmSound = controller.gameObject.AddComponent<AudioSource> ();
		controller.AlarmSound.clip = Clip ("Alarm");

		controller.FirstPersonplayer = Make ("FirstPersonPlayer", true, "Player");
		controller.FirstPersonplayer.AddComponent<FPSPlayer> ();
		controller.ThirdPersonPlayer = Make ("ThirdPersonPlayer", true, "Player");
		// The raft player starts inactive; the raft test expects it to be shown once a raft level
		// starts.
		controller.ThirdPersonPlayerRaft = Make ("ThirdPersonPlayerRaft", false, "Player");
		foreach (GameObject player in new GameObject[] { controller.ThirdPersonPlayer, controller.ThirdPersonPlayerRaft }) {
			player.AddComponent<ThirdPersonCharacter> ();
			player.AddComponent<Animator> ();
		}

		// The first-person canvas starts hidden; the tests expect level 1 to show it and the fail
		// and complete screens to stay inactive until the level ends.
		controller.ICUIController = Add<InputCanvasUIController> ("FirstPersonCanvas", false);
		controller.firstPersonCanvas = controller.ICUIController.gameObject;
		controller.ICUIController.LevelFailScreen = Make ("FirstPersonLevelFailScreen", false);
		controller.ICUIController.LevelCompleteScreen = Make ("FirstPersonLevelCompleteScreen", false);
		controller.ICUIController.Weapons = new GameObject[] { Make ("Pistol", false), Make ("Shotgun", false) };
		controller.levelFailedScreen = Make ("LevelFailedScreen", false);
		controller.levelCompleteScreen = Make ("LevelCompleteScreen", false);
		controller.PauseScreen = Make ("PauseScreen", false);
		controller.startCanvas = Make ("StartCanvas", false);
		controller.objectiveText = Add<Text> ("ObjectiveText");
		controller.useButton = Add<Image> ("UseButton", false).gameObject;
		controller.SwimmingPlan = Make ("SwimmingPlan");
		controller.CameraSettings = new GameObject[] { Make ("CameraSettings") };
		Add<SmoothFollow> ("PlayerCamera");
		Add<SmoothFollow> ("RaftCamera");
		// This object is not assigned to the controller here and can only be reached by its name
		// or its tag.
		Make ("LCDestination", true, "LCDestination");

		GameObject guard = Make ("Guard", true, "Enemy");
		guard.AddComponent<NavMeshAgent> ();
		guard.AddComponent<CharacterDamage> ();
		// The guard matches all three ways a condition can name it: the AnimationController
		// component, the Enemy tag and the list. The tests show that each way alone holds
		// completion back until the guard dies.
		guard.AddComponent<AnimationController> ().Anim = guard.AddComponent<Animator> ();

		// The warehouse starts hidden and the harbour shown; each level enables its own set and
		// disables the other's.
		GameObject warehouse = Make ("Warehouse", false);
		GameObject harbour = Make ("Harbour");
		controller.Levels = new LevelInfo[] {
			new LevelInfo {
				ObjectiveText = "Find the key, take the lift and kill the guard",
				FirstPersonFlag = true,
				FirstPersonORThirdPersonObject = controller.FirstPersonplayer,
				LevelObjectsToEnable = new GameObject[] { warehouse },
				LevelObjectsToDisable = new GameObject[] { harbour },
				Startposition = Make ("WarehouseStart").transform,
				Conditions = new LevelCompleteConditions[] {
					new LevelCompleteConditions {
						// The component is named as a string; the condition's Type field is left
						// unset here.
						AllObjectsWithComponentAreNoneOrDeadINSP = "AnimationController",
						AllObjectsWithTagAreNoneOrDead = "Enemy",
						AllObjectsInArrayAreNULLOrDead = new GameObject[] { guard }
					}
				},
				useButtonSprite = new Sprite { name = "HandIcon" },
				giveAllWeapons = true,
				HungerPoints = 80
			},
			new LevelInfo {
				ObjectiveText = "Cross the harbour without raising the alarm",
				ThirdPersonFlag = true,
				FailLevelOnAlramTrigger = true,
				FirstPersonORThirdPersonObject = controller.ThirdPersonPlayer,
				LevelObjectsToEnable = new GameObject[] { harbour },
				LevelObjectsToDisable = new GameObject[] { warehouse },
				Startposition = Make ("HarbourStart").transform,
				Conditions = new LevelCompleteConditions[] {
					new LevelCompleteConditions { AllObjectsWithTagAreNoneOrDead = "Enemy" }
				}
			}
		};
		// Make places each start at the origin, so the positions are set afterwards; the tests
		// compare the player's position with these.
		controller.Levels [0].Startposition.position = new Vector3 (4, 0, 12);
		controller.Levels [1].Startposition.position = new Vector3 (-30, 1, 5);

		Add<KeysHolder> ("KeysHolder");
		// A negative keyID means no key is needed: -1 gives RequiresKey false, and 7 gives true
		// with KeyID 7.
		Door ("Door", true, -1);
		Door ("LockedDoor", false, 7);

		Elevator lift = Add<Elevator> ("Lift");
		// The lift has two stops, at y = 6 * floor: 0 and 6.
		lift.FloorInfos = new ElevatorFloorInfo[2];
		for (int floor = 0; floor < 2; floor++) {
			Transform stop = Make ("LiftStop" + floor).transform;
			stop.position = new Vector3 (10, 6 * floor, 0);
			ElevatorDoor door = Add<ElevatorDoor> ("LiftDoor" + floor);
			// Each lift door gets its own Animator, whose "Open" bool Program reads.
			door.gameObject.AddComponent<Animator> ();
			lift.FloorInfos [floor] = new ElevatorFloorInfo { LiftStopPoint = stop, ConnectedElevatorDoor = door };
		}
		// The call button fetches the lift to floor 1, and the GO button is wired to floor 0's
		// door.
		ElevatorCallButton call = Add<ElevatorCallButton> ("LiftCallButton1");
		call.ConnectedElevatorGO = lift.gameObject;
		call.FloorNo = 1;
		ElevatorGOButton go = Add<ElevatorGOButton> ("LiftGOButton0");
		go.ConnectedElevatorGO = lift.gameObject;
		go.ConnectedDoorGO = lift.FloorInfos [0].ConnectedElevatorDoor.gameObject;
		go.pickupSound = Clip ("LiftButton");

		TaskBasedHelp help = Add<TaskBasedHelp> ("TaskBasedHelp");
		help.TaskHelpParent = Make ("TaskHelpPanel", false);
		help.DisplayText = Add<Text> ("TaskHelpText");
		// All three tasks belong to level index 0, so level 2 has no help and a query for level 1
		// returns false in the tests.
		help.Tasks = new HelpTask[] {
			new HelpTask { TaskIndex = 0, LevelIndex = 0, text = "Look around the warehouse" },
			new HelpTask { TaskIndex = 1, LevelIndex = 0, text = "Walk up to the door" },
			new HelpTask { TaskIndex = 2, LevelIndex = 0, text = "Press the hand to use it" }
		};
		return controller;
	}

	static void Door (string name, bool isClockwise, int keyID)
	{
		GameObject door = Make (name);
		door.AddComponent<HingeJoint> ();
		DoorOpenPickUp pickUp = door.AddComponent<DoorOpenPickUp> ();
		pickUp.isClockwise = isClockwise;
		pickUp.RequiresKey = keyID >= 0;
		pickUp.KeyID = keyID;
		pickUp.openSound = Clip ("DoorOpen");
		pickUp.closeSound = Clip ("DoorClose");
		pickUp.DoorLockedSoundEffect = Clip ("DoorLocked");
		pickUp.openWithKeySound = Clip ("DoorUnlock");
	}
}
