/*
 * Leaving the ad scene stops ambient sound and returns to the game scene, skipping any manager
 * that is missing.
 */
using UnityEngine;

public class DebugMainosScene : MonoBehaviour {

	public void CloseAd() {
		Debug.Log("Close ad");

		if(SoundManager.Instance != null) {
			SoundManager.Instance.PlayAmbient(false);
		}

		if(GeneralManager.Instance != null) {
			GeneralManager.Instance.GoTo("game");
		}
	}
}
