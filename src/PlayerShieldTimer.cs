using UnityEngine;

/// <summary>
/// Shows the shield and turns the player's collider off for the given time.
/// </summary>
public class PlayerShieldTimer : MonoBehaviour {
	public GameObject shield;
	public Collider myCollider;

	public void Shield(float seconds) {
		shield.SetActive(true);
		myCollider.enabled = false;
		CancelInvoke();
		Invoke("EndShield", seconds);
	}

	void EndShield() {
		shield.SetActive(false);
		myCollider.enabled = true;
	}
}
