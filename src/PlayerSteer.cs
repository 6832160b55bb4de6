/*
 * Rotates the object about its own up axis when Steer is called and rolls the mesh toward a tilt
 * opposite the turn; a flag set by Steer and cleared in LateUpdate lets Update ease the mesh back
 * level when no steering arrives.
 */
using UnityEngine;

public class PlayerSteer : MonoBehaviour {

    Transform myTransform;
    public Transform mesh;

    bool inputFed;
    float steerInput;

    public float tiltAngle = 15.0f;
    float tiltSpeed = 3.0f;

    // Use this for initialization
    void Start () {
        myTransform = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update () {
        if (!inputFed) {
            //Returning to neutral if no input received
            mesh.localRotation = Quaternion.Slerp(mesh.localRotation, Quaternion.identity, Time.deltaTime * tiltSpeed * 2.0f);
        }
	}

    void LateUpdate() {
        // Cleared each frame, so the mesh returns to neutral unless Steer sets the flag again.
        inputFed = false;
    }

    public void Steer(float rotDir, float rotSpeed) {
        inputFed = true;
        myTransform.Rotate(rotDir * Vector3.up * Time.deltaTime * rotSpeed, Space.Self);
        Tilting(rotDir);
    }

    void Tilting(float rotDir) {
        // With tiltAngle 15, rotDir 1 targets a roll of -15 degrees about z.
        float roll = -rotDir * tiltAngle;
        Quaternion tilt = Quaternion.Euler(0.0f, 0.0f, roll);
        mesh.localRotation = Quaternion.Slerp(mesh.localRotation, tilt, Time.deltaTime * tiltSpeed);
    }
}
