/*
 * Grenade-launcher round that only tracks when it first hits something; damage comes from the base
 * explosion logic. After the base sends skill results, they are also reported to DesertStar as
 * grenade damage. Update looks ahead one fixed step on collideLayers and sets bCrossObj, and
 * FixedUpdate or OnCollide then stamps firstCollideTime once. Init resets both flags and exploded.
 */
using protocol;
using System.Collections.Generic;
using UnityEngine;

public class FProjectile_GrenadeBullet : FProjectile
{
    protected bool bCrossObj = false;
    protected bool alreadyCheckCollision = false;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        SetTargetType(3);
    }

    protected override void Init()
    {
        base.Init();
        bCrossObj = false;
        alreadyCheckCollision = false;
        exploded = false;
    }

    protected override void SendSkillDataAndDesertStar(List<CSMatchSkillResultData> skillData)
    {
        base.SendSkillDataAndDesertStar(skillData);
        if (FGameManager.Instance && FGameManager.Instance.DesertStar)
        {
            FGameManager.Instance.DesertStar.OnWeaponGrenadeDamage(skillData);
        }
    }

    protected override void Update()
    {
        base.Update();
        if (null == this.rigidbody)
        {
            return;
        }
        if (bCrossObj)
        {
            return;
        }
        Vector3 nextPos = transform.position + rigidbody.velocity * Time.fixedDeltaTime;
        RaycastHit hitInfo;
        // Only collideLayers are tested, and a hit on its own collider is ignored.
        if (Physics.Linecast(transform.position, nextPos, out hitInfo, (int)collideLayers))
        {
            if (hitInfo.collider == collider)
            {
                return;
            }
            bCrossObj = true;
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (!bCrossObj)
        {
            return;
        }
        if (!alreadyCheckCollision)
        {
            if (firstCollideTime <= 0f)
            {
                firstCollideTime = Time.time;
            }
        }
    }

    protected override void OnCollide(Collision c)
    {
        // Set even when the contact is null or on an excluded layer.
        alreadyCheckCollision = true;
        if (null == c)
        {
            return;
        }

        // Contacts on excludeColLayers leave firstCollideTime unset.
        for (int i = 0; i < excludeColLayers.Length; i++)
        {
            if (c.gameObject.layer == LayerMask.NameToLayer(excludeColLayers[i]))
            {
                return;
            }
        }

        if (firstCollideTime <= 0f)
        {
            firstCollideTime = Time.time;
        }
    }

    protected override bool IsRocket()
    {
        return false;
    }

    protected override bool IsGrenade()
    {
        return false;
    }
}
