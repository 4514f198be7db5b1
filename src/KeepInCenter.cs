using UnityEngine;

[System.Serializable]
public class KeepInCenter : MonoBehaviour {

	public KeepInCenter()
	{
	}
	// Use this for initialization
	public void Start () {
	
	}
	
	// LateUpdate is called once per frame
	public void LateUpdate()
	{
		// Only local x is forced to 0, every frame after Update, so anything else moving x is
		// overridden while y and z are kept.
		Vector3 localPosition = gameObject.transform.localPosition;
		localPosition.x = 0f;
		gameObject.transform.localPosition = localPosition;
	}
public void Main(){}
}
