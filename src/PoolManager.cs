using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps count copies of each prefab inactive under the pool and hands out free ones by prefab name.
/// </summary>
public class PoolManager : MonoBehaviour {
	public GameObject[] prefabs;
	public int count = 10;
	private List<GameObject> pool = new List<GameObject>();
	public static PoolManager Instance = null;

	void Awake() {
		// A second GameManager object destroys itself, and its pool stays empty.
		if(Instance != null && Instance != this) {
			return;
		}
		Instance = this;
		foreach(GameObject prefab in prefabs) {
			for(int i = 0; i < count; i++) {
				GameObject copy = Instantiate(prefab);
				copy.transform.SetParent(transform, false);
				copy.SetActive(false);
				pool.Add(copy);
			}
		}
	}

	/// <summary>
	/// A free copy of the named prefab, or null when all are in use.
	/// </summary>
	public GameObject GetPrefab(string prefabName) {
		foreach(GameObject copy in pool) {
			if(!copy.activeSelf && copy.name == prefabName + "(Clone)") {
				return copy;
			}
		}
		return null;
	}

	public void RespawnPrefab(string prefabName, Vector3 position) {
		GameObject copy = GetPrefab(prefabName);
		if(copy != null) {
			copy.transform.position = position;
			copy.SetActive(true);
		}
	}

	public void Reset() {
		foreach(GameObject copy in pool) {
			copy.SetActive(false);
		}
	}
}
