using UnityEngine;

/// <summary>
/// The bullet that BikerControl.FireGun fires: it flies along its forward, or toward the target
/// that SelectTarget gives it. TimedObjectDestructor on the same prefab removes it.
/// </summary>
[System.Serializable]
public class Bullet : MonoBehaviour
{
	public float speed = 120;
	public Transform target;

	public void SelectTarget (Transform obj)
	{
		target = obj;
	}

	public void Update ()
	{
		if (target)
			transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
		else
			transform.position = transform.position + transform.rotation * Vector3.forward * speed * Time.deltaTime;
	}
}
