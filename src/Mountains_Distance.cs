/*
 * Pins this object's z to the selected bike's z plus distance every frame, leaving x and y alone.
 */
using System;
using UnityEngine;

[Serializable]
public class Mountains_Distance : MonoBehaviour
{
	public GameObject player;

	public float distance;

	public GameControl gameControl;

	public Mountains_Distance()
	{
	}

	public virtual void Start()
	{
		// The bike comes from the saved Bike_Num index, default 0.
		player = gameControl.bikes_[PlayerPrefs.GetInt("Bike_Num", 0)];
	}

	public virtual void Update()
	{
		float z = player.transform.position.z + distance;
		Vector3 position = gameObject.transform.position;
		position.z = z;
		gameObject.transform.position = position;
	}
}
