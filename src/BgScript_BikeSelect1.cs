/*
 * Scrolls the road pieces at indices 0 and 1 leftward at speed units per second. Once the piece at
 * index i reaches x ≤ 0.02, i advances (wrapping to 0 at the array end) and the piece at the new
 * index jumps to x = 124.
 */
using System;
using UnityEngine;

[Serializable]
public class BgScript_BikeSelect1 : MonoBehaviour
{
    public virtual void Main()
    {
    }

    public float speed;

    public GameObject[] road_;

    private float min_point;

    private float max_point;

    public int i;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (!(road_[this.i].transform.position.x <= 0.02))
        {
            Vector3 vector = road_[0].transform.position;
            vector.x = road_[0].transform.position.x - Time.deltaTime * this.speed;
            road_[0].transform.position = vector;
            vector = road_[1].transform.position;
            vector.x = road_[1].transform.position.x - Time.deltaTime * this.speed;
            road_[1].transform.position = vector;
        }
        else
        {
            if (this.i >= road_.Length - 1)
            this.i = 0;
            else
            this.i++;
            Vector3 vector3 = road_[this.i].transform.position;
            vector3.x = 124;
            road_[this.i].transform.position = vector3;
        }
    }

    public BgScript_BikeSelect1()
    {
        // Starting at 1 means the first check watches the second piece, and the first piece is the
        // first to be moved to x = 124.
        this.i = 1;
    }
}
