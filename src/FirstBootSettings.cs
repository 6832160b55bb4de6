/*
 * On start, clears two stage status flags, sets VideoFX from the quality level, and writes default
 * preferences only for keys not yet stored.
 */
using UnityEngine;

public class FirstBootSettings : MonoBehaviour {

    void Start()
    {
        // Deleting these at launch keeps them from carrying over from a previous run.
        if(PlayerPrefs.HasKey("StageWasCompleted"))
            PlayerPrefs.DeleteKey("StageWasCompleted");
        if(PlayerPrefs.HasKey("StageWasUnlocked"))
            PlayerPrefs.DeleteKey("StageWasUnlocked");

        // VideoFX is rewritten on every start from the current quality level, so the VideoFX check
        // below always finds the key.
        if (QualitySettings.GetQualityLevel() > 0)
            PlayerPrefsX.SetBool("VideoFX", true);
        else
            PlayerPrefsX.SetBool("VideoFX", false);

        // Each default below is written only when absent, so stored values persist across
        // launches.
        if (!PlayerPrefs.HasKey("StageIndex"))
        {
            PlayerPrefs.SetInt("StageIndex", 0);
        }

        if (!PlayerPrefs.HasKey("OrthoID"))
        {
            PlayerPrefs.SetInt("OrthoID", 1);
        }

        if (!PlayerPrefs.HasKey("CameraOrtho"))
        {
            PlayerPrefs.SetFloat("CameraOrtho", 155.0f);
        }

        if (!PlayerPrefs.HasKey("VideoFXSetting"))
        {
            PlayerPrefs.SetInt("VideoFXSetting", 1);
        }

        if (!PlayerPrefs.HasKey("VideoFX"))
        {
            QualitySettings.SetQualityLevel(0, true);
        }

        if (!PlayerPrefs.HasKey("UseDoubleTap"))
        {
            PlayerPrefsX.SetBool("UseDoubleTap", false);
        }

    }
}
