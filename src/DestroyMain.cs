/*
 * Destroys any Hurdle-tagged object whose collider enters this object's trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyMain : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag.Equals("Hurdle"))
            Destroy(other.transform.gameObject);
    }
}
