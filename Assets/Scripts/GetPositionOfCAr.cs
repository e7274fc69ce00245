/*
 * Publishes this object's world position each frame through a shared static field.
 */
using UnityEngine;

public class GetPositionOfCAr : MonoBehaviour {

    public static Vector3 GrayCarry;

 
	void Start () 
    {
	
	}

    void Update()
    {
        GrayCarry = transform.position;
    }

}
