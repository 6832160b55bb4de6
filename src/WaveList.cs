/*
 * A list of enemy prefabs; SpawnWavesMaster holds one per wave.
 */
using UnityEngine;

public class WaveList : MonoBehaviour {
	public GameObject[] enemyPrefab;
}
