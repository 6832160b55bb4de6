/*
 * Drives a player and a gun transform from the keyboard axes and the I, J, K, L keys, doing
 * nothing in frames where anyKeyPressed finds no input. Movement and aim are both turned 45
 * degrees about the vertical axis before use, and the gun is moved onto the player in each active
 * frame.
 */
using UnityEngine;

public class DevJoy : MonoBehaviour {

    public Transform player;
    public Transform gun;

    Vector3 playerDir;
    Vector3 gunDir;

    Vector2 aim;

    float treshold = 0.15f;
    float speed = 80.0f;
    float gunspeed = 10.0f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (!anyKeyPressed())
            return;

        playerDir = (Vector3.forward * Input.GetAxis("Vertical") + Vector3.right * Input.GetAxis("Horizontal")) * speed;
        playerDir = Quaternion.Euler(0, 45, 0) * playerDir;

        Quaternion targetRotation = playerDir == Vector3.zero ? player.rotation : Quaternion.LookRotation(playerDir, Vector3.up);
        // Lerp clamps t to 1, and deltaTime * 80 reaches 1 at 80 fps or lower (1.33 at 60 fps), so
        // the player usually snaps to face its move direction.
        player.rotation = Quaternion.Lerp(player.rotation, targetRotation, Time.deltaTime * speed);

        player.Translate(playerDir * Time.deltaTime, Space.World);

        if(Input.GetKey(KeyCode.I))
        {
            // Aim eases toward the held key by deltaTime * 10 per frame, so at 60 fps aim.y goes
            // 0, 0.17, 0.31; since Update returns early without input, aim keeps its last value
            // once all input stops.
            aim.y = Mathf.Lerp(aim.y, 1, Time.deltaTime * gunspeed);
        }
        else if (Input.GetKey(KeyCode.K))
        {
            aim.y = Mathf.Lerp(aim.y, -1, Time.deltaTime * gunspeed);
        }
        else
            aim.y = Mathf.Lerp(aim.y, 0, Time.deltaTime * gunspeed);

        if (Input.GetKey(KeyCode.J))
        {
            aim.x = Mathf.Lerp(aim.x, -1, Time.deltaTime * gunspeed);
        }
        else if (Input.GetKey(KeyCode.L))
        {
            aim.x = Mathf.Lerp(aim.x, 1, Time.deltaTime * gunspeed);
        }
        else
            aim.x = Mathf.Lerp(aim.x, 0, Time.deltaTime * gunspeed);

        gunDir = Vector3.forward * aim.y + Vector3.right * aim.x;
        gunDir = Quaternion.Euler(0, 45, 0) * gunDir;
        
        Quaternion gunRotation = gunDir == Vector3.zero ? gun.rotation : Quaternion.LookRotation(gunDir, Vector3.up);
        gun.rotation = gunRotation;

        gun.position = player.position;
	}

    bool anyKeyPressed()
    {
        return
            Mathf.Abs(Input.GetAxis("Vertical")) > treshold ||
            Mathf.Abs(Input.GetAxis("Horizontal")) > treshold ||
            Input.GetKey(KeyCode.I) ||
            Input.GetKey(KeyCode.K) ||
            Input.GetKey(KeyCode.L) ||
            Input.GetKey(KeyCode.J);
            
    }
}
