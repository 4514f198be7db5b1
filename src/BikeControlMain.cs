using System;
using UnityEngine;

/// <summary>
/// Moves this object forward at a constant 30 units per second along z, frame-rate independent.
/// </summary>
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
        float num = (float)((Component)this).gameObject.transform.position.z + (float)Time.deltaTime * (float)30;
        Vector3 position = ((Component)this).gameObject.transform.position;
        float num2 = num;
        position.z = num2;
        ((Component)this).gameObject.transform.position = position;
    }
}
