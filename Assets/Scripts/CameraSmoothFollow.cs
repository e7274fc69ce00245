/*
 * Each LateUpdate, moves the camera 3×deltaTime of the way toward height above and distance behind
 * the target.
 */
using UnityEngine;

public class CameraSmoothFollow : MonoBehaviour {

	public Transform target;
	public float height = 12;
	public float distance = 20;

	public void LateUpdate () {
		if (!target)
			return;
		Vector3 wanted = target.position + new Vector3(0, height, -distance);
		transform.position = Vector3.Lerp(transform.position, wanted, 3 * Time.deltaTime);
	}
}
