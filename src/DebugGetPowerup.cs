/*
 * Declares a MonoBehaviour component with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugGetPowerup : MonoBehaviour {
}
