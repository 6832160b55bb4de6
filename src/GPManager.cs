using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Persistent singleton for sign-in and the leaderboard. Signs in by itself at start unless
/// "CancelAutomaticLogin" is 1.
/// </summary>
public class GPManager : MonoBehaviour {
	private string rankString = "";
	public static GPManager Instance = null;

	public void Awake() {
		if(Instance == null) {
			Instance = this;
			PlayGamesPlatform.Activate();
		} else if(Instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		if(PlayerPrefs.GetInt("CancelAutomaticLogin") != 1) {
			SignIn();
		}
	}

	public void SignIn() {
		PlayGamesPlatform.Instance.Authenticate();
	}

	public void SignOut() {
		PlayGamesPlatform.Instance.SignOut();
	}

	public bool IsUserAuthenticated() {
		return PlayGamesPlatform.Instance.IsAuthenticated();
	}

	public void GPShowLeaderboardUI() {
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}

	/// <summary>
	/// Submits the highest stage unlocked, then loads the player's rank.
	/// </summary>
	public void LoadRank() {
		PlayGamesPlatform.Instance.ReportScore(GeneralManager.Instance.getHighestStageUnlocked());
		PlayGamesPlatform.Instance.LoadRank(rank => rankString = rank.ToString());
	}

	public string getRankString() {
		return rankString;
	}
}
