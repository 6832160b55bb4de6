/*
 * Plays whole runs of the game scene through PlayTest's commands. The tests check flight and
 * steering, endless and normal stage progression, the boss, crash damage, death and retry,
 * continuing after the ad, pause, the start powerups, the missile and charge controls, the beacon
 * marker and the menu exit. Most tests begin with StartWith or Play and then click enemyfollow,
 * which EnemyFollowToggleStopsTheEnemies shows freezes the enemies until it is clicked again.
 * Timing asserts rely on the "wait" command advancing the game by the given seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : PlayTest {
	/// <summary>
	/// Looked up on every access rather than cached, so after the retry in the crash test it reads
	/// the rebuilt player's hitpoints.
	/// </summary>
	static Hitpoints PlayerHp {
		get { return Find<Hitpoints>("Player"); }
	}

	/// <summary>
	/// After unlocking, each "click startitem" advances the start powerup: 1, 2 and 3 select
	/// CLEANSE, ELECTRO and GODMODE, as MenuTests shows, and 0 starts with none.
	/// </summary>
	static void StartWith(int powerups) {
		Do("click unlockpowerups");
		for(int i = 0; i < powerups; i++) {
			Do("click startitem");
		}
		Do("click start");
		Do("wait 0.1");
	}

	[Fact]
	public void PlayerFliesForwardAndTouchesSteerAndTilt() {
		StartWith(0);
		Transform player = Find<Transform>("Player");
		Vector3 start = player.position;
		Do("wait 1");
		// One second of flight covers 69 units at a constant height of 74. This matches the
		// Shadow's expected velocity of forward times 69 further down.
		Assert.Equal(69, Vector3.Distance(start, player.position), 0);
		Assert.Equal(74, player.position.y);
		Do("touch left");
		Do("wait 0.5");
		// Half a second of a left touch turns the heading to 70 degrees and banks the mesh to
		// 340–355 degrees of roll. Two seconds after the touch ends, the roll is back to 359–360.
		Assert.Equal(70, player.rotation.eulerAngles.y, 0);
		Assert.InRange(Find<Transform>("Mesh").localRotation.eulerAngles.z, 340, 355);
		Assert.InRange(Find<Transform>("Drone").rotation.eulerAngles.y, 1, 180);
		Do("touch none");
		Do("wait 2");
		Assert.InRange(Find<Transform>("Mesh").localRotation.eulerAngles.z, 359, 360);
		Assert.Equal(155, Find<Camera>("CameraRig").orthographicSize);
		Assert.Equal(new Vector3(player.position.x, 300, player.position.z), Find<Transform>("CameraRig").position);
		Assert.Equal(player.rotation.eulerAngles, Find<Transform>("Shadow").rotation.eulerAngles);
		Assert.Equal(player.forward * 69, Find<Rigidbody>("Shadow").velocity);
		Assert.Equal(player.position, Find<Transform>("GuideArrow").position);
		float drone = Find<Transform>("Drone").rotation.eulerAngles.y;
		Do("pad Xbox");
		Do("axis LeftStickHorizontal -1");
		Do("wait 0.5");
		// On an Xbox pad, the left stick turns the drone at least one more degree, still within
		// 180.
		Assert.InRange(Find<Transform>("Drone").rotation.eulerAngles.y, drone + 1, 180);
	}

	[Fact]
	public void EndlessStageStartsOverWithTougherEnemies() {
		Play(4);
		Do("click enemyfollow");
		// Enemies start at 1 hp. The next waves spawn tougher ones, 2 and 4 hp, then 3 and 3. The
		// stage neither ends nor is lost, and each cleared wave adds to the wave count.
		Assert.Equal(new[] { 1, 1 }, Enemies().Select(e => e.hp));
		KillWave();
		Assert.Equal(1, GameManager.Instance.getCurrentWave());
		Assert.Equal(new[] { 2, 4 }, Enemies().Select(e => e.hp).OrderBy(hp => hp));
		KillWave();
		Assert.Equal(2, GameManager.Instance.getCurrentWave());
		Assert.Equal(new[] { 3, 3 }, Enemies().Select(e => e.hp));
		Assert.Equal(2, GeneralManager.Instance.getWaveCount());
		Assert.False(GameManager.Instance.isGameOver());
	}

	[Fact]
	public void WinningUnlocksTheNextStageAndPowerupAndZoomsOut() {
		Do("click start");
		Do("wait 0.1");
		Do("click enemyfollow");
		KillWave();
		// Clearing the only wave wins the stage. Unlocked, completed and stage counts become 1,
		// the wave's six enemies count as kills, and only the first powerup unlocks.
		Assert.True(GameManager.Instance.didPlayerWon());
		Assert.True(Printed("sound: stage clear"));
		Assert.Equal(1, GeneralManager.Instance.getHighestStageUnlocked());
		Assert.Equal(1, GeneralManager.Instance.getHighestStageCompleted());
		Assert.Equal(1, GeneralManager.Instance.getStageCount());
		Assert.Equal(6, GeneralManager.Instance.getKillCount());
		Assert.True(GeneralManager.Instance.isPowerupUnlocked("CLEANSE"));
		Assert.False(GeneralManager.Instance.isPowerupUnlocked("ELECTRO"));
		Do("wait 1");
		// Within a second of the win, the camera zooms out from its default of 155 to at most 190.
		// The crash test expects the same zoom after a loss.
		Assert.InRange(Find<Camera>("CameraRig").orthographicSize, 155.5f, 190);
	}

	[Fact]
	public void WaveWithAMissingEntrySkipsIt() {
		Play(2);
		Do("click enemyfollow");
		KillWave();
		// Clearing wave 0 lands on wave 2, not 1, and that wave holds only the two Gunships.
		Assert.Equal(2, GameManager.Instance.getCurrentWave());
		Assert.Equal(new[] { "Gunship(Clone)", "Gunship(Clone)" }, Enemies().Select(e => e.name));
	}

	[Fact]
	public void BossTakesRateLimitedDamageLosesPlatesAndBreaksUp() {
		Play(3);
		Do("click enemyfollow");
		KillWave();
		Hitpoints core = Find<Hitpoints>("Core");
		Do("click enemyfollow");
		Do("wait 0.1");
		// With the enemies frozen, the core sits at local (-12, 0, 0) inside the boss.
		Assert.Equal(new Vector3(-12, 0, 0), core.transform.localPosition);
		Do("click enemyfollow");
		core.GotHit(1, "Bullet");
		core.GotHit(1, "Bullet");
		// Two hits arrive with no time passing between them, and the core ends at 2 hp.
		Assert.Equal(2, core.hp);
		Do("wait 0.3");
		Assert.Null(GameObject.Find("Plate1"));
		Assert.NotNull(GameObject.Find("Plate2"));
		// Two explosion copies are taken off, leaving the one expected from the lost plate, along
		// with three active debris copies.
		Assert.Equal(1, ActiveCopies("explosion") - 2);
		Assert.Equal(3, ActiveCopies("debris"));
		HitpointsMaster boss = Find<HitpointsMaster>("Boss(Clone)");
		KillWave();
		// The kill hides every boss renderer, leaves a BossDebris object, brings kills to 5 and
		// wins the stage.
		Assert.All(boss.rend, rend => Assert.False(rend.enabled));
		Assert.NotNull(GameObject.Find("BossDebris(Clone)"));
		Assert.Equal(5, GeneralManager.Instance.getKillCount());
		Assert.True(GameManager.Instance.didPlayerWon());
		int debris = ActiveCopies("debris");
		Do("wait 3.1");
		Assert.Null(GameObject.Find("BossDebris(Clone)"));
		// When BossDebris disappears after 3.1 s, one more pooled debris copy becomes active.
		Assert.Equal(debris + 1, ActiveCopies("debris"));
	}

	[Fact]
	public void CrashHitsThePlayerThroughTheShieldUntilDeathThenRetry() {
		StartWith(0);
		Do("wait 2");
		// A crash costs 1 hp, plays the hurt sound and counts as no kill. The shield that appears
		// turns off the player's collider until it goes, within two more seconds.
		Assert.True(Printed("PLAYER HIT FOR 1HP by: Crash"));
		Assert.True(Printed("sound: hurt"));
		Assert.Equal(2, PlayerHp.hp);
		Assert.Equal(5, Enemies().Count);
		Assert.Equal(0, GeneralManager.Instance.getKillCount());
		Assert.NotNull(GameObject.Find("Shield"));
		Assert.False(Find<Collider>("Player").enabled);
		Do("click enemyfollow");
		Do("wait 2");
		Assert.Null(GameObject.Find("Shield"));
		PlayerHp.GotHit(2, "Bullet");
		// The remaining 2 hp end the run as a loss.
		Assert.True(GameManager.Instance.isGameOver());
		Assert.False(GameManager.Instance.didPlayerWon());
		Do("wait 1");
		Assert.InRange(Find<Camera>("CameraRig").orthographicSize, 155.5f, 190);
		GameManager first = GameManager.Instance;
		Do("click retry");
		Do("wait 0.1");
		// Retry builds a new GameManager, and the player is back at 3 hp.
		Assert.NotSame(first, GameManager.Instance);
		Assert.Equal(3, PlayerHp.hp);
		Do("pad Gamepad One");
		Do("wait 1.1");
		PlayerHp.GotHit(3, "Bullet");
		GameManager second = GameManager.Instance;
		// On a pad connected for over a second, Dash after death also restarts with a new manager.
		Do("press Dash");
		Do("wait 0.1");
		Assert.NotSame(second, GameManager.Instance);
		Assert.False(GameManager.Instance.isGameOver());
	}

	[Fact]
	public void ContinueAfterTheAdRespawnsTheSameWave() {
		Play(1);
		Do("click enemyfollow");
		KillWave();
		GameManager manager = GameManager.Instance;
		Enemies()[0].GotHit(99, "Bullet");
		PlayerHp.GotHit(3, "Bullet");
		Do("click continue");
		// Continue reports the stage and wave to analytics and shows the mainos scene. Closing it
		// returns to the game with the same manager, respawning the unfinished wave 1 with all
		// three enemies.
		Assert.True(Printed("analytics: ContinueClicked Stage=HARBOR Wave=1"));
		Assert.Equal("scene mainos", Do("wait 0.1"));
		Do("click close");
		Assert.Equal("scene game", Do("wait 0.1"));
		Assert.Same(manager, GameManager.Instance);
		Assert.Equal(3, Enemies().Count);
		Assert.Equal(1, GameManager.Instance.getCurrentWave());
		Assert.False(GameManager.Instance.isGameOver());
	}

	[Fact]
	public void ContinueAfterAWinSpawnsNothing() {
		Do("click start");
		Do("wait 0.1");
		Do("click enemyfollow");
		KillWave();
		// After a win, continuing and closing brings back no enemies, and the win stands.
		Do("click continue");
		Do("wait 0.1");
		Do("click close");
		Assert.Equal("scene game", Do("wait 0.1"));
		Assert.Empty(Enemies());
		Assert.True(GameManager.Instance.didPlayerWon());
	}

	[Fact]
	public void PauseStopsTheGameUntilToggledAgain() {
		StartWith(0);
		Do("pad Gamepad One");
		Do("wait 1.1");
		Do("click pause");
		Vector3 pos = Find<Transform>("Player").position;
		// While paused, a second of waiting leaves the player in place. Pause on the pad resumes,
		// and movement continues.
		Do("wait 1");
		Assert.Equal(pos, Find<Transform>("Player").position);
		Assert.Equal(MenuPhase.Paused, GeneralManager.Instance.menuPhase);
		Do("press Pause");
		Do("wait 0.1");
		Assert.Equal(MenuPhase.Game, GeneralManager.Instance.menuPhase);
		Assert.NotEqual(pos, Find<Transform>("Player").position);
	}

	[Fact]
	public void CleanseStartsWithABigExplosion() {
		StartWith(1);
		// CLEANSE plays its sound and sets off one big explosion. No Cleanse clone remains, and
		// one powerup counts as used.
		Assert.True(Printed("sound: CLEANSE"));
		Assert.Equal(1, ActiveCopies("bigOne"));
		Assert.Null(GameObject.Find("Cleanse(Clone)"));
		Assert.Equal(1, GeneralManager.Instance.getPowerupCount());
	}

	[Fact]
	public void ElectroShockStrikesTheNearestEnemy() {
		StartWith(2);
		// The ELECTRO line shows at start and is off 0.3 s later. One enemy is killed, and five
		// remain.
		Assert.True(Find<LineRenderer>("Electro(Clone)").enabled);
		Do("wait 0.3");
		Assert.False(Find<LineRenderer>("Electro(Clone)").enabled);
		Assert.Equal(1, GeneralManager.Instance.getKillCount());
		Assert.Equal(5, Enemies().Count);
	}

	[Fact]
	public void GodmodeKeepsCrashesHarmlessWhileItLasts() {
		StartWith(3);
		// At 4.5 s the player still has full hp while enemies have been lost to crashes. GODMODE
		// is gone by 6 s, and crashes hurt again.
		Do("wait 4.5");
		Assert.Equal(3, PlayerHp.hp);
		Assert.True(Enemies().Count < 6);
		Do("wait 1.5");
		Assert.Null(GameObject.Find("Godmode(Clone)"));
		Do("wait 5");
		Assert.True(PlayerHp.hp < 3);
	}

	[Fact]
	public void StartPowerupMustBeUnlocked() {
		// Without the unlock click, the chosen start powerup is neither played nor counted.
		Do("click startitem");
		Do("click start");
		Do("wait 0.1");
		Assert.False(Printed("sound: CLEANSE"));
		Assert.Equal(0, GeneralManager.Instance.getPowerupCount());
	}

	[Fact]
	public void MissilesButtonWaitsForTheReloadAndChargeShowsParticles() {
		StartWith(0);
		Do("click enemyfollow");
		// The missiles button is disabled and cannot be clicked until the reload ends, within 8.5
		// s. Holding both touches for 0.5 s charges to 0.33 with a particle rate of 20, and
		// particles stop after release.
		Assert.Equal("no button missiles", Do("click missiles"));
		Assert.False(Find<Image>("missiles").enabled);
		Do("touch both");
		Do("wait 0.5");
		ParticleSystem particles = Find<ParticleSystem>("Charge");
		Assert.True(particles.emissionEnabled);
		Assert.Equal(0.33f, GameManager.Instance.getChargePercent(), 0.01f);
		Assert.Equal(20, particles.emissionRate, 0);
		Do("touch none");
		Do("wait 8");
		Assert.False(particles.emissionEnabled);
		Assert.Equal("clicked missiles", Do("click missiles"));
	}

	[Fact]
	public void MarkerShowsWhileTheBeaconIsOutOfView() {
		StartWith(0);
		Do("click enemyfollow");
		Renderer marker = Find<Renderer>("BeaconMarker");
		Assert.True(marker.enabled);
		Do("wait 4");
		// The marker shows while the beacon is out of view, hides once it is seen by 4 s, and
		// shows again after it leaves by 8.5 s. No enemies remain a second later.
		Assert.True(Printed("<color=#FFFF00FF>Beacon became visible</color>"));
		Assert.False(marker.enabled);
		Do("wait 4.5");
		Assert.True(Printed("<color=#FF00FFFF>Beacon became invisible</color>"));
		Assert.True(marker.enabled);
		Do("wait 1");
		Assert.Empty(Enemies());
	}

	[Fact]
	public void MenuButtonEndsTheRun() {
		StartWith(0);
		Do("click menu");
		// The menu button loads the title, drops the GameManager and sets the menu phase to
		// MainMenu.
		Assert.Equal("scene title", Do("wait 0.1"));
		Assert.True(GameManager.Instance == null);
		Assert.Equal(MenuPhase.MainMenu, GeneralManager.Instance.menuPhase);
	}

	[Fact]
	public void EnemyFollowToggleStopsTheEnemies() {
		StartWith(0);
		Do("click enemyfollow");
		Transform enemy = Enemies()[0].transform;
		Vector3 pos = enemy.position;
		Do("wait 0.5");
		// While frozen, the enemy keeps its position for half a second, and a second click lets it
		// move again.
		Assert.Equal(pos, enemy.position);
		Do("click enemyfollow");
		Do("wait 0.1");
		Assert.NotEqual(pos, enemy.position);
	}
}
