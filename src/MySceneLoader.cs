/*
 * Loads a scene by name, first blackening the screen through CameraBlack when one exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class MySceneLoader {
	public static void LoadLevel(string name) {
		if(CameraBlack.Instance != null) {
			CameraBlack.Instance.Blacken();
		}
		SceneManager.LoadScene(name);
	}
}
