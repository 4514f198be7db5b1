/*
 * Drives the rider's aiming and shooting. While ik_ is on, each IK pass picks the nearest
 * Enemy-tagged object not behind the rider, turns the head toward it and bends the right hand to a
 * point just above it; with ik_ off those weights drop to zero. FireGun spends ammo and spawns a
 * bullet, handing it the target stored by the last IK pass, while GunEnable and GunDisable swap
 * the in-hand and pocketed gun models.
 */
using System;
using UnityEngine;

[Serializable]
public class BikerControl : MonoBehaviour
{
    public GameObject gun_inhand, gun_pocket;
    public bool ik_ = false;
    public GameObject target_obj;
    public GameObject target_rotation;
    public Animator animator;

    public GameObject bullet, bullet_point;

    public int ammo_count;

    public virtual void Start()
    {
    }

    /// <summary>
    /// Flips ik_ on each call.
    /// </summary>
    public virtual void IKEnable()
    {
        if (!ik_)
            ik_ = true;
        else
            ik_ = false;
    }

    public virtual void OnAnimatorIK()
    {
        if (animator)
        {
            if (ik_)
            {
                // The target is refreshed on every IK pass, and FireGun uses whatever was stored
                // last.
                target_obj = GetTarget();

                if (target_obj != null)
                {


                    animator.SetLookAtWeight(1);
                    animator.SetLookAtPosition(target_obj.transform.position);
                }
                if (target_obj != null)
                {

                    // The aim point is 1.2 units above the target's pivot; target_rotation is
                    // turned to face it so its rotation can serve as the hand's IK rotation.
                    Vector3 pos = new Vector3(target_obj.transform.position.x, target_obj.transform.position.y + 1.2f, target_obj.transform.position.z);
                    target_rotation.transform.LookAt(pos);
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKPosition(AvatarIKGoal.RightHand, pos);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, target_rotation.transform.rotation);
                }
            }

            else
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);

                animator.SetLookAtWeight(0);
            }
        }
    }

    /// <summary>
    /// Returns the Enemy-tagged object with the smallest squared distance, skipping any whose z is
    /// 2 or more units behind the rider: with the rider at z 10, an enemy at z 8 is skipped and one
    /// at z 8.5 counts. Returns null when none qualify.
    /// </summary>
    public virtual GameObject GetTarget()
    {
        GameObject[] possibleTargets = GameObject.FindGameObjectsWithTag("Enemy");

        GameObject target = null;

        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in possibleTargets)
        {
            Vector3 diff = go.transform.position - position;
            // Squared distance keeps the same ordering as real distance without a square root.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                if (!(go.transform.position.z <= gameObject.transform.position.z - 2))
                {
                    target = go;
                    distance = curDistance;
                }
            }
        }
        return target;
    }

    public virtual void Update()
    {
        // While the base layer plays the Blend Tree state, the rider's local position is forced
        // back to zero on all three axes each frame, pinning it to its parent.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Blend Tree"))
        {
            Vector3 pos_x = gameObject.transform.localPosition;
            pos_x.x = 0;
            gameObject.transform.localPosition = pos_x;
            Vector3 pos_y = gameObject.transform.localPosition;
            pos_y.y = 0;
            gameObject.transform.localPosition = pos_y;
            Vector3 pos_z = gameObject.transform.localPosition;
            pos_z.z = 0;
            gameObject.transform.localPosition = pos_z;

        }
    }

    public virtual void LateUpdate()
    {
    }



    public virtual void GunEnable()
    {
        gun_inhand.SetActive(true);
        gun_pocket.SetActive(false);
    }

    public virtual void GunDisable()
    {
        gun_inhand.SetActive(false);
        gun_pocket.SetActive(true);
    }

    public virtual void FireGun()
    {
        Debug.Log("Thuss Thuss");
        // With no ammo the call only logs: no sound and no bullet.
        if (ammo_count > 0)
        {
            ammo_count--;
            if (PlayerPrefs.GetInt("Sound", 0) == 0)
                audio.Play();
            // With a target the bullet receives its transform through SelectTarget; without one it
            // is spawned along bullet_point's facing and gets no message.
            if (target_obj != null)
            {
                GameObject shot = (GameObject)Instantiate(bullet, bullet_point.transform.position, bullet_point.transform.rotation);
                shot.transform.parent = null;
                shot.SendMessage("SelectTarget", target_obj.transform);
            }
            else
            {
                GameObject shot = (GameObject)Instantiate(bullet, bullet_point.transform.position, bullet_point.transform.rotation);
                shot.transform.parent = null;
            }
        }
    }
}
