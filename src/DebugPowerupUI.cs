/*
 * Debug browser for GeneralManager's powerup list. Browse steps the index with wrap-around,
 * UpdateUI shows its position, name and icon, and PlayAudio announces the selected powerup's
 * audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPowerupUI : MonoBehaviour {
	public Text teksti;
	public Image ikoni;
	public AudioSource audio;
	private int index;
	private string powerupName = string.Empty;

	void Start () {
		teksti.text = string.Empty;
		ikoni.sprite = null;
		UpdateUI();
	}

	public void Browse(int dir) {
		index += dir;
		// With 5 entries, +1 from index 4 wraps to 0, and -1 from 0 wraps to 4.
		if(index >= GeneralManager.Instance.powerupData.Length) {
			index = 0;
		} else if(index < 0) {
			index = GeneralManager.Instance.powerupData.Length - 1;
		}
		UpdateUI();
	}

	private void UpdateUI() {
		// The shown position is 1-based, so index 0 shows "1/5".
		teksti.text = (index + 1) + "/" + GeneralManager.Instance.powerupData.Length.ToString()
			+ "\n" + GeneralManager.Instance.getPowerupName(index);
		ikoni.sprite = GeneralManager.Instance.getPowerupIcon(index);
	}

	public void PlayAudio() {
		if(SoundManager.Instance != null) {
			// The audio is looked up by the powerup's name, not its index.
			SoundManager.Instance.Announce(GeneralManager.Instance.getPowerupAudio(GeneralManager.Instance.getPowerupName(index)));
		}
	}
}
