/*
 * Debug menu button that cycles a chosen starting powerup through GeneralManager's list, shows it
 * on its label and stores it under the DebugStartPowerup preference; the two other handlers only
 * forward stage and heli unlocks to GeneralManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugStartItem : MonoBehaviour {

    string[] powerupNames;
    public Text buttonText;
    string wantedPowerup = "-";
    /// <summary>
    /// -1 means no powerup: with three names Next steps -1, 0, 1, 2, then 3 fails the bounds check
    /// and wraps back to -1, clearing the stored key.
    /// </summary>
    int index = -1;

	// Use this for initialization
	void Start () {

        // Clearing the key here makes each load start with nothing chosen, matching the "-" label.
        if (PlayerPrefs.HasKey("DebugStartPowerup"))
        {
            PlayerPrefs.DeleteKey("DebugStartPowerup");
        }

        buttonText.text = "START WITH\n" + wantedPowerup;
        powerupNames = GeneralManager.Instance.getPowerupList();
    }

    public void Next()
    {
        powerupNames = GeneralManager.Instance.getPowerupList();
        index++;
        if (index >= powerupNames.Length)
        {
            index = -1;

            if (PlayerPrefs.HasKey("DebugStartPowerup"))
            {
                PlayerPrefs.DeleteKey("DebugStartPowerup");
            }

            wantedPowerup = "-";
            buttonText.text = "START WITH\n" + wantedPowerup;
            return;
        }

        wantedPowerup = powerupNames[index];
        buttonText.text = "START WITH\n" + wantedPowerup;
        PlayerPrefs.SetString("DebugStartPowerup", wantedPowerup);
    }

    public void UnlockStages()
    {
        GeneralManager.Instance.UnlockStages();
    }

    public void UnlockHelis()
    {
        GeneralManager.Instance.UnlockHelis();
    }


}
