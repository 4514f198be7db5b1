/*
 * Each LateUpdate eases the camera's yaw toward the target's yaw plus 180, its height toward the
 * target's height plus height, and its distance toward distance_set. It then places the camera and
 * turns it to look at the target.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	public float distance;

	public float distance_set;

	public float distanceDamping;

	public float height;

	public float heightDamping;

	public float rotationDamping;

	public SmoothFollow()
	{
		distance = 10f;
		height = 5f;
		heightDamping = 2f;
		rotationDamping = 3f;
	}

	public virtual void Start()
	{
	}

	public virtual void SetTarget(Transform obj)
	{
		target = obj;
	}

	public virtual void LateUpdate()
	{
		// Without a target the camera stays put until SetTarget supplies one.
		if (!target)
		{
			return;
		}
		float wantedRotationAngle = 180f + target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
		distance = Mathf.Lerp(distance, distance_set, distanceDamping * Time.deltaTime);
		transform.position = target.position;
		// A yaw of the target's yaw plus 180 makes this offset point along the target's own
		// forward, so the camera sits distance units ahead of the target.
		transform.position -= currentRotation * Vector3.forward * distance;
		Vector3 position = transform.position;
		position.y = currentHeight;
		transform.position = position;
		transform.LookAt(target);
		// Subtracting 10 from the pitch after LookAt tilts the view 10 degrees upward.
		float x = transform.eulerAngles.x - 10f;
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.x = x;
		transform.eulerAngles = eulerAngles;
	}
}
