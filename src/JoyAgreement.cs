/*
 * Gamepad controls for the agreement panel while a pad is connected: Dash accepts, Powerup2 opens
 * the privacy policy page, and Powerup3 quits. Each check fires only on the frame the button goes
 * down.
 */
using UnityEngine;

public class JoyAgreement : MonoBehaviour {
    public RatePanels ratePanels;

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (JoystickControl.Instance.isConnected() && gameObject.activeSelf)
        {
            if (JoystickControl.Instance.DashPressed())
            {
                ratePanels.AcceptAgreement();
            }

            if (JoystickControl.Instance.Powerup2Pressed())
            {
                ratePanels.Goto("http://studio.example/privacy-policy/");
            }

            if (JoystickControl.Instance.Powerup3Pressed())
            {
                ratePanels.Quit();
            }
        }
	}
}
