using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A powerup icon's button: a click announces the powerup set by SetID.
/// </summary>
public class PowerupMenuButton : MonoBehaviour {
	private int id;

	void Awake() {
		GetComponent<Button>().onClick.AddListener(Announce);
	}

	public void SetID(int newID) {
		id = newID;
	}

	void Announce() {
		SoundManager.Instance.Announce(GeneralManager.Instance.getPowerupAudio(GeneralManager.Instance.getPowerupName(id)));
	}
}
