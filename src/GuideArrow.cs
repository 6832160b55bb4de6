/*
 * Each frame, moves this arrow onto one transform and aims it at another.
 */
using UnityEngine;

public class GuideArrow : MonoBehaviour {

public Transform followPosition;
public Transform LookAtPosition;
	
void Update () {
    transform.position = followPosition.position;
    transform.LookAt(LookAtPosition);
}
}
