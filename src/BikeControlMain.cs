/*
 * Moves its object forward along z at a constant 30 units per second, scaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class BikeControlMain : MonoBehaviour
{
    public virtual void Main()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Vector3 position = gameObject.transform.position;
        position.z = gameObject.transform.position.z + Time.deltaTime * 30;
        gameObject.transform.position = position;
    }
}
