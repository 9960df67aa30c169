using UnityEngine;

/// <summary>
/// The Gameplay scene's screen buttons, and what follows a level's end.
/// </summary>
public class GameplayScreensHandler : MonoBehaviour
{
	/// <summary>
	/// Unlocks the level after the selected one, where it is still locked, and stops time.
	/// </summary>
	public static void LevelDidCompleted ()
	{
		int unlocked = PlayerPrefs.GetInt ("SelectedLevel") + 2;
		if (PlayerPrefs.GetInt ("UnlockedLevelsCount") < unlocked) {
			PlayerPrefs.SetInt ("UnlockedLevelsCount", unlocked);
		}
		Debug.Log ("Level Did Completed, unlocked levels " + PlayerPrefs.GetInt ("UnlockedLevelsCount"));
		Time.timeScale = 0;
	}

	public static void LevelDidFailed ()
	{
		Debug.Log ("Level Did Failed");
		Time.timeScale = 0;
	}

	public void PauseButtonPressed ()
	{
		Debug.Log ("Paused");
		Time.timeScale = 0;
	}

	public void ResumeButtonPressed ()
	{
		Debug.Log ("Resumed");
		Time.timeScale = 1;
	}

	public void RestartButtonPressed ()
	{
		LoadScene ("Gameplay");
	}

	public void NextLevelButtonPressed ()
	{
		PlayerPrefs.SetInt ("SelectedLevel", PlayerPrefs.GetInt ("SelectedLevel") + 1);
		LoadScene ("Gameplay");
	}

	public void HomeButtonPressed ()
	{
		LoadScene ("MainMenu");
	}

	void LoadScene (string sceneName)
	{
		Time.timeScale = 1;
		MASHApplication.LoadLevel (sceneName);
	}
}
