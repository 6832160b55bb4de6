/*
 * UI click handlers that mostly forward to the shared manager singletons, many of them playing a
 * menu click first. It also keeps the helicopter preview in step with the chosen heli: Start and
 * BrowseHeli call UpdateMesh, which hides every mesh, shows the chosen one and swaps its renderers
 * to unavailMat when that heli is locked. Scene changes go through GoTo, which stops ambient sound
 * before GeneralManager switches scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.SceneManagement;

public class ButtonHelper : MonoBehaviour {
	public GameObject[] meshes;
	public Material unavailMat;
	public Text heliName;

	void Start() {
		UpdateMesh();
	}

	public void Mute() {
		// Any volume above 0 becomes 0, and 0 becomes 1, so a volume of 0.5 comes back as 1 after
		// two presses.
		AudioListener.volume = AudioListener.volume > 0 ? 0 : 1;
	}

	public void Retry() {
		GeneralManager.Instance.Retry();
	}

	// destroy every object that should live until next menu
	public void RemoveGameManager() {
		if(GameManager.Instance != null) {
			// The pool is reset and the GameManager object is destroyed only when a GameManager
			// instance exists.
			PoolManager.Instance.Reset();
			Destroy(GameManager.Instance.gameObject);
		}
	}

	public void StartGame() {
		// With a locked heli, only the click sound plays and no scene change happens.
		if(!GeneralManager.Instance.isChosenHeliUnlocked()) {
			SoundManager.Instance.MenuClick();
			return;
		}
		SoundManager.Instance.ChangeTrack();
		GoTo("game");
	}

	public void TitleScreenStartButton() {
		SoundManager.Instance.MenuClick();
		// A value below 1 stores stage index 0 and goes straight to the game. GoTo plays a second
		// click when a SoundManager exists.
		if(GeneralManager.Instance.getHighestStageUnlocked() < 1) {
			// 1st stage if there is nothing to play
			PlayerPrefs.SetInt("StageIndex", 0);
			GoTo("game");
		} else {
			// stage select
			GoTo("select");
		}
	}

	public void GoTo(string dest) {
		// The null check lets scene changes work when no SoundManager exists.
		if(SoundManager.Instance != null) {
			SoundManager.Instance.MenuClick();
			SoundManager.Instance.PlayAmbient(false);
		}
		GeneralManager.Instance.GoTo(dest);
	}

	public void BrowseHeli(int dir) {
		GeneralManager.Instance.BrowseHeli(dir);
		SoundManager.Instance.MenuClick();
		UpdateMesh();
	}

	private void UpdateMesh() {
		// An array that is null or has one element returns here, so heliName is not updated
		// either.
		if(meshes == null || meshes.Length <= 1) {
			return;
		}
		// deactivate all meshes
		for(int i = 0; i < meshes.Length; i++) {
			meshes[i].SetActive(false);
		}
		// activate new one
		int current = GeneralManager.Instance.getChosenHeli();
		// incase someone changes these arrays in the middle of game, check the index validity
		if(current >= meshes.Length || current < 0) {
			current = 0;
		}
		if(meshes[current] != null) {
			// change the material if heli is locked
			if(!GeneralManager.Instance.isChosenHeliUnlocked()) {
				Renderer[] render = meshes[current].GetComponentsInChildren<Renderer>();
				for(int i = 0; i < render.Length; i++) {
					render[i].material = unavailMat;
				}
			}
			// set mesh active
			meshes[current].SetActive(true);
		}
		// Runs even when meshes[current] is null.
		heliName.text = GeneralManager.Instance.getHeliName();
	}

	public void UnlockPowerups() {
		// A UnityEngine.Object converts to false when it is null or destroyed.
		if(GeneralManager.Instance) {
			GeneralManager.Instance.DebugAddAllPowerups();
		}
	}
	public void ResetUnlocks() {
		if(GeneralManager.Instance) {
			GeneralManager.Instance.ResetUnlocks();
		}
	}
	public void ResetEverything() {
		if(GeneralManager.Instance) {
			GeneralManager.Instance.HardReset();
		}
	}

	public void RewardedAd() {
		// track how many times players opened this ad
		string customEventName = "ContinueClicked";
		Dictionary<string, object> eventInfo = new Dictionary<string, object>();
		// GameManager.Instance is used here without a null check.
		eventInfo.Add("Stage", GeneralManager.Instance.getStageName(GeneralManager.Instance.getCurrentStageIndex()));
		eventInfo.Add("Wave", GameManager.Instance.getCurrentWave());
		Analytics.CustomEvent(customEventName, eventInfo);

		MainosManager.Instance.ShowRewardBasedVideo();
	}

	public void ToggleEnemyFollow() {
		HeliSettings.enemyFollowPlayer = !HeliSettings.enemyFollowPlayer;
	}

	public void Rate() {
		SoundManager.Instance.MenuClick();

		// Both preference keys are written before the store page opens.
		PlayerPrefs.SetInt("BootCount", 999);
		PlayerPrefs.SetInt("RatingDone", 1);

		string url = "market://details?id=com.example.heli";
		Application.OpenURL(url);
	}

	public void SignIn() {
		// When GPManager is missing, nothing happens, not even the click.
		if(GPManager.Instance != null) {
			SoundManager.Instance.MenuClick();
			GPManager.Instance.SignIn();
		}
	}
	public void SignOut() {
		if(GPManager.Instance != null) {
			SoundManager.Instance.MenuClick();
			GPManager.Instance.SignOut();
		}
	}
	public void ShowLeaderboards() {
		if(GPManager.Instance != null) {
			SoundManager.Instance.MenuClick();
			GPManager.Instance.GPShowLeaderboardUI();
		}
	}
}
