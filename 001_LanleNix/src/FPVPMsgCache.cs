/*
 * Keeps one CSMatchReq per supported match operation, each built once in Awake, so senders reuse a
 * ready request instead of allocating one per message. GetMatchReq maps an operation type to its
 * cached instance and returns null for any type it does not cache. Every caller asking for the
 * same type gets the same object, so fields written for one message remain until the next caller
 * overwrites them.
 */
using protocol;
using UnityEngine;
using tsf4g_tdr_csharp;

/// <summary>
/// 游戏中发送数据的缓存区
/// </summary>
public class FPVPMsgCache : MonoBehaviour
{
    /// <summary>
    /// These fields stay null until Awake runs, so GetMatchReq returns null for every type before
    /// then.
    /// </summary>
    CSMatchReq shootDataReq;
    CSMatchReq simpleShootDataReq;
    CSMatchReq stopFireReq;
    CSMatchReq reloadWeaponReq;
    CSMatchReq switchWeaponReq;
    CSMatchReq crouchReq;
    CSMatchReq standUpReq;
    CSMatchReq switchCoverWithPosStart;
    CSMatchReq switchCoverEnd;
    CSMatchReq useSkillStartReq;
    CSMatchReq confirmSkillReq;
    CSMatchReq useSkillEndReq;
    CSMatchReq skillResultReq;
    CSMatchReq faceDirectionReq;
    CSMatchReq gainPickupReq;
    CSMatchReq destroyWidgetReq;
    CSMatchReq addBuffReq;
    CSMatchReq removeBuffReq;
    CSMatchReq syncPositionReq;
    CSMatchReq startFireReq;
    CSMatchReq pawnBornReq;
    CSMatchReq weaponSuperModeReq;
    CSMatchReq pawnDiedReq;
    CSMatchReq spawnWaveBotsInfoReq;
    CSMatchReq syncNewSkillEffectReq;
    CSMatchReq syncNewSkillEffectSetReq;
    /// <summary>
    /// Unity calls Awake when the component loads, which fills every cache slot before the first
    /// GetMatchReq that comes after it.
    /// </summary>
    protected void Awake()
    {
        shootDataReq = CreateMatchReqMsg(MatchOpType.MatchOp_ShootData);
        simpleShootDataReq = CreateMatchReqMsg(MatchOpType.MatchOp_Simple_ShootData);
        stopFireReq = CreateMatchReqMsg(MatchOpType.MatchOp_Stop_Fire);
        reloadWeaponReq = CreateMatchReqMsg(MatchOpType.MatchOp_Reload_Weapon);
        switchWeaponReq = CreateMatchReqMsg(MatchOpType.MatchOp_Switch_Weapon);
        crouchReq = CreateMatchReqMsg(MatchOpType.MatchOp_CROUCH);
        standUpReq = CreateMatchReqMsg(MatchOpType.MatchOp_STAND_UP);
        switchCoverWithPosStart = CreateMatchReqMsg(MatchOpType.MatchOp_Switch_Cover_With_Pos_Start);
        switchCoverEnd = CreateMatchReqMsg(MatchOpType.MatchOp_Switch_Cover_End);
        useSkillStartReq = CreateMatchReqMsg(MatchOpType.MatchOp_UseSkillStart);
        confirmSkillReq = CreateMatchReqMsg(MatchOpType.MatchOp_Confirm_Skill);
        useSkillEndReq = CreateMatchReqMsg(MatchOpType.MatchOp_UseSkillEnd);
        skillResultReq = CreateMatchReqMsg(MatchOpType.MatchOp_SkillResult);
        faceDirectionReq = CreateMatchReqMsg(MatchOpType.MatchOp_Face_Direction);
        gainPickupReq = CreateMatchReqMsg(MatchOpType.MatchOp_Gain_Pickup);
        destroyWidgetReq = CreateMatchReqMsg(MatchOpType.MatchOp_Destroy_Widget);
        addBuffReq = CreateMatchReqMsg(MatchOpType.MatchOp_Buff_Add);
        removeBuffReq = CreateMatchReqMsg(MatchOpType.MatchOp_Buff_Remove);
        syncPositionReq = CreateMatchReqMsg(MatchOpType.MatchOp_Sync_Position);
        startFireReq = CreateMatchReqMsg(MatchOpType.MatchOp_StartFire);
        pawnDiedReq = CreateMatchReqMsg(MatchOpType.MatchOp_PawnDied);
        spawnWaveBotsInfoReq = CreateMatchReqMsg(MatchOpType.MatchOp_WaveBotsInfoReq);

        pawnBornReq = CreateMatchReqMsg(MatchOpType.MatchOp_PawnBorn);
        weaponSuperModeReq = CreateMatchReqMsg(MatchOpType.MatchOp_WeaponSuperMode);
        syncNewSkillEffectReq = CreateMatchReqMsg(MatchOpType.MatchOp_SyncSkillEffect);
        syncNewSkillEffectSetReq = CreateMatchReqMsg(MatchOpType.MatchOp_SyncSkillEffectSet);
    }

    /// <summary>
    /// Static, so other code can build a fresh request for any operation. construct selects the
    /// payload that matches chOperation; time and character id are left for the caller to fill.
    /// </summary>
    public static CSMatchReq CreateMatchReqMsg(MatchOpType oprType)
    {
        CSMatchReq reqDate = new CSMatchReq();
        reqDate.chOperation = (sbyte)oprType;
        reqDate.stMatchDataReq.construct(reqDate.chOperation);
        
        return reqDate;
    }

    /// <summary>
    /// Returns the shared cached instance, not a copy, so a caller must set every field it relies
    /// on.
    /// </summary>
    public CSMatchReq GetMatchReq(MatchOpType oprType)
    {
        CSMatchReq req = null;

        switch (oprType)
        {
            case MatchOpType.MatchOp_ShootData:
                req = shootDataReq;
                break;
            case MatchOpType.MatchOp_Simple_ShootData:
                req = simpleShootDataReq;
                break;
            case MatchOpType.MatchOp_Stop_Fire:
                req = stopFireReq;
                break;
            case MatchOpType.MatchOp_Reload_Weapon:
                req = reloadWeaponReq;
                break;
            case MatchOpType.MatchOp_Switch_Weapon:
                req = switchWeaponReq;
                break;
            case MatchOpType.MatchOp_CROUCH:
                req = crouchReq;
                break;
            case MatchOpType.MatchOp_STAND_UP:
                req = standUpReq;
                break;
            case MatchOpType.MatchOp_Switch_Cover_With_Pos_Start:
                req = switchCoverWithPosStart;
                break;
            case MatchOpType.MatchOp_Switch_Cover_End:
                req = switchCoverEnd;
                break;
            case MatchOpType.MatchOp_UseSkillStart:
                req = useSkillStartReq;
                break;
            case MatchOpType.MatchOp_Confirm_Skill:
                req = confirmSkillReq;
                break;
            case MatchOpType.MatchOp_UseSkillEnd:
                req = useSkillEndReq;
                break;
            case MatchOpType.MatchOp_SkillResult:
                req = skillResultReq;
                break;
            case MatchOpType.MatchOp_Face_Direction:
                req = faceDirectionReq;
                break;
            case MatchOpType.MatchOp_Gain_Pickup:
                req = gainPickupReq;
                break;
            case MatchOpType.MatchOp_Destroy_Widget:
                req = destroyWidgetReq;
                break;
            case MatchOpType.MatchOp_Buff_Add:
                req = addBuffReq;
                break;
            case MatchOpType.MatchOp_Buff_Remove:
                req = removeBuffReq;
                break;
            case MatchOpType.MatchOp_Sync_Position:
                req = syncPositionReq;
                break;
            case MatchOpType.MatchOp_StartFire:
                req = startFireReq;
                break;
            case MatchOpType.MatchOp_PawnDied:
                req = pawnDiedReq;
                break;
            case MatchOpType.MatchOp_WaveBotsInfoReq:
                req = spawnWaveBotsInfoReq;
                break;
            case MatchOpType.MatchOp_WeaponSuperMode:
                req = weaponSuperModeReq;
                break;
            case MatchOpType.MatchOp_PawnBorn:
                req = pawnBornReq;
                break;
            case MatchOpType.MatchOp_SyncSkillEffect:
                req = syncNewSkillEffectReq;
                break;
            case MatchOpType.MatchOp_SyncSkillEffectSet:
                req = syncNewSkillEffectSetReq;
                break;
            // Operations without a cache slot, such as MatchOp_Reborn or MatchOp_Transform, return
            // null.
            default: break;
        }

        return req;
    }

}
