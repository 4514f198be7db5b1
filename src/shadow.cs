/*
 * While the target is active, each frame copies the target's x and z onto this object and keeps
 * this object's own height, so it stays level beneath or above the target.
 */
using UnityEngine;

[System.Serializable]
public class shadow : MonoBehaviour {
	public Transform target;
	public shadow()
	{
	}
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {

		if (target.active == true) {
			Vector3 position = gameObject.transform.position;
			position.x = target.transform.position.x;
			gameObject.transform.position = position;
			position = gameObject.transform.position;
			position.z = target.transform.position.z;
			gameObject.transform.position = position;
		}
	}
public void Main(){}
}
