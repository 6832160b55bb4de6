/*
 * Holds the game's static tables (heli names, stage names, powerup assets) and reads and writes
 * the player's progress as PlayerPrefs keys, so that every scene shares one record through the
 * GeneralManager singleton. The chosen heli and stage are stored as indices into heliNames and
 * stageNames. StageWon advances the completed, unlocked and powerup counters together. Powerup
 * lookups go either by index into powerupData or by name. Scene changes go through GoTo, which
 * also sets menuPhase.
 */
using UnityEngine;

/// <summary>
/// A powerup's name, menu icon, announcement and effect prefab.
/// </summary>
[System.Serializable]
public class PowerupData {
	public string name;
	public Sprite icon;
	public AudioClip audio;
	public GameObject prefab;
}

/// <summary>
/// Persistent singleton holding the game's data and the player's progress, which is saved in
/// PlayerPrefs.
/// </summary>
public class GeneralManager : MonoBehaviour {
	public string[] heliNames;
	public string[] stageNames;
	public PowerupData[] powerupData;
	public MenuPhase menuPhase = MenuPhase.MainMenu;
	/// <summary>
	/// The powerups purchase. No store is part of this code, so nothing in the game sets it, and it
	/// is neither saved nor set in the scene.
	/// </summary>
	[System.NonSerialized]
	public bool powerupsIAPPurchased;
	public static GeneralManager Instance = null;

	/// <summary>
	/// The first instance is kept across scene loads; any later copy destroys its own object.
	/// </summary>
	public void Awake() {
		if(Instance == null) {
			Instance = this;
		} else if(Instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	public void GoTo(string dest) {
		// Any destination other than "game", such as "title", counts as the main menu.
		menuPhase = dest == "game" ? MenuPhase.Game : MenuPhase.MainMenu;
		// Resets the time scale so the next scene runs at normal speed, whatever it was set to
		// before.
		Time.timeScale = 1;
		MySceneLoader.LoadLevel(dest);
	}

	public void Retry() {
		if(GameManager.Instance != null) {
			// Only while a game is running: all pooled copies are deactivated and the current
			// GameManager's object is destroyed before "game" loads again.
			PoolManager.Instance.Reset();
			Destroy(GameManager.Instance.gameObject);
		}
		GoTo("game");
	}

	// HELIS
	public int getChosenHeli() {
		return PlayerPrefs.GetInt("ChosenHeli");
	}

	public void BrowseHeli(int dir) {
		// Wraps both ways. With 3 helis, index 0 and dir -1 give (0 - 1 + 3) % 3 = 2, and index 2
		// and dir +1 give 0.
		PlayerPrefs.SetInt("ChosenHeli", (getChosenHeli() + dir + heliNames.Length) % heliNames.Length);
	}

	public string getHeliName() {
		return heliNames[getChosenHeli()];
	}

	public bool isChosenHeliUnlocked() {
		// Heli 0 is always available; every other heli depends on the one shared "HelisUnlocked"
		// flag.
		return getChosenHeli() == 0 || PlayerPrefs.GetInt("HelisUnlocked") == 1;
	}

	public void UnlockHelis() {
		PlayerPrefs.SetInt("HelisUnlocked", 1);
	}

	public string ListOfVehicles() {
		string list = string.Empty;
		for(int i = 0; i < heliNames.Length; i++) {
			if(i == 0 || PlayerPrefs.GetInt("HelisUnlocked") == 1) {
				list += heliNames[i] + "\n";
			}
		}
		return list;
	}

	// STAGES
	public int getCurrentStageIndex() {
		return PlayerPrefs.GetInt("StageIndex");
	}

	public string getStageName(int index) {
		return stageNames[index];
	}

	public int getHighestStageUnlocked() {
		return PlayerPrefs.GetInt("HighestStageUnlocked");
	}

	public int getHighestStageCompleted() {
		return PlayerPrefs.GetInt("HighestStageCompleted");
	}

	public void UnlockStages() {
		PlayerPrefs.SetInt("HighestStageUnlocked", stageNames.Length - 1);
	}

	public string ListOfStages() {
		string list = string.Empty;
		// Inclusive, because the highest unlocked value is a stage index and not a count.
		for(int i = 0; i <= getHighestStageUnlocked(); i++) {
			list += stageNames[i] + "\n";
		}
		return list;
	}

	/// <summary>
	/// Winning stage i marks i + 1 stages completed, unlocks the next stage and the next locked
	/// powerup.
	/// </summary>
	public void StageWon() {
		int next = getCurrentStageIndex() + 1;
		// Clamping with the stored value as the minimum keeps progress from dropping. With 5
		// stages and 3 completed, winning index 0 gives Clamp(1, 3, 5) = 3. Completed is capped at
		// Length because it is a count; unlocked is capped at Length - 1 because it is an index.
		PlayerPrefs.SetInt("HighestStageCompleted", Mathf.Clamp(next, getHighestStageCompleted(), stageNames.Length));
		PlayerPrefs.SetInt("HighestStageUnlocked", Mathf.Clamp(next, getHighestStageUnlocked(), stageNames.Length - 1));
		PlayerPrefs.SetInt("StageCount", getStageCount() + 1);
		// Any win, even a replay of an old stage, adds one powerup, up to powerupData.Length.
		PlayerPrefs.SetInt("PowerupsUnlocked", Mathf.Clamp(PlayerPrefs.GetInt("PowerupsUnlocked") + 1, 0, powerupData.Length));
	}

	// POWERUPS
	public string getPowerupName(int id) {
		// An id at or past the end gives "" here and null for the icon.
		return id < powerupData.Length ? powerupData[id].name : "";
	}

	public Sprite getPowerupIcon(int id) {
		return id < powerupData.Length ? powerupData[id].icon : null;
	}

	public AudioClip getPowerupAudio(string powerupName) {
		foreach(PowerupData powerup in powerupData) {
			if(powerup.name == powerupName) {
				return powerup.audio;
			}
		}
		return null;
	}

	public string[] getPowerupList() {
		string[] names = new string[powerupData.Length];
		for(int i = 0; i < names.Length; i++) {
			names[i] = powerupData[i].name;
		}
		return names;
	}

	/// <summary>
	/// Powerups unlock in list order; the purchase covers every powerup.
	/// </summary>
	public bool isPowerupUnlocked(string powerupName) {
		int id = System.Array.IndexOf(getPowerupList(), powerupName);
		// With "PowerupsUnlocked" at 2, ids 0 and 1 are unlocked and id 2 is not; an unknown name
		// gives -1 and false.
		return id >= 0 && (isPowerupsIAPPurchased() || id < PlayerPrefs.GetInt("PowerupsUnlocked"));
	}

	public bool isPowerupAboutToUnlock(int id) {
		return id == PlayerPrefs.GetInt("PowerupsUnlocked");
	}

	public bool isPowerupsIAPPurchased() {
		return powerupsIAPPurchased;
	}

	public void DebugAddAllPowerups() {
		PlayerPrefs.SetInt("PowerupsUnlocked", powerupData.Length);
	}

	public string ListOfPowerups() {
		string list = string.Empty;
		foreach(string powerupName in getPowerupList()) {
			if(isPowerupUnlocked(powerupName)) {
				list += powerupName + "\n";
			}
		}
		return list;
	}

	// RECORDS
	public void AddKill() {
		PlayerPrefs.SetInt("KillCount", getKillCount() + 1);
	}

	public int getKillCount() {
		return PlayerPrefs.GetInt("KillCount");
	}

	public void AddWave() {
		PlayerPrefs.SetInt("WaveCount", getWaveCount() + 1);
	}

	public int getWaveCount() {
		return PlayerPrefs.GetInt("WaveCount");
	}

	public int getStageCount() {
		return PlayerPrefs.GetInt("StageCount");
	}

	public void AddPowerupUsed() {
		PlayerPrefs.SetInt("PowerupCount", getPowerupCount() + 1);
	}

	public int getPowerupCount() {
		return PlayerPrefs.GetInt("PowerupCount");
	}

	public float getOrthoSize() {
		// Gives 0 when the key has never been saved.
		return PlayerPrefs.GetFloat("CameraOrtho");
	}

	/// <summary>
	/// Locks the stages, helis and powerups again; the records stay.
	/// </summary>
	public void ResetUnlocks() {
		PlayerPrefs.DeleteKey("HighestStageUnlocked");
		PlayerPrefs.DeleteKey("HighestStageCompleted");
		PlayerPrefs.DeleteKey("HelisUnlocked");
		PlayerPrefs.DeleteKey("PowerupsUnlocked");
	}

	public void HardReset() {
		// Clears every key, the records and settings included, unlike ResetUnlocks.
		PlayerPrefs.DeleteAll();
		GoTo("title");
	}
}
