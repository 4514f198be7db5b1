using UnityEngine;

[System.Serializable]
public class bullets : MonoBehaviour {

	public bullets()
	{
	}
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {

		Vector3 angles = gameObject.transform.eulerAngles;
		// Spins at 150 degrees per second about Y regardless of frame rate; one full turn takes
		// 2.4 seconds.
		angles.y += Time.deltaTime*150;
		gameObject.transform.eulerAngles = angles;

	}
public void Main(){}
}
