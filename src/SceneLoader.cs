/*
 * Passes the scene name straight to SceneManager.LoadScene, adding nothing.
 */
using UnityEngine.SceneManagement;

public class SceneLoader {
	public static void LoadScene(string name)
	{
		SceneManager.LoadScene(name);
	}
}
