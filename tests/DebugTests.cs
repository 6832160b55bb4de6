/*
 * Drives the debug scene through PlayTest's string commands and checks pool counts, object
 * positions and printed output: shooting until a pool runs dry, the average-position marker,
 * keyboard movement and aiming, the wave report text, and the FPS label with a return to the
 * title. The constructor's two commands run before every test, because xUnit creates a new
 * instance for each Fact.
 */
using UnityEngine;
using Xunit;

public class DebugTests : PlayTest {
	public DebugTests() {
		Do("click debug");
		Do("wait 0.1");
	}

	[Fact]
	public void GunFiresSingleOrTripleShotsUntilThePoolRunsDry() {
		Assert.Equal(1, ActiveCopies("standard"));
		Do("press Alpha2");
		Do("wait 0.4");
		// One shot becomes four active copies after 0.4 s. Two seconds later the count stops at 10
		// and GetPrefab returns null, so the pool holds ten and does not grow.
		Assert.Equal(4, ActiveCopies("standard"));
		Do("wait 2");
		Assert.Equal(10, ActiveCopies("standard"));
		Assert.Null(PoolManager.Instance.GetPrefab("standard"));
	}

	[Fact]
	public void EnemyPoolRegistersTheDummiesAndTheMarkerTrailsTheirAverage() {
		Assert.Equal(new Vector3(30, 74, 60), GameManager.Instance.AveragePos());
		Do("wait 2");
		Vector3 marker = Find<Transform>("DebugAvgPos").position;
		Assert.True(marker.x > 0 && marker.x < 30);
		// The marker lies between the origin and the average (30, 74, 60), with x equal to half of
		// z to two places, the same 30:60 ratio as the average.
		Assert.Equal(marker.z * 0.5f, marker.x, 2);
	}

	[Fact]
	public void KeyboardMovesThePlayerAimsTheGunAndSpins() {
		Do("axis Vertical 1");
		Do("axis Horizontal 1");
		Do("hold L");
		Do("wait 0.5");
		Vector3 player = Find<Transform>("Player").position;
		Assert.Equal(new Vector3(40 * 1.414f, 74, 0), player, new Approx());
		Assert.Equal(135, Find<Transform>("Gun").rotation.eulerAngles.y, 0);
		Assert.Equal(player, Find<Transform>("Gun").position);
		Assert.Equal(70, Find<Transform>("Spinner").rotation.eulerAngles.y, 0);
		Do("axis Vertical 0");
		Do("axis Horizontal 0");
		Do("release L");
		Do("hold I");
		Do("wait 0.5");
		Assert.Equal(90, Find<Transform>("Player").rotation.eulerAngles.y, 0);
	}

	[Fact]
	public void WaveExtractorReportsEveryStage() {
		string report = Engine.output.Find(line => line.StartsWith("\nMISSION___0"));
		Assert.StartsWith("\nMISSION___0\nWAVE___0\nFighter\n", report);
		Assert.Contains("MISSION___2\nWAVE___0\nFighter\nKamikaze\nFighter\nWAVE___1\nWAVE___2\nGunship\nWARNING: *NO ENEMY SPECIFIED* 2-2\nGunship\n", report);
		Assert.DoesNotContain("MISSION___3", report);
		Assert.True(Printed("NULL: stages[2] waves[1]"));
		Assert.Equal(4, Find<SpawnWavesMaster>("DebugWaveExtractor").waves.Length);
	}

	[Fact]
	public void FpsLabelAndBackToTheTitle() {
		Do("wait 2");
		Assert.Contains("label 60 FPS", Do("show"));
		Do("click back");
		Assert.Equal("scene title", Do("wait 0.1"));
		Assert.True(GameManager.Instance == null);
		Assert.NotNull(GameObject.Find("DontDestroy"));
	}

	/// <summary>
	/// Vectors closer than 0.5 units count as equal. The constant hash keeps such pairs consistent
	/// with Equals, as IEqualityComparer requires.
	/// </summary>
	class Approx : System.Collections.Generic.IEqualityComparer<Vector3> {
		public bool Equals(Vector3 a, Vector3 b) {
			return Vector3.Distance(a, b) < 0.5f;
		}

		public int GetHashCode(Vector3 v) {
			return 0;
		}
	}
}
