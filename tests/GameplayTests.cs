/*
 * Tests the Gameplay scene that Scenes builds, using SceneTest's Gameplay, Begin and Logged. Most
 * tests edit the built level's data before the first frame so that the start reads the edits. They
 * then play half-second frames and check screens, time scale, PlayerPrefs, sounds and logged
 * lines. Timings are checked by stopping just before and just after a delay, for example at 4.5
 * and at 5.5 seconds for a 5-second wait.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class GameplayTests : SceneTest
{
	[Fact]
	public void FirstPersonLevelStarts ()
	{
		GameplayController controller = Gameplay (0);
		// One frame is enough to run every Start, which sets the level up.
		Scenes.Play (0.5f);

		Assert.Equal ("Find the key, take the lift and kill the guard", controller.objectiveText.text);
		Assert.True (controller.startCanvas.activeSelf);
		// The game is expected to nearly stop, at a scale of 0.01, while the start canvas is
		// shown.
		Assert.Equal (0.01f, Time.timeScale);
		Assert.True (controller.Levels [0].LevelObjectsToEnable [0].activeSelf);
		Assert.False (controller.Levels [0].LevelObjectsToDisable [0].activeSelf);
		Assert.True (controller.firstPersonCanvas.activeSelf);
		Assert.False (controller.ThirdPersonPlayer.activeSelf);
		Assert.Equal (controller.Levels [0].Startposition.position, controller.FirstPersonplayer.transform.position);
		Assert.All (controller.ICUIController.Weapons, weapon => Assert.True (weapon.activeSelf));
		Assert.Equal ("HandIcon", controller.useButton.GetComponent<Image> ().sprite.name);
		Assert.False (controller.AlarmSound.isPlaying);

		controller.HideStartCanvas ();
		Assert.False (controller.startCanvas.activeSelf);
		FPSPlayer fps = controller.FirstPersonplayer.GetComponent<FPSPlayer> ();
		Assert.Equal (0, fps.hungerPoints);
		// Hunger is expected only after the canvas hides and two more frames play, since it is
		// still 0 straight after the hide.
		Scenes.Play (1);
		Assert.Equal (80, fps.hungerPoints);
	}

	[Fact]
	public void RaftLevelStartsWithItsPlayerAnimatorPhysicsAndAlarm ()
	{
		GameplayController controller = Gameplay (1);
		LevelInfo level = controller.Levels [1];
		// The flags are changed before any frame plays, so the level's start reads the raft setup
		// instead of the plain third-person one.
		level.RaftFlag = true;
		level.changeAnimator = true;
		level.AnimController = new RuntimeAnimatorController { name = "Rowing" };
		level.isAlarmTriggeredOnStart = true;
		Scenes.Play (0.5f);

		GameObject raft = controller.ThirdPersonPlayerRaft;
		Assert.True (raft.activeSelf);
		Assert.False (controller.ThirdPersonPlayer.activeSelf || controller.FirstPersonplayer.activeSelf || controller.firstPersonCanvas.activeSelf);
		Assert.Equal (level.Startposition.position, raft.transform.position);
		Assert.Equal ("Rowing", raft.GetComponent<Animator> ().runtimeAnimatorController.name);
		Assert.False (raft.GetComponent<ThirdPersonCharacter> ().isPhysicsMovementDependentOnAnimator);
		Assert.Equal (17, controller.SwimmingPlan.transform.position.y);
		Assert.Equal (-4.24f, controller.CameraSettings [0].transform.position.y);
		Assert.Equal (9, GameObject.Find ("RaftCamera").GetComponent<SmoothFollow> ().distance);
		Assert.True (controller.AlarmSound.isPlaying);
	}

	/// <summary>
	/// Each row names the guard in just one of the three ways and leaves the other two empty, so
	/// each way alone must hold completion back.
	/// </summary>
	[Theory]
	[InlineData ("AnimationController", "", false)]
	[InlineData ("", "Enemy", false)]
	[InlineData ("", "", true)]
	public void LevelCompletesOnceTheGuardThatItsConditionNamesIsDead (string component, string tag, bool listed)
	{
		GameplayController controller = Gameplay (0);
		GameObject guard = GameObject.Find ("Guard");
		LevelCompleteConditions condition = controller.Levels [0].Conditions [0];
		condition.AllObjectsWithComponentAreNoneOrDeadINSP = component;
		condition.AllObjectsWithTagAreNoneOrDead = tag;
		condition.AllObjectsInArrayAreNULLOrDead = listed ? new[] { guard } : new GameObject[0];
		Begin (controller);

		// 10.5 seconds, or 21 frames, with the guard alive must not complete the level.
		Scenes.Play (10.5f);
		Assert.False (controller.ICUIController.LevelCompleteScreen.activeSelf);
		guard.GetComponent<CharacterDamage> ().isDead = true;
		Scenes.Play (5);
		Assert.True (controller.ICUIController.LevelCompleteScreen.activeSelf);
		// 2 is SelectedLevel 0 plus 2, as LevelDidCompleted computes it when the stored count is
		// lower.
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevelsCount"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void DestinationLevelRevealsItsDestinationThenCompletesThroughShowLevelComplete ()
	{
		GameplayController controller = Gameplay (1);
		controller.Levels [1].Conditions = new LevelCompleteConditions[0];
		controller.Levels [1].LevelCompleteDestinationTransform = new GameObject ("Pier").transform;
		controller.Levels [1].LevelCompleteDestinationTransform.position = new Vector3 (50, 0, 8);
		// A count of 5 is stored first: SelectedLevel 1 plus 2 gives 3, which is below 5, so
		// completing must leave it at 5.
		PlayerPrefs.SetInt ("UnlockedLevelsCount", 5);
		Begin (controller);

		// The destination is already moved to the Pier's x of 50 but stays hidden until the 5.5
		// seconds have passed.
		Assert.False (controller.LCDestination.activeSelf);
		Assert.Equal (50, controller.LCDestination.transform.position.x);
		Scenes.Play (5.5f);
		Assert.True (controller.LCDestination.activeSelf);
		Assert.False (controller.levelCompleteScreen.activeSelf);
		controller.ShowLevelComplete ();
		Assert.True (controller.levelCompleteScreen.activeSelf);
		Assert.Equal (5, PlayerPrefs.GetInt ("UnlockedLevelsCount"));
	}

	[Fact]
	public void CompletionWaitsForTheAlarmToBeOffThenAnimatesBeforeTheScreens ()
	{
		GameplayController controller = Gameplay (0);
		LevelInfo level = controller.Levels [0];
		level.Conditions = new LevelCompleteConditions[0];
		level.AlarmShouldOffWhenLevelComplete = true;
		level.levelCompleteAnimationFlag = true;
		level.levelCompleteAnimaitonOnbject = new GameObject ("Fireworks");
		level.levelCompleteAnimaitonOnbject.SetActive (false);
		// Begin returns the controller, so the alarm is raised as the level starts and completion
		// has to wait until it is turned off.
		Begin (controller).TriggerAlram ();

		Scenes.Play (5.5f);
		Assert.False (level.levelCompleteAnimaitonOnbject.activeSelf);
		controller.TurnAlramOff ();
		Scenes.Play (5);
		// After the alarm goes off, 5 seconds bring the animation object and a further 5 bring the
		// screen; "Level Completed" is expected to be logged twice on the way.
		Assert.True (level.levelCompleteAnimaitonOnbject.activeSelf);
		Assert.False (controller.ICUIController.LevelCompleteScreen.activeSelf);
		Scenes.Play (5);
		Assert.True (controller.ICUIController.LevelCompleteScreen.activeSelf);
		Assert.Equal (2, Logged ("Level Completed"));
	}

	[Fact]
	public void AlarmPlaysOnceAndFailsTheLevel5sLater ()
	{
		GameplayController controller = Begin (Gameplay (1));
		controller.TriggerAlram ();
		// A second trigger while the alarm is on must not play the sound again; only one play is
		// logged.
		controller.TriggerAlram ();
		Assert.True (controller.AlarmSound.isPlaying);
		Assert.Equal (1, Logged ("Playing sound Alarm"));

		Scenes.Play (4.5f);
		Assert.False (controller.levelFailedScreen.activeSelf);
		// The fail screen is missing at 4.5 seconds and shown after one more second, so it comes 5
		// seconds after the trigger.
		Scenes.Play (1);
		Assert.True (controller.levelFailedScreen.activeSelf);
		Assert.Equal (0, Time.timeScale);
		controller.TurnAlramOff ();
		Assert.False (controller.AlarmSound.isPlaying);
	}

	[Fact]
	public void AlarmDoesNotFailTheFirstPersonLevelButDelayedLevelFailDoes ()
	{
		GameplayController controller = Begin (Gameplay (0));
		// Level 1 does not set FailLevelOnAlramTrigger, so the alarm alone leaves its fail screen
		// hidden.
		controller.TriggerAlram ();
		Scenes.Play (5.5f);
		Assert.False (controller.ICUIController.LevelFailScreen.activeSelf);

		controller.DelayedLevelFail ();
		// Two calls must still lead to a single logged "Alarm Trigger 3" line.
		controller.DelayedLevelFail ();
		Scenes.Play (5.5f);
		Assert.True (controller.ICUIController.LevelFailScreen.activeSelf);
		Assert.Equal (1, Logged ("Alarm Trigger 3"));
	}

	[Fact]
	public void PauseResumeReplayNextAndHomeButtons ()
	{
		GameplayController controller = Begin (Gameplay (1));
		controller.pauseScreenThirdPerson ();
		Assert.True (controller.PauseScreen.activeSelf);
		Assert.Equal (0, Time.timeScale);
		controller.ResumeScreenThirdPerson ();
		Assert.False (controller.PauseScreen.activeSelf);
		Assert.Equal (1, Time.timeScale);

		controller.pauseScreenThirdPerson ();
		controller.ReplayLevel ();
		// The time scale is expected back at 1 after a replay from pause, as
		// GameplayScreensHandler sets before each load.
		Assert.Equal (1, Time.timeScale);
		// The replay reloads the same scene name with a new handle, so this Play rebuilds it and
		// the controller found afterwards is a new one.
		Scenes.Play (0.5f);
		GameplayController replayed = Object.FindObjectOfType<GameplayController> ();
		Assert.NotSame (controller, replayed);
		Assert.Same (replayed.Levels [1], replayed.SelectedLevel);

		replayed.NextLevelClick ();
		// SelectedLevel goes from 1 to 2; no Play follows, so the Gameplay scene is only loaded,
		// not built.
		Assert.Equal (2, PlayerPrefs.GetInt ("SelectedLevel"));
		Assert.Equal ("Gameplay", SceneManager.GetActiveScene ().name);
		replayed.HomeClick ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	class DeathListener : MonoBehaviour
	{
		public bool died;

		/// <summary>
		/// The method is private and takes no parameter, which SendMessage still reaches, since it
		/// looks up non-public methods too.
		/// </summary>
		void DidDied ()
		{
			died = true;
		}
	}

	[Fact]
	public void DeadIsForwardedAsDidDied ()
	{
		GameplayController controller = Gameplay (0);
		DeathListener listener = controller.gameObject.AddComponent<DeathListener> ();
		// "Dead" goes to the controller's object, and the listener on that same object must
		// receive "DidDied".
		controller.gameObject.SendMessage ("Dead");
		Assert.True (listener.died);
	}

	[Fact]
	public void HelpFollowsTheUseButtonAndHidesAfterTheLastTask ()
	{
		GameplayController controller = Begin (Gameplay (0));
		TaskBasedHelp help = Object.FindObjectOfType<TaskBasedHelp> ();
		Assert.Equal ("Look around the warehouse", help.DisplayText.text);
		controller.useButton.SetActive (true);
		Scenes.Play (0.5f);
		// While the use button is shown, the help shows the last task's text; once it hides, the
		// help falls back to the door task.
		Assert.Equal ("Press the hand to use it", help.DisplayText.text);
		controller.useButton.SetActive (false);
		Scenes.Play (0.5f);
		Assert.Equal ("Walk up to the door", help.DisplayText.text);

		Assert.True (help.TestTaskCompletedWithIdAndLevelId (1, 0));
		Assert.True (help.TaskHelpParent.activeSelf);
		// A task index paired with a level that has no such task returns false and leaves the
		// panel shown.
		Assert.False (help.TestTaskCompletedWithIdAndLevelId (2, 1));
		Assert.True (help.TestTaskCompletedWithIdAndLevelId (2, 0));
		// Completing the last task of level index 0 hides both the help panel and the help object.
		Assert.False (help.TaskHelpParent.activeSelf || help.gameObject.activeSelf);
	}
}
