/*
 * Empty behaviour; Levels adds it to the Hummer traffic car.
 */
using UnityEngine;

public class Car1AIScript : MonoBehaviour {
}
