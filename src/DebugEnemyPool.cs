/*
 * At start, registers every active GameObject on layer 9 as an enemy target when a GameManager
 * exists.
 */
using UnityEngine;

public class DebugEnemyPool : MonoBehaviour {
	void Start () {
		GameObject[] allTheObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		for (int i = 0; i < allTheObjects.Length; i++) {
			if(allTheObjects[i].layer == 9 && GameManager.Instance != null) {
				GameManager.Instance.AddEnemyTarget(allTheObjects[i]);
			}
		}
	}
}
