/*
 * Hides the rate button at start. After 0.8 seconds it shows the button only if no rating is
 * stored and the highest completed stage is at least 4.
 */
using UnityEngine;

public class HasPlayerRatedApp : MonoBehaviour {

public GameObject rateButton;

	void Start () {
		rateButton.SetActive (false);
		Invoke ("Check", 0.8f);
	}

	void Check () {
		if (PlayerPrefs.GetInt ("RatingDone") > 0  || GeneralManager.Instance.getHighestStageCompleted () < 4) {
			rateButton.SetActive (false);
		} else {
			rateButton.SetActive (true);
		}
	}

	void OnDisable () {
		CancelInvoke ();
	}
}
