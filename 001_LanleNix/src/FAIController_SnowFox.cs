/*
 * A companion controller that, outside PvP, uses a skill on a found enemy whenever its cooldown
 * has passed. Before each skill it moves to its partner pawn's position and reactivates its pawn.
 * The skill IDs come from the lansquenet table in Start, with a separate PvP choice.
 * EnterSkillState queues inSkillId for exactly one use, and normalSkillId is used otherwise. When
 * a skill ends or breaks, the unit hides itself: outside PvP by deactivating its pawn, which
 * Update reactivates for the next skill, and in PvP by deactivating itself and leaving the pawn
 * mapping. In PvP, Update stops before any skill logic, and the action sender becomes a match
 * message sender.
 */
using UnityEngine;

/// <summary>
/// 用于雪狐AI
/// </summary>
public class FAIController_SnowFox : FMercenaryController
{
    /// <summary>
    /// With 0, a skill fires on the first frame an enemy is found and the weapon is not busy,
    /// because countTime is then already above 0.
    /// </summary>
    public float normalAttackIdle = 0.0f;  //每次释放普通技能的间隔
    public float skillAttackIdle = 0.0f;
    public float countTime = 0.0f;
    public bool isInSkillState = false;  //用于判断所用技能状态切换
    /// <summary>
    /// Stays 0 when the pawn is not an FLansquenetPawn or has no table record.
    /// </summary>
    private int normalSkillId = 0; //default normalSkillId
    public int inSkillId = 0;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
        countTime = 0.0f;
        isInSkillState = false;

        FLansquenetPawn lpawn = myPawn as FLansquenetPawn;
        if (lpawn != null)
        {
            tdrStruct.ResLansquenetBase record = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lpawn.lansquenetResId);
            if (record != null)
            {
                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    // In PvP the normal skill ID is 0 and the special skill is the PvP skill from
                    // the record.
                    normalSkillId = 0;
                    inSkillId = record.iPVPSkillID;
                }
                else
                {
                    normalSkillId = record.iSkillID1;
                    inSkillId = record.iSkillID2;
                }
            }
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public bool DealEnemy()
    {
        GameObject enemyTarget = SeekEnemy();
        if (enemyTarget == null)
        {
            return false;            
        }
        else
        {
            // The local shadows the field, so this. is needed; when nothing is found, the previous
            // enemyTarget is kept.
            this.enemyTarget = enemyTarget;
        }        
        return true;
    }

    public float GetNowSkillTime()
    {       
        if (isInSkillState == true)
        {            
            // While a special skill is queued, the wait is 0, so it fires on the next frame that
            // has an enemy.
            return 0.0f;
        }        
        return normalAttackIdle;
    }

    public int GetNowSkillID()
    {
        if (isInSkillState == true)
        {
            // Reading the ID consumes the flag, so calling this for any other purpose would lose
            // the queued special skill.
            isInSkillState = false; //只进入当前技能一次
            return inSkillId;
        }
        else
        {
            return normalSkillId;
        }
    }

    protected override void Update()
    {
        base.Update();
        
        if(FGlobalMiscData.Instance.IsPVPMode())  //pvp时，雪狐不使用技能
        {
            return;
        }

        // countTime does not grow while a skill is running, so the interval is measured from the
        // skill's end.
        if (myWeaponManager.IsInSkillState())
        {
            return;
        }

        countTime += Time.deltaTime;
        // The enemy search only runs once the wait has passed. With normalAttackIdle 3 and no
        // enemy, countTime keeps growing and a skill fires as soon as an enemy appears.
        if (countTime > GetNowSkillTime() && DealEnemy())
        {
            if (!FGlobalMiscData.Instance.IsPVPMode())
            {
                // Reactivates the pawn that OnNewSkillEnd deactivated outside PvP.
                myPawn.gameObject.SetActive(true);
                FLansquenetPawn lpawn = myPawn as FLansquenetPawn;
                if (lpawn == null)
                {
                    FDebug.LogError("lpawn is null");
                }
                else if (lpawn.partnerPawn == null)
                {
                    FDebug.LogError("partnerpawn is null");
                }
                else
                {
                    //在使用技能时拉雇佣兵到本体狼的位置
                    Transform tm = lpawn.partnerPawn.controller.gameObject.transform;                
                    transform.position = tm.position;
                    transform.forward = tm.forward; 
                }
            }
            this.UseSkillByID(GetNowSkillID(), enemyTarget);
            countTime = 0.0f;
        }
    }

    public override bool Init()
    {
        base.Init();        
        return true;
    }

    public void EnterSkillState()
    {
        isInSkillState = true;
    }

    public void LeaveSkillState()
    {      
    }

    /// <summary>
    /// Reuses an existing sender component before adding one; in PvP without a partner, no sender
    /// is assigned here.
    /// </summary>
    protected override void InitControllerActionSender()
    {
        if(FGlobalMiscData.Instance.IsPVPMode())
        {
            FLansquenetPawn lpawn = this.MyPawn as FLansquenetPawn;
            if (lpawn != null && lpawn.partnerPawn != null)
            {
                actionSender = GetComponent<FMatchMsgSender>();
                if (actionSender == null)
                {
                    actionSender = gameObject.AddComponent<FMatchMsgSender>();
                }
            }
        }
        else
        {
            actionSender = GetComponent<FLevelActionSender>();
            if (actionSender == null)
            {
                actionSender = gameObject.AddComponent<FLevelActionSender>();
            }
        }
    }

    /// <summary>
    /// Logs an error and returns null when the pawn is not an FLansquenetPawn; returns null without
    /// a log when it has no partner.
    /// </summary>
    public FLansquenetPawn GetPartnerPawn()
    {
        FLansquenetPawn lpawn = myPawn as FLansquenetPawn;
        if (lpawn == null)
        {
            FDebug.LogError("lanspawn is null");
            return null;
        }

        if (lpawn.partnerPawn != null)
        {
            return lpawn.partnerPawn;
        }

        return null;
    }

    //雪狐进入场景时不能一直跟着雇佣兵
    public void EnterSceneInPVP()
    {
        if(FPVPManger.Instance.IsLansquenetPK())
        {
            // A sim pawn gets no action sender in a lansquenet PK match.
            if (myPawn.IsSimPawn())
            {
                actionSender = null;
            }
            else
            {
                actionSender = GetComponent<FMatchMsgSender>();
            }
        }
        FLansquenetPawn lpawn = GetPartnerPawn();
        if (lpawn == null)
        {
            FDebug.LogError("lpawn is null");
            return;
        }

        GameObject newObj = lpawn.controller.gameObject;
        // The drop point is 2 units ahead of the partner and 2 up. A partner at (0,0,0) facing +z
        // casts from (0,2,2), landing at (0,0,2) on flat ground; without a hit within 1000 units
        // the position is kept, but the facing is still copied.
        Vector3 dropPos = newObj.transform.position;
        dropPos += newObj.transform.forward * 2.0f;
        dropPos.y += 2.0f;
        
        RaycastHit hitInfo;
        if (Physics.Raycast(new Ray() { origin = dropPos, direction = Vector3.down },
                                    out hitInfo, 1000.0f, Physics.AllLayers))
        {
            transform.position = hitInfo.point;
        }
        transform.forward = newObj.transform.forward;  
    }

    public override void OnNewSkillEnd(int skillId)
    {
        base.OnNewSkillEnd(skillId);
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            gameObject.SetActive(false);
            FGameManager.Instance.MatchMsgDispatcher.RemoveFromPawnMapping(CharactorId, false);
        }
        else
        {
            myPawn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A broken skill is handled the same way as an ended one, including the call to the base end
    /// handler.
    /// </summary>
    public override void OnNewSkillBreak(int skillId)
    {
        base.OnNewSkillEnd(skillId);
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            gameObject.SetActive(false);
            FGameManager.Instance.MatchMsgDispatcher.RemoveFromPawnMapping(CharactorId, false);
        }
        else
        {
            myPawn.gameObject.SetActive(false);
        }
    }
}
