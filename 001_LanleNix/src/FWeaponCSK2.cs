/*
 * Runs a weapon that launches a pooled dragon projectile alongside its shots. When the
 * parallel-effect event with ID 2 arrives and the weapon carries a buff of sub type 21, it
 * launches a projectile whose damage is that buff's DeltaValue. It then shows a one-second dragon
 * effect and sends the SuperMode state. A SuperMode state received through OnWeaponStateChange
 * repeats the launch and effect with zero damage and no buff ID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using protocol;
/// <summary>
/// 龙吼-发射龙
/// </summary>
public class FWeaponCSK2 : FWeaponCSBase
{    
    public GameObject dragonProjectilePrefab;
    //龙的Effect
    public Transform dragonEffectTrans;

    protected override void OnTriggerWeaponParallelEffect(int eventID, object data = null, object hitdata = null)
    {
        base.OnTriggerWeaponParallelEffect(eventID, data, hitdata);

        //龙吼技能在开枪点火的那一帧,发射子弹冲击波,子弹伤害提高
        if (eventID == 2)
        {
            int pos = 2;
            var curBuff = FBuffMgr.Instance.GetBuffBySubType(21, this, out pos);
            if (curBuff == null)
            {
                return;
            }
            // The buff's DeltaValue becomes the projectile damage, and its buffID travels with the
            // projectile.
            LaunchDragonProjectile(curBuff.DeltaValue, curBuff.buffID);
            PlayDragonEffect();
            if (controller != null && controller.actionSender != null)
            {
                controller.actionSender.SendWeaponStateChange(weaponResId, (int)EWeaponStateMask.EWSMask_SuperMode, Vector3.zero);
            }
        }
    }

    protected void LaunchDragonProjectile(float damage, int buffID = 0)
    {
        if (dragonProjectilePrefab == null)
        {
            return;
        }
        // Bots fire from fireSocket, or the weapon transform, toward GetBotAimPosition, pushed 1
        // unit along the aim so the projectile starts clear of the shooter. Players fire from
        // fireSocket along the camera's screen-centre ray.
        Vector3 vPos;
        Vector3 direction;
        if (bBotOwnnedWeapon)
        {
            if (fireSocket != null)
            {
                vPos = fireSocket.position;
            }
            else
            {
                vPos = transform.position;
            }
            //BOT就算只有1%强度的威力也一定直打准星
            Vector3 vTargetPos = this.GetBotAimPosition();
            direction = (vTargetPos - vPos).normalized;
            //投射物需要距开火位置一定距离才能避免命中自身
            vPos += direction * 1f;
        }
        else
        {
            Ray _ray = cam.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f));
            direction = _ray.direction;
            vPos = fireSocket.position;
        }
        // Returns quietly if the pool gives nothing or the spawned object has no
        // FProjectile_Dragons.
        GameObject launchGO = FPoolUtils.Spawn(dragonProjectilePrefab, vPos, Quaternion.identity, EPoolType.Projectile);
        if (launchGO == null)
        {
            return;
        }
        launchGO.transform.rotation = Quaternion.LookRotation(direction);
        FProjectile_Dragons projectile = launchGO.GetComponent<FProjectile_Dragons>();
        if (projectile == null)
        {
            return;
        }
        // Damage, owner and parallel buff ID are set before SetDragonMotion starts the projectile
        // from vPos along direction.
        projectile.DragonDamage = damage;
        if (this.weaponManager != null)
        {
            projectile.OwnerPawn = this.weaponManager.OwnerPawn;
        }
        projectile.parallelBuffId = buffID;
        projectile.SetDragonMotion(vPos, direction);
    }

    /// <summary>
    /// 武器状态改变
    /// </summary>
    /// <param name="stateMask">武器状态</param>
    /// <param name="targetPos">目标位置</param>
    public override void OnWeaponStateChange(EWeaponStateMask stateMask, Vector3 targetPos)
    {
        // A received SuperMode state triggers the same launch and effect, but with zero damage and
        // buff ID 0.
        if ((stateMask & EWeaponStateMask.EWSMask_SuperMode) != EWeaponStateMask.EWSMask_SkillNormal)
        {
            LaunchDragonProjectile(0f, 0);
            PlayDragonEffect();
        }
    }

    protected void PlayDragonEffect()
    {
        if (dragonEffectTrans == null)
        {
            return;
        }
        // The effect ends at zero local offset from its parent, and StopDragonEffect hides it
        // again.
        dragonEffectTrans.position = fireSocket.position;
        dragonEffectTrans.localPosition = Vector3.zero;
        dragonEffectTrans.gameObject.SetActive(true);
        StartCoroutine(StopDragonEffect());
    }

    IEnumerator StopDragonEffect()
    {
        // After one second the effect is hidden, provided its transform still exists.
        yield return new WaitForSeconds(1f);
        if (dragonEffectTrans)
        {
            dragonEffectTrans.gameObject.SetActive(false);
        }
    }
}
