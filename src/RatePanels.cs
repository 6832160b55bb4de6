using UnityEngine;

/// <summary>
/// The agreement panel shows until it is accepted. After that each start of the game counts "BootCount", and
/// the rate panel shows while the app is not rated and BootCount has reached 5.
/// </summary>
public class RatePanels : MonoBehaviour {
	public GameObject agreementPanel;
	public GameObject ratePanel;
	public ButtonHelper buttonHelper;
	/// <summary>
	/// Set at the first title of a run, so that going back to the title doesn't count as a start.
	/// </summary>
	public static bool bootCounted;

	void Start() {
		bool accepted = PlayerPrefs.GetInt("AgreementAccepted") == 1;
		agreementPanel.SetActive(!accepted);
		if(accepted && !bootCounted) {
			PlayerPrefs.SetInt("BootCount", PlayerPrefs.GetInt("BootCount") + 1);
		}
		bootCounted = true;
		ratePanel.SetActive(accepted && PlayerPrefs.GetInt("RatingDone") == 0 && PlayerPrefs.GetInt("BootCount") >= 5);
	}

	public void AcceptAgreement() {
		PlayerPrefs.SetInt("AgreementAccepted", 1);
		agreementPanel.SetActive(false);
	}

	public void Goto(string url) {
		Application.OpenURL(url);
	}

	public void Quit() {
		Application.Quit();
	}

	public void RateApp() {
		buttonHelper.Rate();
		ratePanel.SetActive(false);
	}

	public void NotNow() {
		ratePanel.SetActive(false);
	}
}
