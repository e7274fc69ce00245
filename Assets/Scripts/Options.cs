/*
 * Holds one static tilt flag, false by default, shared by all code.
 */
using UnityEngine;

public class Options : MonoBehaviour
{
    public static bool tilt = false;
}
