/*
 * Destroys its game object timeOut seconds after Awake, first detaching the children when
 * detachChildren is set so they remain.
 */
using UnityEngine;

[System.Serializable]
public class TimedObjectDestructor : MonoBehaviour {
	public float timeOut;
	public bool detachChildren;

	public TimedObjectDestructor(){
		timeOut = 1f;
	}
	public void Awake () {
		Invoke("DestroyNow", timeOut);
	}
	
	public void DestroyNow () {
		if (detachChildren) {
			transform.DetachChildren();
		}
		DestroyObject(gameObject);
	}
public void Main(){}
}
