using UnityEngine;

/// <summary>
/// The agreement panel shows until it is accepted. After that every start counts "BootCount", and
/// the rate panel shows while the app is not rated and BootCount has reached 5.
/// </summary>
public class RatePanels : MonoBehaviour {
	public GameObject agreementPanel;
	public GameObject ratePanel;
	public ButtonHelper buttonHelper;

	void Start() {
		bool accepted = PlayerPrefs.GetInt("AgreementAccepted") == 1;
		agreementPanel.SetActive(!accepted);
		ratePanel.SetActive(false);
		if(accepted) {
			PlayerPrefs.SetInt("BootCount", PlayerPrefs.GetInt("BootCount") + 1);
			ratePanel.SetActive(PlayerPrefs.GetInt("RatingDone") == 0 && PlayerPrefs.GetInt("BootCount") >= 5);
		}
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
