/*
 * Shows the player's world rank. Start asks for the rank to load once, and only if the user is
 * signed in. After that, the label is rewritten every frame from the current rank string, or N/A
 * when offline.
 */
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;
using UnityEngine.UI;

public class GetRank : MonoBehaviour {

    public Text myText;
    public string prefix = "WORLD RANK: ";
	bool onlineAvailability = true;

	void Start () {
		if (GPManager.Instance != null && GPManager.Instance.IsUserAuthenticated ()) {
			onlineAvailability = true;
			GPManager.Instance.LoadRank ();
		} else {
			onlineAvailability = false;
		}
	}
		
	void Update()
	{
		if (onlineAvailability) {
			myText.text = prefix + GPManager.Instance.getRankString ();
		} else {
			myText.text = prefix + "N/A";
		}
	}
}
