/*
 * Loads the levels scene half a second after Levels is called, then dispatches hidebar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Bar : MonoBehaviour {
	public void Levels()
	{
		StartCoroutine(levels());
	}

	IEnumerator levels()
	{
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("levels");
		EventDispatcher.Instance.Dispatch ("hidebar", System.EventArgs.Empty);
	}
}
