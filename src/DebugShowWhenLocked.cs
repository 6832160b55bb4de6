/*
 * Each frame shows obj only while the chosen heli is locked.
 */
using UnityEngine;

public class DebugShowWhenLocked : MonoBehaviour {
	public GameObject obj;

	void Update () {
		obj.SetActive(!GeneralManager.Instance.isChosenHeliUnlocked());
	}
}
