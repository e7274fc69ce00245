/*
 * Empty behaviour; Levels adds it to the Truck traffic car.
 */
using UnityEngine;

public class TruckAIScript : MonoBehaviour {
}
