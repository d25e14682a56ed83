/*
 * Reports a level match's client actions to the server as CSMatchReq packets, each handed to
 * FEndGameReport.Instance.PushToBattlePkg. Shot reporting has two entry points, AddShotData for a
 * single ray and ProcessShotData for a batched ShootData request; both add to the ShotStatistics
 * tallies and split damaging hits into body-hit packets (_shootDataReq) and head-shot packets
 * (_headShootDataReq), which are created on first use and then reused. SendShotDataCount sends the
 * accumulated tallies and zeroes them. The other Send methods build a request with GetCSMatchReq
 * and pass it to HandleMessage. HandleMessage drops operations missing from levelFilter, stamps
 * the time and character id, and diverts ShootData to ProcessShotData.
 */
using UnityEngine;
using protocol;
using System;
using tsf4g_tdr_csharp;

/// <summary>
/// Update is overridden with an empty body and does not call base.Update, so none of the base
/// class's per-frame logic runs for this sender.
/// </summary>
public class FLevelActionSender : FControllerActionSender
{
    //数据包填充和发送逻辑
    private CSMatchReq _shootDataReq;
    /// <summary>
    /// Reused head-shot request, created on first use by AddShotData or ProcessShotData, whichever
    /// runs first; one head-shot packet is pushed per head hit.
    /// </summary>
    private CSMatchReq _headShootDataReq;

    /// <summary>
    /// Running tallies since the last SendShotDataCount, which sends them and then zeroes them.
    /// </summary>
    private ShotStatistics shotCount = new ShotStatistics();

    /// <summary>
    /// Operation codes that HandleMessage lets through; any request whose chOperation is not in
    /// this array is silently dropped.
    /// </summary>
    private sbyte[] levelFilter = new sbyte[] { 51, 8, 33, 53, 18, 11, 10, 12, 13, 14, 15, 41, 42, 31, 75, 36, 126, 57 };

    public FLevelActionSender()
    {
    }

    protected override void Start()
    {
        base.Start();
        // Assigned after base.Start() so this 0.5 second value is the one left in place even if
        // the base start-up also sets it.
        SendShotDataInterval = 0.5f;
    }

    protected override void Update()
    {
    }

    protected override uint GetCurTime()
    {
        // Milliseconds since the game started, truncated; for example, Time.time 12.3456 gives
        // 12345.
        return (uint)(Time.time * 1000f);
    }

    public override void AddShotData(Vector3 cameraPos, Vector3 cameraDir, Vector3 hitPos, Vector3 unitPos, Vector3 pawnHeadPos, ushort targetId, int finalDamage,
        PawnBodyType hitPart,bool isCritical, bool isDead, bool isPentrate, int mutiRaycastIndex, FWeapon weapon, bool isPawnDiedBeforeDmg,int curAmmoInCharge, float inaccuracy, int shotsFired)
    {
        // Extra rays of a multi-ray shot, as judged by IsShotGunNonFirstCast, are dropped before
        // anything is counted when they did no damage.
        if(IsShotGunNonFirstCast(mutiRaycastIndex) && finalDamage == 0)
        {
            return;
        }
        // A shot is counted only for a ray that neither pierces nor is an extra ray, so one
        // multi-ray blast or one bullet passing through several targets adds a single shot.
        if (!isPentrate && !IsShotGunNonFirstCast(mutiRaycastIndex))
        {
            shotCount.shotCount++;
            if (controller.MyWeaponManager != null && controller.MyWeaponManager.currentWeapon != null)
            {
                InceaseWeaponShootCount(shotCount, controller.MyWeaponManager.currentWeapon.weaponResId);
            }
        }

        // A piercing continuation that hit no target and did no damage has nothing to report,
        // though it has already been through the shot-count check above.
        if (isPentrate && finalDamage == 0 && targetId == 0)
        {
            return;
        }

        // Both requests are built lazily; construct selects the payload that matches chOperation,
        // so stShotDataReq_Anti and stHeadShoot are only usable after it runs.
        if (_shootDataReq == null)
        {
			_shootDataReq = new CSMatchReq();
			_shootDataReq.stMatchCommon.dwCurTime = GetCurTime();
			_shootDataReq.stMatchCommon.wCharacterId = controller.MyPawn.GetID();
			_shootDataReq.chOperation = (sbyte)MatchOpType.MatchOp_ShootData_Anti;
            _shootDataReq.stMatchDataReq.construct(_shootDataReq.chOperation);
        }
        if (_headShootDataReq == null)
        {
			_headShootDataReq = new CSMatchReq();
            _headShootDataReq.stMatchCommon.dwCurTime = GetCurTime();
            _headShootDataReq.stMatchCommon.wCharacterId = controller.MyPawn.GetID();
            _headShootDataReq.chOperation = (sbyte)MatchOpType.MatchOp_HeadShootData;
            _headShootDataReq.stMatchDataReq.construct(_headShootDataReq.chOperation);
        }
        // Hits, damage and crits are tallied only when a target was struck for positive damage;
        // misses still count toward shotCount above.
        if (targetId > 0 && finalDamage > 0)
        {
            shotCount.hitCount++;
            shotCount.damageCount += finalDamage;

            if (isCritical)
            {
                shotCount.critCount++;
            }
        }
        
        // Non-head hits go out as compact anti packets with a distance only; head hits carry full
        // source, direction, hit and head positions.
        if (hitPart != PawnBodyType.BodyType_Head)
        {
            if (targetId > 0 && finalDamage > 0)
            {
                CSMatchShotDataReq_Anti addData = _shootDataReq.stMatchDataReq.stShotDataReq_Anti;
                // Resetting to 0 makes each non-head hit a packet of exactly one shot in slot 0.
                addData.iShotCount = 0;
                _shootDataReq.stMatchCommon.wCharacterId = controller.MyPawn.GetID();
                _shootDataReq.stMatchCommon.dwCurTime = GetCurTime();

                addData.iWeaponResId = weapon.weaponResId;
                // The ammo count is clamped to a byte; for example, 300 is sent as 255.
                if (curAmmoInCharge > 255)
                    addData.bCurAmmoInCharge = 255;
                else
                    addData.bCurAmmoInCharge = (byte)curAmmoInCharge;

                addData.astShotList[addData.iShotCount].wTargetId = targetId;
                addData.astShotList[addData.iShotCount].fHitDist = Vector3.Distance(cameraPos, hitPos);
                addData.astShotList[addData.iShotCount].iFinalDamage = finalDamage;
                addData.astShotList[addData.iShotCount].chHitBodyType = (sbyte)hitPart;
                // MakeMask packs the flags; mutiRaycastIndex == 0 marks the first ray of the shot.
                addData.astShotList[addData.iShotCount].bMask = MakeMask(isCritical, isDead,isPentrate, mutiRaycastIndex == 0, isPawnDiedBeforeDmg);
                addData.astShotList[addData.iShotCount].bMutiRaycastIndex = (byte)mutiRaycastIndex;
                addData.iShotCount++;

                // The same shared request object is pushed on every hit, with its fields
                // overwritten by the next hit.
                FEndGameReport.Instance.PushToBattlePkg((ushort)MsgID.MsgID_Match_Request, _shootDataReq);
                //防止Unhit包未发送导致iShotCount大于0
                addData.iShotCount = 0;
            }
        }
        else
        {
            if (targetId > 0 && finalDamage > 0)
            {
                // Only hits with a target and positive damage reach this point; each one fills the
                // shared head-shot payload and pushes it at once.
                CSMatchHeadShootReq addData = _headShootDataReq.stMatchDataReq.stHeadShoot;
                _headShootDataReq.stMatchCommon.wCharacterId = controller.MyPawn.GetID();
                _headShootDataReq.stMatchCommon.dwCurTime = GetCurTime();

                addData.stSourcePos = Utility.ToProtoPos(cameraPos);
                // The direction is normalised before conversion, so the camera vector's length has
                // no effect on what is sent.
                addData.stSourceDir = Utility.ToProtoDir(cameraDir.normalized);
                addData.stHitPos = Utility.ToProtoPos(hitPos);
                addData.stTargetPos = Utility.ToProtoPos(pawnHeadPos);

                addData.iFinalDamage = finalDamage;
                addData.bMask = MakeMask(isCritical, isDead,isPentrate, mutiRaycastIndex == 0, isPawnDiedBeforeDmg);
                addData.wTargetId = targetId;
                addData.iWeaponResId = weapon.weaponResId;
                addData.bMutiRaycastIndex = (byte)mutiRaycastIndex; 

                if (curAmmoInCharge > 255)
                    addData.bCurAmmoInCharge = 255;
                else
                    addData.bCurAmmoInCharge = (byte)curAmmoInCharge;

                FEndGameReport.Instance.PushToBattlePkg((ushort)MsgID.MsgID_Match_Request, _headShootDataReq);
            }
        }
    }

    //Send函数
    protected override void HandleMessage(MsgID msgId, CSMatchReq reqData, FPawn ownerPawn = null)
    {
        // The filter check runs before anything else, so a filtered request is neither
        // time-stamped nor sent.
        if (Array.IndexOf<sbyte>(levelFilter, reqData.chOperation) == -1)
        {
            return;
        }

        // Overwrites any time the request already carried; ProcessShotData reuses this stamped
        // value for every packet it emits.
        reqData.stMatchCommon.dwCurTime = GetCurTime();

        // Character id priority is an explicit owner pawn, then the driven vehicle, then the
        // controller's own pawn.
        if(ownerPawn != null)
        {
            reqData.stMatchCommon.wCharacterId = ownerPawn.GetID();
        }
        else if(controller.DrivenVehicle != null)
        {
            reqData.stMatchCommon.wCharacterId = controller.DrivenVehicle.GetID();
        }
        else
        {
            reqData.stMatchCommon.wCharacterId = controller.MyPawn.GetID();
        }

        // A raw ShootData request is never pushed as it is; ProcessShotData re-expresses it as
        // anti and head-shot packets.
        if (reqData.chOperation == (sbyte)MatchOpType.MatchOp_ShootData)
        {
            ProcessShotData(reqData.stMatchDataReq.stShotDataReq, reqData.stMatchCommon.dwCurTime);
            return;
        }

        FEndGameReport.Instance.PushToBattlePkg((ushort)msgId, reqData);
    }

    /// <summary>
    /// Converts both protocol vectors back to world positions before measuring, so the result is in
    /// the same units as the Vector3.Distance call in AddShotData.
    /// </summary>
    float GetDistance(CSVector3s p1, CSVector3s p2)
    {
        Vector3 p1Pos = Utility.ToNormalPos(p1);
        Vector3 p2Pos = Utility.ToNormalPos(p2);
        return Vector3.Distance(p1Pos, p2Pos);
    }

    /// <summary>
    /// Packs the batch's non-head hits into one anti packet, but flushes that packet before each
    /// head shot so the server receives hits in order; for example, body, body, head, body yields
    /// anti(2 shots), head, anti(1 shot).
    /// </summary>
    void ProcessShotData(CSMatchShotDataReq source, uint time)
    {
        if (_shootDataReq == null)
        {
            _shootDataReq = new CSMatchReq();
            // Computed the same way as GetCurTime; the packets are re-stamped with the time
            // argument before sending anyway.
            _shootDataReq.stMatchCommon.dwCurTime = (uint)(1000f * Time.time);
            _shootDataReq.stMatchCommon.wCharacterId = controller.MyPawn.GetID();
            _shootDataReq.chOperation = (sbyte)MatchOpType.MatchOp_ShootData_Anti;
            _shootDataReq.stMatchDataReq.construct(_shootDataReq.chOperation);
        }

        if (_headShootDataReq == null)
        {
            _headShootDataReq = new CSMatchReq();
            _headShootDataReq.stMatchCommon.dwCurTime = (uint)(1000f * Time.time);
            _headShootDataReq.stMatchCommon.wCharacterId = controller.MyPawn.GetID();
            _headShootDataReq.chOperation = (sbyte)MatchOpType.MatchOp_HeadShootData;
            _headShootDataReq.stMatchDataReq.construct(_headShootDataReq.chOperation);
        }

        CSMatchShotDataReq_Anti addData = _shootDataReq.stMatchDataReq.stShotDataReq_Anti;
        // Starts the batch empty, even if a previous caller left shots in the shared payload.
        addData.iShotCount = 0;

        for (int i = 0; i < source.iShotCount; i++)
        {
            CSMatchShootData shot = source.astShotList[i];
            // A shot is counted only when the piercing bit is clear in the mask and the ray index
            // is 0 or less, matching the first-ray rule in AddShotData.
            if (!IsPentrate(shot.bMask) && shot.bMutiRaycastIndex <= 0)
            {
                shotCount.shotCount++;
                if (controller.MyWeaponManager != null && controller.MyWeaponManager.currentWeapon != null)
                {
                    InceaseWeaponShootCount(shotCount, controller.MyWeaponManager.currentWeapon.weaponResId);
                }
            }

            if (shot.wCharacterId > 0 && shot.iFinalDamage > 0)
            {
                shotCount.hitCount++;
                shotCount.damageCount += shot.iFinalDamage;
                if (IsCrit(shot.bMask))
                {
                    shotCount.critCount++;
                }
            }
               
            if (source.astShotList[i].chHitBodyType != (sbyte)PawnBodyType.BodyType_Head)
            {
                if (shot.wCharacterId > 0 && shot.iFinalDamage > 0)
                {
                    addData.astShotList[addData.iShotCount].wTargetId = shot.wCharacterId;
                    // The distance runs from the shot's source position to its hit position, both
                    // taken from the incoming data.
                    addData.astShotList[addData.iShotCount].fHitDist = GetDistance(shot.stHitPos, shot.stSourcePos);
                    addData.astShotList[addData.iShotCount].iFinalDamage = shot.iFinalDamage;
                    addData.astShotList[addData.iShotCount].chHitBodyType = shot.chHitBodyType;
                    addData.astShotList[addData.iShotCount].bMask = shot.bMask;
                    addData.iShotCount++;
                }
            }
            else //headshot
            {
                if (shot.wCharacterId > 0 && shot.iFinalDamage > 0)
                {
                    // Pending body hits are flushed first so they precede this head shot.
                    if(addData.iShotCount > 0)
                    {
                        _shootDataReq.stMatchCommon.dwCurTime = time;
                        FEndGameReport.Instance.PushToBattlePkg((ushort)MsgID.MsgID_Match_Request, _shootDataReq);

                        addData.iShotCount = 0;
                    }

                    // The head-shot packet copies the positions already carried by the incoming
                    // shot, without reconverting them.
                    CSMatchHeadShootReq addHeadData = _headShootDataReq.stMatchDataReq.stHeadShoot;
                    addHeadData.stSourcePos = shot.stSourcePos;
                    addHeadData.stSourceDir = shot.stSourceDir;
                    addHeadData.stTargetPos = shot.stTargetPos;
                    addHeadData.stHitPos = shot.stHitPos;
                    addHeadData.iFinalDamage = shot.iFinalDamage;
                    addHeadData.bMask = shot.bMask;
                    addHeadData.wTargetId = shot.wCharacterId;

                    _headShootDataReq.stMatchCommon.dwCurTime = time;
                    FEndGameReport.Instance.PushToBattlePkg((ushort)MsgID.MsgID_Match_Request, _headShootDataReq);
                }
            }
        }

        // Sends any body hits left after the last head shot; when nothing is pending, nothing is
        // pushed.
        if (addData.iShotCount > 0)
        {
            _shootDataReq.stMatchCommon.dwCurTime = time;
            FEndGameReport.Instance.PushToBattlePkg((ushort)MsgID.MsgID_Match_Request, _shootDataReq);

            addData.iShotCount = 0;
        }
    }

    public override void SendShotDataCount()
    {
        if (shotCount != null)
        {
            // A fresh request is built on each call, unlike the reused shot packets.
            CSMatchReq req = new CSMatchReq();
            req.stMatchCommon.dwCurTime = GetCurTime();
            req.stMatchCommon.wCharacterId = controller.MyPawn.GetID();
            req.chOperation = (sbyte)MatchOpType.MatchOp_Shot_Data_Count;
            req.stMatchDataReq.construct(req.chOperation);

            CSMatchShotDataCountReq data = req.stMatchDataReq.stMatchShotDataCountReq;
            data.iShotCount = shotCount.shotCount;
            data.iHitCount = shotCount.hitCount;
            data.iCritCount = shotCount.critCount;
            data.iSumDamage = shotCount.damageCount;

            // Copies per-weapon stats up to the shorter of the two arrays, so surplus entries on
            // either side are ignored.
            for (int i = 0; i < shotCount.weaponShootStatList.Length && i < data.astWeaponShootStat.Length; i++)
            {
                data.astWeaponShootStat[i].iWeaponResId = shotCount.weaponShootStatList[i].iWeaponResId;
                data.astWeaponShootStat[i].iShootCount = shotCount.weaponShootStatList[i].iShootCount;
            }

            FEndGameReport.Instance.PushToBattlePkg((ushort)MsgID.MsgID_Match_Request, req);

            // The tallies are zeroed after the push, so each report covers only the shots since
            // the previous one.
            shotCount.critCount = 0;
            shotCount.damageCount = 0;
            shotCount.hitCount = 0;
            shotCount.shotCount = 0;
            // Freeing every slot (id 0) lets InceaseWeaponShootCount reuse them for whichever
            // weapons fire next.
            for (int i = 0; i < shotCount.weaponShootStatList.Length; i++)
            {
                shotCount.weaponShootStatList[i].iWeaponResId = 0;
                shotCount.weaponShootStatList[i].iShootCount = 0;
            }
        }
    }

    /// <summary>
    /// True when the crit bit is set in a shot's mask byte.
    /// </summary>
    bool IsCrit(byte mask)
    {
        if ((mask & (byte)WeaponMask.WEAPONMASK_IS_CRIT) != 0)
        {
            return true;
        }
        return false;
    }
    #region BuffAction
    /// <summary>
    /// True when the pierce-through bit is set; ProcessShotData uses it to avoid counting
    /// continuations as new shots.
    /// </summary>
    bool IsPentrate(byte mask)
    {
        if ((mask & (byte)WeaponMask.WEAPONMASK_PIERCE_THROUGH) != 0)
        {
            return true;
        }
        return false;
    }

	public override void SendAddBuffReq(ushort targetId, int buffResId, int value, BuffSrcType buffSrcType, int buffSrcId)
    {
        // A buff resource id of 0 or below sends nothing.
        if (buffResId <= 0)
            return;

        CSMatchReq csAddBuffReq = GetCSMatchReq(MatchOpType.MatchOp_Buff_Add);
        CSMatchAddBuffReq data = csAddBuffReq.stMatchDataReq.stAddBuffReq;
        data.iBuffResId = buffResId;
        data.wTargetId = targetId;
        data.iDeltaValue = value;
        data.chSrcType = (sbyte)buffSrcType;
        data.iSrcId = buffSrcId;
        
        // Goes through HandleMessage, so it is sent only if the operation passes the levelFilter
        // check.
        HandleMessage(MsgID.MsgID_Match_Request, csAddBuffReq);
    }

	public override void SendRemoveBuffReq(ushort targetId, int buffResId)
    {
        if (buffResId <= 0)
            return;

        CSMatchReq csAddBuffReq = GetCSMatchReq(MatchOpType.MatchOp_Buff_Remove);
        CSMatchRemoveBuffReq data = csAddBuffReq.stMatchDataReq.stRemoveBuffReq;
        data.iBuffResId = buffResId;
        data.wTargetId = targetId;

        HandleMessage(MsgID.MsgID_Match_Request, csAddBuffReq);
    }
    #endregion

    #region EndGame Report

    public override void SendRebornReq(int coverId)
    {
        CSMatchReq csRebornReq = GetCSMatchReq(MatchOpType.MatchOp_Reborn);
        CSMatchRebornReq data = csRebornReq.stMatchDataReq.stRebornReq;
        // Only the cover id is filled here; HandleMessage adds the time and the character id.
        data.iCoverID = coverId;

        HandleMessage(MsgID.MsgID_Match_Request, csRebornReq);
    }

    public override void SendSuicide(int damage, int reason)      //damage is for send report
    {
        CSMatchReq csMatchReq = GetCSMatchReq(MatchOpType.MatchOp_Suicide);
        CSMatchSuicideReq data = csMatchReq.stMatchDataReq.stSuicideReq;
        // The damage and the reason go out unchanged; HandleMessage adds the time and the
        // character id.
        data.iDamage = damage;
        data.iReason = reason;
        HandleMessage(MsgID.MsgID_Match_Request, csMatchReq);
    }

    public void InceaseWeaponShootCount(ShotStatistics weaponShotStat, int weaponResId)
    {
        // Resource ids below 1000 are rejected with a warning and leave the per-weapon stats
        // untouched.
        if(weaponResId < 1000)
        {
            FDebug.LogWarning("InceaseWeaponShootCount failed, invalid WeaponResId=" + weaponResId);
            return;
        }

        bool bHaveBeenAdded = false;
        // The first pass looks for an existing slot for this weapon and increments it.
        for (int i = 0; i < weaponShotStat.weaponShootStatList.Length; i++)
        {
            if (weaponShotStat.weaponShootStatList[i].iWeaponResId == weaponResId)
            {
                weaponShotStat.weaponShootStatList[i].iShootCount++;
                bHaveBeenAdded = true;
                break;
            }
        }

        if (!bHaveBeenAdded)
        {
            // The second pass claims the first free slot (id 0); if every slot holds another
            // weapon, the shot goes unrecorded per weapon but still counts in shotCount.
            for (int i = 0; i < weaponShotStat.weaponShootStatList.Length; i++)
            {
                if (weaponShotStat.weaponShootStatList[i].iWeaponResId == 0)
                {
                    weaponShotStat.weaponShootStatList[i].iWeaponResId = weaponResId;
                    weaponShotStat.weaponShootStatList[i].iShootCount++;
                    break;
                }
            }
        }
    }

    public override void SendPawnBorn(FPawn pawn)
    {
        // Only this pawn's id is set here; HandleMessage still overwrites the request's character
        // id with the controller's pawn or vehicle.
        CSMatchReq req = GetCSMatchReq(MatchOpType.MatchOp_PawnBorn);
        CSMatchPawnBornReq data = req.stMatchDataReq.stPawnBornReq;
        data.wPawnId = pawn.GetID();
        data.iPawnType = (int)pawn.pawnCat;

        // Mercenaries send their resource id, instance GID and friend flag; a failed cast logs an
        // error and leaves those fields as the request had them.
        if (data.iPawnType == (int)EPawnCategory.PC_Lansquenet)
        {
            FLansquenetPawn robot = (pawn as FLansquenetPawn);
            if (robot != null)
            {
                data.iResID = robot.lansquenetResId;
                data.iInstGID = robot.lansquenetGID;
                if (robot.IsFriend)
                    data.chIsFriend = 1;
                else
                    data.chIsFriend = 0;
            }
            else
            {
                FDebug.LogError("SendPawnBorn failed! pawn is not FLansquenetPawn, pawn=" + pawn);
            }
        }
        else if (data.iPawnType == (int)EPawnCategory.PC_Char)
        {
            FPlayerPawn round = (pawn as FPlayerPawn);
            if (round != null)
            {
                data.iResID = round.npcResId;
                data.iInstGID = round.roleGID;
            }
            else
            {
                FDebug.LogError("SendPawnBorn failed! pawn is not FPlayerPawn, pawn=" + pawn);
            }
        }
        else if (data.iPawnType == (int)EPawnCategory.PC_Vehicle)
        {
            FPlayerVehicle round = (pawn as FPlayerVehicle);
            if (round != null)
            {
                data.iResID = round.npcResId;
                data.iInstGID = round.roleGID;
            }
            else
            {
                FDebug.LogError("SendPawnBorn failed! pawn is not FPlayerVehicle, pawn=" + pawn);
            }
        }
        else if (data.iPawnType == (int)EPawnCategory.PC_TargetNPC)    //Target减少发送的数据
        {
            data.iResID = pawn.npcResId;
            data.iInstGID = 0;
        }
        else
        {
            data.iResID = pawn.npcResId;
            data.iInstGID = 0;     //全局ID为0
        }

        data.iLevel = pawn.level;
        data.iTeamNum = pawn.teamNum;
        // The current Health is sent as the pawn's starting hp.
        data.iHp = pawn.Health;  //初始化，不需经过计算

        HandleMessage(MsgID.MsgID_Match_Request, req);
    }

    public override void SendPawnDied(FPawn pawn)
    {
        // A null pawn is logged and nothing is sent.
        if (pawn == null)
        {
            FFileLogger.LogError("SendPawnDied failed, pawn is null!");
            return;
        }

        CSMatchReq req = GetCSMatchReq(MatchOpType.MatchOp_PawnDied);
        CSMatchPawnDiedReq data = req.stMatchDataReq.stPawnDiedReq;
        data.wPawnId = pawn.GetID();
        // GetResId applies the same per-category rules as SendPawnBorn.
        data.iResID = GetResId(pawn);

        data.iMaxHp = pawn.maxHealth;

        if (pawn.weaponManager != null && pawn.weaponManager.currentWeapon != null)
        {
            data.iWeaponResId = pawn.weaponManager.currentWeapon.weaponResId;
        }
        else
        {
            data.iWeaponResId = 0;
        }

        data.iDefence = (int)pawn.armorValue;
        if (pawn.controller != null)
        {
            // Move speed is scaled to thousandths and truncated; for example, 3.5 becomes 3500.
            // The AI update time is likewise sent in milliseconds.
            data.iMaxMoveSpeed = (int)(pawn.controller.GetMoveSpeed() * 1000);
            FAIController aiController = pawn.controller as FAIController;
            if (aiController != null)
            {
                data.dwLastAIUpdateTime = (uint)(aiController.lastBTUpdateTime * 1000);
            }
        }
        else
        {
            // Without a controller, moveSpeed is cast as it is and the AI update time is 0.
            data.iMaxMoveSpeed = (int)(pawn.moveSpeed);
            data.dwLastAIUpdateTime = 0;
        }

        HandleMessage(MsgID.MsgID_Match_Request, req);
    }

    public override void SendPawnNextPhase(FPawn pawn)
    {
        if (pawn == null)
        {
            FFileLogger.LogError("SendPawnDied failed, pawn is null!");
            return;
        }

        // A phase change is reported as a Transform operation carrying the pawn id and resource
        // id.
        CSMatchReq req = GetCSMatchReq(MatchOpType.MatchOp_Transform);
        CSMatchTransformReq data = req.stMatchDataReq.stTransformReq;
        data.wPawnId = pawn.GetID();
        data.iResID = GetResId(pawn);

        HandleMessage(MsgID.MsgID_Match_Request, req);
    }

    /// <summary>
    /// Picks the resource id by pawn category; a failed cast logs an error and returns 0.
    /// </summary>
    private int GetResId(FPawn pawn)
    {
        int iResId = 0;
        if (pawn.pawnCat == EPawnCategory.PC_Lansquenet)
        {
            FLansquenetPawn robot = (pawn as FLansquenetPawn);
            if (robot != null)
            {
                iResId = robot.lansquenetResId;
            }
            else
            {
                FDebug.LogError("SendPawnBorn failed! pawn is not FLansquenetPawn, pawn=" + pawn);
            }
        }
        else if (pawn.pawnCat == EPawnCategory.PC_Char)
        {
            FPlayerPawn round = (pawn as FPlayerPawn);
            if (round != null)
            {
                iResId = round.npcResId;
            }
            else
            {
                FDebug.LogError("SendPawnBorn failed! pawn is not FPlayerPawn, pawn=" + pawn);
            }
        }
        else if (pawn.pawnCat == EPawnCategory.PC_Vehicle)
        {
            FPlayerVehicle round = (pawn as FPlayerVehicle);
            if (round != null)
            {
                iResId = round.npcResId;
            }
            else
            {
                FDebug.LogError("SendPawnBorn failed! pawn is not FPlayerVehicle, pawn=" + pawn);
            }
        }
        else if (pawn.pawnCat == EPawnCategory.PC_TargetNPC)    //Target减少发送的数据
        {
            iResId = pawn.npcResId;
        }
        else
        {
            iResId = pawn.npcResId;
        }

        return iResId;
    }

    /// <summary>
    /// Skill start and end send nothing from this sender.
    /// </summary>
    public override void SendUseSkillStart(int skillId, Vector3 destPoint)
    {
    }

    public override void SendUseSkillEnd(int skillId)
    {
    }

    public override void SendWaveBotsInfoReq(int allAliveBotCount, int currentWaveIndex, int realSpawnCount)
    {
        // The wave's alive, index and spawn counts go out unchanged, subject to the levelFilter
        // check.
        CSMatchReq req = GetCSMatchReq(MatchOpType.MatchOp_WaveBotsInfoReq);
        CSMatchWaveBotsInfoReq data = req.stMatchDataReq.stWaveBotsInfoReq;
        data.iAllAliveBotCount = allAliveBotCount;
        data.iCurrentWaveIndex = currentWaveIndex;
        data.iRealSpawnBotCount = realSpawnCount;

        HandleMessage(MsgID.MsgID_Match_Request, req);
    }

    #endregion
}
