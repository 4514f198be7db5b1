/*
 * Each LateUpdate places this object behind and above the target, easing its yaw toward the
 * target's yaw, its height toward the target's height plus height, and distance toward
 * distance_set, then aims it at the target. Start picks the target from game_control.bikes_ by the
 * saved Bike_Num preference, and SetTarget can replace it.
 */
using UnityEngine;

[System.Serializable]

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow_Cam2 : MonoBehaviour
{
	public Transform target;
	public float distance;
	public float distance_set;
	public float distanceDamping;
	public float height;
	public float heightDamping;
	public float rotationDamping; 

	public GameControl game_control;

	public SmoothFollow_Cam2()
	{
		distance = 10f;
		height = 5f;
		heightDamping = 2f;
		rotationDamping = 3f;
	}

	// Use this for initialization
	public void Start ()
	{
		// Without a saved Bike_Num preference, the first bike is followed.
		target = game_control.bikes_[PlayerPrefs.GetInt ("Bike_Num", 0)].transform;
	}
	public void SetTarget(Transform obj) 
	{
		target = obj;
	}

	public void LateUpdate ()
	{
		if(!target)
			return;  
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
	
		// Damping times frame time is the fraction of the gap closed each frame: rotationDamping 3
		// at 0.02 s closes 6 percent, and LerpAngle takes the short way across 360.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle , wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);	
		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle , 0);

		distance = Mathf.Lerp (distance, distance_set , distanceDamping * Time.deltaTime);
		

		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		transform.position = new Vector3 (transform.position.x , currentHeight , transform.position.z);
		transform.LookAt (target);
		// After LookAt, lowering the pitch by 10 degrees tilts the view upward.
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x - 10, transform.eulerAngles.y, transform.eulerAngles.z);
	}
	public void Main(){}
}
