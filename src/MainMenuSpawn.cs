/*
 * Spawns the car prefabs in turn at this object's position and rotation, every time seconds after
 * a one-second delay.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenuSpawn : MonoBehaviour
{
	public GameObject[] cars;

	public GameObject[] Bikes;

	public float time;

	public int index;

	public MainMenuSpawn()
	{
		time = 1f;
	}

	public virtual void Start()
	{
		InvokeRepeating("spawn_obj", 1f, time);
	}

	public virtual void Update()
	{
	}

	public virtual void spawn_obj()
	{
		// With several cars, index starts at 0, so cars[1] spawns first.
		if (index < cars.Length - 1)
		{
			index++;
		}
		else
		{
			index = 0;
		}
		UnityEngine.Object.Instantiate(cars[index], gameObject.transform.position, gameObject.transform.rotation);
	}
}
