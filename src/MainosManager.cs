using UnityEngine;

/// <summary>
/// Persistent singleton for the rewarded ad. The ad network is not part of this code: the "mainos"
/// scene stands in for the video, and closing it returns to the game.
/// </summary>
public class MainosManager : MonoBehaviour {
	public bool testMode;
	public static MainosManager Instance = null;

	public void Awake() {
		if(Instance == null) {
			Instance = this;
		} else if(Instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	public bool isTestMode() {
		return testMode;
	}

	public void ShowRewardBasedVideo() {
		MySceneLoader.LoadLevel("mainos");
	}
}
