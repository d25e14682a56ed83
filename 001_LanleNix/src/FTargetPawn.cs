/*
 * Target pawn that switches three child objects through its lifecycle: the model, a spawn effect
 * and a death effect. Start shows the model and hides both effects, and SpawnCallback shows the
 * spawn effect and plays the spawn sound. Died hides the model, shows the death effect unless a
 * suicide turned it off, and pays kill gold for non-suicide deaths. TakeDamage pays hurtRewardGold
 * on every hit. OnDespawned restores the Start state for pool reuse.
 */
using System;
using UnityEngine;

using protocol;


/** 
 *	目标碰撞体(靶子的pawn脚本)
 */
[Serializable]
[AddComponentMenu("TDS/Pawns/TargetPawn")]
public class FTargetPawn : FBotPawn
{
    public GameObject modelMesh;
    public GameObject spawnEffect;
    public GameObject diedEffect;
    public AudioClip spawnAudio;
    public bool isSuicidePlayDiedAudio = false;
    public bool isSuicidePlayDiedEffect = true;
    /// <summary>
    /// Copied from isSuicidePlayDiedEffect by Suicide, and reset to true in OnSpawned.
    /// </summary>
    protected bool isPlayDiedEffect = true;
    /// <summary>
    /// Paid on each TakeDamage call regardless of damage amount. At 2 gold, five hits give 10, plus
    /// rewardGold if it dies by a non-suicide cause.
    /// </summary>
    public int hurtRewardGold = 0;
    public Transform hitPoint;

    public override bool OnFireEvent(uint key, System.Object param1, System.Object param2) 
    {
        switch (key)
        {
            case FEventDefine.EEvent_PlayerLastAlive:    //最后一个人干掉对方靶子时自杀
                
                // The event is still passed to the base handler after the suicide.
                Suicide( SuicideReason.Suicide_NormalSuicide);    //靶子自杀
                break;
        }

        return base.OnFireEvent(key, param1, param2);
    }
    protected override void Start()
    {
        base.Start();

        if (null != modelMesh)
        {
            modelMesh.SetActive(true);
        }
         
        if (null != spawnEffect)
        {
            spawnEffect.SetActive(false);     
        }

        if (null != diedEffect)
        {
            diedEffect.SetActive(false);
        }

        isCloseColliderWhenDied = true;
    }

    protected override void InitAnimatorAndRigidBody()
    {
        // Looks for an Animator only on the direct parent and only when none is assigned; a
        // parentless target keeps a null animator.
        if (myAnimator == null && transform.parent != null)
        {
            myAnimator = transform.parent.GetComponent<Animator>();
            if (myAnimator == null)
            {
                FDebug.LogWarning("Animator component not found!");
            }
        }
    }

    protected override void ShowDiedEffect()
    {
        //靶子只播放死亡特效，不播放人物死亡动作。
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        // Prevents a second death from paying gold or toggling effects again.
        if (this.IsDied())
        {
            return;
        }

        base.Died(damageType, bServerNotifyDied);

        if (isPlayDiedEffect && null != diedEffect)
        {
            diedEffect.SetActive(true);    
        }

        if ( null != modelMesh)
        {
            modelMesh.SetActive(false);
        }
        // Suicides pay no kill gold and skip the score popup event, which uses argument 3 here and
        // 1 in TakeDamage.
        if (damageType != DamageType.DAMAGETYPE_SUICIDE)
        {
            FGameManager.Instance.GoldCount += this.rewardGold;
            //是玩家打死的，才播飘分动画
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EEvent_DisplayDynEffect, this.transform, 3);
        }
    }

    public override void Suicide(SuicideReason reason)
    {
        // Set before base.Suicide runs, so any Died call it makes sees the suicide settings.
        isPlayDiedAudio = isSuicidePlayDiedAudio;
        isPlayDiedEffect = isSuicidePlayDiedEffect;

        base.Suicide(reason);
    }

    public override void SpawnCallback()
    {
        base.SpawnCallback();

        if (null != spawnEffect)
        {
            spawnEffect.SetActive(true);
        }

        //play spawnAudio
        if (spawnAudio != null)
        {
            this.audio.PlayOneShot(spawnAudio);
        }
    }

    protected override void OnSpawned()
    {
        base.OnSpawned();

        // Restores the death effect for the next life after a suicide turned it off.
        isPlayDiedEffect = true;
    }

	public override void OnDespawned()
	{
		base.OnDespawned ();
        // Undoes Died's changes so a pooled target respawns visible with effects hidden.
        if (null != modelMesh)
        {
            modelMesh.SetActive(true);
        }
        if (null != diedEffect)
        {
            diedEffect.SetActive(false);
        }
        if (null != spawnEffect)
        {
            spawnEffect.SetActive(false);
        }
    }

    public override int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float weaponSunder = 0)
    {
        if(bDisplayHitPawnEffect)
        {
            // The hit effect event fires before base damage handling, whether or not the hit
            // kills.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EEvent_DisplayDynEffect, this.transform, 1);            
        }

        if(this.hurtRewardGold>0)
        {
            FGameManager.Instance.GoldCount += this.hurtRewardGold;
        }

        return base.TakeDamage( damage, instigatedBy, hitLocation, momentum, damageType, weaponSunder );
    }
}
