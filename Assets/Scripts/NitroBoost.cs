/*
 * Pickup that collects itself when the player car comes close on the X/Z plane. It then tells
 * GameGUI and GameControl and deactivates. Collected is static, so one pickup's state is shared by
 * all instances; OnEnable and Reset clear it.
 */
using UnityEngine;
using System.Collections;

public class NitroBoost :  MonoBehaviour{
	
	private Transform target;
	private int gap = 5;
	public static bool Collected;
	public static bool anim;
	
	// Use this for initialization
    public void Start() {
        // Finds the car by name once; Update depends on this reference.
        target = GameObject.Find(GameControl.PlayerCar).transform;
    }
	
	public static void  Reset (){
		anim = false;
		Collected = false;
	}
		
	// Update is called once per frame
    public void Update() {
        // Proximity is a square of ±5 units on X and Z, ignoring height; for example, a car at x
        // 103 passes this check for a pickup at x 100.
        if (target.position.x > transform.position.x + gap)
            return;
        if (target.position.x < transform.position.x - gap)
            return;
        if (target.position.z > transform.position.z + gap)
            return;
        if (target.position.z < transform.position.z - gap)
            return;
        // Guards against double collection within a frame across instances.
        if (Collected) return;
        Collected = true;
        GameGUI.GetInstance().dec();
        GameControl.NosCollected = true;
        // Deactivating stops Update, so the pickup fires once until it is enabled again.
        gameObject.active = false;
    }
	
	public void OnEnable() {
		Collected = false;
	}
	
	public IEnumerator  DestroyObject (){
		yield return new WaitForSeconds (0.5f);
		gameObject.SetActive(false);
	}
}
