/*
 * Destroys its game object destroyTime seconds, 5 by default, after Start runs.
 */
using UnityEngine;

[System.Serializable]
public class destroyThisTimed : MonoBehaviour {
	
	public float destroyTime;

public destroyThisTimed(){
destroyTime = 5;
}
	// Use this for initialization
	public void Start () {

		Object.Destroy(gameObject, destroyTime);
	}

public void Update()
{

}
public void Main(){}
}
