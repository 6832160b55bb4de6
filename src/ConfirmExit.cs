/*
 * Escape or Cancel loads the title scene, and Quit closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConfirmExit : MonoBehaviour {

	void Start () {
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Cancel();
		}
	}

	public void Quit() {
		// The flag is stored only when GPManager exists and the user is not signed in.
		if(GPManager.Instance != null && !GPManager.Instance.IsUserAuthenticated()) {
			PlayerPrefs.SetInt("CancelAutomaticLogin", 1);
		}
		Application.Quit();
	}

	public void Cancel() {
		Debug.Log("cancel");
		MySceneLoader.LoadLevel("title");
	}
}
