/*
 * Each frame rotates this transform about its local up axis according to the Horizontal input
 * axis.
 */
using UnityEngine;

public class DebugInputRotate : MonoBehaviour {
	private float rotSpeed = 140f;

	void Start () {
	
	}
	
	void Update () {
		transform.Rotate(Input.GetAxis("Horizontal") * Vector3.up * Time.deltaTime * rotSpeed);
	}
}
