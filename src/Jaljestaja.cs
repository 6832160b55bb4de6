/*
 * Holds only a marker object reference for other code to read.
 */
using UnityEngine;

public class Jaljestaja : MonoBehaviour
{

    public GameObject marker;

}
