/*
 * Extends the road ahead of the camera: once the camera passes 20 units short of init_.z, one
 * road_ copy is placed inc_ further along.
 */
using System;
using UnityEngine;

[Serializable]
public class CreatRoad : MonoBehaviour
{
    public GameObject road_;
    public Vector3 init_;
    public float next_pos;
    public float inc_ = 23.44677f;
    public GameObject cam_;
    public bool bool_;

    public virtual void Start()
    {
        cam_ = GameObject.FindGameObjectWithTag("MainCamera");
        bool_ = false;
    }

    public virtual void Update()
    {
        // bool_ limits this to one spawn per instance; with init_.z 0, the copy lands at 23.44677
        // once the camera passes z -20, and the object destroys itself beyond 123.44677.
        if (!(cam_.transform.position.z <= init_.z - 20) && !bool_)
        {

            bool_ = true;
          
            init_.z = init_.z + inc_;
            Instantiate(road_, new Vector3(init_.x, init_.y, init_.z), Quaternion.identity);
  
        }
        if (!(cam_.transform.position.z <= init_.z + 100))
            Destroy(gameObject);
    }
}
