using UnityEngine;

/// <summary>
/// A stage: its waves in order, and whether it starts again from the first wave after the last.
/// </summary>
public class SpawnWavesMaster : MonoBehaviour {
	public WaveList[] waves;
	public bool endless;
}
