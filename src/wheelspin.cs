/*
 * Each frame spins the wheel model about local z by the WheelCollider's rpm/60 turns per second
 * times -360 degrees.
 */
using System;
using UnityEngine;

[Serializable]
public class wheelspin : MonoBehaviour
{
	public Transform wheelTransform;

	public WheelCollider wheelCollider;

	public virtual void Start()
	{
		wheelCollider = (WheelCollider)gameObject.GetComponent(typeof(WheelCollider));
	}

	public virtual void Update()
	{
		wheelTransform.Rotate(0f, 0f, wheelCollider.rpm / 60 * -360 * Time.deltaTime);
	}
}
