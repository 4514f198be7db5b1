/*
 * Scrolls road_[0] and road_[1] toward -x at speed. When segment i reaches x 0.02 or less, i
 * advances cyclically and that segment is placed at x 124.
 */
using System;
using UnityEngine;

[Serializable]
public class RoadScript_BikeSelect : MonoBehaviour
{
	public float speed;

	public GameObject[] road_;

	private float min_point;

	private float max_point;

	public int i;

	public RoadScript_BikeSelect()
	{
		i = 1;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!(road_[i].transform.position.x <= 0.02f))
		{
			float x = road_[0].transform.position.x - Time.deltaTime * speed;
			Vector3 position = road_[0].transform.position;
			position.x = x;
			road_[0].transform.position = position;
			float x2 = road_[1].transform.position.x - Time.deltaTime * speed;
			Vector3 position2 = road_[1].transform.position;
			position2.x = x2;
			road_[1].transform.position = position2;
		}
		else
		{
			if (i >= road_.Length - 1)
			{
				i = 0;
			}
			else
			{
				i++;
			}
			Vector3 position3 = road_[i].transform.position;
			// With two pieces, once road_[1] reaches 0, i wraps to 0 and road_[0] goes to x 124.
			position3.x = 124f;
			road_[i].transform.position = position3;
		}
	}
}
