/*
 * Removes this object once it lies more than distance behind the selected bike along z, taking the
 * bike GameControl.bikes_ holds at the stored Bike_Num index.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyPoint : MonoBehaviour
{
    public GameObject player;
    public float distance;
    public GameControl gameControl;


    public virtual void Start()
    {
        gameControl = (GameControl)GameObject.FindWithTag("GameController").GetComponent("GameControl");
        player = gameControl.bikes_[PlayerPrefs.GetInt("Bike_Num", 0)];
    }

    public virtual void Update()
    {
        if (player != null)
        {
            // The check is strict: with the bike at z 50 and distance 10, the object survives at z
            // 40 and is destroyed at 39.9.
            if (!(gameObject.transform.position.z >= player.transform.position.z - distance))
                Destroy(gameObject);
        }
    }
}
