/*
 * Counts clicks only while test mode is on, and on the seventh click plays the stage clear sound
 * and unlocks stages once.
 */
using UnityEngine;

public class DebugUnlocker : MonoBehaviour {

    int counter;
    bool isDone;

	// Use this for initialization
	void Start () {
        counter = 0;
    }
	
    public void Click()
    {
        if (!MainosManager.Instance.isTestMode())
            return;

        counter += 1;
        Debug.Log("clicked " + counter);
        // isDone blocks repeat unlocks, though counter keeps rising and logging.
        if (!isDone && counter >= 7)
            Unlock();
    }

    void Unlock()
    {
        isDone = true;
        SoundManager.Instance.StageClear();
        GeneralManager.Instance.UnlockStages();
    }
}
