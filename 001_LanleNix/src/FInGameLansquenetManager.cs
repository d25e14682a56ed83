/*
 * Spawns the player's hired soldiers (lansquenets) when a level starts, and runs their group
 * orders. It handles entering, taking positions, leaving, showing or hiding, and a timed focus
 * attack on the player's target. Awake picks which soldiers to load. LoadLansRes and
 * LoadLansquenetPrefab spawn each one from the pool and put it at a scene point named by its
 * assign ID. Each controller goes into lansquenetList, which every order method walks. The focus
 * attack is a time window set by focusAttackStartTime and focusAttackDuration.
 * OrderLansquenetFocusAttack opens it, Update retargets during it and cleans up once after it, and
 * the game event dispatcher feeds skill, path and substitution events into OnFireEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FInGameLansquenetManager : MonoBehaviour, IEventListener
{
	/// <summary>
	/// Slot index given to the hired friend's pawn as its lansquentIndex, so it sits apart from the
	/// regular slots taken from the active list.
	/// </summary>
	public const int HIRE_FRIEND_LANS_INDEX = 3;

	public int itemResId = 3041;

	private FPlayerController playerController;

	/// <summary>
	/// Holds the AI controller of every spawned soldier, in spawn order. Partner pawns are never
	/// added here.
	/// </summary>
	private List<FAIController> lansquenetList = new List<FAIController>();

	public float focusAttackCoolDown = 5f;

	/// <summary>
	/// Starts far in the past so IsInFocusAttackState is false at startup: -100 + 10 = -90, which
	/// Time.time never falls below.
	/// </summary>
	private float focusAttackStartTime = -100f;

	public float focusAttackDuration = 10f;

	/// <summary>
	/// Time gathered since the last retarget check; Update resets it after passing 0.1 seconds, so
	/// retargeting runs about ten times a second.
	/// </summary>
	private float updateCurAimPawnTime;

	/// <summary>
	/// Set when a focus attack starts and cleared by Update's cleanup, so the end-of-attack work
	/// runs only once per attack.
	/// </summary>
	private bool _foucesFrieStart;

	/// <summary>
	/// Scene object created on the first focus attack and reused after that; it is destroyed only
	/// in Update's cleanup or in OnDestroy.
	/// </summary>
	private GameObject _targetObj;

	/// <summary>
	/// Events this manager listens for; AttachEvent and DetachEvent walk this same array, so each
	/// attach has a matching detach.
	/// </summary>
	private uint[] listenKeyList = new uint[]
	{
        GameLogicEventDefs.EVENT_PAWN_SKILL_END,
        GameLogicEventDefs.EVENT_PAWN_SKILL_START,
        GameLogicEventDefs.PATH_MOVE_EVENT,
        GameLogicEventDefs.Event_Lansquenet_Substitution
	};

	public ParticleSystem focusEffectTeamplate;

	/// <summary>
	/// Height above the pawn's root for the focus marker, used only when the target has no
	/// DefaultEffectAttachTrans.
	/// </summary>
	public float focusEffectOffset = 0.9f;

	public AudioClip focusAttackSound;

	public bool IsInAwardLevel = false;

	/// <summary>
	/// Pawn the soldiers are focusing on now; while it is alive, SetLansquenetsTarget ignores new
	/// targets.
	/// </summary>
	private FPawn curAimPawn;

	/// <summary>
	/// Marker effect created on first use, then moved from target to target and only hidden between
	/// attacks.
	/// </summary>
	private ParticleSystem focusAttackParticle;

	private bool _isShotSpace;

	/// <summary>
	/// Gives out the live list, not a copy, so callers that change it change this manager's list.
	/// </summary>
	public List<FAIController> LansquenetList
	{
		get
		{
			return this.lansquenetList;
		}
	}

	/// <summary>
	/// The controller is fetched before any early return, so the focus and order methods still have
	/// it in levels where no soldiers spawn.
	/// </summary>
	private void Awake()
	{
		this.playerController = base.GetComponent<FPlayerController>();
		// Team games, gun tutorials, standalone PVE levels marked as not allowing soldiers,
		// unknown sublevels, and vehicle or sniper levels all return here. In those cases nothing
		// loads and AttachEvent is never called.
		if (FGlobalMiscData.Instance.IsTeamGame())
		{
			return;
		}
		if (FGlobalMiscData.TutorialPhase == TutorialPhase.GUN_USAGE || FGlobalMiscData.TutorialPhase == TutorialPhase.GUNCOMBAT_USAGE || FGlobalMiscData.TutorialPhase == TutorialPhase.SNIPER_USAGE)
		{
			return;
		}
		tdrStruct.ResSpecialLevelDesc resSpecialLevelDesc = FTableMgr.Instance.specialLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
		if (FGlobalMiscData.Instance.IsStandalonePVEMode() && resSpecialLevelDesc != null && resSpecialLevelDesc.iCanUseLansquenet == 0)
		{
			return;
		}
		FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
		if (sublevel == null)
		{
			return;
		}
		if (sublevel.levelType == ELevelType.Vehicle || sublevel.levelType == ELevelType.Sniper)
		{
			return;
		}
		if (sublevel.levelType == ELevelType.Award)
		{
			this.IsInAwardLevel = true;
		}
		else
		{
			this.IsInAwardLevel = false;
		}
		FLansquenetManager.Instance.InitNowLegalLans();
		// i is the slot index in the active list. GetLegalLanGID returns a non-positive value for
		// slots that have no legal soldier to load.
		List<int> activeLansList = FLansquenetManager.Instance.GetActiveLansList();
		int nextAssignID = 0;
		for (int i = 0; i < activeLansList.Count; i++)
		{
			int legalLanGID = FLansquenetManager.Instance.GetLegalLanGID(i);
			if (legalLanGID > 0)
			{
				// assignID takes the value before the increment. Assign IDs therefore run 0, 1, 2…
				// over legal soldiers only, while i keeps the slot index. With slots 0 and 2
				// legal, they get assign IDs 0 and 1 and lanIndex 0 and 2.
				int assignID = nextAssignID++;
				// In challenge modes the assign ID is stored in the soldier's in-game state, so a
				// later substitution can reuse the same spawn point.
				if (FGlobalMiscData.Instance.IsChallengeNewMode() || FGlobalMiscData.Instance.IsChlgMode())
				{
					LansquenetInGameState lanGameInState = FLansquenetManager.Instance.GetLanGameInState(legalLanGID);
					if (lanGameInState != null)
					{
						lanGameInState.assignID = assignID;
						lanGameInState.isActive = true;
					}
				}
				this.LoadLansRes(legalLanGID, assignID, i);
			}
		}
		// The hired friend gets the next assign ID after the legal soldiers. With two legal
		// soldiers it gets ID 2 and spawns at LansquenetPoint_2.
		this.LoadHireFriendAvatar(nextAssignID++);
		this.AttachEvent();
	}

	/// <summary>
	/// Loads a soldier's base record through its data and resId, spawns its prefab, then spawns its
	/// partner through iParnterID when that record exists. The partner loads only if its prefab
	/// path is non-empty and the main pawn came back non-null.
	/// </summary>
	protected void LoadLansRes(int lanGID, int assignID, int lanIndex)
	{
		FLansquenetPawn fLansquenetPawn = null;
		FTempLansquenetData fTempLansquenetData = FLansquenetManager.Instance.FindLansquenetData(lanGID, 0);
		if (fTempLansquenetData == null)
		{
			return;
		}
		tdrStruct.ResLansquenetBase resLansquenetBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(fTempLansquenetData.resId);
		if (resLansquenetBase != null)
		{
			fLansquenetPawn = this.LoadLansquenetPrefab(FTableMgr.BytesToString(ref resLansquenetBase.szPrefabPath), assignID, lanIndex, lanGID, false, string.Empty);
			tdrStruct.ResLansquenetBase resLansquenetBase2 = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resLansquenetBase.iParnterID);
			if (resLansquenetBase2 != null)
			{
				string partnerPrefabPath = FTableMgr.BytesToString(ref resLansquenetBase2.szPrefabPath);
				if (partnerPrefabPath != string.Empty && fLansquenetPawn != null)
				{
					this.LoadPartnerPrefab(partnerPrefabPath, fLansquenetPawn, resLansquenetBase2);
				}
			}
		}
		else
		{
			FDebug.LogError("LoadLansquenet failed, resid can not find: " + fTempLansquenetData.resId);
		}
	}

	/// <summary>
	/// Spawns the hired friend. The special boy prefab comes first. Otherwise a hire detail with
	/// iId &gt; 0 is needed. An avatar ID of 0 falls back to the default avatar, and a missing
	/// avatar config falls back to the default prefab with no material override. The gid passed is
	/// 0, so the pawn's lansquenetGID is left unset.
	/// </summary>
	protected void LoadHireFriendAvatar(int index)
	{
		if (FLansquenetManager.Instance.isHireGuangsSuBoy)
		{
			this.LoadLansquenetPrefab(FDefaultValues.Instance.GetString("BattleFriendGuangsuBoyPrefab"), index, HIRE_FRIEND_LANS_INDEX, 0, false, string.Empty);
			return;
		}
		if (FFriendSysManager.Instance.HireFriendDetail == null || FFriendSysManager.Instance.HireFriendDetail.iId <= 0)
		{
			return;
		}
		string prefabPath = string.Empty;
		string matPath = string.Empty;
		int avatarResId = FFriendSysManager.Instance.HireFriendDetail.iAvatarResId;
		if (avatarResId == 0)
		{
			avatarResId = FGlobalPlayerData.DEFAULT_AVATAR_ID;
		}
		tdrStruct.AvatarResDeail roleLansquenetAvatarResCfg = FRoleManager.Instance.GetRoleLansquenetAvatarResCfg(avatarResId, EGraphicLevel.INVALID);
		if (roleLansquenetAvatarResCfg == null)
		{
			prefabPath = FDefaultValues.Instance.GetString("BattleFriendPrefab");
		}
		else
		{
			prefabPath = FTableMgr.BytesToString(ref roleLansquenetAvatarResCfg.szPrefabPath);
			matPath = FTableMgr.BytesToString(ref roleLansquenetAvatarResCfg.szMatPath);
		}
		this.LoadLansquenetPrefab(prefabPath, index, HIRE_FRIEND_LANS_INDEX, 0, true, matPath);
	}

	/// <summary>
	/// Loads four prefabs whose paths end in 1 to 4, at assign IDs and slot indices 0 to 3, only
	/// when the task level loaded normally.
	/// </summary>
	private void CreateTestLansquenets()
	{
		if (!FGameManager.Instance.IsLoadTaskLevelNormal)
		{
			return;
		}
		string prefabPathPrefix = "$(Resources)prefabs/Lansquenet/Lansquenet00";
		int assignID = 0;
		for (int i = 0; i < 4; i++)
		{
			this.LoadLansquenetPrefab(prefabPathPrefix + (i + 1).ToString(), assignID, i, 0, false, string.Empty);
			assignID++;
		}
	}

	/// <summary>
	/// Releases the focus sound, removes the focus target object, and detaches from the dispatcher.
	/// Detaching runs even if Awake returned before attaching.
	/// </summary>
	private void OnDestroy()
	{
		Resources.UnloadAsset(this.focusAttackSound);
		this.focusAttackSound = null;
		if (null != this._targetObj)
		{
			UnityEngine.Object.Destroy(this._targetObj);
		}
		this._targetObj = null;
		this.DetachEvent();
	}

	/// <summary>
	/// Runs in two phases. Inside the focus window, it pushes the player's current target to the
	/// soldiers on the 0.1-second timer. Once the window has passed, it runs the cleanup branch a
	/// single time, because _foucesFrieStart is cleared.
	/// </summary>
	private void Update()
	{
		if (this.IsInFocusAttackState())
		{
			this.updateCurAimPawnTime += Time.deltaTime;
			if (this.updateCurAimPawnTime > 0.1f)
			{
				this.updateCurAimPawnTime = 0f;
				FPawn curTargetPawn = this.playerController.targetPawn;
				if (curTargetPawn != null)
				{
					this.SetLansquenetsTarget(curTargetPawn);
				}
				// The marker is hidden as soon as the focused pawn dies, even though the window is
				// still open.
				if (this.curAimPawn != null && this.curAimPawn.isDead)
				{
					this.focusAttackParticle.gameObject.SetActive(false);
				}
			}
		}
		else if (this._foucesFrieStart)
		{
			if (FGameManager.Instance != null)
			{
				// Cleanup order: notify the game manager, drop the target object and focus pawn,
				// hide the marker, tell each soldier the attack ended, and reset its focus state.
				FGameManager.Instance.DesertStar.OnLansquenetAllFireEnd(this.focusAttackStartTime);
			}
			this._foucesFrieStart = false;
			UnityEngine.Object.Destroy(this._targetObj);
			this._targetObj = null;
			this.curAimPawn = null;
			if (this.focusAttackParticle != null && this.focusAttackParticle.gameObject.activeSelf)
			{
				this.focusAttackParticle.gameObject.SetActive(false);
			}
			for (int i = 0; i < this.lansquenetList.Count; i++)
			{
				if (this.lansquenetList[i] != null)
				{
					this.lansquenetList[i].OnPlayerEvent(this.playerController.gameObject, EPlayerEvent.EPlayerEvent_EndLansquenetAttack);
					FLansquenetPawn fLansquenetPawn = this.lansquenetList[i].MyPawn as FLansquenetPawn;
					if (fLansquenetPawn != null)
					{
						fLansquenetPawn.SetFocusAttackState(false, 1f);
					}
				}
			}
			// Removes buff 7122 from the player's pawn, undoing the buff add that
			// OrderLansquenetFocusAttack fires.
			BuffDataMsg buffDataMsg = new BuffDataMsg();
			if (buffDataMsg != null)
			{
				buffDataMsg = new BuffDataMsg();
				buffDataMsg.buffID = 7122;
				buffDataMsg.buffTargetType = 1;
				buffDataMsg.targetList.Add(FPlayerController.Instance.MyPawn);
				FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_REMOVE_EVENT, buffDataMsg, null);
			}
		}
	}

	/// <summary>
	/// Sets the window start to 0, so the focus state ends once Time.time reaches
	/// focusAttackDuration. It sends end events to the soldiers but leaves _foucesFrieStart set.
	/// </summary>
	public void EndLogic()
	{
		if (this._foucesFrieStart)
		{
			if (FGameManager.Instance != null)
			{
				FGameManager.Instance.DesertStar.OnLansquenetAllFireEnd(this.focusAttackStartTime);
			}
			this.focusAttackStartTime = 0f;
			for (int i = 0; i < this.lansquenetList.Count; i++)
			{
				if (this.lansquenetList[i] != null)
				{
					this.lansquenetList[i].OnPlayerEvent(this.playerController.gameObject, EPlayerEvent.EPlayerEvent_EndLansquenetAttack);
				}
			}
		}
	}

	/// <summary>
	/// Spawns one soldier and places it. A null path or a negative assignID returns null. The
	/// controller joins lansquenetList before the pawn and spawn-point checks. If those checks
	/// fail, the method returns null but the controller stays in the list and the object keeps its
	/// pooled position.
	/// </summary>
	public FLansquenetPawn LoadLansquenetPrefab(string prefabpath, int assignID, int lansIndex, int gid, bool isFriend = false, string matPath = "")
	{
		if (prefabpath == null || assignID < 0)
		{
			FDebug.Log(string.Concat(new object[]
			{
                "Lansquenet fail! invalid prfab=",
                prefabpath,
                ", or assignID=",
                assignID
			}));
			return null;
		}
		GameObject lansObj = FPoolUtils.Spawn(prefabpath, EPoolType.Default);
		if (lansObj == null)
		{
			FDebug.LogError("LoadLansquenetPrefab FPoolUtils.Spawn failed!");
			return null;
		}
		// An empty matPath keeps the prefab's own material. Otherwise the loaded material replaces
		// the material on the first SkinnedMeshRenderer in the children.
		if (matPath != string.Empty)
		{
			FLoadReq fLoadReq = FResourceMgr.CreateLoadReq(matPath, ELoadResType.Default, null, null);
			FResourceMgr.Instance.Load(fLoadReq, false);
			if (fLoadReq != null && fLoadReq.asset != null)
			{
				SkinnedMeshRenderer skinnedMesh = lansObj.GetComponentInChildren<SkinnedMeshRenderer>();
				if (skinnedMesh != null)
				{
					skinnedMesh.material = (fLoadReq.asset as Material);
				}
			}
		}
		// Names the object after its assign ID, the same number that picks its LansquenetPoint
		// below.
		string name = "LansquenetPawn_" + assignID.ToString();
		lansObj.name = name;
		tdrStruct.ResLansquenetBase resLansquenetBase = null;
		FTempLansquenetData fTempLansquenetData = FLansquenetManager.Instance.FindLansquenetData(gid, 0);
		if (fTempLansquenetData != null)
		{
			resLansquenetBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(fTempLansquenetData.resId);
		}
		FAIController fAIController = null;
		if (lansObj != null)
		{
			fAIController = lansObj.GetComponent<FAIController>();
			if (fAIController != null)
			{
				this.lansquenetList.Add(fAIController);
			}
			FMercenaryController mercenaryController = lansObj.GetComponent<FMercenaryController>();
			if (mercenaryController != null && resLansquenetBase != null)
			{
				// The AI type comes from the table record, and only when gid finds data; the hired
				// friend (gid 0) keeps its prefab's mercenary type.
				mercenaryController.mercenaryType = (EMercenaryType)resLansquenetBase.chAIType;
			}
		}
		FLansquenetPawn fLansquenetPawn = lansObj.GetComponentInChildren<FLansquenetPawn>();
		if (fLansquenetPawn == null)
		{
			return null;
		}
		fLansquenetPawn.partnerPawn = null;
		fLansquenetPawn.lansquentIndex = lansIndex;
		fLansquenetPawn.teamNum = 0;
		fLansquenetPawn.IsFriend = isFriend;
		// A gid of 0 or less (the hired friend and test soldiers) keeps whatever lansquenetGID the
		// pawn already had.
		if (gid > 0)
		{
			fLansquenetPawn.lansquenetGID = gid;
		}
		string pointName = "LansquenetPoint_" + assignID.ToString();
		GameObject pointObj = GameObject.Find(pointName);
		if (pointObj == null)
		{
			return null;
		}
		FLansquenetPosition lansPosition = pointObj.GetComponent<FLansquenetPosition>();
		if (lansPosition == null)
		{
			return null;
		}
		// Placed at the point's cover position and given the point's rotation. The controller's
		// attack position and bunker are set to the same point.
		lansObj.transform.position = lansPosition.GetCoverPosition();
		lansObj.transform.eulerAngles = lansPosition.transform.eulerAngles;
		if (fAIController != null)
		{
			fAIController.currentAttackPosition = pointObj.GetComponentInChildren<FLansquenetPosition>();
			fAIController.curAttackingBunker = pointObj;
		}
		return fLansquenetPawn;
	}

	/// <summary>
	/// Spawns the partner and links the two pawns to each other. The partner is not added to
	/// lansquenetList, so group orders reach it only through the controller's partner methods.
	/// </summary>
	public void LoadPartnerPrefab(string prefabpath, FLansquenetPawn lansquenetPawn, tdrStruct.ResLansquenetBase info)
	{
		if (prefabpath == null || lansquenetPawn == null || info == null)
		{
			FDebug.LogError("prefabpath is null");
			return;
		}
		GameObject partnerObj = FPoolUtils.Spawn(prefabpath, EPoolType.Default);
		if (partnerObj == null)
		{
			FDebug.LogError("GameObject is null");
			return;
		}
		FLansquenetPawn fLansquenetPawn = partnerObj.GetComponentInChildren<FLansquenetPawn>();
		if (fLansquenetPawn == null)
		{
			FDebug.LogError("pawn is null");
			return;
		}
		fLansquenetPawn.partnerPawn = lansquenetPawn;
		fLansquenetPawn.lansquenetResId = info.iID;
		lansquenetPawn.partnerPawn = fLansquenetPawn;
	}

	/// <summary>
	/// True only while Time.time is before start plus duration. With start 20 and duration 10, it
	/// is true up to time 30.
	/// </summary>
	public bool IsInFocusAttackState()
	{
		return Time.time < this.focusAttackStartTime + this.focusAttackDuration;
	}

	/// <summary>
	/// Sends every soldier after a new target, but only during the focus window. It keeps the
	/// current target while that target lives, and it ignores null, dead, hostage, lansquenet and
	/// barrel pawns.
	/// </summary>
	public void SetLansquenetsTarget(FPawn newAimPawn)
	{
		if (this.curAimPawn != null && !this.curAimPawn.isDead)
		{
			return;
		}
		if (null == newAimPawn || newAimPawn is FHostagePawn || newAimPawn is FLansquenetPawn)
		{
			return;
		}
		if (newAimPawn == null && this.IsInFocusAttackState())
		{
			this._targetObj.transform.position = this.playerController.GetAimPositon();
			if (!this._isShotSpace)
			{
				this.curAimPawn = null;
				this._isShotSpace = true;
				for (int i = 0; i < this.lansquenetList.Count; i++)
				{
					this.lansquenetList[i].curAttackTarget = this._targetObj;
					this.lansquenetList[i].SetEnemy(this._targetObj);
					this.lansquenetList[i].OnPlayerEvent(this.playerController.gameObject, EPlayerEvent.EPlayerEvent_OrderLansquenetAttack);
				}
			}
			return;
		}
		if (newAimPawn == null || newAimPawn.isDead || newAimPawn is FBarrelPawn)
		{
			return;
		}
		if (this.curAimPawn != null && !this.curAimPawn.isDead)
		{
			return;
		}
		if (this.IsInFocusAttackState() && newAimPawn != this.curAimPawn)
		{
			this.curAimPawn = newAimPawn;
			this._isShotSpace = false;
			for (int j = 0; j < this.lansquenetList.Count; j++)
			{
				// Soldiers are given the target's controller object, not the pawn, both as
				// curAttackTarget and through SetEnemy.
				this.lansquenetList[j].curAttackTarget = this.curAimPawn.GetController().gameObject;
				this.lansquenetList[j].SetEnemy(this.curAimPawn.GetController().gameObject);
				this.lansquenetList[j].OnPlayerEvent(this.playerController.gameObject, EPlayerEvent.EPlayerEvent_OrderLansquenetAttack);
			}
			if (this.curAimPawn != null && this.focusEffectTeamplate != null)
			{
				if (this.focusAttackParticle == null)
				{
					this.focusAttackParticle = UnityEngine.Object.Instantiate(this.focusEffectTeamplate);
					FDebug.Log("=== Create focusAttackParticle ===");
				}
				this.focusAttackParticle.gameObject.SetActive(true);
				// Puts the marker on the target's effect attach point if it has one; otherwise it
				// goes on the pawn's root, raised by focusEffectOffset.
				if (this.curAimPawn.DefaultEffectAttachTrans)
				{
					this.focusAttackParticle.transform.parent = this.curAimPawn.DefaultEffectAttachTrans;
					this.focusAttackParticle.transform.localPosition = Vector3.zero;
				}
				else
				{
					this.focusAttackParticle.transform.parent = this.curAimPawn.transform;
					this.focusAttackParticle.transform.localPosition = new Vector3(0f, this.focusEffectOffset, 0f);
				}
				this.focusAttackParticle.transform.localEulerAngles = Vector3.zero;
				// The marker's size comes from each target's focusParticleScale, so it is reset on
				// every retarget.
				this.focusAttackParticle.startSize = this.curAimPawn.focusParticleScale;
			}
		}
	}

	/// <summary>
	/// Starts a focus attack lasting duration seconds. It fails with an empty list, when every
	/// soldier's pawn is dead, or when the target prefab can't be instantiated. On success it
	/// returns true, and the task notification is sent only when srcPawn is non-null.
	/// </summary>
	public bool OrderLansquenetFocusAttack(FPawn srcPawn, FPawn targetPawn, float duration)
	{
		if (this.lansquenetList.Count == 0)
		{
			FDebug.Log("you have no lansquenet!");
			return false;
		}
		// All dereferences MyPawn on each controller, so a destroyed entry in the list would break
		// this check.
		if (this.lansquenetList.All((FAIController lansquenet) => lansquenet.MyPawn.isDead))
		{
			FDebug.Log("lansquenet all dead!");
			return false;
		}
		if (null == this._targetObj)
		{
			string focusTargetPath = FDefaultValues.Instance.GetString("FocusTargetPrefab");
			this._targetObj = (UnityEngine.Object.Instantiate(FResourceMgr.Instance.Load(focusTargetPath, ELoadResType.Default)) as GameObject);
			if (null == this._targetObj)
			{
				return false;
			}
		}
		FPawn curAimedPawn = this.playerController.GetCurAimedPawn();
		this._isShotSpace = (curAimedPawn != null);
		if (FGlobalMiscData.IsPlaySound)
		{
			this.playerController.MyPawn.PlayOneShot(this.focusAttackSound, 1f);
		}
		// The flag is set before the window opens. Update's cleanup branch then runs once after
		// focusAttackStartTime + duration passes.
		this._foucesFrieStart = true;
		for (int i = 0; i < this.lansquenetList.Count; i++)
		{
			FLansquenetPawn fLansquenetPawn = this.lansquenetList[i].MyPawn as FLansquenetPawn;
			if (fLansquenetPawn != null)
			{
				fLansquenetPawn.SetFocusAttackState(true, 0f);
			}
		}
		this.focusAttackDuration = duration;
		this.focusAttackStartTime = Time.time;
		// curAimPawn is cleared before the window opens. Otherwise a still-living old target would
		// make SetLansquenetsTarget keep it and skip the player's current aim.
		this.curAimPawn = null;
		this.SetLansquenetsTarget(curAimedPawn);
		// Adds buff 7122 to the player's pawn; Update removes it again when the window ends.
		BuffDataMsg buffDataMsg = new BuffDataMsg();
		if (buffDataMsg != null)
		{
			buffDataMsg = new BuffDataMsg();
			buffDataMsg.buffID = 7122;
			buffDataMsg.buffTargetType = 1;
			buffDataMsg.targetList.Add(FPlayerController.Instance.MyPawn);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, buffDataMsg, null);
		}
		if (srcPawn == null)
		{
			return true;
		}
		FTaskManager.NotifyUseSkillBy(new FTaskTargetUseSkill
		{
			obj = srcPawn,
			skillType = ESkillType.ESkillType_FocusAtk
		});
		return true;
	}

	/// <summary>
	/// Moves each soldier to EnterPoint_ plus its position in the list, not its assign ID. Soldiers
	/// with no matching point stay where they are, and their partners are not sent in.
	/// </summary>
	public bool OrderLansquenetEnterScene()
	{
		if (this.lansquenetList.Count == 0)
		{
			FDebug.Log("you have no lansquenet!");
			return false;
		}
		for (int i = 0; i < this.lansquenetList.Count; i++)
		{
			if (this.lansquenetList[i] != null)
			{
				GameObject enterPoint = GameObject.Find("EnterPoint_" + i.ToString());
				if (!(enterPoint == null))
				{
					this.lansquenetList[i].gameObject.transform.position = enterPoint.transform.position;
					this.lansquenetList[i].gameObject.transform.eulerAngles = enterPoint.transform.eulerAngles;
					FLansquenetController fLansquenetController = this.lansquenetList[i] as FLansquenetController;
					if (fLansquenetController != null)
					{
						fLansquenetController.PartnerGotoScene();
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Restarts each soldier's controller, then sends it to LansquenetPoint_ plus its list position
	/// and brings its partner in. Restart happens before the move, so the move order is not lost by
	/// the restart.
	/// </summary>
	public bool OrderLansquenetGetPosition()
	{
		if (this.lansquenetList.Count == 0)
		{
			FDebug.Log("you have no lansquenet!");
			return false;
		}
		for (int i = 0; i < this.lansquenetList.Count; i++)
		{
			if (this.lansquenetList[i] != null)
			{
				FLansquenetController fLansquenetController = this.lansquenetList[i] as FLansquenetController;
				if (fLansquenetController != null)
				{
					fLansquenetController.Restart();
				}
				this.lansquenetList[i].MoveToAttackPos(GameObject.Find("LansquenetPoint_" + i.ToString()));
				fLansquenetController = (this.lansquenetList[i] as FLansquenetController);
				if (fLansquenetController != null)
				{
					fLansquenetController.PartnerGotoScene();
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Unlike the other orders, the partner is sent off first, right after Restart, and then the
	/// soldier moves to LeavePoint_ plus its list position.
	/// </summary>
	public bool OrderLansquenetLeaveScene()
	{
		if (this.lansquenetList.Count == 0)
		{
			FDebug.Log("you have no lansquenet!");
			return false;
		}
		for (int i = 0; i < this.lansquenetList.Count; i++)
		{
			if (this.lansquenetList[i] != null)
			{
				FLansquenetController fLansquenetController = this.lansquenetList[i] as FLansquenetController;
				if (fLansquenetController != null)
				{
					fLansquenetController.Restart();
					fLansquenetController.PartnerLeaveScene();
				}
				this.lansquenetList[i].MoveToAttackPos(GameObject.Find("LeavePoint_" + i.ToString()));
			}
		}
		return true;
	}

	public List<FAIController> GetControllerList()
	{
		return this.lansquenetList;
	}

	public void DisableAllLansquenet()
	{
		for (int i = 0; i < this.lansquenetList.Count; i++)
		{
			if (this.lansquenetList[i] != null)
			{
				this.lansquenetList[i].gameObject.SetActive(false);
			}
		}
	}

	public void EnableAllLansquenet()
	{
		for (int i = 0; i < this.lansquenetList.Count; i++)
		{
			if (this.lansquenetList[i] != null)
			{
				this.lansquenetList[i].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Always returns false. The dispatcher's behaviour with that result is not shown here.
	/// </summary>
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		switch (key)
		{
			case GameLogicEventDefs.PATH_MOVE_EVENT:
				for (int j = 0; j < this.lansquenetList.Count; j++)
				{
					if (this.lansquenetList[j] != null)
					{
						this.lansquenetList[j].StopAllSkill(false);
					}
				}
				break;
			case GameLogicEventDefs.EVENT_PAWN_SKILL_END:
				{
					// Unboxing param1 works only if the event boxed a ushort; any other boxed type
					// throws InvalidCastException.
					ushort pawnID = (ushort)param1;
					for (int i = 0; i < this.lansquenetList.Count; i++)
					{
						if (this.lansquenetList[i].MyPawn.PawnID == pawnID)
						{
							FLansquenetController fLansquenetController = this.lansquenetList[i] as FLansquenetController;
							if (fLansquenetController != null)
							{
								fLansquenetController.OnSkillEnd();
							}
						}
					}
					break;
				}
			case GameLogicEventDefs.EVENT_PAWN_SKILL_START:
				{
					ushort pawnID = (ushort)param1;
					for (int k = 0; k < this.lansquenetList.Count; k++)
					{
						if (this.lansquenetList[k].MyPawn.PawnID == pawnID)
						{
							FLansquenetController fLansquenetController2 = this.lansquenetList[k] as FLansquenetController;
							if (fLansquenetController2 != null)
							{
								fLansquenetController2.OnSkillStart();
							}
						}
					}
					break;
				}
			case GameLogicEventDefs.Event_Lansquenet_Substitution:
				{
					// A substitution loads the new soldier with the old one's assign ID and seat,
					// so it spawns at the same LansquenetPoint. That seat is then recorded as the
					// new soldier's fight slot.
					int oldLanGID = (int)param1;
					int newLanGID = (int)param2;
					LansquenetInGameState lanGameInState = FLansquenetManager.Instance.GetLanGameInState(oldLanGID);
					if (lanGameInState != null)
					{
						this.LoadLansRes(newLanGID, lanGameInState.assignID, lanGameInState.seatID);
						FLansquenetManager.Instance.SetNowFightLans(newLanGID, lanGameInState.seatID);
					}
					break;
				}
		}
		return false;
	}

	/// <summary>
	/// All events share priority 0.
	/// </summary>
	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	public void AttachEvent()
	{
		for (int i = 0; i < this.listenKeyList.Length; i++)
		{
			FGameRoot.rootEventDispatcher.AttachListenerNow(this, this.listenKeyList[i]);
		}
	}

	public void DetachEvent()
	{
		for (int i = 0; i < this.listenKeyList.Length; i++)
		{
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, this.listenKeyList[i]);
		}
	}
}
