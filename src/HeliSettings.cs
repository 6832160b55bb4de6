/*
 * Holds enemy helicopter tuning as static fields that any code can read without an instance. The
 * readonly arrays each hold four entries, so their lengths match index by index.
 */
using UnityEngine;

// PUBLIC STATIC CAN BE QUERIED AT ANY TIME
public static class HeliSettings {
	// ENEMIES
	public static bool enemyFollowPlayer = true;
	public static readonly int[] speed = {69, 58, 64, 60};

	public static readonly float[] acceleration = {15f, 18f, 10f, 5.5f};
	public static readonly int[] rotationSpeed = {140, 280, 135, 200};
	public static readonly int[] rotationSpeedJoystick = {4, 6, 3, 5};
	public static readonly int[] firingRange = {125, 110, 135, 110};
	public static readonly int[] dashDamage = {3, 2, 5, 6};
	public static int maxTargets = 5;
}
