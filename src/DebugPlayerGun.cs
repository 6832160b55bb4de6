/*
 * Fires pooled "standard" bullets from this transform every fireRate seconds without input. Number
 * keys 1 to 9 set currentBullet: 0 fires one bullet forward and any other value fires a
 * three-bullet fan. bulletPrefabs is used only for its length, which limits the selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPlayerGun : MonoBehaviour {
	private float nextFire;
	public float fireRate = 0.4f;
	private int currentBullet = 0;
	public GameObject[] bulletPrefabs;
	private Transform playerTransform;

	void Start() {
		playerTransform = transform;
	}
	
	void Update() {
		ChangeBullet();

		// nextFire starts at 0, so the first volley comes on the first frame; with fireRate 0.4 a
		// volley follows every 0.4 s.
		if(Time.time > nextFire) {
			if(currentBullet == 0) {
				Fire(playerTransform.forward);
			} else {
				// LookRotation uses only the direction, so forward ± 0.3*right spreads the side
				// shots about 16.7 degrees, which is atan 0.3.
				TripleFire(playerTransform.forward, playerTransform.forward - playerTransform.right * 0.3f, playerTransform.forward + playerTransform.right * 0.3f);
			}

			nextFire = Time.time + fireRate;
		}
	}

	private void ChangeBullet() {
		if(Input.GetKeyDown(KeyCode.Alpha1)) {
			currentBullet = 0;
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)) {
			currentBullet = 1;
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)) {
			currentBullet = 2;
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)) {
			currentBullet = 3;
		}
		if(Input.GetKeyDown(KeyCode.Alpha5)) {
			currentBullet = 4;
		}
		if(Input.GetKeyDown(KeyCode.Alpha6)) {
			currentBullet = 5;
		}
		if(Input.GetKeyDown(KeyCode.Alpha7)) {
			currentBullet = 6;
		}
		if(Input.GetKeyDown(KeyCode.Alpha8)) {
			currentBullet = 7;
		}
		if(Input.GetKeyDown(KeyCode.Alpha9)) {
			currentBullet = 8;
		}
		// A selection outside the array falls back to 0, so pressing 5 with 3 prefabs gives single
		// fire.
		if(currentBullet < 0 || currentBullet >= bulletPrefabs.Length) {
			currentBullet = 0;
		}
	}

	private void Fire(Vector3 suunta) {
		// A zero direction cannot form a look rotation.
		if(suunta == Vector3.zero) {
			return;
		}
		GameObject go = PoolManager.Instance.GetPrefab("standard");
		// A null result from the pool skips this shot.
		if(go == null) {
			return;
		}

		go.transform.position = playerTransform.position;
		go.transform.rotation = Quaternion.LookRotation(suunta);
		go.SetActive(true);
	}

	private void TripleFire(Vector3 suunta, Vector3 suunta2, Vector3 suunta3) {
		Fire(suunta);
		Fire(suunta2);
		Fire(suunta3);
	}
}
