/*
 * Each LateUpdate puts the camera distanceH back along world -Z and distanceV up from the target,
 * then turns it to face the target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform target;
	public float distanceH = 45;
	public float distanceV = 40;

	// Update is called once per frame
	void LateUpdate () {

		Vector3 tempPos = Vector3.forward * -1 * distanceH + Vector3.up * distanceV + target.position;
		this.transform.position = tempPos;
		transform.LookAt(target);
	}
}
