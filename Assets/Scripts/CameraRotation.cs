using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    public Transform target;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {

        // Turns one degree per frame, so the orbit speed follows the frame rate, e.g. 60 degrees a
        // second at 60 fps.
        transform.RotateAround(target.position, Vector3.up, 1f);
	}

}
