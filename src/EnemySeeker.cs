/*
 * Holds a single layer mask field and has no behaviour.
 */
using UnityEngine;

public class EnemySeeker : MonoBehaviour
{
    public LayerMask mask;
}
