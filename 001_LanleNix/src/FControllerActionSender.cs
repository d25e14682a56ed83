/*
 * Turns the local controller's actions into match requests and sends each one through the
 * HandleMessage overloads. Shots go through a five-slot cache: AddShotData filters each hit and
 * stores it, and SendShotData packs the cached hits into one request and empties the cache. Update
 * calls UpdateSendShotData every frame; that method flushes on a short delay and on a longer
 * interval, and it sends throttled face-direction updates when no shots are waiting. Most actions
 * are first mirrored to inGameOnlookReqSender when it is set. Several actions flush pending shots
 * before their own request so the server gets the shots first. Requests come from GetCSMatchReq,
 * which takes one from PvpMsgCache when available.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;

/// <summary>
/// The HandleMessage overloads and many Send* hooks have empty bodies here, so nothing leaves this
/// base class unless a derived type overrides them.
/// </summary>
public class FControllerActionSender : MonoBehaviour
{
	/// <summary>
	/// Seconds between periodic checks in UpdateSendShotData. Each check flushes cached shots or
	/// falls back to a face-direction update. This is the starting value of SendShotDataInterval.
	/// </summary>
	public const float DEFAULT_SEND_SHOOT_DATA_INTERVAL = 0.4f;

	/// <summary>
	/// Minimum seconds between two face-direction requests of this sender. SendFaceDirection drops
	/// calls that arrive sooner.
	/// </summary>
	public const float DEFAULT_SEND_FACE_ROTATION_INTERVAL = 0.25f;

	/// <summary>
	/// Used in cached-shot mode while DISABLE_PVP_NAGLE_ALGORITHM is false. Example: last flush at
	/// 10.00s, shots at 10.03 and 10.07 are cached, and the first Update after 10.10 sends both. A
	/// shot arriving 0.1s or more after the last flush is sent at once.
	/// </summary>
	public const float NAGLE_ALGORITHM_DELAY_TIME = 0.1f;

	/// <summary>
	/// Static, so it applies to every sender. When true in cached-shot mode, each kept shot is
	/// flushed immediately instead of waiting for the delay.
	/// </summary>
	public static bool DISABLE_PVP_NAGLE_ALGORITHM;

	/// <summary>
	/// Set by every flush path and by each periodic check. This is the base for the
	/// SendShotDataInterval gate.
	/// </summary>
	private float lastSendShotDataDetectTime;

	/// <summary>
	/// Set only in SendShotData. It is the base for the NAGLE_ALGORITHM_DELAY_TIME gate.
	/// </summary>
	private float lastSendShotDataTime;

	public FController controller;

	/// <summary>
	/// Per-instance copy of the interval. It is protected so derived senders can change it.
	/// </summary>
	protected float SendShotDataInterval = DEFAULT_SEND_SHOOT_DATA_INTERVAL;

	/// <summary>
	/// Allocated once in Awake and reused for every batch. Only the first cachedShotDataCount
	/// entries are live. AddShotData flushes when the count reaches five, which keeps the write
	/// index within 0..4.
	/// </summary>
	protected CSMatchSimpleShootData[] cachedShootDataList = new CSMatchSimpleShootData[5];

	protected int cachedShotDataCount;

	/// <summary>
	/// Weapon of the most recently cached shot. Zero means no shot has been cached yet, which
	/// AddShotData uses to skip the weapon-change flush on the first shot.
	/// </summary>
	protected int cachedWeaponResId;

	/// <summary>
	/// Ammo count reported with the whole batch, taken from the latest cached shot.
	/// </summary>
	protected int cachedcurAmmoInCharge;

	/// <summary>
	/// Optional mirror sender. When it is non-null, most Send* methods forward the same action to
	/// it before building their own request.
	/// </summary>
	protected FInGameOnLookReqSender inGameOnlookReqSender;

	/// <summary>
	/// Baseline for the face-direction angle check. Shot flushes also overwrite it, so a flush
	/// resets where the next turn is measured from.
	/// </summary>
	private Quaternion lastSendRotation;

	private float lastSendRotationTime;

	/// <summary>
	/// Counts consecutive zero-damage shots dropped in cached-shot mode. The check is &lt;=15, so
	/// 16 shots are dropped in a row; the 17th is kept and the count resets to 0.
	/// </summary>
	private int skipSendShootDataCount;

	/// <summary>
	/// Angle in degrees, because Quaternion.Angle returns degrees. This threshold is used in
	/// free-move mode and can be raised through SetRotateThreshold.
	/// </summary>
	private float freeMoveModeRotateThreshold = 12.25f;

	/// <summary>
	/// Angle in degrees used outside free-move mode.
	/// </summary>
	private float commonRotateThreshold = 3.5f;

	/// <summary>
	/// Static, so one counter is shared by all sender instances.
	/// </summary>
	protected static uint curSequence = 1u;

	protected static uint curReconnSequence = 1u;

	/// <summary>
	/// Fills every cache slot so AddShotData can write into existing objects. Then binds to the
	/// first FController on the same GameObject that is not an FSimulateController. If none
	/// matches, the controller field is left unchanged.
	/// </summary>
	protected virtual void Awake()
	{
		for (int i = 0; i < 5; i++)
		{
			cachedShootDataList[i] = new CSMatchSimpleShootData();
		}
		FController[] components = GetComponents<FController>();
		for (int j = 0; j < components.Length; j++)
		{
			if (components[j] != null && !(components[j] is FSimulateController))
			{
				controller = components[j];
				break;
			}
		}
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		// Unity's bool conversion treats destroyed objects as false. Nothing is sent while the
		// pawn is missing or has no health left.
		if ((bool)controller && (bool)controller.MyPawn && controller.MyPawn.Health > 0)
		{
			// In free-move PvP the update runs in any stance. Otherwise it runs only while
			// standing.
			if (FGlobalMiscData.Instance.IsFreeMovePVP())
			{
				UpdateSendShotData();
			}
			else if (controller.IsStandState())
			{
				UpdateSendShotData();
			}
		}
	}

	/// <summary>
	/// Timestamp written into each cached shot's dwShotTime. It is virtual so a derived sender can
	/// use another clock.
	/// </summary>
	protected virtual uint GetCurTime()
	{
		return FMatchTimerMgr.Instance.GetCurrentTime();
	}

	protected virtual void OnDestroy()
	{
	}

	/// <summary>
	/// Two gates run in order. A flush from the first gate resets lastSendShotDataDetectTime, so
	/// the interval gate cannot fire in the same frame.
	/// </summary>
	protected virtual void UpdateSendShotData()
	{
		// This gate only applies in cached-shot mode with the delay enabled. It needs pending
		// shots and a frame strictly more than 0.1s after the last flush.
		if (FGameManager.IsCloseCachedShotData() && !DISABLE_PVP_NAGLE_ALGORITHM && Time.time > lastSendShotDataTime + NAGLE_ALGORITHM_DELAY_TIME && cachedShotDataCount > 0)
		{
			SendShotData(controller.GetFaceRotation());
		}
		// Runs every SendShotDataInterval seconds. It prefers flushing cached shots and only falls
		// back to sending face direction when the cache is empty.
		if (Time.time > lastSendShotDataDetectTime + SendShotDataInterval)
		{
			lastSendShotDataDetectTime = Time.time;
			if (cachedShotDataCount > 0)
			{
				SendShotData(controller.GetFaceRotation());
			}
			else if (FGlobalMiscData.Instance.IsTeamPVEMode())
			{
				// In Team PvE, face direction is sent only for a player controller that is
				// standing.
				FPlayerController fPlayerController = controller as FPlayerController;
				if (fPlayerController != null && controller.IsStandState())
				{
					SendFaceDirection(controller.GetFaceRotation());
				}
			}
			else if (FGlobalMiscData.Instance.IsPVPMode())
			{
				// In PvP, face direction is sent in free-move mode or when a mirror sender exists,
				// whatever the stance. Otherwise it is sent only while standing.
				if (FGlobalMiscData.Instance.IsFreeMovePVP())
				{
					SendFaceDirection(controller.GetFaceRotation());
				}
				else if (inGameOnlookReqSender != null)
				{
					SendFaceDirection(controller.GetFaceRotation());
				}
				else if (controller.IsStandState())
				{
					SendFaceDirection(controller.GetFaceRotation());
				}
			}
		}
	}

	/// <summary>
	/// Returns false and touches no timers when the cache is empty. Callers can therefore invoke it
	/// to flush without checking the count first.
	/// </summary>
	public virtual bool SendShotData(Quaternion rotation)
	{
		if (cachedShotDataCount <= 0)
		{
			return false;
		}
		// The sent rotation also becomes the face-direction baseline. A later SendFaceDirection
		// therefore measures from this rotation.
		lastSendRotation = rotation;
		lastSendShotDataDetectTime = Time.time;
		lastSendShotDataTime = Time.time;
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_SIMPLE_SHOT_DATA);
		CSMatchSimpleShotDataReq stSimpleShotDataReq = cSMatchReq.stMatchDataReq.stSimpleShotDataReq;
		// The rotation becomes a forward vector before protocol conversion, so only the facing
		// direction is sent.
		Vector3 forward = rotation * Vector3.forward;
		stSimpleShotDataReq.stFaceDirection = Utility.ToProtoDir(forward);
		stSimpleShotDataReq.iWeaponResId = cachedWeaponResId;
		stSimpleShotDataReq.iCurAmmoInCharge = cachedcurAmmoInCharge;
		stSimpleShotDataReq.stAimPosition = Utility.ToProtoPos(controller.GetAimPositon());
		stSimpleShotDataReq.iShotCount = cachedShotDataCount;
		// Transfers the live slots into the request's astShotList through CopySimpleShootData.
		// Zeroing the count afterwards frees the slots for the next batch.
		for (int i = 0; i < stSimpleShotDataReq.iShotCount; i++)
		{
			FSimulateController.CopySimpleShootData(stSimpleShotDataReq.astShotList[i], cachedShootDataList[i]);
		}
		// The count is cleared before HandleMessage. A derived handler that calls back into this
		// class sees an empty cache.
		cachedShotDataCount = 0;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
		return true;
	}

	/// <summary>
	/// The mirror sender gets every call, unthrottled. This sender's own request must pass both the
	/// time gate and the angle gate.
	/// </summary>
	protected virtual void SendFaceDirection(Quaternion rotation)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendFaceDirection(rotation);
		}
		// The negated less-than lets a call exactly 0.25s after the last send pass.
		if (!(Time.time < lastSendRotationTime + DEFAULT_SEND_FACE_ROTATION_INTERVAL))
		{
			// The initial 3.5 is always replaced by one of the two branches below.
			float rotateThreshold = 3.5f;
			if (FGlobalMiscData.Instance.isFreeMoveMode)
			{
				rotateThreshold = freeMoveModeRotateThreshold;
			}
			else
			{
				rotateThreshold = commonRotateThreshold;
			}
			// Example, common mode: baseline 0°, current 3° is dropped. The baseline stays, so
			// slow turns add up until they reach 3.5° from the last sent rotation.
			if (!(Quaternion.Angle(lastSendRotation, rotation) < rotateThreshold))
			{
				// Time and baseline change only when a request is actually built. Dropped calls
				// therefore do not push the next allowed send further away.
				lastSendRotation = rotation;
				lastSendRotationTime = Time.time;
				CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_FACE_DIRECTION);
				CSMatchFaceDirectionReq stFaceDirectionReq = cSMatchReq.stMatchDataReq.stFaceDirectionReq;
				Vector3 forward = rotation * Vector3.forward;
				stFaceDirectionReq.stFaceDirection = Utility.ToProtoDir(forward);
				stFaceDirectionReq.stAimPosition = Utility.ToProtoPos(controller.GetAimPositon());
				HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
			}
		}
	}

	/// <summary>
	/// Resets the baseline to identity. The next face-direction check measures the whole turn from
	/// identity.
	/// </summary>
	public void ClearLastSendRotation()
	{
		lastSendRotation = Quaternion.identity;
	}

	public void SetLastSendRotation(Quaternion rotation)
	{
		lastSendRotation = rotation;
	}

	/// <summary>
	/// Only the free-move threshold changes, clamped from below. Example: 2 becomes 3.5, and 20
	/// stays 20.
	/// </summary>
	public void SetRotateThreshold(float value)
	{
		freeMoveModeRotateThreshold = Mathf.Max(3.5f, value);
	}

	/// <summary>
	/// Empty base. Every request built in this class reaches these overloads, chosen by request
	/// type.
	/// </summary>
	protected virtual void HandleMessage(MsgID msgId, CSMatchReq reqData, FPawn ownerPawn = null)
	{
	}

	protected virtual void HandleMessage(MsgID msgId, CSReconnectReq reqData)
	{
	}

	protected virtual void HandleMessage(MsgID msgId, CSPVPModeReq reqData)
	{
	}

	/// <summary>
	/// Uses a fresh reconnect request from GetCSReconnectReq, which never consults PvpMsgCache.
	/// </summary>
	public virtual void SendLoadMapFinishedByRealy(int bunkerID)
	{
		CSReconnectReq cSReconnectReq = GetCSReconnectReq(ReconnectOpType.RECONN_OP_LOAD_MAP_FINISHED);
		CSRelayLoadMapFinishReq stRelayLoadMapFinishReq = cSReconnectReq.stReconnectDataReq.stRelayLoadMapFinishReq;
		stRelayLoadMapFinishReq.iCoverID = bunkerID;
		HandleMessage(MsgID.E_CS_RECONNECT, cSReconnectReq);
	}

	public virtual void SendLoadMapFinished(int localMapId)
	{
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_FINISH_LOADMAP);
		CSMatchFinishLoadMap stFinishLoadMap = cSMatchReq.stMatchDataReq.stFinishLoadMap;
		stFinishLoadMap.chReserve = 0;
		stFinishLoadMap.iLocalMapId = localMapId;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	public virtual void SendHalfLoadMapFinish(int loclMapId)
	{
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_HALF_WAY_JOIN_FINISH_LOAD);
		CSMatchHalfWayJoinFinishLoadReq stHalfWayJoinFinishLoadReq = cSMatchReq.stMatchDataReq.stHalfWayJoinFinishLoadReq;
		stHalfWayJoinFinishLoadReq.iLocalMapId = loclMapId;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	/// <summary>
	/// The mirror sender is told first. Observer mode sends an onlook-quit carrying the room id
	/// instead of a leave-match request.
	/// </summary>
	public virtual void SendLeaveMatch()
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendLeaveMatch();
		}
		if (!FPVPManger.Instance.RoomMgr.IsObMode)
		{
			CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_LEAVE_MATCH);
			CSMatchLeaveMatchReq stLeaveMatchReq = cSMatchReq.stMatchDataReq.stLeaveMatchReq;
			stLeaveMatchReq.chReserve = 0;
			HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
		}
		else
		{
			CSMatchReq cSMatchReq2 = GetCSMatchReq(MatchOpType.MATCH_OP_ONLOOK_QUIT);
			CSMatchOnlookQuitReq stOnlookQuitReq = cSMatchReq2.stMatchDataReq.stOnlookQuitReq;
			stOnlookQuitReq.ullRoomId = FPVPManger.Instance.roomId;
			HandleMessage(MsgID.E_CS_MATCH, cSMatchReq2);
		}
	}

	public void ClearShootData()
	{
		cachedShotDataCount = 0;
	}

	/// <summary>
	/// Index 0 and index 255 count as real rounds, and any other positive index does not. A
	/// negative index is real here but fails IsShouldCalcuAmmo.
	/// </summary>
	public static bool IsRealAmmo(int mutiRayCastIndex)
	{
		return !IsShotGunNonFirstCast(mutiRayCastIndex);
	}

	public static bool IsShotGunNonFirstCast(int mutiRayCastIndex)
	{
		return mutiRayCastIndex > 0 && mutiRayCastIndex != 255;
	}

	public static bool IsShouldCalcuAmmo(int mutiRayCastIndex)
	{
		return mutiRayCastIndex == 0 || mutiRayCastIndex == 255;
	}

	/// <summary>
	/// Steps: filter, mirror, optionally drop a zero-damage shot, flush the previous batch on
	/// weapon change, write a slot, decide whether to flush, then raise Team PvE score events.
	/// </summary>
	public virtual void AddShotData(Vector3 cameraPos, Vector3 cameraDir, Vector3 hitPos, Vector3 unitPos, Vector3 pawnHeadPos, ushort targetId, int finalDamage, PawnBodyType hitPart, bool isCritical, bool isDead, bool isPentrate, int mutiRaycastIndex, FWeapon weapon, bool isPawnDiedBeforeDmg, int curAmmoInCharge, float inaccuracy, int shotsFired)
	{
		// Extra rays with no damage are dropped before mirroring, so the mirror sender never sees
		// them.
		if (IsShotGunNonFirstCast(mutiRaycastIndex) && finalDamage == 0)
		{
			return;
		}
		// Penetrating rays that did no damage and hit no target are dropped.
		if (isPentrate && finalDamage == 0 && targetId == 0)
		{
			return;
		}
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.AddShotData(cameraPos, cameraDir, hitPos, unitPos, pawnHeadPos, targetId, finalDamage, hitPart, isCritical, isDead, isPentrate, mutiRaycastIndex, weapon, isPawnDiedBeforeDmg, curAmmoInCharge);
		}
		// In cached-shot mode, zero-damage shots are dropped unless the drop budget is exhausted.
		// The first ray of a slow weapon is always kept.
		if (FGameManager.IsCloseCachedShotData() && finalDamage == 0 && skipSendShootDataCount <= 15)
		{
			bool keepShot = false;
			if (mutiRaycastIndex == 0 && weapon.IsSlowWeapon())
			{
				keepShot = true;
			}
			if (!keepShot)
			{
				skipSendShootDataCount++;
				return;
			}
		}
		// Any shot that reaches this point ends the run of dropped shots.
		skipSendShootDataCount = 0;
		// If the weapon differs from the cached batch's weapon, the old batch is flushed first.
		// Each request therefore carries a single iWeaponResId.
		if ((bool)controller && cachedWeaponResId > 0 && cachedWeaponResId != weapon.weaponResId)
		{
			SendShotData(controller.GetFaceRotation());
			lastSendShotDataDetectTime = Time.time;
		}
		cachedWeaponResId = weapon.weaponResId;
		cachedcurAmmoInCharge = curAmmoInCharge;
		// The slot at the current count is filled after the count is incremented. The checks below
		// see the new count.
		CSMatchSimpleShootData cSMatchSimpleShootData = cachedShootDataList[cachedShotDataCount];
		cachedShotDataCount++;
		cSMatchSimpleShootData.dwShotTime = GetCurTime();
		cSMatchSimpleShootData.stSourcePos = Utility.ToProtoPos(cameraPos);
		cSMatchSimpleShootData.stSourceDir = Utility.ToProtoDir(cameraDir.normalized);
		cSMatchSimpleShootData.stHitPos = Utility.ToProtoPos(hitPos);
		cSMatchSimpleShootData.stTargetPos = Utility.ToProtoPos(pawnHeadPos);
		cSMatchSimpleShootData.wCharacterId = targetId;
		cSMatchSimpleShootData.iFinalDamage = finalDamage;
		cSMatchSimpleShootData.chHitBodyType = (sbyte)hitPart;
		cSMatchSimpleShootData.bMutiRaycastIndex = (byte)mutiRaycastIndex;
		// Bits: critical 1, dead 2, penetrate 4, first ray 8, died before damage 16.
		cSMatchSimpleShootData.bMask = MakeMask(isCritical, isDead, isPentrate, mutiRaycastIndex == 0, isPawnDiedBeforeDmg);
		// Hundredths are clamped to fit a byte. Example: inaccuracy 1.234 gives 123, and 3.0 gives
		// 300, which is clamped to 255 and logged.
		int inaccuracyHundredths = (int)(inaccuracy * 100f);
		if (inaccuracyHundredths > 255)
		{
			FDebug.LogForDebug("curInaccuracy=" + inaccuracyHundredths + ", force set to 255! weaponResId=" + cachedWeaponResId + ",shotsFired=" + shotsFired);
			inaccuracyHundredths = 255;
		}
		cSMatchSimpleShootData.bCurInaccuracy = (byte)inaccuracyHundredths;
		cSMatchSimpleShootData.bShotFired = (byte)shotsFired;
		// In cached-shot mode the delay rule decides whether to flush now. Otherwise only a kill
		// forces an immediate flush.
		if (FGameManager.IsCloseCachedShotData())
		{
			if (!DISABLE_PVP_NAGLE_ALGORITHM)
			{
				if (Time.time >= lastSendShotDataTime + NAGLE_ALGORITHM_DELAY_TIME)
				{
					SendShotData(controller.GetFaceRotation());
					lastSendShotDataDetectTime = Time.time;
				}
			}
			else
			{
				SendShotData(controller.GetFaceRotation());
				lastSendShotDataDetectTime = Time.time;
			}
		}
		else if (isDead)
		{
			if ((bool)controller)
			{
				SendShotData(controller.GetFaceRotation());
			}
			else
			{
				SendShotData(Quaternion.identity);
			}
			lastSendShotDataDetectTime = Time.time;
		}
		// A full cache is flushed. Without a controller the identity rotation is sent as the face
		// direction.
		if (cachedShotDataCount >= 5)
		{
			if ((bool)controller)
			{
				SendShotData(controller.GetFaceRotation());
			}
			else
			{
				SendShotData(Quaternion.identity);
			}
			lastSendShotDataDetectTime = Time.time;
		}
		// Team PvE scoring applies only to targets that cannot reborn or have not reborn yet.
		// Bosses feed OnAddBossDamage; pawns with iCalcScoreType 1 raise a score popup.
		if (FGlobalMiscData.Instance.IsTeamPVEMode() && FGameManager.Instance != null && FGameManager.Instance.MatchMsgDispatcher != null)
		{
			FPawn fPawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(targetId);
			if (fPawn != null && (!fPawn.CanReborn || fPawn.RebornTimes < 1))
			{
				if (fPawn.IsBoss())
				{
					FGameManager.Instance.TeamPVEBotMgr.OnAddBossDamage(FPlayerController.Instance.CharactorId, finalDamage, fPawn);
				}
				else if (fPawn.GetController().MySoldierBase != null && fPawn.GetController().MySoldierBase.iCalcScoreType == 1)
				{
					float score = 1f;
					if (fPawn.maxHealth > 0)
					{
						// Score scales with the share of max health dealt. Example: base 100,
						// damage 30, max health 200 gives 15. Any result below 1 is raised to 1
						// and then truncated to int.
						score = fPawn.GetBaseScore() * finalDamage / fPawn.maxHealth;
					}
					if (score < 1f)
					{
						score = 1f;
					}
					FGameRoot.rootEventDispatcher.FireAsynchorEvent(TeamPVEDefs.TeamPVE_GameUI_ShowShootBossObj, (int)score, fPawn.GetHeadPostion());
				}
			}
		}
	}

	/// <summary>
	/// Kickback is sent in hundredths as a short. Example: 1.5 becomes 150.
	/// </summary>
	public virtual void SendStopFire(int weaponResId, int weaponInstId, float kickback, int shotsFired)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendStopFire();
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_STOP_FIRE);
		CSMatchStopFireReq stStopFireReq = cSMatchReq.stMatchDataReq.stStopFireReq;
		Vector3 forward = controller.GetFaceRotation() * Vector3.forward;
		stStopFireReq.stFaceDirection = Utility.ToProtoDir(forward);
		stStopFireReq.iWeaponResId = weaponResId;
		stStopFireReq.iWeaponInstId = weaponInstId;
		stStopFireReq.nWeaponKickback = (short)(kickback * 100f);
		stStopFireReq.bWeaponShotsFired = (byte)shotsFired;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	public virtual void SendReloadWeapon(int weaponResId, int weaponInstId, bool isFastReload)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendReloadWeapon(weaponResId);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_RELOAD_WEAPON);
		CSMatchReloadWeaponReq stReloadWeaponReq = cSMatchReq.stMatchDataReq.stReloadWeaponReq;
		stReloadWeaponReq.chReserve = 0;
		stReloadWeaponReq.iWeaponResId = weaponResId;
		if (isFastReload)
		{
			stReloadWeaponReq.chIsFastReload = 1;
		}
		else
		{
			stReloadWeaponReq.chIsFastReload = 0;
		}
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	/// <summary>
	/// Pending shots are flushed before the switch request, so they are reported under the old
	/// weapon.
	/// </summary>
	public virtual void SendSwitchWeapon(int weaponResId, int weaponAvatarResId)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendSwitchWeapon(weaponResId, weaponAvatarResId);
		}
		if ((bool)controller)
		{
			SendShotData(controller.GetFaceRotation());
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_SWITCH_WEAPON);
		CSMatchSwitchWeaponReq stSwitchWeaponReq = cSMatchReq.stMatchDataReq.stSwitchWeaponReq;
		stSwitchWeaponReq.iDestWeaponResId = weaponResId;
		stSwitchWeaponReq.iDestWeaponSkinAvatarId = weaponAvatarResId;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	public virtual void SendStandUp(Vector3 faceDir)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendStandUp(faceDir);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_STAND_UP);
		CSMatchStandUpReq stStandUpReq = cSMatchReq.stMatchDataReq.stStandUpReq;
		stStandUpReq.stFaceDirection = Utility.ToProtoDir(faceDir);
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	/// <summary>
	/// Pending shots are flushed before the crouch request, in the same way as for a weapon switch.
	/// </summary>
	public virtual void SendCrouch()
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendCrouch();
		}
		if ((bool)controller)
		{
			SendShotData(controller.GetFaceRotation());
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_CROUCH);
		CSMatchCrouchReq stCrouchReq = cSMatchReq.stMatchDataReq.stCrouchReq;
		stCrouchReq.chReserve = 0;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	/// <summary>
	/// Rotation times are converted from seconds to milliseconds, e.g. 0.25 becomes 250. The mirror
	/// sender receives only the first five arguments.
	/// </summary>
	public virtual void SendSwitchCoverStartStart(int targetcoverId, float preMoveRotateTime, float postMoveRotateTime, int srcoverId = 0, int DisPercent = 0, uint movetime = 0, int leftIndex = 0)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendSwitchCoverStartStart(targetcoverId, preMoveRotateTime, postMoveRotateTime, srcoverId, DisPercent);
		}
		if ((bool)controller)
		{
			SendShotData(controller.GetFaceRotation());
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_SWITCH_COVER_WITH_POS_START);
		CSMatchSwitchCoverWithPosStartReq stSwitchCoverWithPosStartReq = cSMatchReq.stMatchDataReq.stSwitchCoverWithPosStartReq;
		stSwitchCoverWithPosStartReq.iSrcCoverID = srcoverId;
		stSwitchCoverWithPosStartReq.iTargetCoverID = targetcoverId;
		stSwitchCoverWithPosStartReq.bDisPercent = (byte)DisPercent;
		stSwitchCoverWithPosStartReq.dwPreMoveRotationTime = (uint)(preMoveRotateTime * 1000f);
		stSwitchCoverWithPosStartReq.dwPostMoveRotationTime = (uint)(postMoveRotateTime * 1000f);
		stSwitchCoverWithPosStartReq.stPlayerPos = Utility.ToProtoPos(controller.transform.position);
		stSwitchCoverWithPosStartReq.dwMoveTime = movetime;
		stSwitchCoverWithPosStartReq.iLeftPostiveIndex = leftIndex;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	public virtual void SendSwitchCoverEnd(int coverId)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendSwitchCoverEnd(coverId);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_SWITCH_COVER_END);
		CSMatchSwitchCoverEndReq stSwitchCoverEndReq = cSMatchReq.stMatchDataReq.stSwitchCoverEndReq;
		stSwitchCoverEndReq.iTargetCoverID = coverId;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	public virtual void SendTransport(int fromCoverId, int targetCoverId)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendTransport(fromCoverId, targetCoverId);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_TRANSPORT);
		CSMatchTransportReq stTransportReq = cSMatchReq.stMatchDataReq.stTransportReq;
		stTransportReq.iFromCoverID = fromCoverId;
		stTransportReq.iTargetCoverID = targetCoverId;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	/// <summary>
	/// Bunkers are sent as their widget ids, obtained through FMatchMapMgr.GetWidgetID.
	/// </summary>
	public virtual void SendSyncPosition(Vector3 toPosition, FBunker SrcBunker, FBunker DstBunker, int nowRouteIndex, int nextRoutIndex)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendSyncPosition(toPosition, SrcBunker, DstBunker, nowRouteIndex, nextRoutIndex);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_SYN_POS);
		CSMatchSyncPositionReq stSyncPositionReq = cSMatchReq.stMatchDataReq.stSyncPositionReq;
		stSyncPositionReq.stPosition = Utility.ToProtoPos(toPosition);
		stSyncPositionReq.iDestCoverId = FMatchMapMgr.GetWidgetID(DstBunker);
		stSyncPositionReq.iSrcCoverId = FMatchMapMgr.GetWidgetID(SrcBunker);
		stSyncPositionReq.iNowRouteIndex = nowRouteIndex;
		stSyncPositionReq.iNextRouteIndex = nextRoutIndex;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	/// <summary>
	/// A left move returns the id of bunker.RightBunker and a right move returns the id of
	/// bunker.LeftBunker. A null bunker returns 0; any other direction also returns 0 and logs an
	/// error.
	/// </summary>
	public ushort GetSrcBunkerID(FBunker bunker, FPlayerController.MoveDir moveDir)
	{
		if (bunker == null)
		{
			return 0;
		}
		if (moveDir == FPlayerController.MoveDir.MoveDir_Left)
		{
			return FMatchMapMgr.GetWidgetID(bunker.RightBunker);
		}
		if (moveDir == FPlayerController.MoveDir.MoveDir_Right)
		{
			return FMatchMapMgr.GetWidgetID(bunker.LeftBunker);
		}
		FDebug.LogError("GetSrcBunker fail, bunkerId=" + FMatchMapMgr.GetWidgetID(bunker) + ",dir=" + moveDir);
		return 0;
	}

	public virtual void SendDestroyWidget(int widgetId)
	{
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_DESTROY_WIDGET);
		CSMatchDestroyWidgetReq stDestroyWidgetReq = cSMatchReq.stMatchDataReq.stDestroyWidgetReq;
		stDestroyWidgetReq.iWidgetID = widgetId;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	public virtual void SendUseSkillStart(int skillId, Vector3 destPoint)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendUseSkillStart(skillId, destPoint);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_USE_SKILL_START);
		CSMatchUseSkillStartReq stUseSkillStartReq = cSMatchReq.stMatchDataReq.stUseSkillStartReq;
		stUseSkillStartReq.iSkillID = skillId;
		stUseSkillStartReq.stTargetPosition = Utility.ToProtoPos(destPoint);
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	public virtual void SendUseSkillEnd(int skillId)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendUseSkillEnd(skillId);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_USE_SKILL_END);
		CSMatchUseSkillEndReq stUseSkillEndReq = cSMatchReq.stMatchDataReq.stUseSkillEndReq;
		stUseSkillEndReq.iSkillID = skillId;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	/// <summary>
	/// DesertStar is notified only for a player-controlled pawn and skill phases other than 1 and
	/// 3. The request itself is sent for every phase.
	/// </summary>
	public virtual void SendConfirmSkill(int skillId, Vector3 destPoint, short skillPhase = 0)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendConfirmSkill(skillId, destPoint, skillPhase);
		}
		if (controller.MyPawn.IsPlayerControlledPawn() && skillPhase != 1 && skillPhase != 3)
		{
			FGameManager.Instance.DesertStar.OnPlayerUseSkill(skillId);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_CONFIRM_SKILL);
		CSMatchConfirmSkillReq stConfirmSkillReq = cSMatchReq.stMatchDataReq.stConfirmSkillReq;
		stConfirmSkillReq.iSkillID = skillId;
		stConfirmSkillReq.nSkillPhase = skillPhase;
		stConfirmSkillReq.stTargetPosition = Utility.ToProtoPos(destPoint);
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	public virtual void SendSyncNewSkill(FPawn ownerPawn, int skillId, int skillPhase, NewSkillSynType syncType, CSNewSkillSyncData syncData)
	{
	}

	public virtual void SendSyncNewSkillEffectSet(FPawn ownerPawn, int skillId, int skillPhase, short effectCount, CSNewSkillEffectSetData[] astEffectList)
	{
	}

	/// <summary>
	/// The sync data is built here and handed to SendSyncNewSkill, which is empty in this base.
	/// </summary>
	public void SendNewSkillStart(FPawn ownerPawn, int skillId)
	{
		CSNewSkillSyncData cSNewSkillSyncData = new CSNewSkillSyncData();
		cSNewSkillSyncData.construct(30L);
		cSNewSkillSyncData.stStartSkillData.iSkillId = skillId;
		SendSyncNewSkill(ownerPawn, skillId, 0, NewSkillSynType.NEWSKILL_SYN_OP_START, cSNewSkillSyncData);
	}

	/// <summary>
	/// Builds empty sync data whose union is set up for the given operation type. Callers fill the
	/// matching member.
	/// </summary>
	public static CSNewSkillSyncData GetSkillSyncData(NewSkillSynType opType)
	{
		CSNewSkillSyncData cSNewSkillSyncData = new CSNewSkillSyncData();
		cSNewSkillSyncData.construct((long)opType);
		return cSNewSkillSyncData;
	}

	public void SendSyncNewSkillFinish(FPawn ownerPawn, int skillId, bool isBreak)
	{
		CSNewSkillSyncData cSNewSkillSyncData = new CSNewSkillSyncData();
		cSNewSkillSyncData.construct(31L);
		cSNewSkillSyncData.stFinishSkillData.iSkillId = skillId;
		if (isBreak)
		{
			cSNewSkillSyncData.stFinishSkillData.chIsBreak = 1;
		}
		else
		{
			cSNewSkillSyncData.stFinishSkillData.chIsBreak = 0;
		}
		SendSyncNewSkill(ownerPawn, skillId, 0, NewSkillSynType.NEWSKILL_SYN_OP_FINISH, cSNewSkillSyncData);
	}

	public virtual void SendChangeTargetReq(FPawn ownerPawn, ushort targetId)
	{
	}

	/// <summary>
	/// Fills the local player's match data. It returns early with nothing set when
	/// FGameRoot.Instance is null. A missing role or weapon record logs an error and leaves those
	/// fields as they were.
	/// </summary>
	public static void PackLocalPlayerData(ref CSMatchPlayerData stPlayerData, int teamNum = 0)
	{
		if (FGameRoot.Instance == null)
		{
			return;
		}
		int mainRoleGID = StorageModule.Instance.GetMainRoleGID();
		stPlayerData.iTeamNum = teamNum;
		stPlayerData.iCoverId = 0;
		stPlayerData.ullRoleID = FGlobalPlayerData.Instance.PlayerGid;
		if (FGlobalPlayerData.Instance.PlayerName == string.Empty)
		{
			// Fallback name for an empty player name: "Test" plus an integer from 0 to 65535,
			// since the int overload of Random.Range excludes the maximum.
			stPlayerData.szPlayerName = System.Text.Encoding.UTF8.GetBytes("Test" + UnityEngine.Random.Range(0, 65536));
		}
		else
		{
			stPlayerData.szPlayerName = FGlobalPlayerData.Instance.PlayerNameBytes;
		}
		FMainRoleProp fMainRoleProp = StorageModule.Instance.GetMainRoleInfo(mainRoleGID);
		if (fMainRoleProp != null)
		{
			stPlayerData.stRoleInfo = fMainRoleProp.teamMemberDetail;
		}
		else
		{
			FDebug.LogError("main Role is null!");
		}
		PlayListDetail playerWeaponTakenInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(mainRoleGID);
		if (playerWeaponTakenInfo != null)
		{
			FWeaponProp fWeaponProp = null;
			fWeaponProp = StorageModule.Instance.GetWeaponInfo(playerWeaponTakenInfo.iMainHandID);
			if (fWeaponProp != null)
			{
				stPlayerData.stMainWeapon = FWeaponUtil.TssToDetail(fWeaponProp.weaponDetail);
			}
			fWeaponProp = StorageModule.Instance.GetWeaponInfo(playerWeaponTakenInfo.iOffHandID);
			if (fWeaponProp != null)
			{
				stPlayerData.stSubWeapon = FWeaponUtil.TssToDetail(fWeaponProp.weaponDetail);
			}
		}
		else
		{
			FDebug.LogError("main role WeaponToken info is null!");
		}
	}

	public virtual void SendPawnBorn(FPawn pawn)
	{
	}

	public virtual void SendPawnDied(FPawn pawn)
	{
	}

	public virtual void SendPawnNextPhase(FPawn pawn)
	{
	}

	/// <summary>
	/// Null or empty target lists return before the mirror sender is called or a request is built.
	/// </summary>
	public virtual void SendSkillResult(int skillId, CSDamageType type, List<CSMatchSkillResultData> targets, Vector3 explorePosition, int repeatNum = 1)
	{
		if (targets == null || targets.Count <= 0)
		{
			return;
		}
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendSkillResult(skillId, type, targets, explorePosition);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_SKILL_RESULT);
		CSMatchSkillResultReq stSkillResultReq = cSMatchReq.stMatchDataReq.stSkillResultReq;
		stSkillResultReq.iSkillId = skillId;
		stSkillResultReq.iType = (int)type;
		stSkillResultReq.iRepeatNum = repeatNum;
		Utility.ToProtoPos(stSkillResultReq.stExplorePosition, explorePosition);
		if (targets != null)
		{
			stSkillResultReq.iTargetCount = targets.Count;
			stSkillResultReq.astTargetList = targets.ToArray();
			// Only the count is capped; the array keeps every entry. Example: 14 targets give a
			// 14-element array with iTargetCount 10.
			if (stSkillResultReq.iTargetCount > 10)
			{
				stSkillResultReq.iTargetCount = 10;
			}
		}
		else
		{
			stSkillResultReq.iTargetCount = 0;
		}
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	/// <summary>
	/// Game-side damage types are sent as the protocol's, whose numbers they share.
	/// </summary>
	public void SendSkillResult(int skillId, DamageType type, List<CSMatchSkillResultData> targets, Vector3 explorePosition, int repeatNum = 1)
	{
		SendSkillResult(skillId, (CSDamageType)type, targets, explorePosition, repeatNum);
	}

	public virtual void SendGainPickup(int pickID)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendGainPickup(pickID);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_GAIN_PICKUP);
		CSMatchGainPickupReq stGainPickupReq = cSMatchReq.stMatchDataReq.stGainPickupReq;
		stGainPickupReq.iPickupId = pickID;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	/// <summary>
	/// Prefers a request from PvpMsgCache when a game manager and cache exist. Otherwise it builds
	/// one and initializes its data union for the operation.
	/// </summary>
	public static CSMatchReq GetCSMatchReq(MatchOpType oprType)
	{
		CSMatchReq cSMatchReq = null;
		if (FGameManager.Instance != null && FGameManager.Instance.PvpMsgCache != null)
		{
			cSMatchReq = FGameManager.Instance.PvpMsgCache.GetMatchReq(oprType);
		}
		if (cSMatchReq == null)
		{
			cSMatchReq = new CSMatchReq();
			cSMatchReq.chOperation = (sbyte)oprType;
			cSMatchReq.stMatchDataReq.construct(cSMatchReq.chOperation);
		}
		return cSMatchReq;
	}

	/// <summary>
	/// Always builds a new request; there is no cache lookup for PvP-mode requests.
	/// </summary>
	public static CSPVPModeReq GetCSPVPModeReq(CSPVPModeOpType oprType)
	{
		CSPVPModeReq cSPVPModeReq = null;
		if (cSPVPModeReq == null)
		{
			cSPVPModeReq = new CSPVPModeReq();
			cSPVPModeReq.nOperation = (sbyte)oprType;
			cSPVPModeReq.stPVPModeDataReq.construct(cSPVPModeReq.nOperation);
		}
		return cSPVPModeReq;
	}

	protected CSReconnectReq GetCSReconnectReq(ReconnectOpType oprType)
	{
		CSReconnectReq cSReconnectReq = new CSReconnectReq();
		cSReconnectReq.chOperation = (sbyte)oprType;
		cSReconnectReq.stReconnectDataReq.construct(cSReconnectReq.chOperation);
		return cSReconnectReq;
	}

	/// <summary>
	/// The content length is clamped to 1..255. Example: 0 becomes 1, and 300 becomes 255.
	/// </summary>
	public virtual void SendCookieData(int dataSize = 30)
	{
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_COOKIE_DATA);
		CSMatchCookieData stCookieData = cSMatchReq.stMatchDataReq.stCookieData;
		if (dataSize < 1)
		{
			dataSize = 1;
		}
		else if (dataSize > 255)
		{
			dataSize = 255;
		}
		stCookieData.iType = 0;
		stCookieData.iContentLen = dataSize;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	public virtual void SendShotDataCount()
	{
	}

	/// <summary>
	/// In PvP mode only buff ids 11081 to 11085 pass. Outside PvP every buff id passes.
	/// </summary>
	private bool IsNeedSendBuffMsg(int buffResId)
	{
		if (FGlobalMiscData.Instance.IsPVPMode())
		{
			if (buffResId >= 11081 && buffResId <= 11085)
			{
				return true;
			}
			return false;
		}
		return true;
	}

	public virtual void SendAddBuffReq(ushort targetId, int buffResId, int value, BuffSrcType buffSrcType, int buffSrcId)
	{
		// The buff id must also be positive; otherwise nothing is mirrored or sent.
		if (IsNeedSendBuffMsg(buffResId) && buffResId > 0)
		{
			if (inGameOnlookReqSender != null)
			{
				inGameOnlookReqSender.SendAddBuffReq(targetId, buffResId, value, buffSrcType, buffSrcId);
			}
			CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_ADD_BUFF);
			CSMatchAddBuffReq stAddBuffReq = cSMatchReq.stMatchDataReq.stAddBuffReq;
			stAddBuffReq.iBuffResId = buffResId;
			stAddBuffReq.wTargetId = targetId;
			stAddBuffReq.iDeltaValue = value;
			stAddBuffReq.chSrcType = (sbyte)buffSrcType;
			stAddBuffReq.iSrcId = buffSrcId;
			HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
		}
	}

	public virtual void SendRemoveBuffReq(ushort targetId, int buffResId)
	{
		if (IsNeedSendBuffMsg(buffResId) && buffResId > 0)
		{
			// Pending shots are flushed before removing a buff that the table marks as touching
			// weapon values. The cached shots therefore go out with the old attributes.
			if (IsAffactWeaponAttrBuff(buffResId))
			{
				SendShotData(controller.GetFaceRotation());
			}
			if (inGameOnlookReqSender != null)
			{
				inGameOnlookReqSender.SendRemoveBuffReq(targetId, buffResId);
			}
			CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_REMOVE_BUFF);
			CSMatchRemoveBuffReq stRemoveBuffReq = cSMatchReq.stMatchDataReq.stRemoveBuffReq;
			stRemoveBuffReq.iBuffResId = buffResId;
			stRemoveBuffReq.wTargetId = targetId;
			HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
		}
	}

	/// <summary>
	/// Scans the first iModificationNum modifications of the buff's table record for value id 1004
	/// or 1001. A missing record returns false.
	/// </summary>
	protected bool IsAffactWeaponAttrBuff(int buffResId)
	{
		tdrStruct.ResBuffCfg resBuffCfg = FTableMgr.Instance.buffCfgTable.FindRecord(buffResId);
		if (resBuffCfg != null)
		{
			for (int i = 0; i < resBuffCfg.iModificationNum; i++)
			{
				tdrStruct.BuffModification buffModification = resBuffCfg.astModifications[i];
				if (buffModification.iValueID == 1004 || buffModification.iValueID == 1001)
				{
					return true;
				}
			}
		}
		return false;
	}

	public virtual void SendRebornReq(int coverId)
	{
	}

	public virtual void SendSuicide(int damage, int reason)
	{
	}

	/// <summary>
	/// Sends at most once per game manager instance, tracked by hasSentAntiCheatReprort. The flag
	/// is set after HandleMessage, and a null manager sends nothing.
	/// </summary>
	public virtual void SummaryAndSendClientSecRound(bool isPlayerWin)
	{
		FGameManager instance = FGameManager.Instance;
		if (!(instance == null))
		{
			if (instance.hasSentAntiCheatReprort)
			{
				FDebug.Log("Send AntiCheat Report twice!");
				return;
			}
			instance.DesertStar.SummaryStat(isPlayerWin);
			CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_CLIENT_SEC_ROUND);
			cSMatchReq.stMatchDataReq.stClientSecRoundEnd.stClientSecRoundEnd = instance.DesertStar.SecRoundEnd;
			HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
			instance.hasSentAntiCheatReprort = true;
		}
	}

	protected byte MakeMask(bool isCritical, bool isDead, bool isPentrate, bool isFirstRaycast, bool isPawnDiedBeforeDmg)
	{
		byte mask = 0;
		if (isCritical)
		{
			mask |= 1;
		}
		if (isDead)
		{
			mask |= 2;
		}
		if (isPentrate)
		{
			mask |= 4;
		}
		if (isFirstRaycast)
		{
			mask |= 8;
		}
		if (isPawnDiedBeforeDmg)
		{
			mask |= 0x10;
		}
		return mask;
	}

	public virtual void SetCurPawnId(ushort pawnId)
	{
	}

	public virtual void SendWeaponStateChange(int weaponResID, int weaponState, Vector3 targetPos)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendWeaponStateChange(weaponResID, weaponState, targetPos);
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_WEAPONSUPERMODE);
		CSMatchWeaponSuperModeReq stWeaponSuperModeReq = cSMatchReq.stMatchDataReq.stWeaponSuperModeReq;
		stWeaponSuperModeReq.iWeaponResId = weaponResID;
		stWeaponSuperModeReq.stTargetPosition = Utility.ToProtoPos(targetPos);
		stWeaponSuperModeReq.chIsEnterSuperMode = 0;
		// OR onto zero leaves the low byte of weaponState, cast to sbyte.
		stWeaponSuperModeReq.chIsEnterSuperMode |= (sbyte)weaponState;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	/// <summary>
	/// The mirror sender is told even when IsOptimizeShoot is false. This sender's own start-fire
	/// request is built only when it is true.
	/// </summary>
	public virtual void SendStartFire(int weaponresid, Vector3 faceDirection, Vector3 aimPosition)
	{
		if (inGameOnlookReqSender != null)
		{
			inGameOnlookReqSender.SendStartFire(faceDirection, aimPosition);
		}
		if (!FGameManager.IsOptimizeShoot())
		{
			return;
		}
		CSMatchReq cSMatchReq = GetCSMatchReq(MatchOpType.MATCH_OP_START_FIRE);
		CSMatchStartFireReq stStartFireReq = cSMatchReq.stMatchDataReq.stStartFireReq;
		stStartFireReq.stFaceDirection = Utility.ToProtoDir(faceDirection);
		stStartFireReq.stAimPosition = Utility.ToProtoPos(aimPosition);
		stStartFireReq.iWeaponResId = weaponresid;
		stStartFireReq.iWeaponKickbackMax = 0;
		HandleMessage(MsgID.E_CS_MATCH, cSMatchReq);
	}

	public virtual void AddCameraChangeData(Quaternion rotion)
	{
	}

	public virtual void UpdateCameraData()
	{
	}

	public virtual void SendOnLookNetDelay(int netDelay)
	{
	}

	public virtual void SendOnLookHeartBeat(int netDelay)
	{
	}

	/// <summary>
	/// May return null when no mirror sender is set.
	/// </summary>
	public virtual FInGameOnLookReqSender GetReqSender()
	{
		return inGameOnlookReqSender;
	}

	public virtual void SendWaveBotsInfoReq(int allAliveBotCount, int currentWaveIndex, int realSpawnCount)
	{
	}

	public virtual void SendSwitchPawnReq(ushort targetCharId)
	{
	}

	/// <summary>
	/// Goes through the PvP-mode overload of HandleMessage, with the GID cast to uint.
	/// </summary>
	public virtual void SelectLansquenetPawn(int lansGID)
	{
		CSPVPModeReq cSPVPModeReq = GetCSPVPModeReq(CSPVPModeOpType.SELECT_LANSQUENET);
		CSPVPModeSelectLansquenetReq stSelectLansquenetReq = cSPVPModeReq.stPVPModeDataReq.stSelectLansquenetReq;
		stSelectLansquenetReq.dwLansquenetGID = (uint)lansGID;
		HandleMessage(MsgID.E_CS_PVP_MODE, cSPVPModeReq);
	}

	public virtual void SendTriggerParallelReq(int parallelId, List<ushort> targetList)
	{
	}
}
