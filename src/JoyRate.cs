/*
 * Gamepad controls for the rating panel while a pad is connected: Dash rates the app and Powerup3
 * dismisses it with NotNow.
 */
using UnityEngine;

public class JoyRate : MonoBehaviour {
    public RatePanels ratePanels;

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (JoystickControl.Instance.isConnected() && gameObject.activeSelf)
        {
            if (JoystickControl.Instance.DashPressed())
            {
                ratePanels.RateApp();
            }

            if (JoystickControl.Instance.Powerup3Pressed())
            {
                ratePanels.NotNow();
            }
        }
	}
}
