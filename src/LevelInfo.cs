using UnityEngine;
using System;

/// <summary>
/// One level of the Gameplay scene, as GameplayController reads it. Its index in Levels is the
/// SelectedLevel that the level selection saves.
/// </summary>
[Serializable]
public class LevelInfo
{
	public string ObjectiveText = "";
	public GameObject FirstPersonORThirdPersonObject;
	public GameObject[] LevelObjectsToEnable = new GameObject[0];
	public GameObject[] LevelObjectsToDisable = new GameObject[0];
	public LevelCompleteConditions[] Conditions = new LevelCompleteConditions[0];
	public bool FirstPersonFlag;
	public bool ThirdPersonFlag;
	public bool RaftFlag;
	public Transform Startposition;
	public Transform LevelCompleteDestinationTransform;
	public bool isAlarmTriggeredOnStart;
	public bool FailLevelOnAlramTrigger;
	public bool AlarmShouldOffWhenLevelComplete;
	public bool levelCompleteAnimationFlag;
	public GameObject levelCompleteAnimaitonOnbject;
	public bool changeAnimator;
	public RuntimeAnimatorController AnimController;
	public Sprite useButtonSprite;
	public bool giveAllWeapons;
	public float HungerPoints;
}
