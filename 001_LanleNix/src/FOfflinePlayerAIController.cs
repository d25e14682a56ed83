/*
 * Drives a computer-controlled soldier for offline two-player PVP. It picks a target from the
 * match's players and AI pawns, moves between bunkers through a simulated move state, stands up to
 * fire and crouches to hide, and reports each action to an action sender when one exists.
 * Difficulty values come from a table row chosen by Elo. Start copies them into aiConfig, the
 * health thresholds and the hit rates. OnMoveStart must be followed by OnMoveEnd or OnCancelMove,
 * which isEnterMoveStart enforces. Each frame, Update advances the lerped rotation and aim-layer
 * blend, runs the standing countdown and raises health-band events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using BehaviorDesigner.Runtime;

/// <summary>
/// 双人PVP单机模式的AI控制基类
/// </summary>
public class FOfflinePlayerAIController : FAIController
{
    /// <summary>
    /// Factor applied to the hit rate while the target is moving; for example, a set accuracy of
    /// 0.6 becomes 0.3 against a moving target.
    /// </summary>
    public const Single ShootMoveTargetAttenuation = 0.5f;
    /// <summary>
    /// Seconds the aim-layer blend in UpdateRotating takes to go from the start weight to the end
    /// weight. It runs separately from the rotation lerp duration.
    /// </summary>
    private const float AimNeedTime = 0.1f;
    /// <summary>
    /// Minimum seconds between two bunker results from SeekPickupInRange. The timestamp is updated
    /// only when a bunker is actually returned.
    /// </summary>
    private const float SeekPickupInterval = 6f;

    /// <summary>
    /// Cached copy of _shootRate * ShootMoveTargetAttenuation, recomputed whenever the ShootRate
    /// setter runs.
    /// </summary>
    private Single _shootMoveTargetRate;
    public override GameObject curAttackTarget
    {
        get
        {
            return _curAttackTarget;
        }
        set
        {
            // Assigning a target also caches its child FPawn and shoot-point container. Assigning
            // null keeps the previously cached CurAttackPawn and TargetShootPointContainer
            // unchanged.
            _curAttackTarget = value;
            if (null != _curAttackTarget)
            {
                CurAttackPawn = _curAttackTarget.GetComponentInChildren<FPawn>();
                TargetShootPointContainer = _curAttackTarget.GetComponentInChildren<FAIShootPointContainer>();
            }
        }
    }

    public FAIShootPointContainer TargetShootPointContainer { get; private set; }

    /// <summary>
    /// AI射击时攻击头部的概率
    /// </summary>
    public float HeadShootRate { get; private set; }

    private Single _shootRate;
    /// <summary>
    /// AI射击命中率
    /// </summary>
    public Single ShootRate
    {
        get
        {
            // The attenuated rate applies only while the target's controller reports a move state.
            // For example, with 0.8 set, the getter returns 0.4 while the target moves and 0.8
            // otherwise or when it has no controller.
            if (CurAttackPawn != null && CurAttackPawn.controller != null)
            {
                return CurAttackPawn.controller.IsMoveState() ? _shootMoveTargetRate : _shootRate;
            }
            return _shootRate;
        }
        protected set
        {
            _shootRate = value;
            _shootMoveTargetRate = _shootRate * ShootMoveTargetAttenuation;
        }
    }

    /// <summary>
    /// AI的积分
    /// 万国战场的匹配相关都需要这个赋值
    /// </summary>
    public int Elo { get; set; }

    /// <summary>
    /// Loaded on the first read of OfflineAiConfig, using the Elo value at that moment. Once
    /// cached, later changes to Elo do not reload the row.
    /// </summary>
    private tdrStruct.ResOfflineAIConfig _offlineAiConfig;
    protected tdrStruct.ResOfflineAIConfig OfflineAiConfig
    {
        get
        {
            if (_offlineAiConfig == null)
            {
                _offlineAiConfig = GetConfigByElo(Elo);
            }
            return _offlineAiConfig;
        }
    }
    
    /// <summary>
    /// 血量检查里程碑1，生命值低于此值，触发相应事件
    /// </summary>
    public int fHealth1 { get; protected set; }
    /// <summary>
    /// 血量检查里程碑2，在规定时间内，受到伤害量超此值，触发相应事件
    /// </summary>
    public int fHealth2 { get; protected set; }
    /// <summary>
    /// 血量检查里程碑3，生命值低于此值，再受到伤害时，触发相应事件
    /// </summary>
    public int fHealth3 { get; protected set; }

    /// <summary>
    /// Ammo count at or below which NeedReloadWhenAttack asks for a reload; copied from the config.
    /// </summary>
    protected int minBulletNum;
    /// <summary>
    /// Fraction of a full magazine used by NeedReloadWhenExitAttack.
    /// </summary>
    protected float reloadBulletLimitWhenExitAttack;
    /// <summary>
    /// Damage accumulated by OnTakeDamage; it resets to zero each time it exceeds fHealth2.
    /// </summary>
    protected float curTotalHurt;
    /// <summary>
    /// Fraction of the enemy's max health counted as low; the default 0.3 is overwritten by
    /// InitAIIQParamters.
    /// </summary>
    protected float fEnemyLowHealthPre = 0.3f;
    /// <summary>
    /// Absolute low-health threshold for the current enemy, computed in SetEnemy.
    /// </summary>
    protected int fEnemyLowHealth;

    /// <summary>
    /// Times of the last grenade and rocket use, checked in UseSkillByIndex. Reborn and transport
    /// reset them far enough back that the next use passes.
    /// </summary>
    protected float _preThrowGrenadeTime;
    protected float _preLaunchRocketTime;

    [HideInInspector]
    public int teamNum;

    /// <summary>
    /// Carried skill item IDs. pvpItemCount[i] holds the count for entry i, so only the first three
    /// entries can have counts.
    /// </summary>
    protected List<int> pvpCarriedSkillItems = new List<int>();
    protected int[] pvpItemCount = new int[3];

    /// <summary>
    /// 用于查询绘制的方向
    /// </summary>
    FPlayerController.MoveDir curMoveDir;

    public FPlayerController.MoveDir CurMoveDir
    {
        get
        {
            return curMoveDir;
        }
    }

    /// <summary>
    /// Created in Start; OnMoveUpdate and IsMoveState handle it being null before then.
    /// </summary>
    FSimulateMoveState moveState;

    public Single PreMoveRotateSpeed = 400f;
    private Single rotateDuration = 0.3f;
    public Single MoveSpeed = 5f;
    public float PostMoveRotateSpeed = 300f;
    public float SlideDuration = 0.35f;
    public float standUpNeedTime = 0.2f;

    /// <summary>
    /// Rotation lerp state filled by the timed SetPlayerRotation overload and consumed by
    /// UpdateRotating while isRotating is true.
    /// </summary>
    Quaternion startRotation;
    public Quaternion destRotation;
    bool isRotating = false;
    private Single rotateStartTime = 0;
    
    /// <summary>
    /// 上半身瞄准的层索引
    /// </summary>
    public int _aimAnimLayerIdx = -1;
    /// <summary>
    /// Aim blend state: UpdateRotating interpolates from _startAimWeight to _endAimWeight,
    /// beginning at _startAimTime, toward pitch _destAimEularAngle while _isInAim holds.
    /// </summary>
    private float _startAimWeight = 0;
    private float _endAimWeight = 0;
    private float _startAimTime = 0;
    private float _destAimEularAngle = 0;
    private bool _isInAim = false;

    public AudioClip switchWeaponSound;

    /// <summary>
    /// Shared behavior tree variables, looked up once in Init when curBt is present.
    /// </summary>
    protected SharedTransform CurMoveToPosVar;
    protected SharedGameObject CurAttackTargetVar;
    /// <summary>
    /// Cached IsInBunker variable of the active tree, filled by GetIsInBunkerVar.
    /// </summary>
    private SharedBool _isInBunker;
    private FBunker srcBunker;

    /// <summary>
    /// isInStanding is true during the standUpNeedTime countdown after StandUp; IsStandState
    /// reports false until standingLeaveTime drops below zero in Update.
    /// </summary>
    private bool isInStanding = false;
    private float standingLeaveTime = -1;

    private FPawn _enemyPawn;

    /// <summary>
    /// Reusable buffer refilled on each GetTargetEnemy call.
    /// </summary>
    private List<FPawn> seekPawns = new List<FPawn>();

    /// <summary>
    /// Last band reported by checkHealthState, so each band's event is raised only when the band
    /// changes.
    /// </summary>
    public EPlayerEvent _curHealthState = EPlayerEvent.EPlayerEvent_InHealth0;

    /// <summary>
    /// Degrees below which the direction overload of SetPlayerRotation leaves the rotation
    /// untouched.
    /// </summary>
    private float _rotationToTargetEpsilon = 0.8f;

    /// <summary>
    /// Pitch removed from the transform by ChangeEulerAnglesX; the aim animation layer carries it
    /// instead.
    /// </summary>
    public float noweuleranleX;

    public GameObject fireObject;

    /// <summary>
    /// Layer mask for the line-of-sight Linecast in IsTargetVisible.
    /// </summary>
    protected Int32 HitPVPSenceLayers = FGlobalMiscData.Instance.HitPVPSenceLayers;

    private float _preSeekPickupTime;

    /// <summary>
    /// 行为树中的IsInBunker变量
    /// </summary>
    /// <returns></returns>
    private SharedBool GetIsInBunkerVar()
    {
        // When no tree is active yet, every BehaviorTree component is started and then paused so
        // its variables exist, stored by Group, and disabled. Group 0 becomes curBt, so that
        // lookup needs a tree whose Group is 0.
        if (null == curBt)
        {
            if (baseBehaviorTreeGroup.Count == 0)
            {
                BehaviorTree[] trees = GetComponents<BehaviorTree>();
                for (int i = 0; i < trees.Length; ++i)
                {
                    BehaviorTree tree = trees[i];
                    tree.EnableBehavior();
                    tree.DisableBehavior(true);
                    baseBehaviorTreeGroup.Add(tree.Group, tree);
                    tree.enabled = false;
                }
            }
            curBt = baseBehaviorTreeGroup[0];
        }
        if (_isInBunker == null)
        {
            // The variable is looked up once; the as cast leaves null when the variable is missing
            // or of another type.
            _isInBunker = curBt.GetVariable("IsInBunker") as SharedBool;
        }
        return _isInBunker;
    }

    public bool IsInBunker
    {
        get
        {
            // The unboxing cast relies on the tree defining IsInBunker as a SharedBool.
            return (bool)GetIsInBunkerVar().GetValue();
        }
        set
        {
            GetIsInBunkerVar().SetValue(value);
        }
    }

    public FBunker CurBunker
    {
        get
        {
            // Derived from curAttackingBunker on every read. Because OnMoveStart sets that field
            // to the destination, this returns the destination bunker while a move is under way.
            if (curAttackingBunker != null)
            {
                return curAttackingBunker.GetComponent<FBunker>();
            }
            return null;
        }
    }

    public FBunker SrcBunker
    {
        get
        {
            return srcBunker;
        }
        set
        {
            srcBunker = value;
        }
    }

    protected bool IsFaceTarget { get; set; }

    /// <summary>
    /// 获得AI的射击目标
    /// </summary>
    /// <returns></returns>
    public GameObject GetTargetEnemy(bool isFindBarrel)
    {
        // The opposing team is 1 when teamNum is 0 and 0 for any other value. Candidates are
        // gathered from both the player ID list and the AI ID list.
        seekPawns.Clear();
        Int32 isFindIndex;
        if (teamNum == 0)
        {
            isFindIndex = 1;
        }
        else
        {
            isFindIndex = 0;
        }
        FMatchMsgDispatcher dispatcher = FGameManager.Instance.MatchMsgDispatcher;
        ushort[] playerIdList = dispatcher.PlayerIDList;
        for (int i = 0, iMax = playerIdList.Length; i < iMax; ++i)
        {
            FPawn ally = dispatcher.FindPawn(playerIdList[i]);
            if (null != ally)
            {
                seekPawns.Add(ally);
            }
        }
        FPVPAIManager mgr = dispatcher.AIManager;
        for (Int32 i = 0, iMax = mgr.AIIDList.Count; i < iMax; ++i)
        {
            FPawn ally = mgr.FindPawn(mgr.AIIDList[i]);
            if (null != ally)
            {
                seekPawns.Add(ally);
            }
        }

        FPawn enemy = null;
        FPawn standEnemy = null;
        Single enemyDis = 1000;
        // Keeps the nearest active, living opponent within 1000 units in enemy, and in standEnemy
        // the candidate it last replaced. Equal distances replace. For example, pawns at 30 then
        // 20 give enemy=20 and standEnemy=30; the order 20 then 30 skips 30 and leaves standEnemy
        // null.
        for (int i = 0, iMax = seekPawns.Count; i < iMax; ++i)
        {
            FPawn curPawn = seekPawns[i];
            if (!curPawn.gameObject.activeSelf)
            {
                continue;
            }
            if (curPawn.isDead)
            {
                continue;
            }
            if (curPawn.teamNum == isFindIndex)
            {
                Single distance = Vector3.Distance(curPawn.transform.position, myPawn.transform.position);
                if (distance > enemyDis)
                {
                    continue;
                }
                enemyDis = distance;
                standEnemy = enemy;
                enemy = curPawn;
            }
        }

        if (null == enemy)
        {
            return null;
        }
        // A barrel close enough to blow up the nearest enemy is preferred over the enemy itself.
        if (isFindBarrel)
        {
            GameObject tmpGameObj = FindBarrelPawnNearEnemy(enemy);
            if (null != tmpGameObj)
            {
                return tmpGameObj;
            }
        }

        // A standing nearest enemy wins. Otherwise the runner-up is used when it stands, again
        // checked for barrels first. Failing both, the crouching nearest enemy is returned.
        if (!enemy.isDead && enemy.controller.IsStandState())
        {
            return enemy.controller.gameObject;
        }
        else
        {
            if (null != standEnemy && !enemy.isDead && standEnemy.controller.IsStandState())
            {
                if (isFindBarrel)
                {
                    GameObject tmpGameObj = FindBarrelPawnNearEnemy(standEnemy);
                    if (null != tmpGameObj)
                    {
                        return tmpGameObj;
                    }
                }
                return standEnemy.controller.gameObject;
            }
            else
            {
                return enemy.controller.gameObject;
            }
        }
    }

    /// <summary>
    /// 查找距离目标附近的油桶
    /// </summary>
    /// <param name="findPawn"></param>
    /// <returns></returns>
    private GameObject FindBarrelPawnNearEnemy(FPawn findPawn)
    {
        // Returns the first barrel in dictionary order whose distance to the pawn is within its
        // explosionRadius, not the closest such barrel.
        Dictionary<int, FBarrelPawn> barrelMapping = FMatchMapMgr.Instance.GetBarrelMapping();
        foreach (KeyValuePair<int, FBarrelPawn> curKV in barrelMapping)
        {
            FBarrelPawn curBarrel = curKV.Value;
            Single distance = Vector3.Distance(curBarrel.transform.position, findPawn.transform.position);
            if (distance > curBarrel.explosionRadius)
            {
                continue;
            }
            return curBarrel.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Same search without the barrel preference and without the blindness check that SeekEnemy
    /// applies.
    /// </summary>
    public GameObject SkillSeekEnemy()
    {
        return GetTargetEnemy(false);
    }

    public override GameObject SeekEnemy()
    {
        // A blinded AI sees no enemy, so the behavior tree gets null.
        if (IsInBlind)
        {
            return null;
        }
        return GetTargetEnemy(true);
    }

    /// <summary>
    /// AI寻找临近的掩体
    /// </summary>
    /// <returns></returns>
    public override GameObject SeekBunker()
    {
        // A bunker that is held but not yet occupied, such as a move destination, is returned so
        // the move continues. Otherwise a 50/50 roll picks which side neighbor to try first,
        // falling back to the other side.
        if (curAttackingBunker != null && !IsInBunker)
        {
            return curAttackingBunker;
        }

        bool dirIsLeft = false;
        Single randval = UnityEngine.Random.Range(0.0f, 1.0f);
        if (randval < 0.5f)
            dirIsLeft = true;


        FBunker Bunker = null;

        if (dirIsLeft)
        {
            Bunker = GetBunker(FPlayerController.MoveDir.MoveDir_Left);
            if (Bunker == null)
                Bunker = GetBunker(FPlayerController.MoveDir.MoveDir_Right);
        }
        else
        {
            Bunker = GetBunker(FPlayerController.MoveDir.MoveDir_Right);
            if (Bunker == null)
                Bunker = GetBunker(FPlayerController.MoveDir.MoveDir_Left);
        }

        if (Bunker != null)
            return Bunker.gameObject;

        return null;
    }

    /// <summary>
    /// This AI never asks for the base attackability check.
    /// </summary>
    public override bool NeedCheckAttackable()
    {
        return false;
    }

    /// <summary>
    /// Only reserves the bunker in curMoveToBunker; ownership and position change in OnMoveStart.
    /// </summary>
    public override bool OnWillOccupyBunker(GameObject willMoveToBunker)
    {
        if (willMoveToBunker == null)
        {
            return false;
        }
        curMoveToBunker = willMoveToBunker;
        return true;
    }
    public override void OnCancleWillOccupyBunker()
    {
        curMoveToBunker = null;
    }

    /// <summary>
    /// Releases the source bunker, switches curAttackingBunker to the destination, stops any
    /// running move, applies the destination's pose and hand, works out the slide direction, then
    /// starts a bunker route move with IsInBunker false.
    /// </summary>
    public override bool OnMoveStart(GameObject newMoveToBunker)
    {
        if (newMoveToBunker == null)
        {
            return false;
        }

        // Calling twice without OnMoveEnd or OnCancelMove is refused and logged.
        if (isEnterMoveStart)
        {
            FDebug.LogError("OnMoveStart Not call OnMoveEnd!!!!" + gameObject.name);
            return false;
        }

        // The local srcBunker shadows the field of the same name; the field is updated through the
        // SrcBunker property.
        FBunker srcBunker = null;
        if (curAttackingBunker != null)
        {
            FBunker Bunker = curAttackingBunker.GetComponent<FBunker>();
            srcBunker = Bunker;
            this.SrcBunker = Bunker;
            // Ownership of the bunker being left is cleared at the start of the move.
            if (Bunker != null)
                Bunker.OwnedController = null;
        }
       

        curAttackingBunker = newMoveToBunker;

        curMoveToBunker = newMoveToBunker;

        FBunker destBunker = curMoveToBunker.GetComponent<FBunker>();

        // The previous move is stopped before the new bunker's animator values and hand are
        // applied.
        moveState.Stop();

        ApplyBunker(destBunker);

        // The direction is Left or Right only when the destination is the bunker GetBunker would
        // pick on that side of the source. Any other destination, or no source, gives
        // MoveDir_Unknown.
        if (srcBunker != null)
        {
            if (destBunker == GetBunker(srcBunker, FPlayerController.MoveDir.MoveDir_Left))
                this.curMoveDir = FPlayerController.MoveDir.MoveDir_Left;
            else if (destBunker == GetBunker(srcBunker, FPlayerController.MoveDir.MoveDir_Right))
                this.curMoveDir = FPlayerController.MoveDir.MoveDir_Right;
            else
                curMoveDir = FPlayerController.MoveDir.MoveDir_Unknown;
        }
        else
        {
            curMoveDir = FPlayerController.MoveDir.MoveDir_Unknown;
        }

        myAnimator.SetBool("IsStandUp", false);

        //关闭喘息声
        if (myPawn != null)
        {
            myPawn.PlayerCoverSound(false);
        }

        isEnterMoveStart = true;

        moveState.SetMoveType(FMoveState.EMoveType.EMoveType_BunkerRouteMove);
        moveState.Start();

        IsInBunker = false;

        // Leaving a bunker ends any healing the offline manager was applying to this pawn.
        if (FPVPOfflineManager.instance.IsInOfflinePvp())
        {
            FPVPOfflineManager.instance.CanclePlayerHeal(myPawn);
        }
        // Stops a pending teleport countdown from a teleporter bunker being left.
        CancelInvoke("TeleportDelay");

        return true;
    }

    /// <summary>
    /// AI换掩体
    /// </summary>
    /// <param name="newAttackBunker"></param>
    /// <returns></returns>
    public override bool OnMoveEnd(GameObject newAttackBunker)
    {
        // Requires a prior OnMoveStart. Claims ownership of the arrived bunker, starts healing on
        // heal bunkers in offline PVP, clears the reservation and marks the AI as in a bunker.
        if (!isEnterMoveStart)
        {
            FDebug.LogError("OnMoveEnd Not call OnMoveStart!!!! " + gameObject.name);
            return false;
        }
        //做类似解锁等操作
        if (curAttackingBunker != null)
        {
            FBunker Bunker = curAttackingBunker.GetComponent<FBunker>();
            if (Bunker != null)
            {
                Bunker.OwnedController = this;
            }
            if (Bunker != null && Bunker.isHealBunker && FPVPOfflineManager.instance.IsInOfflinePvp())
            {
                FPVPOfflineManager.instance.SetPlayerHeal(myPawn);
            }
        }

        curMoveToBunker = null;

        isEnterMoveStart = false;

        IsInBunker = true;

        // On a teleporter with a destination, the countdown starts at teleportDelay and
        // TeleportDelay runs once immediately.
        if (newAttackBunker != null)
        {
            FBunker bunker = newAttackBunker.GetComponent<FBunker>();
            if (null != bunker && bunker.isTeleporter && (null != bunker.teleportDestBunker))
            {
                teleportDelayCountDown = bunker.teleportDelay;
                TeleportDelay();
            }
        }
        return true;
    }

    private float teleportDelayCountDown;
    void TeleportDelay()
    {
        // Subtracts one per call and reschedules itself every second. For example, a delay of 3
        // goes 2, 1, 0 and teleports two seconds after arrival, while a delay of 1 teleports at
        // once. CurBunker is read on each call.
        FBunker bunker = CurBunker;
        if (bunker.isTeleporter && bunker.teleportDestBunker != null)
        {
            this.teleportDelayCountDown -= 1;
            if (this.teleportDelayCountDown > 0.01f)
            {
                this.Invoke("TeleportDelay", 1);
            }
            else
            {
                DoTeleport();
            }
        }
    }

    void DoTeleport()
    {
        // Widget IDs are read before curAttackingBunker changes, so the transport message carries
        // both source and destination.
        FBunker bunker = CurBunker;
        if (bunker.teleportDestBunker != null)
        {
            int srcWidgetId = FMatchMapMgr.GetWidgetID(bunker.gameObject);
            int destWidgetId = FMatchMapMgr.GetWidgetID(bunker.teleportDestBunker.gameObject);

            curAttackingBunker = bunker.teleportDestBunker.gameObject;
            TransportToBunker(bunker.teleportDestBunker,0,true);

            if (actionSender != null)
            {
                actionSender.SendTransport(srcWidgetId, destWidgetId);
            }
        }
    }

    /// <summary>
    /// Advances the simulated move. It returns true while still moving, and false once finished or
    /// when no move state exists.
    /// </summary>
    public override bool OnMoveUpdate()
    {
        if (moveState == null)
            return false;

        moveState.Update();
        bool moveStateMove = moveState.IsMove();
        if (!moveStateMove)
            return false;

        return true;
    }

    /// <summary>
    /// Clears only the reservation and the pairing flag; curAttackingBunker keeps the destination
    /// that OnMoveStart assigned.
    /// </summary>
    public override bool OnCancelMove(GameObject apObj)
    {
        if (!isEnterMoveStart)
        {
            FDebug.LogError("OnCancelMove Not call OnMoveStart!!!! " + gameObject.name);
            return false;
        }
        curMoveToBunker = null;
        isEnterMoveStart = false;
        return true;
    }


    /// <summary>
    /// Requesting the current state returns 1 without side effects. Idle and Hiding crouch when a
    /// bunker is held, and Stand stands up. The result is always 1.
    /// </summary>
    public override Single SwitchState(EAIState newState)
    {
        if (newState == myState)
            return 1.0f;

        switch (newState)
        {
            case EAIState.AIState_Idle:
            case EAIState.AIState_Hiding:
                {
                    if (curAttackingBunker != null)
                        Crouch();
                }
                break;
            case EAIState.AIState_DefaultMove:
                break;
            case EAIState.AIState_Shooting:
                break;
            case EAIState.AIState_Stand:
                StandUp();
                break;
        }
        myState = newState;
        return 1.0f;
    }

    /// <summary>
    /// Sets the random-move event flag for 5 seconds toward the left neighbor, or the right one
    /// when no left exists. It returns false when neither exists.
    /// </summary>
    [ContextMenu("主动移动")]
    public Boolean ActiveMove()
    {
        FBunker bunker = GetBunker(FPlayerController.MoveDir.MoveDir_Left);
        if (bunker == null)
        {
            bunker = GetBunker(FPlayerController.MoveDir.MoveDir_Right);
        }
        if (bunker == null)
        {
            return false;
        }

        EventFlagTimer tt = eventFlagTimers[(int)EAIResponsePlayer.EventFlagType_RandomMove];
        tt.FlagValue = true;
        tt.Duration = 5.0f;
        tt.Target = bunker.gameObject;
        return true;
    }

    protected override void CheckLockSpawn()
    {
        return;
    }

    /// <summary>
    /// Turns a world direction into a rotation and skips turns smaller than
    /// _rotationToTargetEpsilon (0.8 degrees).
    /// </summary>
    public void SetPlayerRotation(Vector3 direction, float lerpDuration = 0)
    {
        Quaternion quaternion = Quaternion.LookRotation(direction);
        Single angle = Quaternion.Angle(transform.rotation, quaternion);
        if (angle < _rotationToTargetEpsilon)
        {
            return;
        }
        SetPlayerRotation(quaternion, lerpDuration);
    }

    /// <summary>
    /// A duration under 0.01 applies the rotation and aim weight at once and removes pitch from the
    /// transform. A longer duration ignores turns under 2.5 degrees and otherwise records the
    /// start, target and current aim-layer weight so UpdateRotating can blend them. For example, a
    /// target pitch of 330 gives weight (360-330)/90 = 0.33.
    /// </summary>
    public void SetPlayerRotation(Quaternion newRotation, float lerpDuration = 0)
    {
        if (lerpDuration < 0.01f)
        {
            this.transform.rotation = newRotation;
            _destAimEularAngle = newRotation.eulerAngles.x;
            _endAimWeight = GetAimAnimLayerWeightByAngle(_destAimEularAngle);
            DoCharacterAnimationAming(_destAimEularAngle, _endAimWeight);
            ChangeEulerAnglesX();
            isRotating = false;
            _isInAim = false;
        }
        else
        {
            float lerpAngle = Quaternion.Angle(transform.rotation, newRotation);
            if (lerpAngle < 2.5f)
            {
                return;
            }
            startRotation = transform.rotation;
            destRotation = newRotation;
            rotateDuration = lerpDuration;
            rotateStartTime = Time.time;
            isRotating = true;
            _startAimTime = Time.time;
            GetLayerWeight(_aimAnimLayerIdx, out _startAimWeight);
            _destAimEularAngle = destRotation.eulerAngles.x;
            _endAimWeight = GetAimAnimLayerWeightByAngle(_destAimEularAngle);
            _isInAim = true;
        }
    }

    /// <summary>
    /// Left empty; rotation advances through UpdateRotating, called from Update while isRotating is
    /// set.
    /// </summary>
    public override void UpdateRotation()
    {

    }
    /// <summary>
    /// Slerps from startRotation by elapsed/duration. Quaternion.Slerp clamps the fraction at 1, so
    /// the target is held until the duration ends.
    /// </summary>
    private void UpdateRotating()
    {
        if (rotateDuration <= 0.01)
        {
            this.transform.rotation = destRotation;
            DoCharacterAnimationAming(_destAimEularAngle, _endAimWeight);
            ChangeEulerAnglesX();

            isRotating = false;
            _isInAim = false;
            return;
        }

        this.transform.rotation = Quaternion.Slerp(startRotation, destRotation ,(Time.time - rotateStartTime) / rotateDuration);
        if (_isInAim)
        {
            // Aim progress runs over AimNeedTime regardless of the turn duration. An upward pitch
            // (270 to 360) blends down from 360: with target 330 at progress 0.5 it gives 345.
            // Other pitches scale from 0: with target 40 at 0.5 it gives 20.
            var progress = (Time.time - _startAimTime) / AimNeedTime;
            if (progress >= 1.0f)
            {
                progress = 1.0f;
                _isInAim = false;
            }
            var angel = _destAimEularAngle >= 270 && _destAimEularAngle <= 360
                ? 360 - (360 - _destAimEularAngle) * progress
                : _destAimEularAngle*progress;
            DoCharacterAnimationAming(angel, _startAimWeight + (_endAimWeight - _startAimWeight) * progress);
        }
        // Pitch is stripped every frame; the next Slerp starts again from startRotation, so this
        // does not accumulate.
        ChangeEulerAnglesX();

        // The lerp finishes once elapsed time passes the duration, and the animator speed is reset
        // to 1.
        if (Time.time - rotateStartTime > rotateDuration)
        {
            isRotating = false;
            myAnimator.speed = 1.0f;
        }
    }

    /// <summary>
    /// Plays the switch sound when sound is enabled and raises bSwitch. The server is told only
    /// when isNofitySrv is set and a sender exists.
    /// </summary>
    public override void NotifyStartSwitchWeapon(int desireWeaponResId, int weaponAvatarResId, bool isNofitySrv)
    {
        if (FGlobalMiscData.IsPlaySound)
        {
            myPawn.PlayOneShot(switchWeaponSound, 1f);
        }
        myAnimator.SetBool("bSwitch", true);
        if (isNofitySrv && (actionSender != null))
        {
            actionSender.SendSwitchWeapon(desireWeaponResId, weaponAvatarResId);
        }
    }
    public override void NotifyFinishSwitchWeapon()
    {
        myAnimator.SetBool("bSwitch", false);
    }


    public void ReloadWeapon()
    {
        if (this.myWeaponManager.currentWeapon == null)
        {
            FDebug.Log("currentWeapon is null");
            return;
        }
        this.myWeaponManager.currentWeapon.Reload();
    }

    /// <summary>
    /// Inside a bunker, the AI hides first, refreshes the bunker pose parameters, starts the reload
    /// animation and reports the reload. In every case it stops facing the target so Update no
    /// longer turns it.
    /// </summary>
    public override void NotifyStartReload(FWeapon weapon)
    {
        if (curAttackingBunker != null)
        {
            FBunker Bunker = curAttackingBunker.GetComponent<FBunker>();
            if (Bunker != null)
            {
                //切装子弹前进入隐蔽状态
                SwitchState(EAIState.AIState_Hiding);

                myAnimator.SetInteger("BunkerSideType", Bunker.BunkerSideType);
                myAnimator.SetInteger("BunkerPoseType", Bunker.BunkerPoseType);

                myAnimator.SetBool("bReload", true);

                if (actionSender != null)
                {
                    // GetWeaponInstId fills idWeaponResult through the ref parameter and returns
                    // the instance ID.
                    Int32 idWeaponResult = 0;
                    int instId = GetWeaponInstId(ref idWeaponResult);
                    actionSender.SendReloadWeapon(idWeaponResult, instId, false);
                }
            }
        }
        IsFaceTarget = false;
    }

    public override void NotifyFinishReload(FWeapon weapon)
    {
        myAnimator.SetBool("bReload", false);
    }

    /// <summary>
    /// Stands up unless in free-move mode or already standing, starts the fire animation and turns
    /// toward the target over standUpNeedTime. The start-fire message is sent once per burst;
    /// IsRealStartFire is cleared in NotifyStopFire.
    /// </summary>
    public override void NotifyStartFire(bool bLoopFireAnim)
    {
        if(!FGlobalMiscData.Instance.isFreeMoveMode && !IsStandState())
            StandUp();

        myAnimator.SetBool("bFireLoop", bLoopFireAnim);
        myAnimator.SetBool("bFireStat", true);
        
        IsFaceTarget = true;

        if (curAttackTarget != null)
        {
            SetPlayerRotation(curAttackTarget.transform.position - this.transform.position, standUpNeedTime);
        }

        if (!IsRealStartFire)
        {
            IsRealStartFire = true;
            if (actionSender != null && MyWeaponManager && MyWeaponManager.currentWeapon)
            {
                actionSender.SendStartFire(MyWeaponManager.currentWeapon.weaponResId, GetFaceRotation() * Vector3.forward, GetAimPositon());
            }
        }
        if (MyPawn)
        {
            MyPawn.OnPawnStartFire();
        }
    }

    /// <summary>
    /// Sends the final facing and then the stop message with the weapon's current kickback and the
    /// shot count of its last kickback calculation.
    /// </summary>
    public override void NotifyStopFire()
    {
        IsRealStartFire = false;
        if (myAnimator != null)
        {
            myAnimator.SetBool("bFireLoop", false);
            myAnimator.SetBool("bFireStat", false);
        }
        if (actionSender != null && MyWeaponManager && MyWeaponManager.currentWeapon)
        {
            actionSender.SendShotData(GetFaceRotation());
            Int32 idWeaponResult = 0;
            int instId = GetWeaponInstId(ref idWeaponResult);

            FWeapon curWeapon = MyWeaponManager.currentWeapon;
            actionSender.SendStopFire(idWeaponResult, instId, curWeapon.GetKickback(), curWeapon.GetLastCalcuKickBackShotFired());
        }
        IsFaceTarget = false;

    }

    /// <summary>
    /// Side type 1 maps to the left edge; any other side type, including 0, maps to the right edge.
    /// </summary>
    public override EAttackPoseType GetCurAttackPosPose()
    {
        if (null == curAttackingBunker)
        {
            return EAttackPoseType.EAttackPoseType_None;
        }
        FBunker bunker = curAttackingBunker.GetComponent<FBunker>();
        if (null == bunker)
        {
            return EAttackPoseType.EAttackPoseType_None;
        }
        return bunker.BunkerSideType == 1
            ? EAttackPoseType.EAttackPoseType_LeftEdge
            : EAttackPoseType.EAttackPoseType_RightEdge;
    }

    /// <summary>
    /// Works only with a bunker component. It faces the target if there is one, otherwise the
    /// current angles shifted by the bunker's stand-up pitch and yaw offsets. It then restores full
    /// collider height and starts the standing countdown. It returns false without a bunker.
    /// </summary>
    public override bool StandUp()
    {
        if (curAttackingBunker != null)
        {
            FBunker Bunker = curAttackingBunker.GetComponent<FBunker>();
            if (Bunker != null)
            {
                myAnimator.SetBool("IsStandUp", true);
                Vector3 eulerAngles = this.transform.eulerAngles;
                eulerAngles.x += Bunker.StandUpPitchOffset;
                eulerAngles.y += Bunker.StandUpYawOffset;

                if (curAttackTarget != null)
                {
                    this.SetPlayerRotation((curAttackTarget.transform.position - this.transform.position).normalized, standUpNeedTime);
                    if (actionSender != null)
                    {
                        actionSender.SendStandUp((curAttackTarget.transform.position - this.transform.position).normalized);
                    }
                }
                else
                {
                    this.SetPlayerRotation(Quaternion.Euler(eulerAngles), standUpNeedTime);
                    if (actionSender != null)
                    {
                        Quaternion rotation = Quaternion.Euler(eulerAngles);
                        Vector3 dir = rotation * Vector3.forward;

                        actionSender.SendStandUp(dir);
                    }
                }
                RefreshCharactorControllerHeight(false);

                isInStanding = true;
                standingLeaveTime = standUpNeedTime;

                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Prefers the immediate neighbor on the requested side and falls back to the second neighbor.
    /// The side's EnableMove flag gates both, and any direction other than Left or Right yields
    /// null.
    /// </summary>
    FBunker GetBunker(FBunker bunker, FPlayerController.MoveDir moveDir)
    {
        if (bunker != null)
        {
            if (moveDir == FPlayerController.MoveDir.MoveDir_Left)
            {
                if (bunker.EnableMoveLeft && bunker.LeftBunker != null)
                {
                    return bunker.LeftBunker.GetComponent<FBunker>();
                }
                else if (bunker.EnableMoveLeft && bunker.SecondLeftBunker != null)
                { 
                    return bunker.SecondLeftBunker.GetComponent<FBunker>();
                }
            }
            else if(moveDir == FPlayerController.MoveDir.MoveDir_Right)
            {
                if (bunker.EnableMoveRight && bunker.RightBunker != null)
                {
                    return bunker.RightBunker.GetComponent<FBunker>();
                }
                else if (bunker.EnableMoveRight && bunker.SecondRightBunker != null)
                {
                    return bunker.SecondRightBunker.GetComponent<FBunker>();
                }
            }
        }
        return null;
    }

    FBunker GetBunker(FPlayerController.MoveDir moveDir)
    {
        FBunker Bunker = null;
        if (curAttackingBunker != null)
        {
            Bunker = curAttackingBunker.GetComponent<FBunker>();
        }
        return GetBunker(Bunker, moveDir);
    }

    /// <summary>
    /// Copies the bunker's pose into the animator. Side type 0 selects SwitchHand(true) and 1
    /// selects SwitchHand(false); other values keep the current hand.
    /// </summary>
    void ApplyBunker(FBunker Bunker)
    {
        if (Bunker == null)
        {
            FDebug.LogWarning ("ApplyBunker Bunker == null");
            return;
        }
        myAnimator.SetInteger("BunkerSideType", Bunker.BunkerSideType);
        myAnimator.SetInteger("BunkerPoseType", Bunker.BunkerPoseType);
        if (Bunker.BunkerSideType == 0)
        {
            this.myWeaponManager.SwitchHand(true);
        }
        else if (Bunker.BunkerSideType == 1)
        {
            this.myWeaponManager.SwitchHand(false);
        }
    }

    public override int GetTeamNum()
    {
        return this.teamNum;
    }

    /// <summary>
    /// Returns true whenever a bunker object is held, even when it has no FBunker component and
    /// nothing changes. It returns false only with no bunker.
    /// </summary>
    public override bool Crouch()
    {
        if (curAttackingBunker == null)
        {
            return false;
        }

        FBunker Bunker = curAttackingBunker.GetComponent<FBunker>();
        if (Bunker != null)
        {
            myAnimator.SetBool("IsStandUp", false);
            myAnimator.SetInteger("BunkerSideType", Bunker.BunkerSideType);
            myAnimator.SetInteger("BunkerPoseType", Bunker.BunkerPoseType);

            RefreshCharactorControllerHeight(true);
            

            if (!FGlobalMiscData.Instance.isFreeMoveMode)
            {
                // Outside free-move mode, the AI turns to the bunker's yaw over standUpNeedTime,
                // keeping its pitch and roll.
                Vector3 newEulerAngles = new Vector3(this.transform.eulerAngles.x, Bunker.PlayerYaw, this.transform.eulerAngles.z);
                SetPlayerRotation(Quaternion.Euler(newEulerAngles), standUpNeedTime);
            }

            if (actionSender != null)
            {
                actionSender.SendCrouch();
            }
        }

        return true;
    }

    /// <summary>
    /// Counts as standing only after the stand-up countdown ends. During the countdown, both this
    /// and IsCrouchState return false.
    /// </summary>
    public override bool IsStandState()
    {
        return myAnimator.GetBool("IsStandUp") && !isInStanding;
    }

    public override bool IsCrouchState()
    {
        return !myAnimator.GetBool("IsStandUp");
    }

    /// <summary>
    /// Respawns at a random spawn point of this team with 1.5 seconds of invincibility.
    /// </summary>
    [ContextMenu("重生")]
    public void PlayerReborn()
    {
        FBunker bunker = FMatchMapMgr.Instance.GetRandomSpawnPoint(teamNum);
        if (bunker != null)
        {
            PlayerReborn(bunker, 1.5f);
        }
    }

    /// <summary>
    /// Releases the held bunker and the reservation but leaves curAttackingBunker set; callers
    /// overwrite it right after.
    /// </summary>
    bool Clear()
    {
        if (curAttackingBunker != null)
        {
            FBunker Bunker = curAttackingBunker.GetComponent<FBunker>();
            if (Bunker != null)
            {
                Bunker.OwnedController = null;
            }
        }
        curMoveToBunker = null;
        return true;
    }

    /// <summary>
    /// Disabled controllers skip spawn handling. Otherwise the carried skill list and the attack
    /// target are cleared before the base logic runs.
    /// </summary>
    protected override void OnSpawned()
    {
        if (!enabled)
        {
            return;
        }

        pvpCarriedSkillItems.Clear();
        curAttackTarget = null;
        base.OnSpawned();
    }
    protected override void OnDespawned()
    {
        if (!enabled)
        {
            return;
        }
        base.OnDespawned();
    }
    /// <summary>
    /// Acts only when the pawn is an FRefinablePawn. A team mismatch with the bunker is logged but
    /// does not stop the respawn. The steps run in order: despawn controller and pawn, spawn again,
    /// rebind the animator, claim and enter the bunker, place and orient, reset cooldowns, and
    /// restart the behavior tree.
    /// </summary>
    public virtual void PlayerReborn(FBunker bunker, float invincibleDuration = 1.5f)
    {
        if (bunker == null)
        {
            FFileLogger.LogError("PlayerReborn failed, bunker is null! charId=" + this.charactorId);
            return;
        }
        FRefinablePawn srcPawn = myPawn as FRefinablePawn;
        if (srcPawn != null)
        {
            if (bunker != null)
            {
                FMatchWidget widget = bunker.GetComponent<FMatchWidget>();
                if (widget != null)
                {
                    if (widget.teamNum != srcPawn.teamNum)
                    {
                        FDebug.LogError("=========================FSimController PlayerReborn failed, bunker=" + bunker + ", widgetId=" + widget.WidgetID + ", refinablePawn=" + srcPawn + ",refinablePawn.teamNum=" + srcPawn.teamNum + ",charId=" + srcPawn.GetID());
                    }
                }
                else
                {
                    FDebug.LogError("bunker=" + bunker + ", not exited match wiget, mapId=" + FPVPManger.Instance.PVPMapId);
                }
            }
            
            OnDespawned();

            // The pawn sees isRebornDespawn only during its OnDespawned call.
            srcPawn.isRebornDespawn = true;
            srcPawn.OnDespawned();
            srcPawn.isRebornDespawn = false;

            OnSpawned();
            srcPawn.PlayerReborn(invincibleDuration);

            myPawn.IsInDelayDied = false;
            myPawn.isDead = false;

            if (!myAnimator.enabled)
            {
                myAnimator.enabled = true;
            }
            // Rebind resets animator state, so the parameters below are set afterwards.
            myAnimator.Rebind();

            Clear();
            curAttackingBunker = bunker.gameObject;
            bunker.OwnedController = this;
            bunker.InBunkerPawn = myPawn;

            // The AI comes back standing in free-move mode and crouched otherwise.
            myAnimator.SetBool("IsStandUp", FGlobalMiscData.Instance.isFreeMoveMode);
            myAnimator.SetBool("bFireLoop", false);
            myAnimator.SetBool("bFireStat", false);
            myAnimator.SetBool("bReload", false);
            myAnimator.SetInteger("SlideDir", 2);
            myAnimator.SetBool("IsSwitchBunker", false);
            MyAnimator.SetFloat("MoveSpeed", 0);

            ApplyBunker(bunker);
            IsInBunker = true;

            // Placed at the cover position, then dropped onto the floor when in free-move mode.
            this.gameObject.transform.position = CurBunker.GetCoverPosition();
            this.FreeModeDoGravity();

            this.nowInRouteIndex = CurBunker.IndexInRoutMgr;
            if (FGlobalMiscData.Instance.IsFreeMovePVP())
            {
                this.gameObject.transform.forward = CurBunker.GetCoverDir();
            }
            else
            {
                this.gameObject.transform.eulerAngles = new Vector3(this.gameObject.transform.eulerAngles.x, CurBunker.PlayerYaw, this.gameObject.transform.eulerAngles.z);
            }
            // Setting the last use to -(interval+1) makes Time.time minus it exceed the interval
            // at once. For example, an interval of 8 stores -9, so the first grenade is never
            // blocked.
            _preThrowGrenadeTime = -OfflineAiConfig.fThrowGrenadeInterval - 1;
            _preLaunchRocketTime = -OfflineAiConfig.fLaunchRocketInterval - 1;

            if (curBt != null)
            {
                RestartBehaviorTree(curBt);
                curBt.enabled = true;
                curBt.EnableBehavior();
            }
        }
    }

    /// <summary>
    /// 刷新CharactorController的高度
    /// </summary>
    public void RefreshCharactorControllerHeight(bool bCrouch)
    {
        // Does nothing before Start has found the CharacterController. Crouching scales both
        // height and center.y by 0.45; for example, height 2 and center y 1 become 0.9 and 0.45.
        // Standing restores the values saved in Start.
        if (charController == null)
        {
            return;
        }

        if (!bCrouch)
        {
            charController.height = this.originalCharHeight;
            charController.center = this.originalCharCenter;
        }
        else
        {
            charController.height = this.originalCharHeight * 0.45f;
            Vector3 tempVec3 = this.originalCharCenter;
            tempVec3.y = tempVec3.y * 0.45f;
            charController.center = tempVec3;
        }
    }

    /// <summary>
    /// The bunker argument is ignored and replaced by the held bunker. The hand is chosen by side
    /// type in the same way as ApplyBunker.
    /// </summary>
    public override void CheckWeaponHand(FBunker bunker = null)
    {
        if (curAttackingBunker != null)
        {
            bunker = curAttackingBunker.GetComponent<FBunker>();
            if (bunker != null)
            {
                if (bunker.BunkerSideType == 0)
                {
                    this.myWeaponManager.SwitchHand(true);
                }
                else if (bunker.BunkerSideType == 1)
                {
                    this.myWeaponManager.SwitchHand(false);
                }
                myAnimator.SetInteger("BunkerSideType", bunker.BunkerSideType);
                myAnimator.SetInteger("BunkerPoseType", bunker.BunkerPoseType);
            }
        }
    }

    public override Single GetMoveSpeed()
    {
        return MoveSpeed;
    }

    /// <summary>
    /// 判断目标是否可见
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public override bool IsTargetVisible(GameObject target)
    {
        // The eye point sits 0.5 above the head. A Linecast against scene layers blocks sight
        // first.
        Vector3 eyePos = myPawn.GetHeadPostion();
        eyePos += this.transform.up * 0.5f;
        if (target != null)
        {
            FPawn targetPawn = target.GetComponentInChildren<FPawn>();
            if (targetPawn != null)
            {
                Vector3 targetPos = targetPawn.GetHeadPostion();
                if (targetPawn is FRefinablePawn)
                {
                    // Refinable pawns are aimed at 0.5 above the head as well.
                    targetPos += target.transform.up * 0.5f;
                }
                if (Physics.Linecast(eyePos, targetPos, HitPVPSenceLayers))
                {
                    return false;
                }

                // A second ray starts 1.2 units out from the eye. It blocks sight only when it
                // hits something whose root is not the target and that lies closer than the target
                // point.
                Ray ray = new Ray();
                ray.direction = Vector3.Normalize(targetPos - eyePos);
                Vector3 rayOrigin = eyePos + ray.direction * 1.2f;
                ray.origin = rayOrigin;
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo))
                {
                    GameObject hitRoot = hitInfo.transform.root.gameObject;
                    if (hitRoot != target)
                    {
                        Single targetSqrDis = Vector3.SqrMagnitude(targetPos - rayOrigin);
                        Single hitSqrDis = Vector3.SqrMagnitude(hitInfo.point - rayOrigin);
                        if (hitSqrDis < targetSqrDis)
                        {
                            return false;
                        }
                    }
                }
            }
        }
        // With no target, or a target without an FPawn, the target counts as visible.
        return true;
    }

    public override Single GetCurWeaponRange()
    {
        return 100f;
    }

    CharacterController charController = null;
    float originalCharHeight;
    Vector3 originalCharCenter;
    
    /// <summary>
    /// The aim layer index is looked up again because the animator can change when the pawn is
    /// switched.
    /// </summary>
    public override void InitPawnAndAnimator(bool isSwitchPawn)
    {
        base.InitPawnAndAnimator(isSwitchPawn);
        _aimAnimLayerIdx = GetAimAnimLayerIndex();
    }
    
    public override void Awake()
    {
        base.Awake();
        fireObject = null;
    }
    
    /// <summary>
    /// Caches the move-to and attack-target tree variables when a tree is active, and clears any
    /// pending standing countdown.
    /// </summary>
    public override bool Init()
    {
        base.Init();
        if (curBt != null)
        {
            if (CurMoveToPosVar == null)
            {
                CurMoveToPosVar = curBt.GetVariable("CurMoveToPos") as SharedTransform;
            }
            if (CurAttackTargetVar == null)
            {
                CurAttackTargetVar = curBt.GetVariable("CurAttackTarget") as SharedGameObject;
            }
        }

        this.standingLeaveTime = -1;
        this.isInStanding = false;
        return true;
    }
    
    /// <summary>
    /// Order matters here. The collider's original size is captured before
    /// RefreshCharactorControllerHeight crouches it, and InitAIIQParamters runs last. Its first
    /// read of OfflineAiConfig picks the row from Elo, so Elo must be set before Start.
    /// </summary>
    public override void Start()
    {
        base.Start();
        _aimAnimLayerIdx = GetAimAnimLayerIndex();

        myPawn.teamNum = teamNum;

        moveState = new FSimulateMoveState();
        moveState.controller = this;
        moveState.Init();
        // Keeps an already assigned bunker; otherwise the team's spawn point is claimed.
        FBunker bunker = CurBunker;
        if(bunker == null)
            bunker = FMatchMapMgr.Instance.GetSpawnPoint(teamNum);

        if (bunker != null)
        {
            bunker.OwnedController = this;
            this.curAttackingBunker = bunker.gameObject;
        }

        if (myAnimator != null)
        {
            myAnimator.SetInteger("SlideDir", (Int32)FPlayerController.MoveDir.MoveDir_None);
            myAnimator.speed = 1;
        }
        charController = GetComponentInChildren<CharacterController>();
        if (charController != null)
        {
            this.originalCharHeight = charController.height;
            this.originalCharCenter = charController.center;
        }
        RefreshCharactorControllerHeight(true);

        if (curBt != null)
        {
            RestartBehaviorTree(curBt);
            curBt.enabled = true;
            curBt.EnableBehavior();
        }

        InitAIIQParamters();
    }

    /// <summary>
    /// 游戏结束,不再进行关于AI的逻辑相关的处理
    /// </summary>
    public void OnGameEnd()
    {
        if (!enabled)
        {
            FDebug.Log("FOfflinePlayerAIController Disabled, no need response OnGameEnd");
            return;
        }
        foreach (KeyValuePair<int, BehaviorTree> curKV in baseBehaviorTreeGroup)
        {
            if (curKV.Value != null && curKV.Value.enabled)
            {
                curKV.Value.DisableBehavior(true);
                curKV.Value.enabled = false;
            }
        }
        StopAllSkill(false);
        StopFire();
        if (moveState != null)
        {
            moveState.Stop();
        }
    }

    /// <summary>
    /// Already carrying castID does nothing. If the weapon manager lacks the skill, it creates the
    /// skill and appends castID with count in its slot. If it has the skill and skillID is not
    /// listed, it appends castID. Otherwise the count is written to the last slot holding skillID.
    /// For example, an empty list with (1003, 3011, 0) gives [3011] and slot 0 = 0.
    /// </summary>
    public void ExtendSkillByID(int skillID, int castID, int count)
    {
        if (pvpCarriedSkillItems.Contains(castID))
        {

        }
        else
        {
            //卡牌
            if (!myWeaponManager.HasSkill(skillID))
            {
                myWeaponManager.CreateSkillById(skillID, myPawn.serverNotifyData.GetSkillPower());
                int idxCount = pvpCarriedSkillItems.Count;
                pvpCarriedSkillItems.Add(castID);
                // Only three slots exist; a fourth item is listed without a count and logged.
                if (idxCount < pvpItemCount.Length)
                {
                    pvpItemCount[idxCount] = count;
                }
                else
                {
                    FDebug.LogForDebug("ExtendSkillByID failed, invalid idxCount=" + idxCount + ",skillID=" + skillID);
                }
            }
            else
            {
                if (!pvpCarriedSkillItems.Contains(skillID))
                {
                    int idxCount = pvpCarriedSkillItems.Count;
                    pvpCarriedSkillItems.Add(castID);
                    if (idxCount < pvpItemCount.Length)
                    {
                        pvpItemCount[idxCount] = count;
                    }
                    else
                    {
                        FDebug.LogForDebug("ExtendSkillByID failed, invalid idxCount=" + idxCount + ",skillID=" + skillID);
                    }
                }
                else
                {
                    // The loop does not break, so the last slot matching skillID is the one
                    // updated.
                    Int32 findIdx = -1;
                    for (Int32 i = 0; i < pvpCarriedSkillItems.Count; ++i)
                    {
                        if (pvpCarriedSkillItems[i] == skillID)
                        {
                            findIdx = i;
                        }
                    }
                    if (findIdx < 0)
                    {
                        return;
                    }
                    if (findIdx < pvpItemCount.Length)
                    {
                        pvpItemCount[findIdx] = count;
                    }
                    else
                    {
                        FDebug.LogForDebug("ExtendSkillByID failed, invalid idxCount=" + findIdx + ",skillID=" + skillID);
                    }
                }
            }
        }
    }

    protected override void InitControllerActionSender()
    {
        // Only team games get a sender and a skill manager; other modes leave actionSender as it
        // was. A newly added sender gets an on-look request sender when the local player's sender
        // already has a request sender.
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            actionSender = this.GetComponent<FMatchMsgSender>();
            if (actionSender == null)
            {
                actionSender = this.gameObject.AddComponent<FMatchMsgSender>();
                FMatchMsgSender playerSender = FPlayerController.Instance.actionSender as FMatchMsgSender;
                if (playerSender != null && playerSender.GetReqSender() != null)
                {
                    FMatchMsgSender sender = actionSender as FMatchMsgSender;
                    if (sender != null)
                    {
                        sender.CreateInGameOnLookReqSender();
                    }
                }
            }

            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                this.pvpSkillMananger = GetComponent<FPVPSkillManager>();
                if (this.pvpSkillMananger == null)
                {
                    this.pvpSkillMananger = this.gameObject.AddComponent<FPVPSkillManager>();
                }
            }
        }
    }

    /// <summary>
    /// 根据积分获取AI离线训练配置表
    /// </summary>
    /// <param name="elo"></param>
    /// <returns></returns>
    tdrStruct.ResOfflineAIConfig GetConfigByElo(int elo)
    {
        // Scans rows from last to first and returns the first whose iMinELO is at most elo,
        // falling back to row 0. For example, rows with minimums 0, 1000 and 1500 and an elo of
        // 1200 fail at 1500 and match 1000.
        RecordTable<tdrStruct.ResOfflineAIConfig> table = FTableMgr.Instance.OfflineAITable;
        // 倒叙查表
        for (int i = table.Count - 1; i > -1; --i)
        {
            tdrStruct.ResOfflineAIConfig record = table.FindRecord(i);
            // 获得第一个满足要求的项
            if (elo >= record.iMinELO)
            {
                return record;
            }
        }
        return table.FindRecord(0);
    }

    protected virtual void InitAIIQParamters()
    {
        // A fresh aiConfig is built from the offline row, so values from any previous config are
        // replaced.
        aiConfig = new tdrStruct.ResSoldierAIConfig();
        aiConfig.fAvoidAimingReactionTime = OfflineAiConfig.fAvoidAimingReactionTime;
        aiConfig.fAvoidAimingProbability = OfflineAiConfig.fAvoidAimingProbability;
        aiConfig.fSeekEnemyTime = OfflineAiConfig.fSeekEnemyTime;
        aiConfig.fAvoidShootReactionTime = OfflineAiConfig.fAvoidShootReactionTime;
        aiConfig.fAvoidShootProbability = OfflineAiConfig.fAvoidShootProbability;
        aiConfig.fAvoidGrenadeReactionTime = OfflineAiConfig.fAvoidGrenadeReactionTime;
        aiConfig.fAvoidGrenadeProbability = OfflineAiConfig.fAvoidGrenadeProbability;
        aiConfig.fAvoidRocketReactionTime = OfflineAiConfig.fAvoidRocketReactionTime;
        aiConfig.fAvoidRocketProbability = OfflineAiConfig.fAvoidRocketProbability;
        aiConfig.fAimmingTime = OfflineAiConfig.fAimmingTime;
        aiConfig.fCrouchTimeMin = OfflineAiConfig.fCrouchTimeMin;
        aiConfig.fCrouchTimeMax = OfflineAiConfig.fCrouchTimeMax;
        minBulletNum = OfflineAiConfig.iMinBulletNum;
        if (null != myPawn)
        {
            // The pawn's hit percent is accuracy times 100; for example, 0.65 becomes 65.
            myPawn.AIHitPercent = OfflineAiConfig.fShootingAccuracy * 100;
            myPawn.SetPawnWeaponHitPercent((int)EWEAPONAVATAR_POS.eWEAPONAVATAR_POS_GUN);
        }
        // 血量检查1
        fHealth1 = (Int32)(myPawn.maxHealth * OfflineAiConfig.fHealth1Pre);
        // 血量检查2
        fHealth2 = (Int32)(myPawn.maxHealth * OfflineAiConfig.fHealth2Pre);
        // 血量检查3
        fHealth3 = (Int32)(myPawn.maxHealth * OfflineAiConfig.fHealth3Pre);
        fEnemyLowHealthPre = OfflineAiConfig.fEnemyLowHealthPre;
        HeadShootRate = OfflineAiConfig.fHeadShootRate;
        // The setter also derives the moving-target rate.
        ShootRate = OfflineAiConfig.fShootingAccuracy;
        reloadBulletLimitWhenExitAttack = OfflineAiConfig.fReloadBulletLimit;
    }

    // 使用技能结束，宏卡减1
    public bool UseSkillEnd(int resID)
    {
        // Uses the last slot holding resID. It returns false when the item is not listed or has no
        // count slot. There is no floor, so the count can go below zero.
        Int32 findIdx = -1;
        for (Int32 i = 0; i < pvpCarriedSkillItems.Count; ++i)
        {
            if (this.pvpCarriedSkillItems[i] == resID)
            {
                findIdx = i;
            }
        }
        if (findIdx < 0 || findIdx >= pvpItemCount.Length)
        {
            return false;
        }
        pvpItemCount[findIdx] -= 1;
        return true;
    }

    // 是否有技能
    public bool HasSkill(int resID)
    {
        // True only when the item is listed, has a count slot, and that count is above zero.
        Int32 findIdx = -1;
        for (Int32 i = 0; i < pvpCarriedSkillItems.Count; ++i)
        {
            if (this.pvpCarriedSkillItems[i] == resID)
            {
                findIdx = i;
            }
        }
        if (findIdx < 0 || findIdx >= pvpItemCount.Length)
        {
            return false;
        }
        return pvpItemCount[findIdx] > 0;
    }

    // 增加技能数量
    public bool ChangePVPSkillItemCount(int itemResId, int count)
    {
        //单机PVP补给卡时，当大宏卡数量为0，自动增加技能
        if (itemResId == 3011)      //大宏卡
        {
            ExtendSkillByID(1003, 3011, 0);
        }
        else if (itemResId == 3021)      //小宏卡
        {
            ExtendSkillByID(1002, 3021, 0);
        }
        else if (itemResId == 3031)      //大宏卡     
        {
            ExtendSkillByID(1001, 3031, 0);
        }
        else
        {
            FDebug.LogForDebug("ChangePVPSkillItemCount failed, itemResId=" + itemResId + ",count=" + count + ",this=" + this);
        }
        Int32 findIdx = -1;
        for (Int32 i = 0; i < pvpCarriedSkillItems.Count; ++i)
        {
            if (this.pvpCarriedSkillItems[i] == itemResId)
            {
                findIdx = i;
            }
        }
        if (findIdx < 0)
        {
            return false;
        }
        if (findIdx >= pvpItemCount.Length)
        {
            FDebug.LogForDebug("ChangePVPSkillItemCount failed, index=" + findIdx + ",pvpItemCount.Length=" + pvpItemCount.Length);
            return false;
        }
        // The change applies only if the result stays non-negative. For example, a slot at 2
        // accepts -2 (result 0) and rejects -3, returning false.
        if (pvpItemCount[findIdx] + count >= 0)
        {
            pvpItemCount[findIdx] += count;
            return true;
        }
        return false;
    }

    private void checkHealthState()
    {
        // Three bands are checked in order: at or above fHealth1, then below fHealth3, then the
        // rest below fHealth1. For example, with thresholds 500 and 200, health 600 gives
        // InHealth0, 400 gives InHealth1 and 150 gives InHealth3. An event is raised only on a
        // band change.
        if (MyPawn.Health >= fHealth1)
        {
            if (_curHealthState == EPlayerEvent.EPlayerEvent_InHealth0)
            {
                return;
            }

            _curHealthState = EPlayerEvent.EPlayerEvent_InHealth0;
            OnPlayerEvent(null, EPlayerEvent.EPlayerEvent_InHealth0);
            return;
        }

        if (MyPawn.Health < fHealth3)
        {
            if (_curHealthState == EPlayerEvent.EPlayerEvent_InHealth3)
            {
                return;
            }

            _curHealthState = EPlayerEvent.EPlayerEvent_InHealth3;
            OnPlayerEvent(null, EPlayerEvent.EPlayerEvent_InHealth3);
            return;
        }

        if (MyPawn.Health < fHealth1)
        {
            if (_curHealthState == EPlayerEvent.EPlayerEvent_InHealth1)
            {
                return;
            }

            _curHealthState = EPlayerEvent.EPlayerEvent_InHealth1;
            OnPlayerEvent(null, EPlayerEvent.EPlayerEvent_InHealth1);
            return;
        }
    }

    /// <summary>
    /// 设置敌人
    /// </summary>
    /// <param name="enemy"></param>
    public override void SetEnemy(GameObject enemy)
    {
        // A null enemy, or one without an FPawn, keeps the previous _enemyPawn and threshold.
        // Otherwise the threshold is max health times the fraction; for example, 800 * 0.3 gives
        // 240.
        base.SetEnemy(enemy);
        if (enemy == null)
        {
            return;
        }
        _enemyPawn = enemy.GetComponentInChildren<FPawn>();
        if (null == _enemyPawn)
        {
            return;
        }
        fEnemyLowHealth = (Int32)(_enemyPawn.maxHealth * fEnemyLowHealthPre);
    }

    /// <summary>
    /// 判断敌人是否处于低血量状态
    /// </summary>
    /// <returns></returns>
    public override Boolean IsEnemyLowHealth()
    {
        if (null == _enemyPawn)
        {
            return false;
        }
        // False when no enemy pawn has been set.
        return _enemyPawn.Health < fEnemyLowHealth;
    }
    /// <summary>
    /// 士兵受到伤害的时候会调用这个方法.
    /// </summary>
    /// <param name="damage">伤害值</param>
    /// <param name="instigatedBy">施放伤害的对手</param>
    /// <param name="hitLocation">被击中的位置</param>
    /// <param name="momentum">击打方向</param>
    /// <param name="damageType">伤害类型</param>
    public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        // Damage accumulates across hits until the total exceeds fHealth2. For example, with
        // fHealth2 at 300, hits of 120, 120 and 120 trigger on the third (360). That raises the
        // take-large flag for a random 1 to 3 seconds and resets the total.
        this.curTotalHurt += damage;
        if (this.curTotalHurt > fHealth2)
        {
            EventFlagTimer tt = eventFlagTimers[(int)EAIResponsePlayer.EventFlagType_TakeLarge];
            tt.FlagValue = true;
            tt.Duration = UnityEngine.Random.Range(1.0f, 3.0f);
             tt.Target = null;
            curTotalHurt = 0;
        }
    }


    /// <summary>
    /// 更新游戏逻辑状态.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        
        // While a timed turn runs, it owns the rotation. Otherwise, facing the target snaps
        // instantly each frame, skipping turns under 0.8 degrees.
        if (isRotating)
        {
            UpdateRotating();
        }
        else
        {
            if (IsFaceTarget && curAttackTarget != null)
            {
                SetPlayerRotation(curAttackTarget.transform.position - this.transform.position);
            }
        }

        // Counts down the standing time from StandUp; with standUpNeedTime at 0.2, the AI reports
        // standing about 0.2 seconds after standing up.
        if (this.standingLeaveTime > 0)
        {
            this.standingLeaveTime -= Time.deltaTime;
            if (this.standingLeaveTime < 0)
            {
                this.isInStanding = false;
            }
        }
        checkHealthState();
    }

    protected override void OnDestroy()
    {
        // Releases the held bunker and removes this character from the AI manager before the base
        // cleanup.
        if (curAttackingBunker != null)
        {
            FBunker Bunker = curAttackingBunker.GetComponent<FBunker>();
            if (Bunker != null)
            {
                Bunker.OwnedController = null;
            }
        }
        if (FGameManager.Instance != null && FGameManager.Instance.MatchMsgDispatcher != null)
        {
            FGameManager.Instance.MatchMsgDispatcher.AIManager.Remove(CharactorId);
        }
        base.OnDestroy();
    }

    //玩家死亡的时候. OnDied 和 OnTakeDamage 默认只有玩家才会调用
    public override void OnDied(GameObject sender)
    {
        // Disabled controllers ignore death. Otherwise the bunker is freed of both owner and
        // occupant, and movement, skills, trees and any pending teleport are stopped.
        if (!enabled)
        {
            return;
        }

        if (curAttackingBunker != null)
        {
            FBunker Bunker = curAttackingBunker.GetComponent<FBunker>();
            if (Bunker != null)
            {
                Bunker.OwnedController = null;
                Bunker.InBunkerPawn = null;
            }
        }
        base.OnDied(sender);

        moveState.Stop();
        StopAllSkill(false);
        foreach (KeyValuePair<int, BehaviorTree> curKV in baseBehaviorTreeGroup)
        {
            if (curKV.Value != null && curKV.Value.enabled)
            {
                curKV.Value.DisableBehavior(true);
                curKV.Value.enabled = false;
            }
        }
        // don't rotate the AI soldier when he die
        this.IsFaceTarget = false;
        CancelInvoke("TeleportDelay");
    }
    /// <summary>
    /// Event hooks are left empty for this controller.
    /// </summary>
    public override void AttachEvent()
    {

    }
    public override void DetachEvent()
    {

    }

    public UnityEngine.GameObject SeekPickupInRange()
    {
        // Calls within SeekPickupInterval of the last successful result return null at once.
        if (Time.time - _preSeekPickupTime < SeekPickupInterval)
        {
            return null;
        }

        // MoveDir values 0 and 1 are tried in random order. The names curLeftBunker and
        // curRightBunker follow that order, not the actual side.
        Int32 idxRand = UnityEngine.Random.Range(0, 2);
        FPlayerController.MoveDir curDir = (FPlayerController.MoveDir)(idxRand == 0 ? 0 : 1);
        Int32 reverseIdx = idxRand == 0 ? 1 : 0;
        FPlayerController.MoveDir reverseDir = (FPlayerController.MoveDir)reverseIdx;

        FBunker curLeftBunker = GetBunker(curDir);
        FBunker curRightBunker = GetBunker(reverseDir);

        Dictionary<int, FPickup> pickupGroup = FPickupManager.Instance.GetPickupMapping();
        foreach (KeyValuePair<Int32, FPickup> curKV in pickupGroup)
        {
            FPickup curPickup = curKV.Value;
            // Only pickups of this AI's team that the notify center lets this AI try are
            // considered.
            if (curPickup.GetTeamNum() != teamNum)
            {
                continue;
            }

            if (!FGameManager.Instance.PVPNotifyCenter.AITryGetPickup(this, curPickup))
            {
                continue;
            }

            Single curDis = Vector3.Distance(myPawn.transform.position, curPickup.transform.position);
            // Standing within 0.1 of such a pickup ends the search with null and does not update
            // the timestamp.
            if (curDis < 0.1f)
            {
                return null;
            }

            // A missing neighbor counts as 10000 away. The neighbor closer to the pickup is
            // chosen, and equal distances fall through to the next pickup.
            Single leftDis = curLeftBunker == null ? 10000 : Vector3.Distance(curLeftBunker.transform.position, curPickup.transform.position);
            Single rightDis = curRightBunker == null ? 10000 : Vector3.Distance(curRightBunker.transform.position, curPickup.transform.position);
            if (leftDis > rightDis && curRightBunker != null)
            {
                if (null != curAttackingBunker)
                {
                    Single reserveDis = Vector3.Distance(curAttackingBunker.transform.position,curRightBunker.transform.position);
                    // The pickup is skipped when it lies farther from the AI than the step to that
                    // neighbor plus 0.8. For example, with a step of 5, a pickup at 5.5 is
                    // accepted and one at 6 is skipped.
                    if (curDis > reserveDis + 0.8f)
                    {
                        continue;
                    }
                }
                _preSeekPickupTime = Time.time;
                return curRightBunker.gameObject;
            }
            else if (rightDis > leftDis && curLeftBunker != null)
            {
                if (null != curAttackingBunker)
                {
                    Single reserveDis = Vector3.Distance(curAttackingBunker.transform.position, curLeftBunker.transform.position);
                    if (curDis > reserveDis + 0.8f)
                    {
                        continue;
                    }
                }
                _preSeekPickupTime = Time.time;
                return curLeftBunker.gameObject;
            }
        }
        return null;
    }

    public GameObject SeekHealBunker()
    {
        // The held bunker is returned when it heals.
        if (curAttackingBunker != null)
        {
            FBunker Bunker = curAttackingBunker.GetComponent<FBunker>();
            if (Bunker != null)
            {
                if (null != Bunker && Bunker.isHealBunker)
                {
                    return curAttackingBunker;
                }
            }
        }


        // An immediate neighbor that heals is returned first. For a heal bunker two steps away,
        // the returned value is the neighbor leading toward it, so the AI approaches one bunker at
        // a time.
        Int32 idxRand = UnityEngine.Random.Range(0, 2);
        FPlayerController.MoveDir curDir = (FPlayerController.MoveDir)(idxRand == 0 ? 0 : 1);
        Int32 reverseIdx = idxRand == 0 ? 1 : 0;
        FPlayerController.MoveDir reverseDir = (FPlayerController.MoveDir) reverseIdx;

        FBunker curLeftBunker = GetBunker(curDir);
        FBunker curRightBunker = GetBunker(reverseDir);

        if (null != curLeftBunker && curLeftBunker.isHealBunker)
        {
            return curLeftBunker.gameObject;
        }

        if (null != curRightBunker && curRightBunker.isHealBunker)
        {
            return curRightBunker.gameObject;
        }
        if (null != curLeftBunker)
        {
            FBunker tmpBunker = GetBunker(curLeftBunker, FPlayerController.MoveDir.MoveDir_Left);
            if (null != tmpBunker && tmpBunker.isHealBunker)
            {
                return curLeftBunker.gameObject;
            }
        }
        if (null != curRightBunker)
        {
            FBunker tmpBunker = GetBunker(curRightBunker, FPlayerController.MoveDir.MoveDir_Right);
            if (null != tmpBunker && tmpBunker.isHealBunker)
            {
                return curRightBunker.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// The ray starts at playerGo's position along faceDir, which is passed by ref but only read.
    /// </summary>
    public void NotifyPlayerAim(GameObject playerGo, ref Vector3 faceDir)
    {
        // A distance of 1 or less between this head and the aim ray reports AimingStart. A
        // distance above 1 reports AimingEnd.
        Single ret = FMathTools.DistanceToRay(MyPawn.GetHeadPostion(),playerGo.transform.position, faceDir);
        if (ret <= 1.0f)
        {
            OnPlayerEvent(playerGo, EPlayerEvent.EPlayerEvent_AimingStart);
        }
        else
        {
            OnPlayerEvent(playerGo, EPlayerEvent.EPlayerEvent_AimingEnd);
        }
    }

    /// <summary>
    /// Missile and grenade locks are reported as player events for the behavior tree to react to.
    /// </summary>
    public void SetIsLockedByMissile()
    {
        OnPlayerEvent(null, EPlayerEvent.EPlayerEvent_LaunchRocket);
    }

    public void SetIsLockedByGrenade()
    {
        OnPlayerEvent(null, EPlayerEvent.EPlayerEvent_ThrowGrenade);
    }

    /// <summary>
    /// A barrel explosion strictly inside the radius is treated as a grenade event.
    /// </summary>
    public void SetPosionBarrelExploded(ref Vector3 transPos, Single radius)
    {
        Vector3 myPos = this.transform.position;
        if (Vector3.Distance(myPos, transPos) < radius)
        {
            OnPlayerEvent(null, EPlayerEvent.EPlayerEvent_ThrowGrenade);
        }
    }



    public override Single UseSkillByID(Int32 skillResID, GameObject target)
    {
        // Returns 0 when the skill cannot be used. In team games, a skill that needs a server
        // response only sends the request and returns 0.
        if (!myWeaponManager.CanUseSkillById(skillResID))
        {
            return 0;
        }

        if (FGlobalMiscData.Instance.IsTeamGame() && FPVPSkillManager.IsNeedServerRspSkill(skillResID))
        {
            //还在协议过程中.
            if (pvpSkillMananger != null)
            {
                pvpSkillMananger.SendNeedServerRspSkill(skillResID);
            }
            return 0;
        }


        if (myPawn != null)
        {
            // Lansquenet pawns also notify the desert star manager before the skill is used.
            if (myPawn.IsLansquenet())
            {
                if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
                {
                    FGameManager.Instance.DesertStar.OnLansUseSkill(skillResID); //通知沙漠之星使用技能
                }
            }
        }
        return myWeaponManager.UseSkillById(skillResID, target, myAnimator);
    }
    public override Single UseSkillByIndex(Int32 skillIndex, GameObject target)
    {
        // A dead pawn uses nothing. The skill ID is read from skillList, or from skillRoutineList
        // at the same index when that entry is null.
        if(myPawn.isDead)
            return 0;
        Int32 skillId = myWeaponManager.skillList[skillIndex] != null ? myWeaponManager.skillList[skillIndex].skillId : myWeaponManager.skillRoutineList[skillIndex].skillId;
        // Cooldowns apply only while the enemy is low on health, and only for skill IDs 1001 and
        // 1002. For example, with an interval of 10, a last use at 50 and now 55, the call returns
        // 0 and the timestamp is unchanged.
        if (this.IsEnemyLowHealth())
        {
            if (skillId == 1001)
            {
                if (Time.time - _preThrowGrenadeTime < OfflineAiConfig.fThrowGrenadeInterval)
                {
                    return 0;
                }
                _preThrowGrenadeTime = Time.time;
            }
            else if (skillId == 1002)
            {
                if (Time.time - _preLaunchRocketTime < OfflineAiConfig.fLaunchRocketInterval)
                {
                    return 0;
                }
                _preLaunchRocketTime = Time.time;
            }
        }
       return myWeaponManager.UseSkillByIndex(skillIndex, target, myAnimator);
    }

    public override bool NeedReloadWhenAttack()
    {
        if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
        {
            // Inclusive check; for example, with minBulletNum 3, three rounds left already asks
            // for a reload.
            if (myWeaponManager.currentWeapon.curAmmoInCharge <= minBulletNum)
            {
                return true;
            }
        }
        return false;
    }

    public virtual bool NeedReloadWhenExitAttack()
    {
        if (null == MyWeaponManager || null == MyWeaponManager.currentWeapon)
        {
            return false;
        }
        FWeapon weapon = MyWeaponManager.currentWeapon;
        // Strict check against a fraction of a full magazine; for example, 30 rounds * 0.5 gives
        // 15, so 14 rounds reloads and 15 does not.
        return weapon.curAmmoInCharge < weapon.ammoPerCharge*reloadBulletLimitWhenExitAttack;
    }

    public override Boolean IsMoveState()
    {
        // Once Start has created the move state, it alone decides. The animator's switch flag is
        // consulted only before that.
        if (moveState != null)
            return moveState.IsMove();

        if (myAnimator.enabled && myAnimator.GetBool("IsSwitchBunker"))
            return true;
        return false;
    }


    public override Boolean IsShowBlindEffect()
    {
        return true;
    }

    public override void TransportToBunker(FBunker targetBunker, Single offsetTime = 0f, Boolean isShowTransferEffect = false)
    {
        // The tree is stopped during the jump and restarted at the end. The AI is then crouched in
        // the target bunker, facing its yaw, with grenade and rocket cooldowns reset. Unlike
        // PlayerReborn, it applies no gravity and no free-move facing.
        if (curBt != null)
        {
            curBt.DisableBehavior(true);
            curBt.enabled = false;
        }
        Clear();

        curAttackingBunker = targetBunker.gameObject;
        targetBunker.OwnedController = this;

        myAnimator.SetBool("IsStandUp", false);
        myAnimator.SetBool("bFireLoop", false);
        myAnimator.SetBool("bFireStat", false);
        myAnimator.SetBool("bReload", false);
        myAnimator.SetInteger("SlideDir", 2);
        myAnimator.SetBool("IsSwitchBunker", false);

        ApplyBunker(targetBunker);
        IsInBunker = true;

        this.gameObject.transform.position = targetBunker.GetCoverPosition();

        this.nowInRouteIndex = targetBunker.IndexInRoutMgr;
        

        this.gameObject.transform.eulerAngles = new Vector3(this.gameObject.transform.eulerAngles.x, targetBunker.PlayerYaw, this.gameObject.transform.eulerAngles.z);
        _preThrowGrenadeTime = -OfflineAiConfig.fThrowGrenadeInterval - 1;
        _preLaunchRocketTime = -OfflineAiConfig.fLaunchRocketInterval - 1;

        if (curBt != null)
        {
            FDebug.Log("激活行为树");
            RestartBehaviorTree(curBt);
            curBt.enabled = true;
            curBt.EnableBehavior();
        }
        if (isShowTransferEffect)
        {
            targetBunker.ShowTransferEffect();
        }
        // The occupant is set only after placement and the optional transfer effect.
        targetBunker.InBunkerPawn = myPawn;
    }

    void ChangeEulerAnglesX()
    {
        // Stores the pitch and zeroes it, so the body keeps only yaw and roll while the aim layer
        // shows the pitch.
        noweuleranleX = this.transform.eulerAngles.x;
        this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, transform.eulerAngles.z);
    }

    /// <summary>
    /// 获取瞄准的动画层索引
    /// </summary>
    /// <returns></returns>
    public int GetAimAnimLayerIndex()
    {
        // Free-move mode expects layer 4 named Aim; other modes expect layer 2 named TopHalf
        // Layer. It returns -1 when the animator is missing, has too few layers, or the name
        // differs.
        if (myAnimator == null)
        {
            return -1;
        }

        bool isFreeMoveMode = FGlobalMiscData.Instance.isFreeMoveMode;
        var layerIdx = (isFreeMoveMode) ? 4 : 2;

        if (MyAnimator.layerCount >= layerIdx + 1)
        {
            var layerName = MyAnimator.GetLayerName(layerIdx);
            if (string.Equals(layerName, (isFreeMoveMode) ? "Aim"  : "TopHalf Layer"))
            {
                return layerIdx;
            }
        }
        return -1;
    }
    /// <summary>
    /// 通过角度获取动画层权重
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    private float GetAimAnimLayerWeightByAngle(float angle)
    {
        // Euler pitch from 270 to 360 is the upward range and measures its distance from 360. For
        // example, 315 and 45 both give weight 0.5.
        if (angle >= 270 && angle <= 360)
        {
            return (360 - angle)/90f;
        }
        return angle/90f;
    }

    /// <summary>
    /// 设置动画层权重
    /// </summary>
    /// <param name="layerNum"></param>
    /// <param name="weight"></param>
    /// <returns></returns>
    public bool SetLayerWeight(int layerNum, float weight)
    {
        // A negative index, such as -1 for no aim layer, is refused without touching the animator.
        if (layerNum < 0 || MyAnimator.layerCount < layerNum)
        {
            return false;
        }
        MyAnimator.SetLayerWeight(layerNum, weight);
        return true;        
    }
    /// <summary>
    /// 获取动画层权重
    /// </summary>
    /// <param name="layerNum"></param>
    /// <param name="weight"></param>
    /// <returns></returns>
    private bool GetLayerWeight(int layerNum, out float weight)
    {
        if (layerNum < 0 || MyAnimator.layerCount < layerNum)
        {
            // On refusal, weight is -1 and the result is false.
            weight = -1.0f;
            return false;
        }
        weight = MyAnimator.GetLayerWeight(layerNum);
        return true;
    }
    /// <summary>
    /// 将瞄准角度同步到动画层上
    /// </summary>
    /// <param name="angle"></param>
    /// <param name="weight"></param>
    private void DoCharacterAnimationAming(float angle, float weight)
    {
        // Pitch in the 270 to 360 range, which is how Unity reports looking up, sets AinmUp; every
        // other pitch sets AinmDown.
        var isUp = angle >= 270 && angle <= 360;
        MyAnimator.SetBool("AinmUp", isUp);
        MyAnimator.SetBool("AinmDown", !isUp);
        SetLayerWeight(_aimAnimLayerIdx, weight);
    }

    public override Vector3 GetAimPositon()
    {
        // With a target pawn, the aim point is 0.3 below its head. Otherwise it is 10 units ahead
        // and 1 unit above this transform.
        Vector3 aimPos = Vector3.zero;
        if (CurAttackPawn != null)
        {
            aimPos = CurAttackPawn.GetHeadPostion();
            aimPos.y -= 0.3f;           //射线的高度取到敌人的躯干处
        }
        else
        {
            aimPos = transform.position + transform.forward*10;
            aimPos.y += 1;
        }
        return aimPos;
    }

    /// <summary>
    /// 同步玩家的状态
    /// </summary>
    /// <param name="playerState"></param>
    public void SyncPlayerState(CSMatchPlayerStatusData playerState, bool isReconnect)
    {
        // A pawn the server reports as anything but Died is revived locally at the destination
        // cover.
        if (playerState.chPlayerState != (Int32)PVPPlayerState.Died && myPawn.isDead)
        {
            FBunker targetBunker = FMatchMsgDispatcher.GetBunker(playerState.iDestCoverId);
            PlayerReborn(targetBunker, 0);
        }

        transform.position = Utility.ToNormalPos(playerState.stCurPosition);
        transform.rotation = Quaternion.LookRotation(Utility.ToNormalDir(playerState.stFaceDirection));
        myPawn.weaponManager.SwitchWeaponByResId(playerState.iWeaponResId, playerState.iWeaponSkinAvatarId);

        // Free-move mode keeps the reported position and turns toward the reported facing. Other
        // modes transport to the destination cover.
        if (FPVPManger.Instance.IsFreeMoveMode())
        {
            if (isReconnect)
            {
            }
            else
            {
                transform.position = Utility.ToNormalPos(playerState.stCurPosition);
            }
            SetPlayerRotation(Utility.ToNormalDir(playerState.stFaceDirection));
        }
        else
        {
            FBunker bunker = FMatchMsgDispatcher.GetBunker(playerState.iDestCoverId);
            // Without a destination cover, the method logs, keeps the reported position and
            // returns before the pose, SrcBunker and health are synced.
            if (bunker == null)
            {
                FDebug.LogError("Dstbunker is null bunkerId is " + playerState.iDestCoverId);

                transform.position = Utility.ToNormalPos(playerState.stCurPosition);

                ApplyBunker(bunker);

                return;
            }

            TransportToBunker(bunker, 0, false);
        }
        SrcBunker = FMatchMsgDispatcher.GetBunker(playerState.iSrcCoverId);
        // Crouch and Stand replay the pose, and Died kills the pawn locally. Reborn needs no
        // action because the revive above already ran.
        switch ((PVPPlayerState)playerState.chPlayerState)
        {
            case PVPPlayerState.Crouch:
                Crouch();
                break;
            case PVPPlayerState.Stand:
                StandUp();
                break;
            case PVPPlayerState.Reborn:
                //不需要明确服务器通知,死了,服务器的行为会导致客户端自己动.
                break;
            case PVPPlayerState.Died:
                myPawn.Died(DamageType.DAMAGETYPE_BULLET);
                break;
        }
        // Health is copied from the server last, after any revive or death above.
        myPawn.Health = playerState.iCurHP;
    }
    /// <summary>
    /// 劫持player
    /// </summary>
    /// <param name="pawn"></param>
    /// <returns></returns>
    public override Int32 PossessPawn(FPawn pawn)
    {
        // Possessing the current pawn is refused with -1. Otherwise 0 is returned after the
        // controller takes the pawn's weapon manager. charactorId changes only for positive pawn
        // IDs.
        if (MyPawn == pawn)
        {
            FDebug.LogError("target pawn=" + pawn + ", myPawn=" + MyPawn + ", they are same, can't possess!");
            return -1;
        }
        FRefinablePawn tmpRefinablePawn = myPawn as FRefinablePawn;
        if (tmpRefinablePawn != null)
        {
            // The previous refinable pawn is kept in lastControlledPawn, and its current weapon
            // stops firing before the switch.
            lastControlledPawn = tmpRefinablePawn;
        }
        if (myWeaponManager.currentWeapon != null)
        {
            myWeaponManager.currentWeapon.StopFire(false);
        }
        myWeaponManager = pawn.weaponManager;
        myWeaponManager.SetWeaponPlayerOwned(this);
        pawn.controller = (this);
        if (pawn.GetID() > 0)
        {
            charactorId = pawn.GetID();
        }
        myPawn = pawn;
        return 0;
    }

    public override FBunker GetCurBunker()
    {
        // Logs when no bunker is held and returns CurBunker either way.
        FBunker curBunker = CurBunker;
        if (null == curBunker)
        {
            FDebug.LogForDebug("charId=" + myPawn.GetID() + ", CurBunker is null! curAttackingBunker=" + curAttackingBunker);
        }
        return CurBunker;
    }

    /// <summary>
    /// 设置掩体
    /// </summary>
    /// <param name="newBunker"></param>
    public override void SetCurBunker(FBunker newBunker)
    {
        // Setting the bunker performs a full transport without the transfer effect.
        this.TransportToBunker(newBunker, 0, false);
    }

    
    protected void FreeModeDoGravity()
    {
        // Active only in free-move mode and once the CharacterController exists.
        if (!FPlayerController.Instance.IsFreeMoveMode())
        {
            return;
        }
        if(this.charController == null)
        {
            return;
        }
        RaycastHit hitInfo;
        Vector3 posAbove = this.transform.position;
        posAbove.y += 100;
        Ray ray = new Ray(posAbove, Vector3.down);
        // Casts down from 100 above, up to 1000 units, against the floor mask. It only ever lowers
        // the AI: at y 5, a floor at 3 moves it to 3, while a floor at 6 leaves it at 5.
        if (Physics.Raycast(ray, out hitInfo, 1000, FPlayerController.Instance.FloorLayerMask))
        {
            if (this.transform.position.y > hitInfo.point.y)
                this.transform.position = new Vector3(this.transform.position.x, hitInfo.point.y, this.transform.position.z);
        }
    }
}
