/*
 * Each frame eases this transform toward GameManager's average position.
 */
using UnityEngine;

public class DebugAvgPos : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
		transform.position = Vector3.Lerp(transform.position, GameManager.Instance.AveragePos(),
			Time.deltaTime * 0.4f);
	}
}
