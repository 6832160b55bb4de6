/*
 * Spins this object about the vertical axis from GameManager left and right input or the
 * joystick's left stick, with speed ramping by SmoothDamp from 1 toward 380 degrees per second
 * while a direction is held.
 */
using UnityEngine;

public class DroneCtrl : MonoBehaviour {

    int rotDir;
    float rotSpeed = 1;
    float maxRotSpeed = 380;
    float rotSpeedVelocity;

    void Update()
    {
        // Both sides held cancels rotation for the frame and also skips the joystick branch.
        if (GameManager.Instance.Both())
        {
            rotDir = 0;
            rotSpeed = 1;
            return;
        }
        else if (GameManager.Instance.Left())
            rotDir = 1;
        else if (GameManager.Instance.Right())
            rotDir = -1;
        else
            rotDir = 0;

        if (rotDir != 0)
        {
            rotSpeed = Mathf.SmoothDamp(rotSpeed, maxRotSpeed, ref rotSpeedVelocity, 0.25f);
            transform.Rotate(Vector3.up * rotDir * rotSpeed * Time.deltaTime);
        }
        else
            rotSpeed = 1;

        // The joystick branch runs after the first one and shares rotDir and rotSpeed, so both can
        // rotate in one frame; stick x must pass 0.1 either way.
        if (JoystickControl.Instance.isConnected() && JoystickControl.Instance.isLeftStickPressed())
        {
            if (JoystickControl.Instance.getLeftStick().x < -0.1f)
                rotDir = 1;
            else if (JoystickControl.Instance.getLeftStick().x > 0.1f)
                rotDir = -1;
            else
                rotDir = 0;

            if (rotDir != 0)
            {
                rotSpeed = Mathf.SmoothDamp(rotSpeed, maxRotSpeed, ref rotSpeedVelocity, 0.25f);
                transform.Rotate(Vector3.up * rotDir * rotSpeed * Time.deltaTime);
            }
            else
                rotSpeed = 1;
        }
    }
}
