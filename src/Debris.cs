using UnityEngine;

public class Debris : MonoBehaviour {
	void OnDisable() {
		// make new debris whenever this one disables
		PoolManager.Instance.RespawnPrefab("debris", transform.position);
	}
}
