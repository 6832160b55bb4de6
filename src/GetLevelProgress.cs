/*
 * Shows how many stages are unlocked out of a fixed total of 100. The count is read once in Start
 * and is not refreshed later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetLevelProgress : MonoBehaviour
{
    public string prefix = "";
    public Text myText;
    public string suffix = " LEVELS UNLOCKED";
    int unlockedLevels;
    int totalLevels = 100;

    void Start()
    {
        unlockedLevels = GeneralManager.Instance.getHighestStageUnlocked();
        myText.text = prefix + unlockedLevels.ToString() + "/" + totalLevels + suffix;
    }
}
