using UnityEngine;

public class CleanseSettings : MonoBehaviour {

	void Start () {
		// spawn a big gold explosion and destroy this animation event gameobject
		PoolManager.Instance.RespawnPrefab("bigOne", GameManager.Instance.getPlayerPos());

		GameManager.Instance.DestroyAllBullets();

		Destroy(gameObject);
	}
}
