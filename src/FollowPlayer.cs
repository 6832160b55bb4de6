/*
 * Each frame, copies from GameManager the player's position with its height forced to heightLayer,
 * and optionally its rotation and its velocity onto this object's rigidbody.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

    public bool followRotation;
    public bool followVelocity;

    public Rigidbody rb;

    public bool followPosition = true;
    public float heightLayer = 74.0f;

    Vector3 wantedPos = Vector3.zero;

    void Update()
    {
        if (followPosition)
        {
            wantedPos = GameManager.Instance.getPlayerPos();
            wantedPos.y = heightLayer;
            transform.position = wantedPos;
        }

        if (followRotation)
        {
            transform.rotation = GameManager.Instance.getPlayerTransform().rotation;
        }

        if (followVelocity)
        {
            // rb must be assigned whenever followVelocity is on.
            rb.velocity = GameManager.Instance.getPlayerVelocity();
        }
    }

}
