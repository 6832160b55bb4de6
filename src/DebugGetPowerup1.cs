/*
 * Declares a MonoBehaviour component with one private string field and no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugGetPowerup1 : MonoBehaviour {
	private string wantedPowerup = "?";
}
