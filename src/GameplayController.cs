/*
 * Sets up the selected level and decides when it is won or lost. Start reads the level index from
 * PlayerPrefs and enables or disables that level's objects. It picks and places the first-person,
 * third-person or raft player, resolves condition component types by name, and starts polling
 * TestLevelComplete. While the start canvas shows, time scale is 0.01 until HideStartCanvas
 * restores 1. Completion goes through LevelDidCompleted; failure comes from the alarm through a
 * delayed LevelDidFailed. Screen buttons forward to GameplayScreensHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Reflection;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Characters.ThirdPerson;

public class GameplayController : MonoBehaviour
{
    /// <summary>
    /// Indexed by the "SelectedLevel" PlayerPrefs value in Start, so that value must be within this
    /// array.
    /// </summary>
    public LevelInfo[] Levels;
    public LevelInfo SelectedLevel;
    public GameObject PlayerMainObject;
    public GameObject Player;
    public GameObject FirstPersonplayer;
    public GameObject ThirdPersonPlayer;
    public GameObject ThirdPersonPlayerRaft;
    public GameObject LCDestination;
    public GameObject firstPersonCanvas;
    public int pickAbleCont;
    public InputCanvasUIController ICUIController;
    public GameObject ThirdPersonCanvas;
    /// <summary>
    /// TriggerAlram and TurnAlramOff act only when this changes state, and TestLevelComplete can
    /// hold completion while it is true.
    /// </summary>
    public bool isAlarmTriggered;
    public GameObject levelFailedScreen;
    public GameObject levelCompleteScreen;
    public GameObject PauseScreen;
    public GameObject SwimmingPlan;
    public GameObject[] CameraSettings;
    public GameObject useButton;
    public GameObject startCanvas;
    public Text objectiveText;
    InputCanvasUIController icc;
    /// <summary>
    /// Filled in Start; SetThirdPersonphysics uses element 1 on raft levels.
    /// </summary>
    SmoothFollow[] sf;

    GameplayScreensHandler gpsh;
    ThirdPersonCharacter tpc;
    FPSPlayer FPSPlayerComponent;

    public void LevelDidFailed()
    {
        // Third-person levels use this object's own fail screen; first-person levels use the input
        // canvas. Both notify GameplayScreensHandler.
        Debug.Log("Alarm Trigger 3");
        if (SelectedLevel.ThirdPersonFlag)
        {
            levelFailedScreen.gameObject.SetActive(true);
            GameplayScreensHandler.LevelDidFailed();
        }
        else
        {
            ICUIController.ShowLevelFail();
            GameplayScreensHandler.LevelDidFailed();
        }
    }

    public void ShowLevelComplete()
    {
        
        // With a completion animation, the screens appear 5 seconds later through
        // ShowLevelCompleteScreens. The Invoke string must match that method name exactly.
        if (SelectedLevel.levelCompleteAnimationFlag)
        {
            SelectedLevel.levelCompleteAnimaitonOnbject.gameObject.SetActive(true);
            Invoke("ShowLevelCompleteScreens", 5.0f);
        }
        else if (SelectedLevel.ThirdPersonFlag)
        {
            levelCompleteScreen.gameObject.SetActive(true);
            GameplayScreensHandler.LevelDidCompleted();
        }
        else
        {
            ICUIController.ShowLevelComplete();
            GameplayScreensHandler.LevelDidCompleted();
        }
    }

    public void LevelDidCompleted()
    {
        // With a destination transform set, completion only activates LCDestination, which Start
        // placed at that transform; no screen is shown here.
        if (SelectedLevel.LevelCompleteDestinationTransform == null)
        {
            ShowLevelComplete();
        }

        else
        {
            LCDestination.SetActive(true);
        }
    }

    void ShowLevelCompleteScreens()
    {
        if (SelectedLevel.ThirdPersonFlag)
        {
            levelCompleteScreen.gameObject.SetActive(true);
            GameplayScreensHandler.LevelDidCompleted();
        }
        else
        {
            ICUIController.ShowLevelComplete();
            GameplayScreensHandler.LevelDidCompleted();
        }
    }

    public void TurnAlramOff()
    {
        Debug.Log("Turning Off Alarm");
        // The guard makes repeated calls harmless; a LevelDidFailed already scheduled by
        // DelayedLevelFail is not cancelled here.
        if (isAlarmTriggered)
        {
            Debug.Log("Alarm is off");
            isAlarmTriggered = false;
            AlarmSound.Stop();
        }
    }

    public void TriggerAlram()
    {
        Debug.Log("Alarm Trigger 1");
        if (!isAlarmTriggered)
        {
            isAlarmTriggered = true;
            AlarmSound.Play();
            // The fail is scheduled once per trigger, since the surrounding check keeps a second
            // call from reaching here while the alarm is on.
            if (SelectedLevel.FailLevelOnAlramTrigger)
            {
                DelayedLevelFail();
            }
        }
    }

    public void DelayedLevelFail()
    {

        // Only one pending fail at a time; the 5 seconds are scaled time, so time scale changes
        // stretch them.
        if (!IsInvoking("LevelDidFailed"))
        {
            this.Invoke("LevelDidFailed", 5.0f);
        }

    }
    public AudioSource AlarmSound;

    void Dead()
    {
        // Sends DidDied to all components on this object; no error if none handles it.
        this.gameObject.SendMessage("DidDied", SendMessageOptions.DontRequireReceiver);

    }
    void Start()
    {
        if (AlarmSound != null)
        {
            AlarmSound.Stop();
        }
        icc = FindObjectOfType<InputCanvasUIController>();
        gpsh = FindObjectOfType<GameplayScreensHandler>();

        // GetInt returns 0 when the key was never saved, so the first level is the default.
        int CurrentIndex = PlayerPrefs.GetInt("SelectedLevel");
        SelectedLevel = Levels[CurrentIndex];

        Debug.Log("Enabling Levels");
        initStartCanvas();
       

            SelectedLevel.FirstPersonORThirdPersonObject.gameObject.SetActive(true);



        // Level objects are enabled only when CurrentIndex is below the saved TotalLevels. sf is
        // assigned only inside this loop, so with TotalLevels 0 it stays null.
        for (int i = 0; i < PlayerPrefs.GetInt("TotalLevels"); i++)
        {
            if (CurrentIndex == i)
            {

  

                Debug.Log("index is" + CurrentIndex);
                for (int j = 0; j < Levels[CurrentIndex].LevelObjectsToEnable.Length; j++)
                {
                    Debug.Log("Enabling Level No " + SelectedLevel + " childs are enabl " + Levels[i].LevelObjectsToEnable[j].name);
                    Levels[i].LevelObjectsToEnable[j].SetActive(true);

                }
            }

            sf = FindObjectsOfType<SmoothFollow>();
        }
        for (int i = 0; i < SelectedLevel.LevelObjectsToDisable.Length; i++)
        {
            SelectedLevel.LevelObjectsToDisable[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < SelectedLevel.Conditions.Length; i++)
        {
            LevelCompleteConditions lvl = SelectedLevel.Conditions[i];
            // Resolves the inspector string as a full type name in this assembly; an unknown name
            // leaves the type null, which TestAllObjectsDeathWithComponent reports as -1.
            if (lvl.AllObjectsWithComponentAreNoneOrDeadINSP != String.Empty)
            {
                lvl.AllObjectsWithComponentAreNoneOrDead = Assembly.GetExecutingAssembly().GetType(lvl.AllObjectsWithComponentAreNoneOrDeadINSP);
                if (lvl.AllObjectsWithComponentAreNoneOrDead == null)
                {

                    Debug.Log("Type Missing");
                }
            }
        }
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        // The two flags are checked separately; if both are set, the third-person block runs last
        // and its player wins.
        if (SelectedLevel.FirstPersonFlag)
        {
            Player = FirstPersonplayer;
            firstPersonCanvas.gameObject.SetActive(true);
            ThirdPersonPlayer.gameObject.SetActive(false);
            Debug.Log("FPS");

        }
        if (SelectedLevel.ThirdPersonFlag)
        {
            Debug.Log("TPS");
            if (SelectedLevel.RaftFlag)
            {
                ThirdPersonPlayer.gameObject.SetActive(false);
                ThirdPersonPlayerRaft.gameObject.SetActive(true);
                Player = ThirdPersonPlayerRaft;
            }
            else
            {
                ThirdPersonPlayer.gameObject.SetActive(true);
                ThirdPersonPlayerRaft.gameObject.SetActive(false);
                Player = ThirdPersonPlayer;
            }
            firstPersonCanvas.gameObject.SetActive(false);
            FirstPersonplayer.gameObject.SetActive(false);
        }
        // Player must be non-null by here; it was taken from the "Player" tag or one of the mode
        // blocks above.
        Debug.Log("Assigning Position" + SelectedLevel.Startposition.position + " TO " + Player.gameObject.name);
        Player.transform.position = SelectedLevel.Startposition.position;
        Player.transform.rotation = SelectedLevel.Startposition.rotation;
        // Checks completion every 5 seconds, the first time after 5, all in scaled time, until the
        // level completes.
        InvokeRepeating("TestLevelComplete", 5, 5);
        if (LCDestination == null)
        {
            LCDestination = GameObject.FindGameObjectWithTag("LCDestination");

        }
        // The destination is placed and hidden, to be shown later by LevelDidCompleted.
        if (LCDestination != null && SelectedLevel.LevelCompleteDestinationTransform != null)
        {
            LCDestination.transform.position = SelectedLevel.LevelCompleteDestinationTransform.position;
            LCDestination.transform.rotation = SelectedLevel.LevelCompleteDestinationTransform.rotation;
            LCDestination.SetActive(false);

        }

        // Triggering here can schedule the 5-second fail from the very start when
        // FailLevelOnAlramTrigger is set.
        if (SelectedLevel.isAlarmTriggeredOnStart)
        {
            TriggerAlram();
        }
        else
        {
            Debug.Log("No Alarm On Trigger");
        }

        // tpc must exist before SetThirdPersonphysics on raft levels, which writes to it.
        tpc = FindObjectOfType<ThirdPersonCharacter>();
        initController();
        SetThirdPersonphysics();
        SetUseButtonSprite();

        if (SelectedLevel.giveAllWeapons == true)
        {
            Debug.Log("give all weapons from gpc");
            GiveAllWeapons();
        }

        // Player is set back to the first-person object so FPSPlayerComponent comes from it for
        // DelayedHunger.
        if (SelectedLevel.FirstPersonFlag)
        {

            Player = FirstPersonplayer;
            FPSPlayerComponent = Player.GetComponent<FPSPlayer>();
            // One second of scaled time: at the 0.01 start-canvas scale that is 100 real seconds
            // unless HideStartCanvas runs first.
            Invoke("DelayedHunger", 1.0f);
        }
    }


    public void DelayedHunger()
    {
        FPSPlayerComponent.UpdateHunger(SelectedLevel.HungerPoints);
    }
    public void GiveAllWeapons()
    {
        icc = FindObjectOfType<InputCanvasUIController>();
        icc.GiveAllWeapons();
    }
    void initStartCanvas()
    {

        objectiveText.text = SelectedLevel.ObjectiveText;
        Debug.Log("Selectedlevel objective text " + SelectedLevel.ObjectiveText);
        startCanvas.gameObject.SetActive(true);
        // Invokes use scaled time too, so the first 5-second completion check would take 500 real
        // seconds while this scale holds.
        Time.timeScale = 0.01f;
    }

    public void HideStartCanvas()
    {
        Time.timeScale = 1f;
        startCanvas.gameObject.SetActive(false);

    }
    void SetUseButtonSprite()
    {
        Image img = useButton.GetComponent<Image>();
        img.sprite = SelectedLevel.useButtonSprite;
    }
    void SetThirdPersonphysics()
    {
        if (SelectedLevel.RaftFlag)
        {
            tpc.isPhysicsMovementDependentOnAnimator = false;
            // Raft levels move the swimming plane to y 17 and the first camera setting to y -4.24,
            // keeping their x and z.
            SwimmingPlan.gameObject.transform.position = new Vector3(SwimmingPlan.transform.position.x, 17.0f, SwimmingPlan.transform.position.z);
            CameraSettings[0].gameObject.transform.position = new Vector3(CameraSettings[0].transform.position.x, -4.24f, CameraSettings[0].transform.position.z);
            sf[1].distance = 9.0f;
        }
    }

    void initController()
    {
        if (SelectedLevel.changeAnimator)
        {
            Animator anim = Player.GetComponent<Animator>();
            anim.runtimeAnimatorController = SelectedLevel.AnimController;
        }
    }
    
    

    /// <summary>
    /// Returns -1 for a null type, 1 when no active object of the type exists or every one is dead,
    /// and 0 as soon as one is alive.
    /// </summary>
    int TestAllObjectsDeathWithComponent(Type Comp)
    {
        if (Comp == null)
        {
            return -1;
        }
        // FindObjectsOfType returns only active objects, so disabled ones never hold back
        // completion.
        Component[] Components = (Component[])FindObjectsOfType(Comp);
        Debug.Log("Components with name " + Comp.Name + " Are " + Components.Length);

        if (Components == null || Components.Length == 0)
        {
            return 1;
        }

        bool allDead = true;
        for (int i = 0; i < Components.Length; i++)
        {
            if (isGameObjectDead(Components[i].gameObject) == false)
            {
                allDead = false;
                break;
            }
        }
        if (allDead == false)
        {
            return 0;
        }
        else
        {
            return 1;
        }

    }
    /// <summary>
    /// Null or destroyed objects count as dead; an object without CharacterDamage counts as alive
    /// and blocks its condition.
    /// </summary>
    bool isGameObjectDead(GameObject GO)
    {
        if (GO == null)
        {
            return true;
        }

        if (GO.GetComponent<CharacterDamage>() != null && GO.GetComponent<CharacterDamage>().isDead)
        {
            return true;
        }

        return false;

    }

    int TestAllObjectsDeathWithTag(string tag)
    {
        Debug.Log("Testing tag" + tag);
        // An empty tag counts as met (1), not as undefined, so this check never returns -1.
        if (tag == String.Empty)
        {
            return 1;
        }

        GameObject[] Objects = GameObject.FindGameObjectsWithTag(tag);
        Debug.Log("objects with tag " + tag + " Are " + Objects.Length);

        // No object with the tag also counts as met, e.g. after every tagged enemy was destroyed.
        if (Objects == null || Objects.Length == 0)
        {
            return 1;
        }

        bool allDead = true;
        for (int i = 0; i < Objects.Length; i++)
        {
            Debug.Log("Name " + Objects[i].gameObject.name);
            if (isGameObjectDead(Objects[i].gameObject) == false)
            {
                allDead = false;
                break;

            }
        }
        if (allDead == false)
        {
            return 0;
        }
        else
        {
            return 1;
        }

    }

    /// <summary>
    /// Returns -1 when no objects are listed, 0 as soon as one listed object is alive, and 1 when
    /// every listed object is null or dead.
    /// </summary>
    int TestAllObjectsDeathInArray(GameObject[] Objects)
    {
        if (Objects == null || Objects.Length == 0)
        {
            return -1;
        }

        for (int i = 0; i < Objects.Length; i++)
        {
            if (isGameObjectDead(Objects[i]) == false)
            {
                return 0;
            }
        }
        return 1;
    }

    void TestLevelComplete()
    {
        bool NoConditionDefined = true;
        bool AnyObjectAlive = false;
        // An empty Conditions array leaves AnyObjectAlive false, so the level completes on the
        // first check.
        for (int i = 0; i < SelectedLevel.Conditions.Length; i++)
        {
            // Each condition runs all three checks; a check that reports -1 neither blocks
            // completion nor counts as defined.
            int componentCheck = TestAllObjectsDeathWithComponent(SelectedLevel.Conditions[i].AllObjectsWithComponentAreNoneOrDead);
            int tagCheck = TestAllObjectsDeathWithTag(SelectedLevel.Conditions[i].AllObjectsWithTagAreNoneOrDead);
            int arrayCheck = TestAllObjectsDeathInArray(SelectedLevel.Conditions[i].AllObjectsInArrayAreNULLOrDead);

            // The tag check never returns -1, so NoConditionDefined stays true only when
            // Conditions is empty.
            if (componentCheck != -1 || tagCheck != -1 || arrayCheck != -1)
            {
                NoConditionDefined = false;

            }
            // The level completes only while no check finds a living object.
            if (componentCheck == 0 || tagCheck == 0 || arrayCheck == 0)
            {
                AnyObjectAlive = true;

            }

        }
        if (NoConditionDefined == true)
        {
            Debug.Log("No Level Completion Condition Defined... Please Define One");
        }
        if (AnyObjectAlive == false)
        {
            Debug.Log("Level Completed");
            // When the level requires the alarm off, completion waits and the poll keeps running
            // until TurnAlramOff clears isAlarmTriggered.
            if (SelectedLevel.AlarmShouldOffWhenLevelComplete == false || (SelectedLevel.AlarmShouldOffWhenLevelComplete == true && isAlarmTriggered == false))
            {

                // Cancelled before LevelDidCompleted so completion fires only once.
                CancelInvoke("TestLevelComplete");
                LevelDidCompleted();
            }
        }

    }

    public void pauseScreenThirdPerson()
    {
        gpsh.PauseButtonPressed();
        PauseScreen.gameObject.SetActive(true);
    }

    public void ResumeScreenThirdPerson()
    {
        gpsh.ResumeButtonPressed();
        PauseScreen.gameObject.SetActive(false);
    }
    // Update is called once per frame

    void Update()
    {
        // The handler is searched again every frame until one is found, so a later-loaded handler
        // is still picked up.
        if (gpsh == null)
        {

            gpsh = FindObjectOfType<GameplayScreensHandler>();
        }
        // Switches the help: while the use button is visible, task 2 is requested if the current
        // help index is below 2. Once it hides, help goes back to task 1 only if task 2 is
        // showing.
        if (useButton.activeSelf)
        {
            TaskBasedHelp tbh = FindObjectOfType<TaskBasedHelp>();
            if (tbh != null)
            {
                if (tbh.currentHelpTextIndex < 2)
                {
                    tbh.TestTaskShowWithTaskIdAndLevelId(2, PlayerPrefs.GetInt("SelectedLevel"));
                }
            }
        }
        else
        {
            TaskBasedHelp tbh = FindObjectOfType<TaskBasedHelp>();
            if (tbh != null)
            {
                if (tbh.currentHelpTextIndex == 2)
                {
                    tbh.TestTaskShowWithTaskIdAndLevelId(1, PlayerPrefs.GetInt("SelectedLevel"));

                }
            }
        }
    }

    public void ResumeLevel()
    {
        gpsh.ResumeButtonPressed();
    }
    
    public void ReplayLevel()
    {
        gpsh.RestartButtonPressed();
    }

    public void NextLevelClick()
    {
        gpsh.NextLevelButtonPressed();
    }

    public void HomeClick()
    {
        gpsh.HomeButtonPressed();
    }
}
