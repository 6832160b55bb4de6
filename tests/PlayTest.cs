using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game at the title as the player does, with fresh settings, and drives it with the
/// player's commands. A script exception printed during a test fails it.
/// </summary>
public abstract class PlayTest : IDisposable {
	protected PlayTest(bool testMode = true) {
		Engine.Clear();
		HeliSettings.enemyFollowPlayer = true;
		Scenes.Register(testMode);
		Restart();
	}

	/// <summary>Starts the game again, with the saved settings, as the player does.</summary>
	protected static void Restart() {
		RatePanels.bootCounted = false;
		Engine.LoadScene("title");
		Do("wait 0.1");
	}

	public void Dispose() {
		Assert.DoesNotContain(Engine.output, line => line.Contains("Exception"));
	}

	protected static string Do(string command) {
		return Program.Command(command.Split(' ', 2));
	}

	protected static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string TextOf(string name) {
		return Find<Text>(name).text;
	}

	protected static bool Printed(string line) {
		return Engine.output.Contains(line);
	}

	/// <summary>Unlocks the stages, then picks the stage in the select scene and plays it.</summary>
	protected static void Play(int stage) {
		Do("click unlockstages");
		Do("click start");
		Do("wait 0.1");
		for(int i = 0; i < stage; i++) {
			Do("click nextstage");
		}
		Do("click chooseheli");
		Do("click play");
		Do("wait 0.1");
	}

	/// <summary>The enemies of the running wave, boss parts included.</summary>
	protected static List<Hitpoints> Enemies() {
		List<Hitpoints> enemies = new List<Hitpoints>();
		foreach(Hitpoints hp in UnityEngine.Object.FindObjectsOfType(typeof(Hitpoints))) {
			if(hp.gameObject.layer == 9) {
				enemies.Add(hp);
			}
		}
		return enemies;
	}

	protected static void KillWave() {
		foreach(Hitpoints enemy in Enemies()) {
			enemy.GotHit(99, "Bullet");
		}
		Do("wait 0.1");
	}

	protected static int ActiveCopies(string prefabName) {
		int count = 0;
		foreach(Transform copy in PoolManager.Instance.GetComponentsInChildren<Transform>()) {
			if(copy.name == prefabName + "(Clone)" && copy.gameObject.activeSelf) {
				count++;
			}
		}
		return count;
	}
}
