/*
 * Logs the scene name, then passes the load to SceneManager.LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MASHApplication
{
	public static void LoadLevel (string sceneName)
	{
		Debug.Log ("Loading " + sceneName);
		SceneManager.LoadScene (sceneName);
	}
}
