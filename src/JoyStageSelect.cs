/*
 * Gamepad and keyboard controls for the stage selection screen. Triggers, bumpers and D-pad
 * left/right browse by one stage, and D-pad up/down and the arrow keys by ten. Dash switches the
 * submenu forward, and Powerup3 switches it back to menu 0.
 */
using UnityEngine;

public class JoyStageSelect : MonoBehaviour {

	public ButtonHelper buttonHelper;
	public SelectionSubMenu subMenu;
    public StageLibrary stageLib;

	void Start () {
		
	}
    /// <summary>
    /// The arrow keys work without a gamepad, since they are checked before the connection test.
    /// </summary>
    void Update()
    {
        //Debug
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            stageLib.Browse(-10);
        } else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            stageLib.Browse(10);
        }


        if (JoystickControl.Instance.isConnected() && gameObject.activeSelf)
        {
            if (JoystickControl.Instance.DashPressed())
            {
                subMenu.SwitchMenu(1);
            }

            if (JoystickControl.Instance.wasLeftTriggerPressed() || JoystickControl.Instance.wasLeftBumperPressed() || JoystickControl.Instance.wasDPadLeftPressed())
            {
                stageLib.Browse(-1);
            }
            else if (JoystickControl.Instance.wasRightTriggerPressed() || JoystickControl.Instance.wasRightBumperPressed() || JoystickControl.Instance.wasDPadRightPressed())
            {
                stageLib.Browse(1);
            }

            // This chain is separate from the left/right one, so a single frame can apply both a
            // one-step and a ten-step browse.
            if (JoystickControl.Instance.wasDPadUpPressed())
            {
                stageLib.Browse(-10);
            } else if (JoystickControl.Instance.wasDPadDownPressed())
            {
                stageLib.Browse(10);
            }

            if (JoystickControl.Instance.Powerup3Pressed())
            {
                subMenu.SwitchMenuTo(0);
            }
        }
    }
}
