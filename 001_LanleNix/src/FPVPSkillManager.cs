/*
 * Handles skills that need a pawn id issued by the server. SendNeedServerRspSkill records which
 * skill is awaited and asks the controller's action sender for an id. OnRecvNewSkillRsp clears the
 * wait, stores the returned id and, for skills in the server-response set, starts the skill
 * through the weapon manager. The controller is found in Start as the first non-simulated
 * FController on this object; until then, send calls return -1. A pawn-switch event clears any
 * pending wait.
 */
using UnityEngine;

public class FPVPSkillManager : MonoBehaviour, IEventListener
{
    [HideInInspector]
    public ushort SummonPawnId = 0;
    /// <summary>
    /// Skill id awaiting a server response; 0 means nothing is pending.
    /// </summary>
    private int waitRspSkillId = 0;

    public FController controller;

    protected virtual void Awake()
    {
        this.AttachEvent();
    }

    ////层级关系
    ////FPlayerController
    ////FControllerSkill
    ////FPawnSkillManager/FPVPSkillManager 
    ////Animator
    protected virtual void Start()
    {
        // If no suitable component is found, controller keeps the value set in the Inspector.
        FController[] controllerAll = this.GetComponents<FController>();
        for (int i = 0; i < controllerAll.Length; ++i)
        {
            if (null != controllerAll[i] && !(controllerAll[i] is FSimulateController))
            {
                this.controller = controllerAll[i];
                break;
            }
        }
    }

    protected virtual void OnDestroy()
    {
        this.DetachEvent();
    }

    /// <summary>
    /// 发送新需要服务端回包的请求
    /// </summary>
    /// <param name="skillResID"></param>
    public int SendNeedServerRspSkill(int skillResID)
    {
        this.SummonPawnId = 0;
        this.waitRspSkillId = skillResID;
        int ret = this.SendAllocatePawnIdReq(skillResID);
        return ret;
    }

    public int SendUseManualParallelReq(int parallelId, ushort targetId)
    {
        System.Collections.Generic.List<ushort> targetList = new System.Collections.Generic.List<ushort>();
        targetList.Add(targetId);
        return this.SendUseManualParallelReq(parallelId, targetList);
    }

    public int SendUseManualParallelReq(int parallelId, System.Collections.Generic.List<ushort> targetList)
    {
        if (controller != null && controller.actionSender != null)
        {
            controller.actionSender.SendTriggerParallelReq(parallelId, targetList);
            return 0;
        }
        return -1;
    }

    private int SendAllocatePawnIdReq(int skillResID)
    {
        if (controller != null && controller.actionSender != null)
        {
            controller.actionSender.SendSyncNewSkill(this.controller.MyPawn, skillResID, 0, protocol.NewSkillSynType.NSST_ALLOCATE_PAWN_ID,null);
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// A mismatched id is only logged. For example, waiting for 7022 and receiving 7025 logs an
    /// error, yet 7025 is still in range, so its pawn id is stored and the skill starts.
    /// iSkillParam1 is cast to ushort, keeping its low 16 bits. Always returns 0.
    /// </summary>
    public int OnRecvNewSkillRsp(protocol.CSMatchSyncNewSkillRsp rspData)
    {
        //在已经收到结果后，会清掉，已经失效了
        if (rspData.iSkillId != this.waitRspSkillId)
        {
            FDebug.LogError("Invalid skill rsp, rspData.iSkillId=" + rspData.iSkillId + ",waitRspSkillId=" + this.waitRspSkillId);
        }
        this.waitRspSkillId = 0;

        this.SummonPawnId = 0;
        if (FPVPSkillManager.IsNeedServerRspSkill(rspData.iSkillId))
        {
            this.SummonPawnId = (ushort)rspData.iSkillParam1;
            RealStartSkill(rspData.iSkillId);
        }
        else
        {
            FDebug.LogForDebug("[KOF recv wrong sever rsp, rspData.skillid=" + rspData.iSkillId);  
        }
        return 0;
    }

    public int TriggerParallelRsp(protocol.CSMatchTriggerParallelRsp rspData)
    {
        //成功包和组技能停止包总会回来
        return 0;
    }

    public int RealStartSkill(int skillId)
    {
        if (this.controller != null 
            && this.controller.MyWeaponManager != null)
        {
            this.controller.MyWeaponManager.UseSkillById(skillId, null, this.controller.MyAnimator, false);
        }        
        return 0;        
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.SCPawnPickupSwitch);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SCPawnPickupSwitch);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Returns true for every key.
        switch (key)
        {
            case FEventDefine.SCPawnPickupSwitch:
                this.OnControllerSwitchPawn(param1 as FPawn);
                break;
            default:
                break;
        }
        return true;
    }

    public int GetListenerPriority(uint eventKey)
    {
        // default(int) is 0, so every key gets the same priority.
        return default(int);
    }

    /// <summary>
    /// The pending wait is cleared before the null check, so it resets even when no pawn is given.
    /// </summary>
    private void OnControllerSwitchPawn(FPawn pawn)
    {
        ////使用完重置状态
        this.waitRspSkillId = 0;
        if (null == pawn)
        {
            FDebug.LogForDebug("OnControllerSwitchPawn failed, pawn is null!");
            return;
        }
    }    

    /// <summary>
    /// All ranges are inclusive: 7030 returns true and 7031 returns false; 7004 to 7006 are listed
    /// on their own.
    /// </summary>
    public static bool IsNeedServerRspSkill(int skillResID)
    {
        if ((skillResID >= 7021 && skillResID <= 7030)
            || (skillResID >= 7041 && skillResID <= 7050)
            || (skillResID >= 7091 && skillResID <= 7100)
            || (skillResID >= 7111 && skillResID <= 7120)
            || skillResID == 7004 // 苏丹第一个技能
            || skillResID == 7005 //奥洛琳一技能
            || skillResID == 7006) //俊崖二技能
        {
            return true;
        }
        return false;
    }

    ///是使用新协议的技能
    public static bool IsUseNewSkillSync(int skillResID)
    {
        // Outside PVP this is always false. Inside PVP, && binds tighter than ||, so 7011 to 7140
        // is one inclusive range, and it covers every range in IsNeedServerRspSkill.
        if (!FGlobalMiscData.Instance.IsPVPMode()) return false;//只在PVP中开启

        if (skillResID >= 7011 && skillResID <= 7140
            || skillResID == 7002
            || skillResID == 7004 // 苏丹第一个技能
            || skillResID == 7005 //奥洛琳一技能
            || skillResID == 7006 //俊崖二技能
            || skillResID == 7007 //俊崖三技能
            || skillResID == 7010) //俊崖第一个技能
        {
            return true;
        }
        return false;
    }
}
