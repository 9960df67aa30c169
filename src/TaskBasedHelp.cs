/*
 * Shows help text for entries in Tasks, each keyed by a level index and a task index. Start shows
 * the current entry, and a show call jumps to a matching entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskBasedHelp : MonoBehaviour
{
	
	public HelpTask[] Tasks;

	public Text DisplayText;

	public int currentHelpTextIndex = 0;

	public GameObject TaskHelpParent;

	// Use this for initialization
	void Start ()
	{
		DisplayNextHelpText ();
	}


	public bool TestTaskCompletedWithIdAndLevelId (int tID, int levelID)
	{


		for (int i = 0; i < Tasks.Length; i++) {

			if (Tasks [i].LevelIndex == levelID && Tasks [i].TaskIndex == tID) {

				// Only a match on the final array entry hides the help objects.
				if (i == Tasks.Length - 1) {
					TaskHelpParent.SetActive(false);
					gameObject.SetActive(false);
				}
				return true;
			}

		}
		return false;

	}


	public void TestTaskShowWithTaskIdAndLevelId (int tID, int levelID)
	{

		for (int i = 0; i < Tasks.Length; i++) {

			if (Tasks [i].LevelIndex == levelID && Tasks [i].TaskIndex == tID) {
				
				// If several entries match, the last one in the array is shown.
				currentHelpTextIndex = i;
				DisplayNextHelpText ();
			
			}

		}

	}


	void DisplayNextHelpText ()
	{
		if (currentHelpTextIndex == Tasks.Length) {
			return;
		}

		if (!TaskHelpParent.activeSelf) {
			TaskHelpParent.SetActive (true);
		}

		DisplayText.text = Tasks[currentHelpTextIndex].text;

	}






	// Update is called once per frame
	void Update ()
	{

	}
}
