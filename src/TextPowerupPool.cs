using UnityEngine;
using UnityEngine.UI;

public class TextPowerupPool : MonoBehaviour {

	private Text myText;
	// Use this for initialization
	void Start () {
		myText = GetComponent<Text> ();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Until the manager exists, keep whatever text the label already shows instead of
		// rebuilding it.
		if (GeneralManager.Instance == null) {
			return;
		}
		myText.text = "UNLOCKED POWER-UPS\n\n" + GeneralManager.Instance.ListOfPowerups() +
			"\nUNLOCKED STAGES:\n\n" + GeneralManager.Instance.ListOfStages() +
			"\nUNLOCKED HELIS:\n\n" + GeneralManager.Instance.ListOfVehicles();
	}
}
