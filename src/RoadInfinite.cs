/*
 * Recycles road segments: once the camera is over 300 units past segment i, i advances cyclically
 * and the new segment i jumps 2*inc_ forward. It also keeps the screen awake.
 */
using System;
using UnityEngine;

[Serializable]
public class RoadInfinite : MonoBehaviour
{
	public GameObject[] road_;

	public Vector3 init_;

	public float next_pos;

	public float inc_;

	public GameObject cam_;

	public bool bool_;

	public int i;

	public RoadInfinite()
	{
		inc_ = 1996f;
		i = 1;
	}

	public virtual void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		cam_ = GameObject.FindGameObjectWithTag("MainCamera");
		bool_ = false;
	}

	public virtual void Update()
	{
		if (!(cam_.transform.position.z <= road_[i].transform.position.z + 300f))
		{
			if (i >= road_.Length - 1)
			{
				i = 0;
			}
			else
			{
				i++;
			}
			// Example: with segments at z 0 and 1996, once the camera passes z 2296, i becomes 0
			// and segment 0 moves to 3992.
			float z = road_[i].transform.position.z + inc_ * 2f;
			Vector3 position = road_[i].transform.position;
			position.z = z;
			road_[i].transform.position = position;
		}
	}
}
