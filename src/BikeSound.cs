/*
 * Holds engine start and drive clips for the inspector; both Unity callbacks are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class BikeSound : MonoBehaviour
{
    public AudioClip eng_start, eng_drive;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
