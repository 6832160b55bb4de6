/*
 * Runs as a single kept-alive instance. Each frame it prunes dead targets. After a scene load it
 * rebinds to the new "Player" and stage through FindScene. While the phase is Game and the player
 * lives, it flies the player, moves enemies and advances a wave once no targets remain. waveIndex,
 * won and running persist across loads, which is what lets a continue resume the run. Other
 * components report targets through AddEnemyTarget, RemoveEnemyTarget and RemoveTarget and read
 * state through the getters.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs a stage: flies and steers the player, spawns the waves and moves the enemies. Kept across
/// loads of the game scene, so a continue after the ad goes on with the same run.
/// </summary>
public class GameManager : MonoBehaviour {
	public float flightHeight = 74f;
	public Material damageMat;
	/// <summary>
	/// Measured from runStart, so MissilesReady turns true 8 seconds into the run.
	/// </summary>
	private float reloadTime = 8f;
	/// <summary>
	/// Holding both sides adds deltaTime/1.5 per frame, so chargePercent reaches 1 after 1.5
	/// seconds.
	/// </summary>
	private float chargeTime = 1.5f;
	private float enemySpeed = 80f;
	/// <summary>
	/// Distance is taken from each target object's own position, so each boss part crashes on its
	/// own.
	/// </summary>
	private float crashDistance = 10f;
	private float powerupTime = 5f;

	private Transform player;
	private Hitpoints playerHp;
	private PlayerSteer playerSteer;
	private Collider playerCollider;
	private GameObject target;
	private StageLibrary stageLibrary;
	private CirclePos circlePos;
	private SpawnWavesMaster stage;
	private List<GameObject> enemyTargets = new List<GameObject>();
	/// <summary>
	/// Once set, running is never cleared in this class, so runStart and the start powerup happen
	/// only on the first FindScene that reaches Game.
	/// </summary>
	private bool running;
	private bool won;
	private bool godmode;
	/// <summary>
	/// waveIndex wraps to 0 on endless stages while currentWave keeps counting.
	/// </summary>
	private int waveIndex;
	private int currentWave;
	private float runStart;
	private float chargePercent;
	private float shakeEnd;
	private Vector3 velocity;
	public static GameManager Instance = null;

	public void Awake() {
		if(Instance == null) {
			Instance = this;
		} else if(Instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	void Update() {
		// Destroyed or deactivated targets are dropped first, so the empty-list check below sees
		// only live enemies.
		enemyTargets.RemoveAll(enemy => enemy == null || !enemy.activeInHierarchy);
		// After a scene load the old player is gone: find the new scene's objects.
		if(player == null) {
			// The frame that rebinds does no flying; play starts on the next frame.
			FindScene();
			return;
		}
		if(GeneralManager.Instance.menuPhase != MenuPhase.Game || playerHp.isDead()) {
			return;
		}
		Fly();
		MoveEnemies();
		// The won guard stops a cleared final wave from calling StageWon again every frame.
		if(enemyTargets.Count == 0 && !won && !playerHp.isDead()) {
			WaveCleared();
		}
	}

	void LateUpdate() {
		if(Time.time < shakeEnd && Camera.main != null) {
			// The int overload gives offsets from -2 to 2 on x and z for 0.25 s after ShakeCamera.
			Camera.main.transform.position += new Vector3(Random.Range(-2, 3), 0, Random.Range(-2, 3));
		}
	}

	void FindScene() {
		GameObject go = GameObject.Find("Player");
		if(go == null) {
			return;
		}
		player = go.transform;
		playerHp = go.GetComponent<Hitpoints>();
		playerSteer = go.GetComponent<PlayerSteer>();
		playerCollider = go.GetComponent<Collider>();
		target = go;
		stageLibrary = FindObjectOfType<StageLibrary>();
		circlePos = FindObjectOfType<CirclePos>();
		if(GeneralManager.Instance.menuPhase != MenuPhase.Game) {
			return;
		}
		int index = GeneralManager.Instance.getCurrentStageIndex();
		for(int i = 0; i < stageLibrary.stages.Length; i++) {
			// For example, index 2 leaves only Desert active.
			stageLibrary.stages[i].SetActive(i == index);
		}
		stage = stageLibrary.stages[index].GetComponent<SpawnWavesMaster>();
		// A continue spawns the interrupted wave again; a fresh run also gets its start powerup.
		if(!won) {
			SpawnWave();
		}
		// This block runs at most once, so a continue keeps the original runStart.
		if(!running) {
			running = true;
			runStart = Time.time;
			StartPowerup();
		}
	}

	void Fly() {
		int heli = GeneralManager.Instance.getChosenHeli();
		// Holding both sides charges without steering; letting go of either resets the charge to
		// 0.
		if(Both()) {
			chargePercent = Mathf.Clamp01(chargePercent + Time.deltaTime / chargeTime);
		} else {
			chargePercent = 0;
			if(Left()) {
				playerSteer.Steer(1, HeliSettings.rotationSpeed[heli]);
			} else if(Right()) {
				playerSteer.Steer(-1, HeliSettings.rotationSpeed[heli]);
			}
		}
		// The player always moves forward at the heli's speed, with y pinned to flightHeight.
		velocity = player.forward * HeliSettings.speed[heli];
		Vector3 pos = player.position + velocity * Time.deltaTime;
		pos.y = flightHeight;
		player.position = pos;
	}

	/// <summary>
	/// Enemies close in while the player is a target (a boss moves as one); an enemy or boss part
	/// that reaches the player crashes into it.
	/// </summary>
	void MoveEnemies() {
		HashSet<Transform> moved = new HashSet<Transform>();
		// A copy is iterated so that calls made inside the loop may change enemyTargets safely.
		foreach(GameObject enemy in enemyTargets.ToArray()) {
			if(target == null) {
				return;
			}
			Transform t = enemy.transform.root;
			// Adding the root to the set means a boss with three part targets is moved once per
			// frame, at 80 units a second.
			if(HeliSettings.enemyFollowPlayer && moved.Add(t)) {
				t.position += (player.position - t.position).normalized * enemySpeed * Time.deltaTime;
			}
			if(Vector3.Distance(enemy.transform.position, player.position) < crashDistance) {
				enemy.GetComponent<Hitpoints>().Kill();
				// With godmode or the shield active the enemy is still killed, but the player
				// takes no damage.
				if(!godmode && playerCollider.enabled) {
					playerHp.GotHit(1, "Crash");
				}
			}
		}
	}

	void SpawnWave() {
		WaveList wave = stage.waves[waveIndex];
		// A null wave spawns nothing, so the target list stays empty and WaveCleared runs on the
		// next frame.
		if(wave == null) {
			return;
		}
		foreach(GameObject prefab in wave.enemyPrefab) {
			if(prefab == null) {
				continue;
			}
			// NextPos is called before each spawn, giving every enemy its own point.
			circlePos.NextPos();
			GameObject enemy = Instantiate(prefab, circlePos.transform.position, circlePos.transform.rotation);
			// A boss yields three targets, its parts; a plain enemy yields one.
			foreach(Hitpoints hp in enemy.GetComponentsInChildren<Hitpoints>()) {
				AddEnemyTarget(hp.gameObject);
			}
		}
	}

	void WaveCleared() {
		GeneralManager.Instance.AddWave();
		currentWave++;
		waveIndex++;
		// Harbor has two waves: clearing index 1 makes waveIndex 2, which wins the stage. On
		// Endless the index wraps to 0 instead.
		if(waveIndex >= stage.waves.Length) {
			if(!stage.endless) {
				won = true;
				GeneralManager.Instance.StageWon();
				SoundManager.Instance.StageClear();
				return;
			}
			waveIndex = 0;
		}
		SpawnWave();
	}

	void StartPowerup() {
		string wanted = PlayerPrefs.GetString("DebugStartPowerup");
		foreach(PowerupData powerup in GeneralManager.Instance.powerupData) {
			// The stored name must match a PowerupData name and be unlocked. Each matching
			// instance is destroyed after 5 seconds.
			if(powerup.name == wanted && GeneralManager.Instance.isPowerupUnlocked(wanted)) {
				Destroy(Instantiate(powerup.prefab, player.position, player.rotation), powerupTime);
				SoundManager.Instance.Announce(powerup.audio);
				GeneralManager.Instance.AddPowerupUsed();
			}
		}
	}

	bool Touching(bool leftHalf) {
		for(int i = 0; i < Input.touchCount; i++) {
			// A touch exactly at half width counts as the right side.
			if((Input.GetTouch(i).position.x < Screen.width / 2) == leftHalf) {
				return true;
			}
		}
		return false;
	}

	public bool Left() {
		return Touching(true);
	}

	public bool Right() {
		return Touching(false);
	}

	public bool Both() {
		return Left() && Right();
	}

	public float getChargePercent() {
		return chargePercent;
	}

	public bool MissilesReady() {
		return Time.time > runStart + reloadTime;
	}

	public bool isGameOver() {
		return won || (playerHp != null && playerHp.isDead());
	}

	public bool didPlayerWon() {
		return won;
	}

	public int getCurrentWave() {
		return currentWave;
	}

	public bool isEndlessStage() {
		return stage != null && stage.endless;
	}

	public Vector3 getCurrentOrigo() {
		return stage.transform.position;
	}

	public Transform getPlayerTransform() {
		return player;
	}

	public Vector3 getPlayerPos() {
		return player.position;
	}

	public Vector3 getPlayerVelocity() {
		return velocity;
	}

	public void AddEnemyTarget(GameObject enemy) {
		if(!enemyTargets.Contains(enemy)) {
			enemyTargets.Add(enemy);
		}
	}

	public void RemoveEnemyTarget(GameObject enemy) {
		enemyTargets.Remove(enemy);
	}

	public void RemoveTarget(GameObject go) {
		if(target == go) {
			target = null;
		}
	}

	/// <summary>
	/// The nearest enemy whose squared distance to the player is under sqrRange, or null.
	/// </summary>
	public Transform getEnemyTarget(float sqrRange) {
		Transform nearest = null;
		foreach(GameObject enemy in enemyTargets) {
			float sqrDistance = (enemy.transform.position - player.position).sqrMagnitude;
			// The range shrinks to each closer hit. With sqrRange 100 and targets at 64 then 25,
			// the one at 25 is returned. Inactive targets are skipped.
			if(enemy.activeInHierarchy && sqrDistance < sqrRange) {
				nearest = enemy.transform;
				sqrRange = sqrDistance;
			}
		}
		return nearest;
	}

	public Vector3 AveragePos() {
		if(enemyTargets.Count == 0) {
			return player.position;
		}
		Vector3 sum = Vector3.zero;
		foreach(GameObject enemy in enemyTargets) {
			sum += enemy.transform.position;
		}
		return sum / enemyTargets.Count;
	}

	public void ShakeCamera() {
		shakeEnd = Time.time + 0.25f;
	}

	public void DestroyAllBullets() {
		foreach(GameObject go in FindObjectsOfType(typeof(GameObject)) as GameObject[]) {
			// Only root objects on layer 11 are switched off, which are the pooled "standard"
			// bullets.
			if(go.layer == 11 && go.transform.root == go.transform) {
				go.SetActive(false);
			}
		}
	}

	public void ToggleGodmode(bool on) {
		godmode = on;
	}

	public void PauseToggle() {
		// Any phase other than Paused, the main menu included, switches to Paused and stops time.
		if(GeneralManager.Instance.menuPhase == MenuPhase.Paused) {
			GeneralManager.Instance.menuPhase = MenuPhase.Game;
			Time.timeScale = 1;
		} else {
			GeneralManager.Instance.menuPhase = MenuPhase.Paused;
			Time.timeScale = 0;
		}
	}
}
