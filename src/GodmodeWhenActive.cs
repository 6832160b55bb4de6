/*
 * Godmode stays on exactly while this object is enabled.
 */
using UnityEngine;

public class GodmodeWhenActive : MonoBehaviour {

void OnEnable() {
		GameManager.Instance.ToggleGodmode (true);
	}

void OnDisable() {
		GameManager.Instance.ToggleGodmode (false);
	}
}
