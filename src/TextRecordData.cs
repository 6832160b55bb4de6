/*
 * Rewrites this object's Text every frame with GeneralManager's waves, wins, kills, power-ups used
 * and highest stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextRecordData : MonoBehaviour {

	private Text myText;
	// Use this for initialization
	void Start () {
		// Cached once; a Text must be on this object.
		myText = GetComponent<Text> ();
		
	}
	
	// Update is called once per frame
	void Update () {
		// GeneralManager.Instance must exist before the first frame.
		myText.text = "WAVE COUNT: " + GeneralManager.Instance.getWaveCount() +
			"\nWINS: " + GeneralManager.Instance.getStageCount() +
			"\nKILL COUNT: " + GeneralManager.Instance.getKillCount() +
			"\nPOWERUPS USED: " + GeneralManager.Instance.getPowerupCount() + 
			"\nHIGHEST STAGE: " + GeneralManager.Instance.getHighestStageUnlocked();
	}
}
