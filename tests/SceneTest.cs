using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine keeps its scene, clock and PlayerPrefs in statics.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, empty PlayerPrefs and time running, and can read the log.
/// </summary>
public abstract class SceneTest
{
	readonly StringWriter log = new StringWriter ();

	protected SceneTest ()
	{
		PlayerPrefs.DeleteAll ();
		SceneManager.LoadScene ("Test");
		Time.timeScale = 1;
		Console.SetOut (log);
	}

	protected int Logged (string text)
	{
		return log.ToString ().Split ('\n').Count (line => line.Contains (text));
	}

	/// <summary>
	/// Builds the Gameplay scene as the level selection leaves it: 14 levels, the given one selected.
	/// </summary>
	protected static GameplayController Gameplay (int level)
	{
		PlayerPrefs.SetInt ("TotalLevels", 14);
		PlayerPrefs.SetInt ("SelectedLevel", level);
		return Scenes.Gameplay ();
	}

	/// <summary>
	/// Plays the level's first frame and closes its start canvas, as the player does.
	/// </summary>
	protected static GameplayController Begin (GameplayController controller)
	{
		Scenes.Play (0.5f);
		controller.HideStartCanvas ();
		return controller;
	}

	protected static void Use (string name)
	{
		GameObject.Find (name).SendMessage ("PickUpItem", GameObject.FindGameObjectWithTag ("Player"));
	}

	protected static string LastSound ()
	{
		return UnityEngine.Object.FindObjectsOfType<AudioSource> ().Last ().clip.name;
	}
}
