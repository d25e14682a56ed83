/*
 * Replays spectated match data after a fixed delay. The network manager fills the battle and
 * camera queues and sets tickDelta, lockTime and the heartbeat limit. Once RealStart sets IsStart,
 * Update waits out lockTime and then, each frame, applies every queued battle entry and camera
 * keyframe whose time is not later than GetNowTickTime, the client tick shifted onto the delayed
 * server clock. Battle entries for the local character go straight to FPlayerController through
 * PlayerBattleDeal, and all others go to FMatchMsgDispatcher. A replayed heartbeat resets the
 * timeout; without one for maxheartTime seconds, a quit pop-up appears and replay stops.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 观战模式到PVP模式的两个玩法 : 1 自由观战 根据人物走动摄像头跟随走动 2 锁定视角跟随玩家
/// </summary>
public class ObleRoLookSimulateMgr : MonoBehaviour {

   /// <summary>
   /// ObleRoLookNetMgr fills this queue in arrival order, and Update consumes it only from the
   /// front. A later-timed entry at the front therefore holds back due entries queued behind it.
   /// </summary>
   public Queue<protocol.CSInGameOnlookBattleData> battleDataquene = new Queue<protocol.CSInGameOnlookBattleData>();
   /// <summary>
   /// Each entry holds iDataCount camera keyframes. nowCameraIndex tracks progress inside the entry
   /// at the front.
   /// </summary>
   public Queue<protocol.CSMatchCameraChangeReq>  cameraDataquene   = new Queue<protocol.CSMatchCameraChangeReq>();

  /// <summary>
  /// Millisecond offset added to Environment.TickCount to form the replay clock. It is set from the
  /// change-target response and set again by every replayed heartbeat.
  /// </summary>
  public int tickDelta;
  /// <summary>
  /// Display delay in milliseconds: the server's delay in seconds times 1000.
  /// </summary>
  public int delytickCount;
  /// <summary>
  /// Index of the next unapplied keyframe in the front camera entry. It returns to 0 whenever that
  /// entry is dequeued.
  /// </summary>
  private int nowCameraIndex = 0 ;
  /// <summary>
  /// Must be assigned before a change-target response arrives. Rebuilding players, syncing state
  /// and widgets, and replaying every non-local entry all go through it.
  /// </summary>
  public FMatchMsgDispatcher msgdispatcher;

  public float delyPlayTime;//延时播放的间隔

  /// <summary>
  /// Seconds since the last heartbeat. It is counted only after lockTime has run out.
  /// </summary>
  public float nowheartTime;
  public float maxheartTime;

  /// <summary>
  /// Set by the heartbeat timeout and cleared only in Start, so once set, replay stays halted.
  /// </summary>
  private bool IsinLeave = false;
  /// <summary>
  /// Set by RealStart and reset in Start. Update does nothing while it is false.
  /// </summary>
  public bool IsStart = false;

  /// <summary>
  /// Seconds left before replay begins. Update does nothing else while this is zero or above.
  /// </summary>
  public float lockTime;


  public FPlayerController playercontroller{
    get{
      return FPlayerController.Instance;
    }
  }
	// Use this for initialization
	void Start () {
	  battleDataquene.Clear();
    cameraDataquene.Clear();
    IsinLeave = false;
    IsStart = false;
	}
	
	// Update is called once per frame
	void Update () {
    // A missing controller, an ended game, spectate mode being off, or replay not yet started each
    // skip the whole frame without changing any state.
    if(null == playercontroller || playercontroller.gameEnd)
      return;
    if(!FPVPManger.Instance.IsObMode())
      return;
    if(!IsStart)
      return;
    // With lockTime 3, roughly three seconds of frames only count down. Heartbeat time is not
    // accumulated in that period, so the timeout starts counting after the delay.
    if(lockTime >= 0)
    {
      lockTime -= Time.deltaTime;
      return ;
    }
    if(IsinLeave)
        return;
    nowheartTime += Time.deltaTime;
    // On timeout, message 700359 appears with a quit callback. IsinLeave halts all further replay
    // whether or not the user confirms.
    if(nowheartTime > maxheartTime)
    {
      IsinLeave = true ;
      FPopMsgMgr.Instance.Show(700359,POPMSG_TYPE.OK,null,new POPMSG_CALLBACK(QuitToFrontEnd));
      return;
    }
    // Example: with queued times 1000, 1020 and 1100 and a replay clock of 1050, the first two run
    // and the loop stops at 1100, which waits for a later frame. The clock is read again for every
    // entry.
    while (battleDataquene.Count > 0)
    {
      protocol.CSInGameOnlookBattleData battleData = battleDataquene.Peek();
      if(battleData.dwCurrTime > GetNowTickTime())
           break;
  
      ExecuteBattleData(battleDataquene.Dequeue());
   }

   // Several keyframes can apply in one frame, and the last one sets recordFace. Example: with
   // keyframes at 100, 200 and 300 and a clock of 250, indices 0 and 1 apply, nowCameraIndex stays
   // at 2 and the entry remains. Once 300 is due, the entry is dequeued and the index returns to
   // 0.
   while (cameraDataquene.Count > 0)
   {
     protocol.CSMatchCameraChangeReq cameradata = cameraDataquene.Peek();
     uint nowsimtime = GetNowTickTime();
     if(cameradata.astDataList[nowCameraIndex].dwChangeTime <= nowsimtime)
     {
         Vector3 newdir = Utility.ToNormalDir(cameradata.astDataList[nowCameraIndex].stLookface);
         Quaternion newqua = Quaternion.LookRotation(newdir);
    
         FPlayerController.Instance.CameraController.recordFace = newqua;

         nowCameraIndex++;
         if (nowCameraIndex >= cameradata.iDataCount)
         {
             cameraDataquene.Dequeue();
             nowCameraIndex = 0;
         }
     }
      else
      {
          break;
      }
   }
	}
  /// <summary>
  /// 真正开始播放
  /// </summary>
  public void RealStart(){

    // Movable colliders and every auto-move door are brought to their state for the current time
    // before IsStart allows Update to replay.
    SyncMoveableCollider();
    FAutoMoveDoor[] allObjs = UnityEngine.Object.FindObjectsOfType<FAutoMoveDoor>();
    if (allObjs != null)
    {
        for (int i = 0; i < allObjs.Length; i++)
        {
            var obj = allObjs[i];
            obj.UpdateStateByNowTime();
        }
    }
        IsStart = true;
  }
  /// <summary>
  /// 通过状态数据同步当前人物状态
  /// </summary>
  public static void SyncPlayerControllerState(protocol.CSMatchPlayerStatusData statedata , bool isForceStopSkill )
  {
    // Static, and writes only into FPlayerController.Instance. The status record overwrites
    // position, facing, weapon, cover, posture and health outright rather than blending toward
    // them.
    FPlayerController playerController = FPlayerController.Instance;
    if (playerController == null)
    {
        FFileLogger.LogError("SyncPlayerControllerState failed, playerController is null!");
        return;
    }
    
    Transform t = playerController.transform;
    // When the record is not dead but the pawn is, the pawn is first reborn at the record's
    // destination cover.
    if(statedata.chPlayerState != (byte)protocol.PVPPlayerState.PLAYER_STATE_DIED)
    {
        if (playerController.MyPawn.isDead)
        {
          FBunker dstBunker = FMatchMsgDispatcher.GetBunker(statedata.iDestCoverId);
          playerController.PlayerReborn(dstBunker , 0.0f);
        }
    }
    //直接采用服务器出来的数据覆盖,最简单同步方法
    t.position = Utility.ToNormalPos(statedata.stCurPosition);
    t.rotation = Quaternion.LookRotation(Utility.ToNormalDir(statedata.stFaceDirection));
    Vector3 newdir = Utility.ToNormalDir(statedata.stFaceDirection);
    Quaternion newqua = Quaternion.LookRotation(newdir);

    FPlayerController.Instance.CameraController.recordFace = newqua;
    // Skills are stopped only when the caller asks for it; SyncSimList passes false.
    if(isForceStopSkill)
        playerController.StopAllSkill(true);
    FPlayerController.Instance.MyWeaponManager.SwitchWeaponByResId(statedata.iWeaponResId,statedata.iWeaponSkinAvatarId);
    // In free-move mode the player is placed at the server position raised by 0.05 on y. In cover
    // mode the player is transported to the destination cover, the server position is written
    // again after the transport, and the cover state is forced.
    if(FPVPManger.Instance.IsFreeMoveMode())
    {
      Vector3 newpos = Utility.ToNormalPos(statedata.stCurPosition);
        newpos.y += 0.05f;
      t.position = newpos ;
      t.rotation = Quaternion.LookRotation(Utility.ToNormalDir(statedata.stFaceDirection));
    }
    else
    {
        FBunker dstBunker = FMatchMsgDispatcher.GetBunker(statedata.iDestCoverId);
        if (dstBunker == null)
        {
            FFileLogger.LogError("Dstbunker is null bunkerId is "+statedata.iDestCoverId);
        }
        else
        {
            playerController.TransportToBunker(dstBunker, 0.0f, false);
        }
        t.position = Utility.ToNormalPos(statedata.stCurPosition);
        playerController.ApplyBunker(dstBunker, false, true);//强制改变掩体信息
    }


    // All three cover slots come from the record, with the current and destination cover the same.
    playerController.SrcBunker = FMatchMsgDispatcher.GetBunker(statedata.iSrcCoverId);
    playerController.CurBunker = FMatchMsgDispatcher.GetBunker(statedata.iDestCoverId);
    playerController.DstBunker = playerController.CurBunker;

      // Only crouch, ready, moving and died change posture. Any other state leaves the posture as
      // it is.
      switch((protocol.PVPPlayerState)statedata.chPlayerState)
      {
          case protocol.PVPPlayerState.PLAYER_STATE_CROUCH:
              playerController.Crouch();
              break;

          case protocol.PVPPlayerState.PLAYER_STATE_READY:
              playerController.StandUp();
              break;

          case protocol.PVPPlayerState.PLAYER_STATE_MOVING:
              playerController.ObEnterMove();
              break;

          case protocol.PVPPlayerState.PLAYER_STATE_DIED:
              playerController.MyPawn.Died(DamageType.DAMAGETYPE_BULLET, true);
              break;
      }
    // Health comes last, after any rebirth or death above, with the maximum set before the current
    // value.
    playerController.MyPawn.maxHealth = statedata.iMaxHp;
    playerController.MyPawn.Health = statedata.iCurHP;
  }
  /// <summary>
  /// 根据状态数组同步人物信息
  /// </summary>
  public void SyncSimList(int num , protocol.CSMatchPlayerStatusData[] statusList , uint tickTime)
  {
    // num must not exceed the length of statusList. The record whose CharactorId matches the local
    // controller is written into FPlayerController, and every other record goes to the
    // dispatcher's simulated players.
    for (int i = 0; i < num; i++)
    {
        if (statusList[i].wCharactorId == FPlayerController.Instance.CharactorId)
        {
            SyncPlayerControllerState(statusList[i],false);
        }
        else
        {
                msgdispatcher.SyncSimulateState(statusList[i]);
        }
        if(statusList[i].chPlayerState == (byte)protocol.PVPPlayerState.PLAYER_STATE_MOVING && statusList[i].wCharactorId == FPlayerController.Instance.CharactorId)
            continue;

    }
  }
  /// <summary>
  /// 同步所有的物品
  /// </summary>
  public void SyncAllWdigetInfo(int iSpawnedWidgetCount, protocol.CSMatchSpawnPickupNotify[] astSpawnedWidgetList,
      int iDestroyedStaticWidgetCount, protocol.CSMatchDestroyWidgetNotify[] astDestroyedStaticWidgetList)
  {
     // A new, empty CSMatchCommon is passed to the dispatcher's widget sync along with both widget
     // lists.
     protocol.CSMatchCommon mycommon = new protocol.CSMatchCommon();
     msgdispatcher.SyncAllWidgtInfo(mycommon,iSpawnedWidgetCount, astSpawnedWidgetList, iDestroyedStaticWidgetCount, astDestroyedStaticWidgetList);    
  }
  public uint GetNowTickTime()
  {
       // Replay clock. For example, client tick 40000 plus tickDelta 57000 gives 97000. The result
       // is read as uint so it compares directly with dwCurrTime and dwChangeTime.
       return (uint)(tickDelta + Environment.TickCount);
  }
  /// <summary>
  /// 根据时间执行数据
  /// </summary>
  public void ExecuteBattleData(protocol.CSInGameOnlookBattleData battleData)
  {
    // Notify entries always go to the dispatcher. Request entries go to PlayerBattleDeal for the
    // local character and to the dispatcher for anyone else.
    if(battleData == null )
    {
      FDebug.LogError("CSInGameOnlookBattleData is null");
      return;
    }
    if (battleData.chOperation == (byte)protocol.MatchOpType.MATCH_OP_ONLOOK_NOTIFY)
    {
        protocol.CSInGameOnlookNotify notifyRsp = battleData.stInGameOnlookBattleMsg.stInGameOnlookNotify;
        if (notifyRsp == null)
        {
            FDebug.LogError("CSInGameOnlookNotify is null");
            return;
        }
        msgdispatcher.ObMsgnotifyDeal((protocol.MatchOpType)notifyRsp.chOperation, notifyRsp.stInGameOnlookPkgNotify, battleData.wCharactorId);
    }

    if (battleData.chOperation == (byte)protocol.MatchOpType.MATCH_OP_ONLOOK_REQ)
    {
        protocol.CSInGameOnlookReq reqRsp = battleData.stInGameOnlookBattleMsg.stInGameOnlookReq;
        if (reqRsp == null)
        {
            FDebug.LogError("CSInGameOnlookReq is null");
            return;
        }
        // For the local character only the local handlers run; the dispatcher never sees these
        // requests.
        if(battleData.wCharactorId == playercontroller.CharactorId)
        {
            PlayerBattleDeal(reqRsp);
            return;
        }
        msgdispatcher.ObMsgReqDeal((protocol.MatchOpType)reqRsp.chOperation, reqRsp.stInGameOnlookPkgReq, battleData.wCharactorId);
    }
  }
    /// <summary>
    /// 主角战斗过程同步，采用直接同步数据
    /// </summary>
  public void PlayerBattleDeal(protocol.CSInGameOnlookReq reqdata)
  {
     // Only ops with a case here have any effect. Several cases lead to empty handlers, and any
     // other op falls to default, so all of those are ignored.
     protocol.CSInGameOnlookPkgReq stat = reqdata.stInGameOnlookPkgReq;
     switch((protocol.MatchOpType)reqdata.chOperation)
     {
        case protocol.MatchOpType.MATCH_OP_SHOOT_SIMPLE_REQ:
             DealOneSimpleShootData(stat.stOneShootDataReq);
             break;

        case protocol.MatchOpType.MATCH_OP_FACE_DIRECTION_REQ:
             FaceDirection(stat.stFaceDirectionReq);
             break;
		case protocol.MatchOpType.MATCH_OP_LEAVE_REQ:
             LeaveMatch(stat.stLeaveMatchReq);
             break;
     
		case protocol.MatchOpType.MATCH_OP_STOP_FIRE_REQ:
             StopFire(stat.stStopFireReq);
             break;
		case protocol.MatchOpType.MATCH_OP_RELOAD_WEAPON_REQ:
             ReloadWeapon(stat.stReloadWeaponReq);
             break;
		case protocol.MatchOpType.MATCH_OP_SWITCH_WEAPON_REQ:
             SwitchWeapon(stat.stSwitchWeaponReq);
             break;
		case protocol.MatchOpType.MATCH_OP_STAND_UP_REQ:
             StandUp(stat.stStandUpReq);
             break;
		case protocol.MatchOpType.MATCH_OP_CROUCH_REQ:
             Crouch(stat.stCrouchReq);
             break;
		case protocol.MatchOpType.MATCH_OP_SWITCH_COVER_WITH_POS_START_REQ:
             SwitchCoverWithPosStart(stat.stSwitchCoverWithPosStartReq);
             break;
		case protocol.MatchOpType.MATCH_OP_SWITCH_COVER_END_REQ:
             SwitchCoverEnd(stat.stSwitchCoverEndReq);
             break;
		case protocol.MatchOpType.MATCH_OP_TRANSPORT_REQ:
             Transport(stat.stTransportReq);
             break;
		case protocol.MatchOpType.MATCH_OP_SYNC_POSITION_REQ:
             SyncPosition(stat.stSyncPositionReq);
             break;
    
		case protocol.MatchOpType.MATCH_OP_SPELL_SKILL_START_REQ:
             UseSkillStart(stat.stUseSkillStartReq);
             break;
		case protocol.MatchOpType.MATCH_OP_SPELL_SKILL_END_REQ:
             UseSkillEnd(stat.stUseSkillEndReq);
             break;
		case protocol.MatchOpType.MATCH_OP_CONFIRM_SKILL_REQ:
             ConfirmSkill(stat.stConfirmSkillReq);
             break;
		case protocol.MatchOpType.MATCH_OP_SKILL_RESULT_REQ:
             SkillResult(stat.stSkillResultReq);
             break;
		case protocol.MatchOpType.MATCH_OP_GAIN_PICKUP_REQ:
             GainPickup(stat.stGainPickupReq);
             break;
		
		case protocol.MatchOpType.MATCH_OP_ADD_BUFF_REQ:
             AddBuff(stat.stAddBuffReq);
             break;
		case protocol.MatchOpType.MATCH_OP_REMOVE_BUFF_REQ:
             RemoveBuff(stat.stRemoveBuffReq);
             break;
		case protocol.MatchOpType.MATCH_OP_WEAPON_SUPER_MODE_REQ:
             WeaponSuperMode(stat.stWeaponSuperModeReq);
             break;
        
        case protocol.MatchOpType.MATCH_OP_START_FIRE_REQ:
             StartFire(stat.stStartFireReq);
             break;
        case protocol.MatchOpType.MATCH_OP_ONLOOK_HEART_BEAT_REP:
             HeartBeatDeal(stat.stOnLookHeartBeat);
             break;
		default:
			break;
     
     }
  }
    /// <summary>
    /// 处理射击
    /// </summary>
  public void DealOneSimpleShootData(protocol.CSMatchOneSimpleShotDataReq reqData)
  {
     // Builds a one-element hit list from the simple shot, so the current weapon replays exactly
     // one shot. A floating damage number appears only when the damage is above 0.
     protocol.CSMatchOneShootNotifyData[] hitData = new protocol.CSMatchOneShootNotifyData[1];
     hitData[0] = new protocol.CSMatchOneShootNotifyData();
     hitData[0].bMutiRaycastIndex = reqData.stSimpleShootData.bMutiRaycastIndex;
     hitData[0].stHitPos = reqData.stSimpleShootData.stHitPos;
     hitData[0].wCharacterId = reqData.stSimpleShootData.wCharacterId;
     hitData[0].iFinalDamage = reqData.stSimpleShootData.iFinalDamage;
     if (reqData.stSimpleShootData.iFinalDamage > 0)
     {
         FDamageNumberMgr dmgMgr = playercontroller.MyPawn.DamageNumberMgr;
         if (dmgMgr != null)
         {
             dmgMgr.CreateOneNumberObj(reqData.stSimpleShootData.iFinalDamage, Utility.ToNormalPos(reqData.stSimpleShootData.stHitPos), DamageNumberType.TEXT_COMMSHOT, 1.0f);
         }
     }
     // After the shot, the recorded camera facing is set to the shot's face direction.
     playercontroller.MyWeaponManager.currentWeapon.SimuatePawnStartFire(1, hitData);
     Vector3 newdir = Utility.ToNormalDir(reqData.stFaceDirection);
     Quaternion newqua = Quaternion.LookRotation(newdir);

     FPlayerController.Instance.CameraController.recordFace = newqua;
  }
    /// <summary>
    /// 处理方向改变 目前不从远程获取，采用观战数据同步
    /// </summary>
  public void FaceDirection(protocol.CSMatchFaceDirectionReq reqData)
  {
  }
    /// <summary>
    /// 离开比赛
    /// </summary>
  public void LeaveMatch(protocol.CSMatchLeaveMatchReq reqData)
  {
  }
    /// <summary>
    /// 停止射击
    /// </summary>
  public void StopFire(protocol.CSMatchStopFireReq reqData)
  {
    playercontroller.StopFire();
  }
    /// <summary>
    /// 填弹
    /// </summary>
  public void ReloadWeapon(protocol.CSMatchReloadWeaponReq reqData)
  {
      playercontroller.Reload();
  }
    /// <summary>
    /// 切换武器
    /// </summary>
  public void SwitchWeapon(protocol.CSMatchSwitchWeaponReq reqData)
  {
      // Aiming is turned off before the weapon is swapped by resource and skin id.
      playercontroller.SetPlayerAiming(false);
    playercontroller.MyWeaponManager.SwitchWeaponByResId(reqData.iDestWeaponResId,reqData.iDestWeaponSkinAvatarId);

  }
    /// <summary>
    /// 站立
    /// </summary>
  public void StandUp(protocol.CSMatchStandUpReq reqData)
  {
      // The weapon hand is checked against the current cover before standing up.
      playercontroller.CheckWeaponHand(playercontroller.GetNowBunker());
      playercontroller.StandUp();
  }
    /// <summary>
    /// 蹲下
    /// </summary>
  public void Crouch(protocol.CSMatchCrouchReq reqData)
  {
      playercontroller.Crouch();
  }
    /// <summary>
    /// 开始换掩体
    /// </summary>
  public void SwitchCoverWithPosStart(protocol.CSMatchSwitchCoverWithPosStartReq reqData)
  {
    // Both covers come from the map manager. If either is missing, the error is logged and the
    // move is skipped entirely.
    FBunker srcBunker = FMatchMapMgr.Instance.GetBunker(reqData.iSrcCoverID);
    FBunker dstBunker = FMatchMapMgr.Instance.GetBunker(reqData.iTargetCoverID);
    if(srcBunker == null || dstBunker == null)
    {
      FDebug.LogError("srcBunker or destBunker is null ");
      return; 
    }
    FPlayerController.MoveDir dir = FPlayerController.MoveDir.MoveDir_Right;
    // The move goes right unless the source cover's route index is larger. For example, 5 to 2
    // moves left, while 2 to 5 or equal indices move right.
    if(srcBunker.IndexInRoutMgr> dstBunker.IndexInRoutMgr)
    {
      dir = FPlayerController.MoveDir.MoveDir_Left;
    }
    // The current and destination covers are both set to the target at the start of the move.
    playercontroller.SrcBunker = srcBunker;
    playercontroller.CurBunker = dstBunker;
    playercontroller.DstBunker = dstBunker;

    playercontroller.StartMove(dir);
  }
    /// <summary>
    /// 结束移动
    /// </summary>
  public void SwitchCoverEnd(protocol.CSMatchSwitchCoverEndReq reqData)
  {
      
  }
    /// <summary>
    /// 传送点传送
    /// </summary>
  public void Transport(protocol.CSMatchTransportReq reqData){
      playercontroller.DoTeleport();
  }
    /// <summary>
    /// 同步角色的位置
    /// </summary>
  public void SyncPosition(protocol.CSMatchSyncPositionReq reqData){
     Vector3 pos = Utility.ToNormalPos(reqData.stPosition);
     // Only the position changes; rotation and cover stay as they were.
     FPlayerController.Instance.transform.position = pos;
  }
    /// <summary>
    /// 使用技能开始
    /// </summary>
  public void UseSkillStart(protocol.CSMatchUseSkillStartReq reqData){
      playercontroller.MyWeaponManager.UseSkillById(reqData.iSkillID, null, playercontroller.MyAnimator, Utility.ToNormalPos(reqData.stTargetPosition),false);
  }
    /// <summary>
    /// 使用技能结束
    /// </summary>
  public void UseSkillEnd(protocol.CSMatchUseSkillEndReq reqData)
  {
      playercontroller.MyWeaponManager.StopSkillById(reqData.iSkillID, false);
  }
    /// <summary>
    /// 确认技能
    /// </summary>
  public void ConfirmSkill(protocol.CSMatchConfirmSkillReq reqData)
  {
      // A confirm that arrives outside a skill state is ignored.
      if (playercontroller.MyWeaponManager.IsInSkillState())
      {
          playercontroller.MyWeaponManager.SimPlayerConfirmSkill(Utility.ToNormalPos(reqData.stTargetPosition), reqData.nSkillPhase);
      }
  }
    /// <summary>
    /// 技能结算
    /// </summary>
  public void SkillResult(protocol.CSMatchSkillResultReq reqData){
  }
    /// <summary>
    /// 获取物品拾取
    /// </summary>
  public void GainPickup(protocol.CSMatchGainPickupReq reqData)
  {
  }
    /// <summary>
    /// 增加Buffer
    /// </summary>
  public void AddBuff(protocol.CSMatchAddBuffReq reqData){
  }
    /// <summary>
    /// 移除buff
    /// </summary>
  public void RemoveBuff(protocol.CSMatchRemoveBuffReq reqData){
  }
    /// <summary>
    /// 切换武器状态
    /// </summary>
  public void WeaponSuperMode(protocol.CSMatchWeaponSuperModeReq reqData){
    // The byte flag is cast straight to EWeaponStateMask.
    playercontroller.OnWeaponStateChange(reqData.iWeaponResId,(protocol.EWeaponStateMask)reqData.chIsEnterSuperMode,
        Utility.ToNormalPos(reqData.stTargetPosition));
  }
    /// <summary>
    /// 射击开始
    /// </summary>
  public void StartFire(protocol.CSMatchStartFireReq reqData)
  {
  }
    public void SyncMoveableCollider()
    {
        // Brings every FPVPMovableCollider in the scene to its state for the current time.
        // RealStart calls this before replay starts.
        FPVPMovableCollider[] allObjs = UnityEngine.Object.FindObjectsOfType<FPVPMovableCollider>();
        if (allObjs != null)
        {
            for (int i = 0; i < allObjs.Length; i++)
            {
                var obj = allObjs[i];
                obj.UpdateStateByNowTime();
            }
        }

    }
  public void QuitToFrontEnd(bool isConfirmed)
  {
    // Pop-up callback with the same behaviour as in ObleRoLookNetMgr: a cancel does nothing, and a
    // confirm exits with EnterMode.
    if(!isConfirmed)
    {
      return;
    }
    FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
  }
  /// <summary>
  /// 心跳处理
  /// </summary>
  public void HeartBeatDeal(protocol.CSMatchOnLookHeartBeatReq reqdata)
  {
    // Re-anchors the replay clock to the heartbeat's tick count. For example, with iCurTickCount
    // 97500 and a client tick of 40000, tickDelta becomes 57500. The match timer's observer delta
    // also adds the reported net delay, and resetting nowheartTime restarts the timeout. This runs
    // only when a heartbeat op for the local character is replayed from the queue.
    float nowtick = (uint)Environment.TickCount;
    tickDelta = (int) ( reqdata.iCurTickCount - nowtick);
    FMatchTimerMgr.Instance.obdeltaTime = tickDelta + reqdata.iCurNetDelay;
    nowheartTime = 0;
  }
}
