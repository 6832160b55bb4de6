/*
 * Gamepad controls for the helicopter selection screen. Dash starts the game, Powerup3 switches
 * the submenu to 1, and the left or right trigger, bumper or D-pad browses one helicopter back or
 * forward.
 */
using UnityEngine;

public class JoyHeliSelect : MonoBehaviour {

	public ButtonHelper buttonHelper;
	public SelectionSubMenu subMenu;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (JoystickControl.Instance.isConnected() && gameObject.activeSelf)
		{
			if (JoystickControl.Instance.DashPressed())
			{
				buttonHelper.StartGame();
			}

			// Because of the else-if, left wins when both sides are pressed in the same frame, so
			// one frame moves by at most one.
			if (JoystickControl.Instance.wasLeftTriggerPressed() || JoystickControl.Instance.wasLeftBumperPressed() || JoystickControl.Instance.wasDPadLeftPressed())
			{
				buttonHelper.BrowseHeli(-1);
			}else if (JoystickControl.Instance.wasRightTriggerPressed() || JoystickControl.Instance.wasRightBumperPressed() || JoystickControl.Instance.wasDPadRightPressed())
			{
				buttonHelper.BrowseHeli(1);
			}
			if (JoystickControl.Instance.Powerup3Pressed())
			{
				subMenu.SwitchMenuTo(1);
			}
		}
	}
}
