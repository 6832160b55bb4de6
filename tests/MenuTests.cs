/*
 * Exercises the title and selection menus through PlayTest's commands and saved settings. The
 * tests cover stage unlocking on start, first-boot defaults and the agreement, rating prompts,
 * records and unlock text, the debug unlock buttons, sign-in and rank, the exit dialog, sound and
 * visual settings, stage, heli and powerup browsing, gamepad control and notices, and the black
 * screen between scenes. Several tests write PlayerPrefs and then call Restart to check what a
 * fresh boot reads back. Gamepad presses always follow a "pad" command and a wait of just over a
 * second.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : PlayTest {
	[Fact]
	public void TitleStartPlaysStageZeroUntilAStageIsUnlocked() {
		// A saved stage index of 3 is reset to 0 on start while no stage is unlocked. Once stages
		// are unlocked, Dash on the title opens the stage select scene instead.
		PlayerPrefs.SetInt("StageIndex", 3);
		Do("click start");
		Assert.Equal("scene game", Do("wait 0.1"));
		Assert.Equal(0, PlayerPrefs.GetInt("StageIndex"));
		Assert.Equal(MenuPhase.Game, GeneralManager.Instance.menuPhase);
		Do("click menu");
		Do("wait 0.1");
		Do("click unlockstages");
		Do("pad Gamepad One");
		Do("wait 1.1");
		Do("press Dash");
		Assert.Equal("scene select", Do("wait 0.1"));
	}

	[Fact]
	public void FirstBootSetsDefaultsAndTheAgreementWaitsForAcceptance() {
		// A first boot saves camera size 155 and video FX level 1 and shows the agreement but no
		// rate panel. Powerup2 on the pad opens the privacy page, and accepting saves
		// AgreementAccepted as 1.
		Assert.Equal(155f, PlayerPrefs.GetFloat("CameraOrtho"));
		Assert.Equal(1, PlayerPrefs.GetInt("VideoFXSetting"));
		Assert.NotNull(GameObject.Find("agreement"));
		Assert.Null(GameObject.Find("ratepanel"));
		Do("pad Gamepad One");
		Do("wait 1.1");
		Do("press Powerup2");
		Do("wait 0.1");
		Assert.True(Printed("open http://studio.example/privacy-policy/"));
		Do("click accept");
		Assert.Null(GameObject.Find("agreement"));
		Assert.Equal(1, PlayerPrefs.GetInt("AgreementAccepted"));
	}

	[Fact]
	public void RatePromptShowsFromTheFifthStartUntilRated() {
		Do("click accept");
		Do("click exit");
		Do("wait 0.1");
		Do("click cancel");
		Do("wait 0.1");
		// Exiting and cancelling leave BootCount at 0. The panel is absent before each of five
		// restarts and appears after the fifth.
		Assert.Equal(0, PlayerPrefs.GetInt("BootCount"));
		for(int start = 1; start <= 5; start++) {
			Assert.Null(GameObject.Find("ratepanel"));
			Restart();
		}
		Assert.NotNull(GameObject.Find("ratepanel"));
		Do("click notnow");
		Assert.Null(GameObject.Find("ratepanel"));
		// After "not now", the next boot shows the prompt again, and Dash rates: the store page
		// opens, RatingDone becomes 1, and neither the panel nor the rate button returns.
		Restart();
		Do("pad Gamepad One");
		Do("wait 1.1");
		Do("press Dash");
		Do("wait 0.1");
		Assert.True(Printed("open market://details?id=com.example.heli"));
		Assert.Equal(1, PlayerPrefs.GetInt("RatingDone"));
		Restart();
		Do("wait 1");
		Assert.Null(GameObject.Find("ratepanel"));
		Assert.Null(GameObject.Find("rate"));
	}

	[Fact]
	public void RateButtonShowsAfterFourStagesUntilRated() {
		PlayerPrefs.SetInt("HighestStageCompleted", 4);
		// With four stages completed, the rate button is not up 0.5 s after boot but can be
		// clicked by 1 s.
		Restart();
		Do("wait 0.5");
		Assert.Null(GameObject.Find("rate"));
		Do("wait 0.5");
		Do("click rate");
		Assert.True(Printed("open market://details?id=com.example.heli"));
		Restart();
		Do("wait 1");
		Assert.Null(GameObject.Find("rate"));
	}

	[Fact]
	public void RecordsAndUnlocksAreShown() {
		Do("click unlockstages");
		Do("click unlockhelis");
		Do("click unlockpowerups");
		GeneralManager.Instance.AddKill();
		Restart();
		// After a restart, unlocking all gives a highest stage of 4, and the one added kill is
		// kept.
		Assert.Equal("4/100 LEVELS UNLOCKED", TextOf("progress"));
		Assert.Equal("WAVE COUNT: 0\nWINS: 0\nKILL COUNT: 1\nPOWERUPS USED: 0\nHIGHEST STAGE: 4", TextOf("records"));
		Assert.Equal("UNLOCKED POWER-UPS\n\nCLEANSE\nELECTRO\nGODMODE\n\nUNLOCKED STAGES:\n\nTUTORIAL\nHARBOR\nDESERT\nFORTRESS\nENDLESS\n"
			+ "\nUNLOCKED HELIS:\n\nSPARROW\nHORNET\nRAVEN\nTITAN\n", TextOf("unlocks"));
	}

	[Fact]
	public void ResetsLockAgainOrDeleteEverything() {
		Do("click unlockstages");
		Do("click unlockhelis");
		Do("click unlockpowerups");
		GeneralManager.Instance.AddKill();
		Do("click resetunlocks");
		Do("wait 0.1");
		// Resetting unlocks keeps the kill count but drops back to stage 0 with only the first
		// stage and heli. Resetting everything also zeroes the kills and brings the agreement
		// back.
		Assert.Equal("WAVE COUNT: 0\nWINS: 0\nKILL COUNT: 1\nPOWERUPS USED: 0\nHIGHEST STAGE: 0", TextOf("records"));
		Assert.Equal("UNLOCKED POWER-UPS\n\n\nUNLOCKED STAGES:\n\nTUTORIAL\n\nUNLOCKED HELIS:\n\nSPARROW\n", TextOf("unlocks"));
		Do("click accept");
		Do("click reseteverything");
		Do("wait 0.1");
		Assert.Equal(0, GeneralManager.Instance.getKillCount());
		Assert.NotNull(GameObject.Find("agreement"));
	}

	[Fact]
	public void StartItemCyclesThePowerupsAndBackToNone() {
		// Each click selects the next powerup and saves it. The fourth click shows "-" and deletes
		// the key.
		foreach(string powerup in new[] { "CLEANSE", "ELECTRO", "GODMODE" }) {
			Do("click startitem");
			Assert.Equal("START WITH\n" + powerup, TextOf("DebugStartItem"));
			Assert.Equal(powerup, PlayerPrefs.GetString("DebugStartPowerup"));
		}
		Do("click startitem");
		Assert.Equal("START WITH\n-", TextOf("DebugStartItem"));
		Assert.False(PlayerPrefs.HasKey("DebugStartPowerup"));
	}

	[Fact]
	public void UnlockerUnlocksTheStagesOnTheSeventhClickOnce() {
		// Six clicks change nothing. The seventh unlocks through stage 4 with the stage clear
		// sound, and an eighth neither unlocks again nor replays the sound.
		for(int i = 0; i < 6; i++) {
			Do("click unlocker");
		}
		Assert.Equal(0, GeneralManager.Instance.getHighestStageUnlocked());
		Do("click unlocker");
		Do("click unlocker");
		Assert.Equal(4, GeneralManager.Instance.getHighestStageUnlocked());
		Assert.Single(Engine.output, "sound: stage clear");
	}

	public class OutsideTestMode : PlayTest {
		/// <summary>
		/// Passes false to the PlayTest constructor, and then the same seven clicks leave stage 0
		/// as the highest unlocked.
		/// </summary>
		public OutsideTestMode() : base(false) {
		}

		[Fact]
		public void UnlockerDoesNothing() {
			for(int i = 0; i < 7; i++) {
				Do("click unlocker");
			}
			Assert.Equal(0, GeneralManager.Instance.getHighestStageUnlocked());
		}
	}

	[Fact]
	public void SignInSignOutLeaderboardAndRank() {
		// Signed in at boot, the rank shows 1. After signing out and restarting it reads N/A, and
		// signing in authenticates again.
		Assert.Equal("WORLD RANK: 1", TextOf("rank"));
		Do("click leaderboards");
		Assert.True(Printed("leaderboard: you 0"));
		Do("click signout");
		Restart();
		Assert.Equal("WORLD RANK: N/A", TextOf("rank"));
		Do("click signin");
		Assert.True(GPManager.Instance.IsUserAuthenticated());
	}

	[Fact]
	public void ExitDialogCancelsWithEscapeAndQuitSignedOutStopsAutoLogin() {
		// Escape on the exit scene returns to the title and prints "cancel". Quitting while signed
		// out requests quit and saves CancelAutomaticLogin as 1, so the next boot stays signed
		// out.
		Do("click exit");
		Assert.Equal("scene exit", Do("wait 0.1"));
		Do("press Escape");
		Assert.Equal("scene title", Do("wait 0.1"));
		Assert.True(Printed("cancel"));
		Do("click signout");
		Do("click exit");
		Do("wait 0.1");
		Do("click quit");
		Assert.True(Application.quitRequested);
		Assert.Equal(1, PlayerPrefs.GetInt("CancelAutomaticLogin"));
		Restart();
		Assert.False(GPManager.Instance.IsUserAuthenticated());
	}

	[Fact]
	public void VfxButtonShowsTheSettingsSprite() {
		Image image = Find<Image>("vfx");
		// The default video FX level 1 shows the "fx medium" sprite at alpha 0.7.
		Assert.Equal("fx medium", image.sprite.name);
		Assert.Equal(0.7f, image.color.a);
	}

	[Fact]
	public void MuteTogglesTheSound() {
		// The first mute click silences the click sound of the exit button, and the second brings
		// it back.
		Do("click mute");
		Do("click exit");
		Assert.DoesNotContain("sound: click", Engine.output);
		Do("wait 0.1");
		Do("click cancel");
		Do("wait 0.1");
		Do("click mute");
		Do("click exit");
		Assert.Contains("sound: click", Engine.output);
	}

	[Fact]
	public void StageBrowsingStaysWithinTheUnlockedStages() {
		PlayerPrefs.SetInt("HighestStageUnlocked", 2);
		Do("click start");
		Do("wait 0.1");
		// With stage 2 as the highest unlocked, going back from stage 0 stays on TUTORIAL, and
		// three steps forward stop at DESERT. UpArrow then starts the game, and the saved index
		// stays 0.
		Do("click prevstage");
		Assert.Equal("TUTORIAL", TextOf("stagename"));
		Do("click nextstage");
		Do("click nextstage");
		Do("click nextstage");
		Assert.Equal("DESERT", TextOf("stagename"));
		Do("press UpArrow");
		Do("wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("StageIndex"));
	}

	[Fact]
	public void HeliBrowsingWrapsAndMarksLockedHelis() {
		Do("click unlockstages");
		Do("click start");
		Do("wait 0.1");
		Do("click chooseheli");
		Do("wait 0.1");
		// Going back from the first heli wraps to TITAN, the fourth. With it locked, the body uses
		// the "unavailable" material and the locked sign appears. Going forward wraps back to
		// SPARROW.
		Do("click prevheli");
		Assert.Equal("TITAN", TextOf("heliname"));
		Assert.NotNull(GameObject.Find("heli3"));
		Assert.Null(GameObject.Find("heli0"));
		Assert.Equal("unavailable", Find<Renderer>("body").material.name);
		Do("wait 0.1");
		Assert.NotNull(GameObject.Find("locked"));
		Do("click nextheli");
		Do("wait 0.1");
		Assert.Equal("SPARROW", TextOf("heliname"));
		Assert.Null(GameObject.Find("locked"));
	}

	[Fact]
	public void StartWithALockedHeliIsRefused() {
		Do("click unlockstages");
		Do("click start");
		Do("wait 0.1");
		Do("click chooseheli");
		Do("click nextheli");
		// Play with the locked second heli keeps the select scene.
		Do("click play");
		Assert.Equal("scene select", Do("wait 0.1"));
	}

	[Fact]
	public void GamepadSwitchesTheSubMenusAndBrowses() {
		Do("click unlockstages");
		Do("click start");
		Do("pad Gamepad One");
		Do("wait 1.1");
		// DPadRight moves to HARBOR, R1 to HORNET, and Powerup3 returns from each sub-menu.
		Do("press DPadRight");
		Do("wait 0.1");
		Assert.Equal("HARBOR", TextOf("stagename"));
		Do("press Powerup3");
		Do("wait 0.1");
		Assert.NotNull(GameObject.Find("main"));
		Do("click choosestage");
		Do("click chooseheli");
		Do("wait 0.1");
		Do("press R1");
		Do("wait 0.1");
		Assert.Equal("HORNET", TextOf("heliname"));
		Do("press Powerup3");
		Do("wait 0.1");
		Assert.NotNull(GameObject.Find("stages"));
	}

	[Fact]
	public void PowerupIconGridShowsLockedAndNextIcons() {
		Do("click powerups");
		Do("wait 0.1");
		Assert.Null(GameObject.Find("icon"));
		// The grid builds 72 PowerupMenuButtons. Unlocked CLEANSE is animated, locked ELECTRO is
		// dimmed to alpha 0.4, and the nameless slot is clear and cannot be clicked.
		Assert.Equal(72, Object.FindObjectsOfType(typeof(PowerupMenuButton)).Length);
		Assert.NotNull(Find<AnimImageAlpha>("icon_CLEANSE"));
		Assert.Equal(0.4f, Find<Image>("icon_ELECTRO").color.a);
		Assert.Null(Find<AnimImageAlpha>("icon_ELECTRO"));
		Assert.Equal(Color.clear, Find<Image>("icon_").color);
		Assert.Equal("no button icon_", Do("click icon_"));
		Do("click icon_ELECTRO");
		Assert.True(Printed("sound: ELECTRO"));
		// Setting powerupsIAPPurchased unlocks even GODMODE.
		Assert.False(GeneralManager.Instance.isPowerupsIAPPurchased());
		GeneralManager.Instance.powerupsIAPPurchased = true;
		Assert.True(GeneralManager.Instance.isPowerupUnlocked("GODMODE"));
	}

	[Fact]
	public void PowerupBrowserWrapsAndAnnounces() {
		Do("click powerups");
		Do("wait 0.1");
		// The label shows position over count and then the name, and going back from the first
		// wraps to the third.
		Assert.Equal("1/3\nCLEANSE", TextOf("powerupname"));
		Do("click prevpowerup");
		Assert.Equal("3/3\nGODMODE", TextOf("powerupname"));
		Assert.Equal("GODMODE", Find<Image>("powerupicon").sprite.name);
		Do("click announce");
		Assert.True(Printed("sound: GODMODE"));
	}

	[Fact]
	public void GamepadNoticesShowWhenPluggedInAndOut() {
		Do("pad Gamepad One");
		Do("wait 1");
		// Plugging in the pad shows a connected notice within a second. Unplugging shows the
		// disconnected notice with the hurt sound, and it is gone a second later.
		Assert.Contains("text Notice(Clone): GAMEPAD / CONNECTED", Do("show"));
		Do("pad none");
		Do("wait 1.1");
		Assert.Contains("text Notice(Clone): GAMEPAD / DISCONNECTED", Do("show"));
		Assert.True(Printed("sound: hurt"));
		Do("wait 1");
		Assert.DoesNotContain("Notice", Do("show"));
	}

	[Fact]
	public void SceneChangeBlackensTheScreenForAMoment() {
		Camera black = Find<Camera>("CameraBlack");
		Assert.False(black.enabled);
		Do("click exit");
		// Clicking exit turns the black camera on at once, and it is off again after 0.1 s.
		Assert.True(black.enabled);
		Do("wait 0.1");
		Assert.False(black.enabled);
	}
}
