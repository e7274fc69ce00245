/*
 * Empty behaviour; Levels adds it to the Sedan traffic car.
 */
using UnityEngine;

public class Car2AIScript : MonoBehaviour {
}
