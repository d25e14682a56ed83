/*
 * Receives the client's match network messages and applies them to the local scene. As a Unity
 * component it registers its handlers on Awake. Each server notify or response is unpacked by
 * message id and operation type and passed to a handler that updates pawns, controllers, pickups,
 * buffs, scores or voice state. Remote players become simulate controllers tracked in
 * allPawnMapping by character id, and playerIdList and PlayerIDList are rebuilt from that map when
 * it changes. Most handlers first forward their payload to the on-look notify sender when one
 * exists. Observer replays reuse the same handlers through ObMsgnotifyDeal and ObMsgReqDeal.
 */
using System;
using UnityEngine;
using protocol;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A MonoBehaviour, so it follows Unity's lifecycle. Awake attaches eleven message handlers, Update
/// ticks in-game reconnect while in PVP mode, and OnDestroy detaches the handlers, clears the AI
/// manager and resets the player state. Other code reaches it through
/// FGameManager.Instance.MatchMsgDispatcher, as FindEnemey does, so its maps are the shared record
/// of which characters are in the match.
/// </summary>
public class FMatchMsgDispatcher : MonoBehaviour
{
    /// <summary>
    /// Lowest character id that FindPawn treats as a player pawn. Ids from 10000 upward are looked
    /// up as the local player or in allPawnMapping, while ids from 1 to 9999 are treated as widget
    /// ids and resolved through GetBarrel. For example, 10003 takes the pawn lookup and 150 takes
    /// the barrel lookup, unless the 11000 rule in FindPawn applies first.
    /// </summary>
    public const int MIN_CHARACTOR_ID = 10000;
    private const float END_MATCH_DELAY = 0f;

    //重要! 客户端的playerIdList目前用于消息发送玩家列表数组，单独创建消息进行维护容易出现数据错误，
    //故仅在 FMatchMsgDispatcher.AddToPawnMapping, FMatchMsgDispatcher.RemoveFromPawnMapping中维护该列表
    private List<UInt16> playerIdList = null;

    //每一帧都会刷新simulateController的预测数据
    private Dictionary<UInt16, FPawn> allPawnMapping = new Dictionary<UInt16, FPawn>();
    /// <summary>
    /// Owned by this dispatcher for its whole lifetime. MapInfoNotify sets DisableInGameReconnect,
    /// IsGaming and GameStartTickCount when a PVP map starts, EndMatchNotify clears IsGaming,
    /// Update calls UpdateReconnect each frame in PVP mode, and DispatchInGameReconnectRsp hands it
    /// the server's reconnect response.
    /// </summary>
    readonly private FInGameReconnectMgr inGameReconnectMgr = new FInGameReconnectMgr();

    /// <summary>
    /// Read-only access to the reconnect manager. The field is readonly, so the instance is never
    /// replaced and callers may keep the reference.
    /// </summary>
    public FInGameReconnectMgr InGameReconnectMgr
    {
        get { return inGameReconnectMgr; }
    }

    /// <summary>
    /// AI数据的数据管理器
    /// </summary>
    public FPVPAIManager AIManager = new FPVPAIManager();

    /// <summary>
    /// MapInfoNotify writes senceProtectSecond below: it takes chSenceProtectSecond when that value
    /// is positive and resets to 0 otherwise, so a value from an earlier match is not kept.
    /// HideInInspector only hides these public fields in the Unity inspector.
    /// </summary>
    [HideInInspector]
    public float senceProtectSecond = 0f;
    [HideInInspector]
    public float skillResultDelayTimeMax = 0f;
    //缓存通信数据
    [HideInInspector]
    public FInGameOnLookNotifySender inGameOnLookNotifySender;

    /// <summary>
    /// 网络传输不过来的找回玩家数据都为空，目前来看不太好修改，而AI也需要用到玩家数据
    /// 先缓存下来，放到客户端现有流程中，后继再想办法这样写
    /// </summary>
    private Dictionary<UInt16, CSMatchPlayerData> delayCreateMatchPlayerDataMapping = new Dictionary<UInt16, CSMatchPlayerData>();

    /// <summary>
    /// Array snapshot of playerIdList. Each place in this class that changes the list assigns a
    /// fresh ToArray copy here, so a caller holding an earlier array keeps a stable view while the
    /// list is rebuilt. The private setter means only this class replaces it.
    /// </summary>
    public UInt16[] PlayerIDList
    {
        get;
        private set;
    }

    /// <summary>
    /// When true, EndMatchHandler leaves the current pop messages on screen at a normal match end
    /// instead of hiding them. This class reads the flag but never sets it.
    /// </summary>
    [HideInInspector]
    public bool isLocalPlayerCheat = false;

    /// <summary>
    /// Handlers are registered in Awake rather than Start, so they exist as soon as the component
    /// does. AttachEvent is virtual, so a subclass can change the set, and OnDestroy calls the
    /// matching DetachEvent.
    /// </summary>
    void Awake()
    {
        this.AttachEvent();
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Ticks the in-game reconnect manager once per frame, but only while the global mode reports
    /// PVP; in other modes it is never ticked from here.
    /// </summary>
    void Update()
    {
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            inGameReconnectMgr.UpdateReconnect();
        }
    }

    /// <summary>
    /// Teardown mirrors Awake. Handlers are unregistered first, so no further message reaches this
    /// dispatcher during cleanup. Then the AI manager drops its controllers and the shared PVP
    /// player state returns to MATCH_PLAYER_STATE_NONE.
    /// </summary>
    void OnDestroy()
    {
        this.DetachEvent();
        AIManager.ClearAll();
        FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_NONE;
    }

    /// <summary>
    /// 创建通信缓存
    /// </summary>
    public void CreateInGameOnLookNotifySender()
    {
        // Creates the on-look sender only when none exists. A second call logs an error and keeps
        // the existing instance, so data already cached in it stays. Once it is set, most notify
        // handlers below forward their payload to it before acting.
        if (inGameOnLookNotifySender == null)
        {
            inGameOnLookNotifySender = new FInGameOnLookNotifySender();
        }
        else
        {
            FDebug.LogError("onLookMsgSender is not null!");
        }
    }

    /// <summary>
    /// 销毁通信缓存
    /// </summary>
    public void DestroyInGameOnLookNoitifySender()
    {
        // Clearing the reference stops forwarding in every handler that checks
        // inGameOnLookNotifySender for null. Calling this while it is already null only logs an
        // error.
        if (inGameOnLookNotifySender != null)
        {
            inGameOnLookNotifySender = null;
        }
        else
        {
            FDebug.LogError("onLookMsgSender is null, can't destoy twice!");
        }
    }

    /// <summary>
    /// 初始化防止数据
    /// </summary>
    protected void InitPawnArmorSys(FPawn pawn, ArmerEquipSchemeDetail armorDetails)
    {
        // Applies armor set data to a pawn only in PVP mode and only when the pawn, the equip
        // detail and its astArmerSetDetail array all exist; any missing piece makes it return
        // silently. InitAllPVPPawn calls it for the local player's own record.
        if (FGlobalMiscData.Instance.IsPVPMode() == false)
        {
            return;
        }
        if (pawn == null)
        {
            return;
        }
        if (armorDetails == null || armorDetails.astArmerSetDetail == null)
        {
            return;
        }
        pawn.InitArmorSysInfo(armorDetails.astArmerSetDetail);
    }

    /// <summary>
    /// Builds a remote player's object from server data. It picks a start bunker, loads and
    /// instantiates the controller prefab there, loads and parents the avatar, binds each
    /// FController to the new pawn and animator, and applies the material. It then fills ids, team,
    /// name, server data and the score row, and maps the pawn. It returns null early when no bunker
    /// can be found or the pawn is missing. When the avatar or the simulate controller component is
    /// missing, it logs and returns null at the end.
    /// </summary>
    private FSimulateController CreateSimulateController(CSMatchPlayerData matchPlayerData)
    {
        // GetBunker returns null outside team games, so in those modes the fallback below always
        // runs. The fallback takes the team spawn point from FMatchMapMgr; in team PVE, an active
        // scene object named Bunker0, if found, replaces it.
        FBunker vBunker = GetBunker(matchPlayerData.iCoverId);
        if (vBunker == null)
        {
            // The unusable cover id is logged before the fallback, so the server data that caused
            // it can be traced.
            FFileLogger.LogError("invalid coverId = " + matchPlayerData.iCoverId);
            vBunker = FMatchMapMgr.Instance.GetSpawnPoint(matchPlayerData.iTeamNum);

            if (FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                // GameObject.Find matches active objects by name, so a deactivated Bunker0 is not
                // found and the spawn point stays in use.
                GameObject clientBunker = GameObject.Find("Bunker0");
                if (clientBunker != null)
                {
                    vBunker = clientBunker.GetComponent<FBunker>();
                }
            }
        }
        // Null only when the cover id and every fallback failed; the method then exits before any
        // prefab is loaded or instantiated.
        if (vBunker == null)
        {
            FPVPFileLogger.LogError("simController bunker is null!");
            return null;
        }

        FSimulateController simController = null;

        tdrStruct.AvatarResDeail avatarResPath = null;
        // isFriend and the free-move flag select the avatar variant in the tables. In festival
        // mode, a record with chIsLansquenet above 0 takes its avatar from the carried lansquenet
        // resource id. Every other case uses the role's avatar resource id.
        bool isFriend = FHUD.IsLocalPlayerFriend(matchPlayerData.iTeamNum);
        if (FGameManager.Instance.PvpFestivalMgr.IsFestivalMode())
        {
            if (matchPlayerData.chIsLansquenet > 0)
            {
                avatarResPath =
                    FPVPModeMsgDispatcher.GetLansAvatarResDetail(matchPlayerData.stCarriedLansquenets.iResId,
                        isFriend, FPlayerPrefabLoader.Instance.isFreeMoveMode);
            }
            else
            {
                avatarResPath = FRoleManager.Instance.GetAvatarResDetail(matchPlayerData.stRoleInfo.iAvatarResId,
                    isFriend, FPlayerPrefabLoader.Instance.isFreeMoveMode);
            }
        }
        else
        {
            avatarResPath = FRoleManager.Instance.GetAvatarResDetail(matchPlayerData.stRoleInfo.iAvatarResId,
                isFriend, FPlayerPrefabLoader.Instance.isFreeMoveMode);
        }

        // Free-move PVP uses a separate controller prefab; all other modes use the default
        // SimController prefab. The chosen path is also the one reported in the error log below.
        string controllerPath = "$(Resources)prefabs/Avatar/SimController";
        if(FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            controllerPath = "$(Resources)prefabs/Avatar/SimController_FreeMove";
        }
        // 注释：使用LoadToPool 可以预加载，但是之后如果下载走Load的话，资源的引用计数会减1
        GameObject controllerPrefab = FResourceMgr.Instance.Load(controllerPath, ELoadResType.Default) as GameObject;

        GameObject controllerObj = null;

        // The controller is spawned directly at the chosen bunker's position and rotation;
        // TransportToBunker later places it into that bunker's state as well.
        controllerObj = Instantiate(controllerPrefab, vBunker.transform.position, vBunker.transform.rotation)
            as GameObject;

        if (controllerObj == null)
        {
            FDebug.LogError("Prefab is not find controllerPath = " + controllerPath);
            return null;
        }

        // When the table gave no avatar row, the prefab path comes from the DefaultPlayer3PPrefab
        // default value, so a missing row falls back to that configured prefab.
        string avatarPath = string.Empty;
        if (avatarResPath != null)
        {
            // Table paths are stored as byte arrays; BytesToString turns them into the resource
            // path passed to Load.
            avatarPath = FTableMgr.BytesToString(ref avatarResPath.szPrefabPath);
        }
        else
        {
            avatarPath = FDefaultValues.Instance.GetString("DefaultPlayer3PPrefab");
        }
        // 注释：使用LoadToPool 可以预加载，但是之后如果下载走Load的话，资源的引用计数会减1
        GameObject avatarPrefab = FResourceMgr.Instance.Load(avatarPath, ELoadResType.Default) as GameObject;

        GameObject avatarObj = null;
        // With DISABLE_PVP_LANSQUENET_POOL set, the avatar is a plain Instantiate at the origin;
        // otherwise it comes from the unit pool. Either way it is re-parented and zeroed under the
        // controller right after, so its spawn position does not matter.
        if (FPVPManger.DISABLE_PVP_LANSQUENET_POOL)
        {
            avatarObj = Instantiate(avatarPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        }
        else
        {
            avatarObj = FPoolUtils.Spawn(
                avatarPrefab,
                EPoolType.Unit
            );
        }

        // Everything that needs the avatar is under this check. Local position and rotation are
        // reset after parenting so the body sits on the controller's origin.
        if (avatarObj != null)
        {
            avatarObj.transform.parent = controllerObj.transform;
            avatarObj.transform.localPosition = Vector3.zero;
            avatarObj.transform.localEulerAngles = Vector3.zero;

            // Runs after parenting, so each FController on the controller object can find the new
            // avatar under it. Every one of them receives the same false argument.
            FController[] controllers = controllerObj.GetComponents<FController>();
            if (controllers != null)
            {
                for (int i = 0; i < controllers.Length; i++)
                {
                    controllers[i].InitPawnAndAnimator(false);
                }
            }

            // A material path from the same avatar row is loaded synchronously and, when the asset
            // exists, assigned to the first SkinnedMeshRenderer under the controller. With the
            // default prefab there is no row, so no material is swapped.
            if (avatarResPath != null)
            {
                string matPath = FTableMgr.BytesToString(ref avatarResPath.szMatPath);
                FLoadReq loadMatReq = FResourceMgr.CreateLoadReq(matPath, ELoadResType.Default);
                FResourceMgr.Instance.Load(loadMatReq);
                if (loadMatReq != null && loadMatReq.asset != null)
                {
                    SkinnedMeshRenderer meshRender = controllerObj.GetComponentInChildren<SkinnedMeshRenderer>();
                    if (meshRender != null)
                    {
                        meshRender.material = loadMatReq.asset as Material;
                    }
                }
            }

            // From here the controller is configured. Character id, title, team and name go to
            // both controller and pawn, and TransportToBunker places it in the start bunker before
            // the pawn is checked.
            simController = controllerObj.GetComponent<FSimulateController>();
            if (simController != null)
            {
                // The server's character id is written to both CharactorId and PawnID; the same id
                // is the allPawnMapping key.
                simController.CharactorId = matchPlayerData.wCharacterId;
                if (simController.MyPawn != null)
                {
                    simController.MyPawn.PawnID = matchPlayerData.wCharacterId;
                    simController.MyPawn.pawnTitleID = matchPlayerData.iTitleId;
                }
                simController.teamNum = matchPlayerData.iTeamNum;
                if (simController.MyPawn != null)
                {
                    simController.MyPawn.teamNum = matchPlayerData.iTeamNum;
                    simController.MyPawn.pawnName = FTableMgr.BytesToString(ref matchPlayerData.szPlayerName);
                }
                simController.TransportToBunker(vBunker, 0, false);
                FPawn myPawn = simController.MyPawn;
                // A missing pawn aborts before the score table, the notify center and the pawn map
                // are touched, so none of them sees a half-built player.
                if (myPawn == null)
                {
                    FFileLogger.LogError("Create SimController Failed, myPawn is null! pawnId=" +
                        matchPlayerData.wCharacterId);
                    return null;
                }

                // Server data, the score row and the notify-center registration are all in place
                // before AddToPawnMapping. By the time SimControllerCreated fires for a human
                // player, the pawn already carries its server data and score row.
                SaveServerNotifyData(myPawn, matchPlayerData);
                // The score row is keyed by the controller's character id and also holds the name,
                // team and role id.
                FPVPManger.Instance.AddPlayerScoreData(simController.CharactorId,
                    FTableMgr.BytesToString(ref matchPlayerData.szPlayerName),
                    matchPlayerData.iTeamNum, matchPlayerData.ullRoleID);

                // Registers with the PVP notify center; ManageAI later swaps this registration for
                // the AI controller with DetachSimulateController.
                FGameManager.Instance.PVPNotifyCenter.AttachSimulateController(simController);

                // Refinable pawns also take avatar id, ladder level, level and armor details;
                // pawns of other types skip these fields.
                FRefinablePawn refinePawn = simController.MyPawn as FRefinablePawn;
                if (refinePawn != null)
                {
                    refinePawn.avaterId = matchPlayerData.stRoleInfo.iAvatarResId;
                    refinePawn.PVPLadderLevel = matchPlayerData.chLadderLevel;
                    refinePawn.level = matchPlayerData.stRoleInfo.iLevel;
                    refinePawn.SetArmorSysInfo(matchPlayerData.stArmerEquipDetail);
                }
                // bIsAI equal to 1 marks the record as AI, which suppresses the
                // SimControllerCreated event inside AddToPawnMapping; any other value counts as
                // human.
                AddToPawnMapping(matchPlayerData.wCharacterId, simController.MyPawn, matchPlayerData.bIsAI == 1);
                // Back-link from pawn to controller. FindController, FindSimController and many
                // handlers reach this object through pawn.controller.
                simController.MyPawn.controller = simController;
            }
            else
            {
                FPVPFileLogger.LogError("controllerObj = " + controllerObj + " don't contain simController!");
            }
        }
        else
        {
            FPVPFileLogger.LogError("Instinate simController failed,prefab=" + avatarPrefab);
        }

        //自游行FPVE判断是否创建3p Simcontroller
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            // In free-move mode listeners hear about every attempt that reaches this point,
            // successful or not; a failed build sends null instead of a pawn.
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.FreeMove_3p_SC_Added, simController == null ? null : simController.MyPawn, null);
        }

        // Null here means the build failed at some step after the bunker was found; callers log
        // the failure.
        return simController;
    }

    /// <summary>
    /// Copies identity, role or lansquenet data and both weapon details from the match record onto
    /// the pawn's server data, creating that object on first use. isPartner is set to false only on
    /// creation, so a later call keeps whatever value was set in between. A positive role resource
    /// id takes precedence over a positive lansquenet id. If neither is positive only an error is
    /// logged, and the weapons are still copied.
    /// </summary>
    public void SaveServerNotifyData(FPawn pawn, CSMatchPlayerData matchPlayerData)
    {
        if (pawn.serverNotifyData == null)
        {
            pawn.serverNotifyData = new FServerNotifyPawnData();
            pawn.serverNotifyData.isPartner = false;
        }

        pawn.serverNotifyData.isAI = matchPlayerData.bIsAI > 0;
        pawn.serverNotifyData.charactorId = matchPlayerData.wCharacterId;
        pawn.serverNotifyData.playerGID = matchPlayerData.ullRoleID;
        if (matchPlayerData.stRoleInfo.iResId > 0)
        {
            pawn.serverNotifyData.roleData = new FTempRoleData();
            pawn.serverNotifyData.roleData.Init(matchPlayerData.stRoleInfo);
        }
        else if (matchPlayerData.stCarriedLansquenets.iResId > 0)
        {
            pawn.serverNotifyData.lansquenetData = new FTempLansquenetData();
            pawn.serverNotifyData.lansquenetData.Init(matchPlayerData.stCarriedLansquenets);
            pawn.serverNotifyData.partnerData
                    = FLansquenetManager.Instance.GetPartnerTempData(matchPlayerData.stCarriedLansquenets);
        }
        else
        {
            FDebug.LogError("invalid matchPlayerData ,charId=" + matchPlayerData.wCharacterId + ", roleId=" + matchPlayerData.ullRoleID);
        }

        // Weapon details are converted with DetailToTss and copied into the detail objects already
        // held by serverNotifyData.
        FSimulateController.CopyWeaponDetail(pawn.serverNotifyData.mainWeaponDetail,
            FWeaponUtil.DetailToTss(matchPlayerData.stMainWeapon));
        FSimulateController.CopyWeaponDetail(pawn.serverNotifyData.subWeaponDetail,
            FWeaponUtil.DetailToTss(matchPlayerData.stSubWeapon));
    }

    /// <summary>
    /// Only the first registration for a character id is accepted; a duplicate logs an error and
    /// changes nothing. On success the id list is rebuilt from scratch and republished as
    /// PlayerIDList. Human pawns announce their controller through the synchronous
    /// SimControllerCreated event, so listeners run before this method returns.
    /// </summary>
    public void AddToPawnMapping(ushort charactorId, FPawn simPlayer, bool isai)
    {
        if (!allPawnMapping.ContainsKey(charactorId))
        {
            // The map holds the pawn, not the controller; lookups reach the controller through
            // pawn.controller.
            allPawnMapping.Add(charactorId, simPlayer);

            if (!isai)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SimControllerCreated,
                    simPlayer.controller, null);
            }
            CollectPlayerIdList();
            this.PlayerIDList = playerIdList.ToArray();
        }
        else
        {
            FFileLogger.LogError("Pawn Has Exist in allPawnMapping, charId=" + charactorId);
        }
    }


    /// <summary>
    /// Removes one character. It first drops any AI controller with that id, whether or not a pawn
    /// is mapped. It then fires SimControllerDestroyed synchronously, unmaps the pawn, removes the
    /// id from both id lists and optionally destroys the controller's GameObject. A mapped pawn
    /// whose controller is null is logged and left in the map.
    /// </summary>
    public void RemoveFromPawnMapping(UInt16 charactorId, bool destoryObj)
    {
        AIManager.Remove(charactorId);

        if (allPawnMapping.ContainsKey(charactorId))
        {
            FController controller = allPawnMapping[charactorId].controller;
            if (controller == null)
            {
                FFileLogger.LogError("RemoveFromPawnMapping failed, controller is null! controller=" +
                    allPawnMapping[charactorId].controller);
                return;
            }
            // Listeners receive the controller while it is still mapped, so during the event they
            // can still look it up by id.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SimControllerDestroyed,
                controller, null);

            // 自游行FPVE判断是否销毁3p Simcontroller
            if (FGlobalMiscData.Instance.isFreeMoveMode)
            {
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.FreeMove_3p_SC_Removed, controller == null ? null : controller.MyPawn, null);
            }

            allPawnMapping.Remove(charactorId);
            // Both id views are updated by removing this single id rather than by a full rebuild.
            if (playerIdList != null)
            {
                playerIdList.Remove(charactorId);
                this.PlayerIDList = playerIdList.ToArray();
            }
            else
            {
                FDebug.LogError("RemoveSimPlayer failed, playerIdList is null! charId=" + charactorId);
            }

            if (destoryObj)
            {
                // Destruction is deferred by 0.01 seconds, so the object still exists for the rest
                // of this frame, including for listeners of the event fired above.
                Destroy(controller.gameObject, 0.01f);
            }
        }
        else
        {
            // Unknown ids only log a warning; the AI removal at the top has already run for them.
            FDebug.LogWarning("RemoveFromPawnMapping not Exist in simPlayerMapping, charId=" + charactorId);
        }
    }

    /// <summary>
    /// 游戏结束时屏蔽所有角色
    /// </summary>
    public void HideAllController()
    {
        // At match end each mapped pawn is hidden by deactivating its controller's GameObject, or
        // the pawn's own GameObject when it has no controller. Offline AI controllers are hidden
        // separately through the AI manager, and null entries are skipped.
        foreach (KeyValuePair<UInt16, FPawn> pair in allPawnMapping)
        {
            if (pair.Value != null)
            {
                if(pair.Value.controller != null)
                {
                    pair.Value.controller.gameObject.SetActive(false);
                }
                else
                {
                    pair.Value.gameObject.SetActive(false);
                }

            }

        }

        AIManager.HideAll();
    }

    /// <summary>
    /// Routes eleven message ids. The match-role response goes to DispatchMatchRsp and the in-game
    /// reconnect response to DispatchInGameReconnectRsp. The voice response, registered with
    /// FNetMsgManager rather than the match manager, goes to DispatchMultiTalkMsg. The other eight
    /// notifies go to DispatchMatchMsg, which switches on the id again.
    /// </summary>
    public virtual void AttachEvent()
    {
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MATCH_MAN_ROLE_RSP, new HandlePackage(DispatchMatchRsp));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MATCH_MAN_ROLE_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MSG_FREEMOVE_RSP, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MSG_FREEMOVE_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MSG_BATCH_FREEMOVE_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MSG_FREEMOVE_SIMPLE_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MSG_FREEMOVEJUMP_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MATCH_MAN_ROLE_RECONN_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MATCH_MAN_OBSERVER_RECONN_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MSG_PVP_INGAME_RECONNECT_RSP, new HandlePackage(DispatchInGameReconnectRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_WX_SWIFT_GAME_RSP, new HandlePackage(DispatchMultiTalkMsg));
    }

    /// <summary>
    /// Must list the same ids and methods as AttachEvent. A new HandlePackage is built for each
    /// call, but C# delegates compare equal when they wrap the same method on the same target,
    /// which lets each removal match the delegate added earlier.
    /// </summary>
    public virtual void DetachEvent()
    {
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MATCH_MAN_ROLE_RSP, new HandlePackage(DispatchMatchRsp));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MATCH_MAN_ROLE_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MSG_FREEMOVE_RSP, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MSG_FREEMOVE_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MSG_BATCH_FREEMOVE_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MSG_FREEMOVE_SIMPLE_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MSG_FREEMOVEJUMP_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MATCH_MAN_ROLE_RECONN_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MATCH_MAN_OBSERVER_RECONN_NOTIFY, new HandlePackage(DispatchMatchMsg));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MSG_PVP_INGAME_RECONNECT_RSP, new HandlePackage(DispatchInGameReconnectRsp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_WX_SWIFT_GAME_RSP, new HandlePackage(DispatchMultiTalkMsg));
    }

    /// <summary>
    /// Builds a match notify body locally, without the network. The body is constructed for the
    /// notify message id, the operation is stored and the data union is constructed for that
    /// operation. The common block is replaced only when matchCommon is non-null. Being static, it
    /// touches no dispatcher state.
    /// </summary>
    public static CSMsgBody FakeData_MatchNotify(sbyte chOperation, CSMatchCommon matchCommon)
    {
        CSMsgBody msgBody = new CSMsgBody();
        msgBody.construct((long)MsgID.MSGID_MATCH_MAN_ROLE_NOTIFY);
        msgBody.stMatchNotify.chOperation = chOperation;
        msgBody.stMatchNotify.stMatchDataNotify.construct(chOperation);
        if (matchCommon != null)
        {
            msgBody.stMatchNotify.stMatchCommon = matchCommon;
        }
        return msgBody;
    }

    /// <summary>
    /// Entry point for the eight notify ids registered in AttachEvent. It switches on message id
    /// and, for match notifies, on the operation type, calling one handler per case. isProcessed
    /// only decides whether a process-failed line is logged at the end; the handlers' results do
    /// not change the value this method returns.
    /// </summary>
    public bool DispatchMatchMsg(UInt16 msgID, ref CSMsgBody pkg)
    {
        MsgID messageId = (MsgID)msgID;
        bool isProcessed = false;
        MatchOpType oprType = MatchOpType.MATCH_INVALID_OPR;

        switch (messageId)
        {
            // Both reconnect ids go to DispatchReconnectMsg, which reads a different payload for
            // each.
            case MsgID.MSGID_MATCH_MAN_ROLE_RECONN_NOTIFY:
            case MsgID.MSGID_MATCH_MAN_OBSERVER_RECONN_NOTIFY:
                {
                    DispatchReconnectMsg(msgID, ref pkg);
                    isProcessed = true;
                    break;
                }
            // Responses are registered to DispatchMatchRsp, so this case only logs a debug line if
            // one arrives here; it is marked processed to suppress the failure log.
            case MsgID.MSGID_MATCH_MAN_ROLE_RSP:
                {
                    FDebug.LogForDebug("messageId=" + messageId + ",should move to DispatchMatchRsp");
                    isProcessed = true;
                    break;
                }
            // FreeMoveRsp only logs the server position next to the local player's position.
            case MsgID.MSGID_MSG_FREEMOVE_RSP:
                {
                    FreeMoveRsp(pkg.stFreeMoveRsp);
                    break;
                }
            // Where a case checks its payload for null, a null payload returns false at once and
            // skips the failure log at the end.
            case MsgID.MSGID_MSG_FREEMOVE_NOTIFY:
                {
                    CSFreeMoveNotify freeMoveNotify = pkg.stFreeMoveNotify;
                    if (freeMoveNotify == null)
                    {
                        FDebug.LogError(pkg + " is not an valid CSFreeMoveNotify");
                        return false;
                    }
                    isProcessed = FreeMoveNotify(freeMoveNotify);
                    break;
                }
            case MsgID.MSGID_MSG_BATCH_FREEMOVE_NOTIFY:
                {
                    CSBatchFreeMoveNotify batchFreeMoveNotify = pkg.stBatchFreeMoveNotify;
                    if (batchFreeMoveNotify == null)
                    {
                        FDebug.LogError(pkg + " is not an valid CSBatchFreeMoveNotify");
                        return false;
                    }
                    isProcessed = BatchFreeMoveNotify(batchFreeMoveNotify);
                    break;
                }
            case MsgID.MSGID_MSG_FREEMOVE_SIMPLE_NOTIFY:
                {
                    isProcessed = FreeMoveSimpleNotify(pkg.stSimpleFreeMoveNotify);
                    break;
                }
            case MsgID.MSGID_MSG_FREEMOVEJUMP_NOTIFY:
                {
                    CSJumpNotify jumpNotify = pkg.stJumpNotify;
                    if (jumpNotify == null)
                    {
                        FDebug.LogError(pkg + " is not an valid CSFreeMoveNotify");
                        return false;
                    }
                    isProcessed = JumpNotify(jumpNotify);
                    break;

                }
            // Match notifies carry an operation code and a common block holding the acting
            // character id; the operation selects which member of stMatchDataNotify is read.
            case MsgID.MSGID_MATCH_MAN_ROLE_NOTIFY:
                {
                    CSMatchNotify matchNotify = pkg.stMatchNotify;
                    if (matchNotify == null)
                    {
                        FDebug.LogError(pkg + " is not an valid CSMatchReq");
                        return false;
                    }

                    CSMatchCommon matchCommon = matchNotify.stMatchCommon;

                    oprType = (MatchOpType)matchNotify.chOperation;
                    // In observer mode only the onlook-end and score-sync operations are handled,
                    // and their results are returned directly. Every other operation returns false
                    // before the main switch, so observers never apply movement, damage or spawn
                    // notifies through this path.
                    if (FPVPManger.Instance.IsObMode())
                    {
                        if (oprType == MatchOpType.MATCH_ONLOOKMODE_END)
                        {
                            // Returned directly, so the processed check at the end is not reached
                            // for these observer cases.
                            return EndMatchNotify(matchCommon, matchNotify.stMatchDataNotify.stEndMatchNotify);
                        }
                        else if (oprType == MatchOpType.MATCH_MAN_ROLE_SYNC_SCORE)
                        {
                            return SyncMatchScore(matchCommon, matchNotify.stMatchDataNotify.stSyncScoreNotify);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    switch (oprType)
                    {
                        // Map info starts the match on the client: pawn creation, timers and UI
                        // setup all come from MapInfoNotify.
                        case MatchOpType.MAN_ROLE_INIT_MAP:
                            {
                                isProcessed = this.MapInfoNotify(matchCommon, matchNotify.stMatchDataNotify.stMapInfoNotify);
                                break;
                            }
                        // A full widget sync passes counts and arrays separately; SyncAllWidgtInfo
                        // relies on each count being no larger than its array.
                        case MatchOpType.MATCH_MAN_SYNC_ALL_WIDGET:
                            {
                                CSMatchSyncAllWidgetInfoNotify sync =
                                    matchNotify.stMatchDataNotify.stSyncAllWidgetInfoNotify;
                                isProcessed = this.SyncAllWidgtInfo(matchCommon, sync.iSpawnedWidgetCount,
                                         sync.astSpawnedWidgetList, sync.iDestroyedStaticWidgetCount,
                                         sync.astDestroyedStaticWidgetList);
                                break;
                            }
                        // Per-player snapshot used to correct every remote controller's state; see
                        // SyncCurFramePlayerStatus.
                        case MatchOpType.MATCH_MAN_SYNC_CUR_FRAME_STATE:
                            {
                                isProcessed = this.SyncCurFramePlayerStatus(matchCommon,
                                    matchNotify.stMatchDataNotify.stSyncCurFramePlayerStatusNotify);
                                break;
                            }
                        // Half-way join covers both a new player joining a running match and a
                        // known player reconnecting.
                        case MatchOpType.MATCH_MAN_HALF_WAY_JOIN_FINISH_LOAD:
                            {
                                isProcessed = this.HalfWayJoinRole(matchCommon,
                                    matchNotify.stMatchDataNotify.stHalfWayJoinFinishLoadNotify);
                                break;
                            }
                        // An onlooker quitting is removed from the room watch list. The handler
                        // returns false, so this case logs as unprocessed.
                        case MatchOpType.MATCH_ONLOOKMODE_QUIT:
                            {
                                isProcessed = this.WatcherLeaveMatchNotify(matchCommon, matchNotify.stMatchDataNotify.stOnlookQuitNotify);
                                break;
                            }
                        // A leaving player is removed from the maps, the AI manager and the score
                        // data as the mode requires; see LeaveMatchNotify.
                        case MatchOpType.MATCH_PLAYER_LEAVE_MATCH:
                            {
                                isProcessed = this.LeaveMatchNotify(matchCommon, matchNotify.stMatchDataNotify.stLeaveMatchNotify);
                                break;
                            }
                        // Match start only forwards to the on-look sender.
                        case MatchOpType.MATCH_MAN_ROLE_BEGIN_OPERATION:
                            {
                                isProcessed = this.StartMatchNotify(matchCommon, matchNotify.stMatchDataNotify.stStartMatchNotify);
                                break;
                            }
                        // Match end caches the notify and runs the full end-of-game flow in
                        // EndMatchHandler.
                        case MatchOpType.MATCH_MAN_ROLE_END_OPERATION:
                            {
                                isProcessed = this.EndMatchNotify(matchCommon, matchNotify.stMatchDataNotify.stEndMatchNotify);
                                break;
                            }
                        // Batched shots and single shots both end in ShootDataNotify, which
                        // applies damage and animates the shooter.
                        case MatchOpType.MATCH_MAN_ROLE_SHOOT:
                            {
                                isProcessed = this.ShootDataNotify(matchCommon, matchNotify.stMatchDataNotify.stShotDataNotify);
                                break;
                            }
                        // A single shot is wrapped into the batch form before the shared handler
                        // runs.
                        case MatchOpType.MATCH_MAN_ROLE_ONE_SHOOT:
                            {
                                isProcessed = this.OneSimpleShootDataNotify(matchCommon, matchNotify.stMatchDataNotify.stOneShotDataNotify);
                                break;
                            }
                        // These movement and combat-state operations go through DealStateMsgData.
                        // Depending on the move mode, it either runs the matching handler now or
                        // queues the whole notify on the acting simulate controller.
                        // RunStateMsgData has no case for MOVE_TO_POSITION, SYNC_RUN_POSTION,
                        // SYNC_PLAYER_MOVE_STATE or STOP_TARGET_POSITION, so when run directly
                        // these report success and do nothing.
                        case MatchOpType.MATCH_MAN_ROLE_RELOAD:
                        case MatchOpType.MATCH_MAN_ROLE_SWITCH_WEAPON:
                        case MatchOpType.MATCH_MAN_ROLE_CROUCH:
                        case MatchOpType.MATCH_MAN_ROLE_STANDUP:
                        case MatchOpType.MATCH_MAN_ROLE_SWITCH_COVER:
                        case MatchOpType.MATCH_MAN_ROLE_SWITCH_COVER_WITH_POS:
                        case MatchOpType.MATCH_MAN_ROLE_FACE_DIR:
                        case MatchOpType.MATCH_MAN_ROLE_MOVE_TO_POSITION:
                        case MatchOpType.MATCH_MAN_ROLE_TRANSPORT:
                        case MatchOpType.MATCH_MAN_ROLE_SYNC_POSTION:
                        case MatchOpType.MATCH_MAN_ROLE_SYNC_RUN_POSTION:
                        case MatchOpType.MATCH_MAN_SYNC_PLAYER_MOVE_STATE:
                        case MatchOpType.MATCH_MAN_STOP_TARGET_POSITION:
                            {
                                isProcessed = this.DealStateMsgData(matchNotify);
                                break;
                            }
                        // Widget destruction credits the attacker pawn when it can be found; see
                        // DestroyWidgetNotify.
                        case MatchOpType.MATCH_MAN_ROLE_DESTROY_WIDGET:
                            {
                                isProcessed = this.DestroyWidgetNotify(matchCommon, matchNotify.stMatchDataNotify.stDestroyWidgetNotify);
                                break;
                            }
                        // Assigns the server's aircraft id to the caster's child pawn.
                        case MatchOpType.MATCH_MAN_ROLE_USE_SKILL:
                            {
                                UseCallDroneSkillNotify(matchCommon, matchNotify.stMatchDataNotify.stUseSkillStartRspNotify);
                                break;
                            }
                        // Health changes in a batch, applied per target as damage or healing.
                        case MatchOpType.MATCH_MAN_ROLE_CHANGE_HEALTH:
                            {
                                isProcessed = this.ChangeHealthNotify(matchCommon, matchNotify.stMatchDataNotify.stChangeHealthNotify);
                                break;
                            }
                        // Kills update scores, killer data, death state and team PVE bookkeeping.
                        case MatchOpType.MATCH_MAN_ROLE_KILL_ROLE:
                            {
                                isProcessed = this.KillRoleNotify(matchCommon, matchNotify.stMatchDataNotify.stKillRoleNotify);
                                break;
                            }
                        // Reborns place the character at the server's cover, with fallbacks.
                        case MatchOpType.MATCH_MAN_ROLE_REBORN:
                            {
                                isProcessed = this.RebornNotify(matchCommon, matchNotify.stMatchDataNotify.stRebornNotify);
                                break;
                            }
                        // Pickup spawn, gain and destroy operations use the pickup id that the
                        // spawn handler registers in FPickupManager.
                        case MatchOpType.MATCH_MAN_ROLE_SPAWN_PICKUP:
                            {
                                isProcessed = this.SpawnPickupNotify(matchCommon, matchNotify.stMatchDataNotify.stSpawnPickupNotify);
                                break;
                            }
                        case MatchOpType.MATCH_MAN_ROLE_GAIN_PICKUP:
                            {
                                isProcessed = this.GainPickupNotify(matchCommon, matchNotify.stMatchDataNotify.stGainPickupNotify);
                                break;
                            }
                        case MatchOpType.MATCH_MAN_ROLE_DESTROY_PICKUP:
                            {
                                isProcessed = this.DestroyPickupNotify(matchCommon, matchNotify.stMatchDataNotify.stDestoryPickupNotify);
                                break;
                            }
                        case MatchOpType.MATCH_MAN_ROLE_DYNAMIC_COLLIDER:
                            {
                                isProcessed = this.DynamicColliderNotify(matchCommon, matchNotify.stMatchDataNotify.stDynamicColliderNotify);
                                break;
                            }
                        case MatchOpType.MATCH_MAN_ROLE_SYNC_SCORE:
                            {
                                // Marked processed regardless of SyncMatchScore's result.
                                isProcessed = SyncMatchScore(matchCommon, matchNotify.stMatchDataNotify.stSyncScoreNotify);
                                isProcessed = true;
                                break;
                            }
                        // These three operations are accepted with no client action.
                        case MatchOpType.MATCH_MAN_ROLE_PLAY_ANIMATION:
                        case MatchOpType.MATCH_MAN_ROLE_FORCE_SWITCH_WEAPON:
                        case MatchOpType.MATCH_PVE_PAUSE_GAME_NOTIFY:
                            isProcessed = true;
                            break;
                        // Converts the target character's simulate controller into an offline AI
                        // controller, passing the server's elo and ladder level.
                        case MatchOpType.MATCH_MAN_ROLE_MANAGE_AI:
                            {
                                CSMatchManageAINotify manageAINotify = matchNotify.stMatchDataNotify.stManageAINotify;
                                isProcessed = ManageAI(matchCommon, manageAINotify.wTargetCharactorId,
                                    manageAINotify.iEloValue, manageAINotify.chLadderLevel);
                                break;
                            }
                        // Renames a pawn, and in lansquenet KOF its whole team.
                        case MatchOpType.MATCH_MAN_ROLE_CHANGE_NAME:
                            {
                                isProcessed = this.ChangeNameNotify(matchCommon, matchNotify.stMatchDataNotify.stChangeNameNotify);
                                break;
                            }
                        // Overwrites current HP with server values.
                        case MatchOpType.MATCH_MAN_ROLE_CHANGE_HP:
                            isProcessed = this.ChangeHpNotify(matchCommon, matchNotify.stMatchDataNotify.stChangeHpNotify);
                            break;
                        // These server-driven movement operations are acknowledged here with no
                        // action in this dispatcher.
                        case MatchOpType.MATCH_MAN_MOVE_TO_POSITION:
                        case MatchOpType.MATCH_MAN_ROLE_SYNC_SIM_BOT_POSTION:
                        case MatchOpType.MATCH_MAN_POSTION_AND_SPEED:
                        case MatchOpType.MATCH_MAN_POSTION_AND_SPEED_EX:
                        case MatchOpType.MATCH_MAN_POSTION_AND_SPEED_SCALE:
                        case MatchOpType.MATCH_MAN_MOVE_TO_POSITION_WITH_SPEED:
                        case MatchOpType.MATCH_MAN_MOVE_TO_POSITION_WITH_SPEED_EX:
                        case MatchOpType.MATCH_MAN_MOVE_TO_POSITION_WITH_SPEED_SCALE:
                        case MatchOpType.MATCH_MAN_MOVE_TO_POSITION_SPLINE_SPEED_SCALE:
                        case MatchOpType.MATCH_MAN_TELEPORT_TO_POSITION:
                        case MatchOpType.MATCH_MAN_TELEPORT_TO_POSITION_WITH_DIR:
                        case MatchOpType.MATCH_MAN_STOP_MOVE:
                        case MatchOpType.MATCH_MAN_MOVE_TO_POSITION_CUSTOMIZED:
                            isProcessed = true;
                            break;
                        // These notifies are always marked processed; the handlers' own results
                        // are not read.
                        case MatchOpType.MATCH_WEAPON_ENTER_SUPER_MODE:
                            WeaponStateChangeNotify(matchCommon,
                                matchNotify.stMatchDataNotify.stWeaponSuperModeNotify);
                            isProcessed = true;
                            break;
                        // Buff add and remove operations become buff events for the affected pawns
                        // or weapons.
                        case MatchOpType.MATCH_CHARACTOR_NOTIFY_ADD_BUFF:
                            AddBuffNotify(matchCommon, matchNotify.stMatchDataNotify.stAddBuffNotify);
                            isProcessed = true;
                            break;
                        case MatchOpType.MATCH_CHARACTOR_NOTIFY_REMOVE_BUFF:
                            RemoveBuffNotify(matchCommon, matchNotify.stMatchDataNotify.stRemoveBuffNotify);
                            isProcessed = true;
                            break;
                        // PVP parameter changes reach every active FMatchMsgSender when the shoot
                        // cache time is large enough.
                        case MatchOpType.MATCH_MAN_PAVP_PARAM_NOTIFY:
                            PVPParamNotify(matchCommon, matchNotify.stMatchDataNotify.stPVPParamNotify);
                            isProcessed = true;
                            break;
                        // A batch of facing changes, applied one character at a time.
                        case MatchOpType.MATCH_MAN_BATCH_FACE_DIR:
                            FaceDirBatchingNotify(matchCommon, matchNotify.stMatchDataNotify.stBatchFaceDirectionNotify);
                            isProcessed = true;
                            break;
                        // Retargets an AI attacker at a new pawn.
                        case MatchOpType.MATCH_CHARACTOR_NOTIFY_CHANGE_TARGET:
                            ChangeTargetNotify(matchCommon,
                                matchNotify.stMatchDataNotify.stChangeTargetNotify);
                            isProcessed = true;
                            break;
                        case MatchOpType.MATCH_TP_SWITCH_WEAPON_FAILED:
                            isProcessed = true;
                            break;

                        // Speaker changes may arrive before the voice room is joined;
                        // ChangeVoipStateNotify caches them in that case.
                        case MatchOpType.MATCH_VOIP_CHANGE_STATE_NOTIFY:
                            this.ChangeVoipStateNotify(matchNotify.stMatchDataNotify.stChangeVoipStateNotify);
                            isProcessed = true;
                            break;

                        // Voice mask requests and responses that arrive as notifies are accepted
                        // with no action; the response form is handled in DispatchMatchRsp.
                        case MatchOpType.MATCH_VOIP_MASK_REQ:
                            isProcessed = true;
                            break;
                        case MatchOpType.MATCH_VOIP_MASK_RSP:
                            isProcessed = true;
                            break;
                        // Voice activation for a character updates the local and teammate voice
                        // states.
                        case MatchOpType.MATCH_VOIP_INGAME_ACTIVE_NOTIFY:
                            this.OnVoipInGameActiveNotify(matchCommon,
                                matchNotify.stMatchDataNotify.stVoipInGameActiveNotify);
                            isProcessed = true;
                            break;
                        // No action and no processed flag, so an active-voice response that
                        // arrives as a notify is logged as unprocessed.
                        case MatchOpType.MATCH_VOIP_INGAME_ACTIVE_RSP:
                            break;
                        // Unknown operations only produce a debug log.
                        default:
                            FDebug.LogForDebug("unsolved MatchOpType=" + (MatchOpType)matchNotify.chOperation);
                            break;
                    }
                    break;
                }
            // Any other message id is logged as an error and ignored.
            default:
                FDebug.LogError("invalid Msg=" + msgID);
                break;
        }

        if (!isProcessed)
        {
            FDebug.Log("process Msg failed, MsgId =" + msgID + ",oprType=" + oprType);
        }
        return false;
    }

    /// <summary>
    /// 派发服务器重连消息
    /// </summary>
    private bool DispatchReconnectMsg(UInt16 msgID, ref CSMsgBody pkg)
    {
        MsgID messageId = (MsgID)msgID;
        bool isProcessed = false;
        ReconnectOpType oprType = ReconnectOpType.RECONNECT_INVALID_OPR;

        switch (messageId)
        {
            case MsgID.MSGID_MATCH_MAN_ROLE_RECONN_NOTIFY:
                {
                    CSReconnectRsp reconnectRsp = pkg.stReconnectRsp;
                    if (reconnectRsp == null)
                    {
                        FDebug.LogError(pkg + " is not an valid CSMatchReq");
                        return false;
                    }
                    oprType = (ReconnectOpType)reconnectRsp.chOperation;
                    FDebug.LogError("Reconnect Error, messageId= " + messageId + ", oprType=" 
                        + oprType + " ,iError=" + reconnectRsp.iEno);
                    isProcessed = true;
                    break;
                }
            case MsgID.MSGID_MATCH_MAN_OBSERVER_RECONN_NOTIFY:
                {
                    CSReconnectNotify reconnectNotify = pkg.stReconnectNotify;
                    if (reconnectNotify == null)
                    {
                        FDebug.LogError(pkg + " is not an valid CSReconnectNotify");
                        return false;
                    }
                    oprType = (ReconnectOpType)reconnectNotify.chOperation;
                    switch (oprType)
                    {
                        case ReconnectOpType.RECONNECT_END_OPERATION:
                            {
                                isProcessed = this.ReconnetSyncTeamerNotify(reconnectNotify.stReconnectDataNotify.stSyncTeamer2PlayerNotify);
                                break;
                            }
                        case ReconnectOpType.RECONNECT_TEAM_ADD_ROLE:
                            {
                                isProcessed = this.ReconnetAddTeamerNotify(reconnectNotify.stReconnectDataNotify.stSyncPlayer2TeamersNotify);
                                break;
                            }
                        case ReconnectOpType.RECONNECT_OBSERVER_END:
                            {
                                isProcessed = this.ReconnectEnd(reconnectNotify.stReconnectDataNotify.stSyncNpcInfo);
                                break;
                            }
                        default:
                            break;
                    }

                    isProcessed = true;
                    break;
                }
        }
        return isProcessed;
    }

    /// <summary>
    /// Returns the controller only when the id is mapped, the pawn is non-null and its controller
    /// is an FSimulateController; the as cast gives null for a controller of any other type.
    /// Unmapped ids return null silently.
    /// </summary>
    public FSimulateController FindSimController(UInt16 charactorId)
    {
        if (allPawnMapping.ContainsKey(charactorId))
        {
            FPawn simPlayer = allPawnMapping[charactorId];
            if (simPlayer != null)
            {
                FSimulateController simController = allPawnMapping[charactorId].controller as FSimulateController;
                return simController;
            }
            else
            {
                FDebug.LogForDebug("pawn is null, charactorId=" + charactorId);
                return null;
            }
        }

        return null;
    }

    /// <summary>
    /// Rebuilds playerIdList from scratch. The local player's id always comes first, followed by
    /// every key of allPawnMapping in dictionary enumeration order; callers then copy the list into
    /// PlayerIDList. For example, with local id 10001 and mapped ids 10002 and 10003 the list
    /// becomes 10001, 10002, 10003.
    /// </summary>
    private void CollectPlayerIdList()
    {
        if (playerIdList == null)
        {
            playerIdList = new List<UInt16>();
        }

        playerIdList.Clear();
        playerIdList.Add(FPlayerController.Instance.CharactorId);

        foreach (KeyValuePair<UInt16, FPawn> kv in allPawnMapping)
        {
            playerIdList.Add(kv.Key);
        }
    }
    /// <summary> 
    /// PlayerController 和 SimController 都是Client本地的Controller，供全局游戏中寻找本地客户端的Contrlller。
    /// </summary>	
    public FController FindController(UInt16 charactorId)
    {
        FPlayerController playerController = FPlayerController.Instance;
        // The local check compares against MyPawn.GetID(), the pawn's own id, rather than the
        // controller's CharactorId.
        if (charactorId == playerController.MyPawn.GetID())
        {
            return playerController;
        }

        if (allPawnMapping.ContainsKey(charactorId))
        {
            FPawn simPlayer = allPawnMapping[charactorId];
            return simPlayer.controller;
        }

		// Bots are searched only when the team PVE bot manager exists; otherwise unknown ids
		// return null.
		if(FGameManager.Instance.TeamPVEBotMgr != null)
		{
			FPawn pvePawn = FGameManager.Instance.TeamPVEBotMgr.FindBotPawn(charactorId);
			if(pvePawn != null)
			{
				return pvePawn.controller;
			}
		}
        return null;
    }


    /// <summary>
    /// Resolves a character id to a pawn by range. 0 returns null. With a bot manager present, ids
    /// of 11000 and above are answered only by it, even when it returns null. Otherwise ids from
    /// MIN_CHARACTOR_ID up check the local pawn and then allPawnMapping, and smaller ids go to
    /// GetBarrel. Examples: 11005 with a bot manager takes the bot lookup, 11005 without one takes
    /// the player lookup, 10002 takes the player lookup and 120 takes the barrel lookup.
    /// </summary>
    public FPawn FindPawn(UInt16 charactorId)
    {
        if (charactorId == 0)
        {
            return null;
        }

		if( charactorId >= 11000 && FGameManager.Instance.TeamPVEBotMgr != null )
		{
			FPawn pvePawn = FGameManager.Instance.TeamPVEBotMgr.FindBotPawn(charactorId);
			return pvePawn;
		}
		else if (charactorId >= MIN_CHARACTOR_ID)
        {
            FPlayerController playerController = FPlayerController.Instance;
            if (charactorId == playerController.MyPawn.GetID())
            {
                return playerController.MyPawn;
            }

            if (allPawnMapping.ContainsKey(charactorId))
            {
                FPawn simPlayer = allPawnMapping[charactorId];
                return simPlayer;
            }
        }
        else
        {
            FBarrelPawn barrel = GetBarrel(charactorId);
            return barrel;
        }

        return null;
    }

    /// <summary>
    /// Replaces the client's widget state with the server's. All barrels and pickups are removed
    /// first. Each spawned entry is then replayed through SpawnPickupNotify and each destroyed
    /// static widget through DestroyWidgetNotify. Null entries are skipped with a log. The counts
    /// drive the loops, so each array must hold at least that many entries. It always returns true.
    /// </summary>
    public bool SyncAllWidgtInfo(CSMatchCommon matchCommon, int iSpawnedWidgetCount,
        CSMatchSpawnPickupNotify[] astSpawnedWidgetList,
        int iDestroyedStaticWidgetCount, CSMatchDestroyWidgetNotify[] astDestroyedStaticWidgetList)
    {
        FMatchMapMgr.Instance.RemoveAllBarrals();
        FPickupManager.Instance.RemoveAllPickups();

        for (int i = 0; i < iSpawnedWidgetCount; i++)
        {
            CSMatchSpawnPickupNotify notifyData = astSpawnedWidgetList[i];
            if (notifyData == null)
            {
                FDebug.LogError("CSMatchSpawnPickupNotify is null");
            }
            else
            {
                this.SpawnPickupNotify(matchCommon, notifyData);
            }
        }

        for (int i = 0; i < iDestroyedStaticWidgetCount; i++)
        {
            CSMatchDestroyWidgetNotify notifyData = astDestroyedStaticWidgetList[i];
            if (notifyData == null)
            {
                FDebug.LogError("CSMatchDestroyWidgetNotify is null");
            }
            else
            {
                this.DestroyWidgetNotify(matchCommon, notifyData);
            }
        }
        return true;
    }

    /// <summary>
    /// Applies a whole-match snapshot. The festival mode sees the raw data first. Each entry then
    /// goes to the local player, a remote simulate controller or an offline AI controller, by
    /// character id. When the entry names the local player as its AI host, the simulate controller
    /// is first converted through ManageAI. The entry then falls through to the AI controller, so
    /// the same frame's state lands on the new controller. A positive game start time finally
    /// overrides the match clock.
    /// </summary>
    private bool SyncCurFramePlayerStatus(CSMatchCommon matchCommon,
        CSMatchSyncCurFramePlayerStatusNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSMatchSyncCurFramePlayerStatusNotify is null");
            return false;
        }

		//处理组队玩法相关的
		if (null != FGameManager.Instance && FGameManager.Instance.PvpFestivalMgr.IsFestivalMode())
		{
			// The festival mode receives the whole notify before any per-player sync runs.
			FGameManager.Instance.PvpFestivalMgr.curFestivalMode.OnSyncCurFramePlayerStatus(notifyData);
		}
		
        // Loops over iPlayerCount entries, not the array length; a null entry is logged and
        // skipped without stopping the loop.
        for (int i = 0; i < notifyData.iPlayerCount; i++)
        {
            CSMatchPlayerStatusData statusData = notifyData.astPlayerStatusList[i];
            if (statusData == null)
            {
                FDebug.LogError("CSMatchPlayerStatusData is null");
                continue;
            }

            // The local player's state goes through ObleRoLookSimulateMgr with true as the flag,
            // and the cover it is set to is logged.
            if (statusData.wCharactorId == FPlayerController.Instance.CharactorId)
            {
                ObleRoLookSimulateMgr.SyncPlayerControllerState(statusData, true);
                FFileLogger.Log("SyncCurFramePlayerStatus, set player controller to cover=" 
                    + statusData.iDestCoverId);
            }
            else
            {
                FSimulateController simController = this.FindSimController(statusData.wCharactorId);
                if (simController != null)
                {
                    // SimController will be transformed into OfflinePlayerAIController sometimes
                    if (statusData.wAIHosterCharId == FPlayerController.Instance.CharactorId)
                    {
                        FRefinablePawn refPawn = simController.MyPawn as FRefinablePawn;
                        if (refPawn != null)
                        {
                            FFileLogger.LogWarning("[PVP] simcontroller=" + statusData.wAIHosterCharId 
                                + ", is AI Host by local player ,transform FSimController to FOfflineAIController!");
                            // The pawn's own ladder level is reused because the status entry
                            // carries only an elo value.
                            this.ManageAI(matchCommon, statusData.wCharactorId, statusData.wEloValue, refPawn.PVPLadderLevel);
                        }
                        else
                        {
                            FFileLogger.LogError("simController.MyPawn is not playerPawn, charactorId=" +
                                statusData.wCharactorId);
                        }
                    }
                    else
                    {
                        // continue skips the AI lookup below, which is reached only when no
                        // simulate controller exists or after a conversion.
                        simController.SyncPlayerState(statusData);
                        continue;
                    }

                }

                FOfflinePlayerAIController aiPlayer = this.AIManager.Find(statusData.wCharactorId);
                if (aiPlayer != null)
                {
                    aiPlayer.SyncPlayerState(statusData, true);
                }
                else
                {
                    FFileLogger.LogError("SyncCurFramePlayerStatus failed, can't find controller for charId=" +
                        statusData.wCharactorId);
                }
            }
        }

        // A zero start time leaves the match clock as it is.
        if (notifyData.dwGameStartTime > 0)
        {
            FMatchTimerMgr.Instance.ForceSetMatchStartTime(notifyData.dwGameStartTime);
        }
        return true;
    }

    /// <summary>
    /// Handles a player who finished loading mid-match. With chIsReconnectPlayer above 0, an
    /// existing simulate controller stops its skills and is moved back: free-move PVP uses the
    /// reported position and facing, and other modes use the reported cover, where it is also
    /// crouched. Otherwise a new controller is built, a join tip with the player's name is shown
    /// and the id lists are rebuilt. A new join for an id that already has a simulate controller
    /// returns false.
    /// </summary>
    private bool HalfWayJoinRole(CSMatchCommon matchCommon,
        CSMatchHalfWayJoinFinishLoadNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSMatchHalfWayJoinFinishLoadNotify is null");
            return false;
        }

        CSMatchPlayerData playerData = notifyData.stPlayerData;

        if (notifyData.chIsReconnectPlayer > 0)
        {
            FSimulateController simController = this.FindSimController(playerData.wCharacterId);
            if (simController != null)
            {
                // Running skills are stopped before the controller is moved.
                simController.StopAllSkill(false);

                if (FGlobalMiscData.Instance.IsFreeMovePVP())
                {
                    // Free-move reconnects take the reported position and facing directly, with 0
                    // as the rotation argument.
                    simController.transform.position = Utility.ToNormalPos(notifyData.stCurPosition);
                    simController.SetPlayerRotation(Utility.ToNormalDir(notifyData.stFaceDirection), 0);
                }
                else
                {
                    FBunker bunker = GetBunker(playerData.iCoverId);
                    if (bunker == null)
                    {
                        FFileLogger.LogError("set reconnect player's position failed! targetBunker is null!");
                    }
                    else
                    {
                        // Non-free-move reconnects return the player to the reported cover and
                        // crouch it with a zero timer offset.
                        simController.TransportToBunker(bunker, 0, false);
                        simController.SimPlayerCrouch(0);
                    }
                }
            }
            // Reconnects return true even when no controller was found or the bunker was missing;
            // the id lists are not rebuilt on this path.
            return true;
        }

        FSimulateController customerController = this.FindSimController(playerData.wCharacterId);
        if (customerController != null)
        {
            FPVPFileLogger.LogError("SimController has Exited, playerData.iId=" + playerData.wCharacterId);
            return false;
        }

        // A failed build only logs; the tip and the list rebuild below still run.
        FSimulateController simulateController = this.CreateSimulateController(playerData);
        if (simulateController == null)
        {
            FPVPFileLogger.LogError("Create SimController Failed!!");
        }

        if (notifyData.chIsReconnectPlayer <= 0)
        {
            // Pop message 700235 from the message table is formatted with the joining player's
            // name and shown as a tip.
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(
                FTableMgr.Instance.GetPopMsgStr(700235), 
                FTableMgr.BytesToString(ref playerData.szPlayerName)
                ), 2);
        }
        CollectPlayerIdList();
        this.PlayerIDList = playerIdList.ToArray();
        return true;
    }

    /// <summary>
    /// Starts the match from the map info notify. In PVP it records the shoot optimization switch
    /// and arms in-game reconnect; in team PVE it counts a play unless a team reconnect is in
    /// progress. It then sets the in-game state and builds the battle UI. Next come the match
    /// clock, movable colliders, protect seconds and weapon extra attributes. Then it creates all
    /// pawns, rebuilds the id lists, fills the team PVE tables and stores the win score. The
    /// player-controller and player-created events fire last, after every pawn is built.
    /// </summary>
    private bool MapInfoNotify(CSMatchCommon matchCommon, CSMatchMapInfoNotify notiyData)
    {
        FTeamPVEMgr.Instance.IsFinishLastGame = false; //游戏开始置为false

        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            // chIsShootOptimize equal to 1 turns the shared shoot optimization switch on; any
            // other value turns it off.
            FGameManager.USE_PVPOPMIZE_SHOOT = notiyData.chIsShootOptimize == 1 ? true : false;

            // Flag bits are tested with a mask. If the reconnect-disable bit is set in
            // dwPvpGameFlag, the AND is non-zero and in-game reconnect is turned off for this
            // match. GameStartTickCount stores Environment.TickCount, milliseconds since system
            // start.
            inGameReconnectMgr.DisableInGameReconnect = ((notiyData.dwPvpGameFlag & (uint)EPvpGameFlag.ePvpGameFlag_DisablePvpReconnect) != 0);
            inGameReconnectMgr.IsGaming = true;
            inGameReconnectMgr.GameStartTickCount = System.Environment.TickCount;
        }
        if (FGlobalMiscData.Instance.IsTeamPVEMode() && !FMultiPVEConnectMgr.Instance.isPveTeamReconnectting)
        {
            // Adds one team PVE play for the current map; skipped while isPveTeamReconnectting is
            // set.
            FGameRoot.Instance.levelMgr.AddTeamPveTimes(FTeamPVEMgr.Instance.curMapID, 1);
        }
        // The player state becomes in-game before the battle UI is built.
        FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_INGAME;
        FPVPManger.Instance.InitBattlUI();

        // The clock is seeded only when no start time exists yet, so an earlier value is not
        // overwritten here; the later ForceSetMatchStartTime still applies a positive server time.
        if (FMatchTimerMgr.Instance.MatchStartTime == 0)
        {
            FMatchTimerMgr.Instance.MatchStartTime = notiyData.dwGameStartTime;
        }

        StartMovableCollider();
        // Non-positive values reset the protect time to 0, so nothing carries over from a previous
        // match.
        if (notiyData.chSenceProtectSecond > 0)
        {
            senceProtectSecond = notiyData.chSenceProtectSecond;
        }
        else
        {
            senceProtectSecond = 0f;
        }

        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            // Team PVE queues a game-start cutscene for the local player through the delayed-call
            // event.
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.DelayCall,
                    new PlayerCutscecesGameStart(FPlayerController.Instance), null);
        }
        
        // IsCloseCachedShot is true exactly when the DisableTimedCachedShot bit is clear in the
        // flags; with the bit set it becomes false.
        FPlayerController.Instance.GameManager.IsCloseCachedShot =
            (notiyData.dwPvpGameFlag & (uint)EPvpGameFlag.ePvpGameFlag_DisableTimedCachedShot) == 0;

        // Extra weapon attributes are reset and recomputed from the full player list before
        // InitAllPVPPawn creates pawns.
        FWeaponUtil.Instance.ResetExParallelAttrs();
        FWeaponUtil.Instance.ProcessWeaponExParralles(notiyData.astOterPlayerList);
        InitAllPVPPawn(notiyData);

        CollectPlayerIdList();
        this.PlayerIDList = playerIdList.ToArray();

        // In team PVE each player record's bGameState is set to INGAME in place before the records
        // reach the bot manager and the damage rank list.
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            CSMatchPlayerData[] dataArr = notiyData.astOterPlayerList;
            for (int i = 0, count = dataArr.Length; i < count; ++i)
            {
                CSMatchPlayerData data = dataArr[i];
                // 强行刷新游戏状态。后继修改
                data.bGameState = (byte)EPVPMatchPlayerState.INGAME;
            }

            FGameManager.Instance.TeamPVEBotMgr.InitPVETeammateInfo(notiyData.astOterPlayerList);
            FGameManager.Instance.PVEWidgetMgr.InitDamageRankList(notiyData.astOterPlayerList);
        }

        if (notiyData.dwGameStartTime > 0)
        {
            // A positive start time overrides any earlier value, including one just seeded above.
            FMatchTimerMgr.Instance.ForceSetMatchStartTime(notiyData.dwGameStartTime);
        }


        FGameManager.Instance.WinScore = notiyData.iWinScore;

        // NotifyPlayerController fires synchronously and PVP_PlayerCreated asynchronously; both
        // come after every pawn has been mapped.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.NotifyPlayerController, null, null);
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.PVP_PlayerCreated, null, null);

        return true;
    }

    /// <summary>
    /// 刷对战双方角色
    /// </summary>
    private void InitAllPVPPawn(CSMatchMapInfoNotify notiyData)
    {
        // The free-move bit decides whether the local player is sent to the team spawn point, and
        // it is passed to CreateControllerByMatchPlayerData as that method's reconnect flag.
        bool isFreeMove = ((notiyData.dwPvpGameFlag & (uint)EPvpGameFlag.ePvpGameFlag_FreeMove) != 0);
        FPlayerController controller = FPlayerController.Instance;
        // IsPVPGameStarted is set before any record is processed.
        controller.IsPVPGameStarted = true;

        bool isMatchInHostPlayer = false;

        for (int i = 0; i < notiyData.iOtherPlayerCount; ++i)
        {
            CSMatchPlayerData data = notiyData.astOterPlayerList[i];

            if (data.wCharacterId == controller.CharactorId)
            {
                isMatchInHostPlayer = true;
                // Local record: armor, server data and the map entry are applied to the player's
                // own pawn, and the pawn is pointed back at the player controller so lookups
                // through pawn.controller reach it.
                InitPawnArmorSys(controller.MyPawn, data.stArmerEquipDetail);
                SaveServerNotifyData(controller.MyPawn, data);
                AddToPawnMapping(data.wCharacterId, controller.MyPawn, false);
                controller.MyPawn.controller = controller;   //针对混战而言，需要属性兵种的攻击力

                // Team PVE keeps the server's HP and max HP and moves the player to the bunker the
                // PVE move manager reports as valid. Without a move manager it falls back to a
                // teammate bunker. A null valid bunker leaves the player where it is.
                if (FGlobalMiscData.Instance.IsTeamPVEMode())
                {
                    FPawn pawn = FPlayerController.Instance.MyPawn;
                    pawn.Health = data.iHP;
                    pawn.maxHealth = data.iMaxHp;
                    if (FGameManager.Instance != null
                        && FGameManager.Instance.PVEPlayerMoveMgr != null)
                    {
                        FBunker validSpawnPoint = FGameManager.Instance.PVEPlayerMoveMgr.GetCurValidBunker();
                        if (validSpawnPoint != null)
                        {
                            controller.TransportToBunker(validSpawnPoint, 0, false);
                            // 这一句补丁是为了体现FENGYUN-22122 [Bug] offline 初始兵种移动太靠后
                            if (controller.MyWeaponManager)
                            {
                                // MyWeaponManager is tested with Unity's object truth check before
                                // the extra attribute is added.
                                controller.MyWeaponManager.AddWeaponExParallelAttr();
                            }
                            FMatchWidget curBunker = validSpawnPoint.GetComponent<FMatchWidget>();
                            if (curBunker != null)
                             {
                                controller.actionSender.SendSwitchCoverEnd(curBunker.WidgetID);   //请求服务器端同步，防止由于掩体编号为0无法进行切换掩体的问题
                            }
                        }
                    }
                    else
                    {
                        FFileLogger.Log("MapInfoNotify, TeamPVE not find suit bunker, id:" + data.wCharacterId);
                        MoveToProperBunker(controller);
                    }
                }
                else
                {
                    // Outside team PVE the team number comes from the record. The spawn cover id
                    // is kept in FPVPManger, where ReconnectEnd later reads it, and only
                    // non-free-move matches send the player to the team spawn point.
                    controller.teamNum = data.iTeamNum;
                    controller.MyPawn.teamNum = data.iTeamNum;

                    FPVPManger.Instance.SpawnCoverId = data.iCoverId;

                    if(!isFreeMove)
                    {
                        controller.GotoSpawnPoint(controller.teamNum);
                    }
                }

                // For the local record, PawnCreated carries the player's own pawn together with
                // its record.
                if (IsShouldFirePVPPawnCreateEvent( data))
                {
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.PawnCreated,
                        controller.MyPawn, data);
                }
            }
            else
            {
                // In lansquenet KOF every other record is cached, including delayed ones, so
                // GetNextMatchPlayerData and CreateSimControllerFromCacheData can use it later.
                if (FPVPManger.Instance.IsLansquenetKOF())
                {
                    AddToDelayCreateMatchPlayerData(data.wCharacterId, data);
                }

                // chIsDelayCreate 0 builds the controller now. Any other value only adds a score
                // row and may fire PawnCreated with a null pawn and the raw record.
                if (data.chIsDelayCreate == 0)
                {
                    CreateControllerByMatchPlayerData(data, isFreeMove);
                }
                else
                {
                    FPVPManger.Instance.AddPlayerScoreData(data.wCharacterId,
                        FTableMgr.BytesToString(ref data.szPlayerName),
                        data.iTeamNum,data.ullRoleID);
                    if(IsShouldFirePVPPawnCreateEvent(data))
                    {
                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.PawnCreated,
                            null, data);
                    }
                }
            }
        }

        // With no local record, the local pawn is still mapped and linked to the player
        // controller.
        if (!isMatchInHostPlayer)
        {
            AddToPawnMapping(controller.CharactorId, controller.MyPawn, false);
            controller.MyPawn.controller = controller;   //针对混战而言，需要属性兵种的攻击力
            if (FPVPManger.Instance.IsLansquenetKOF() || FPVPManger.Instance.IsSelectLansPK())
            {
                // Hiding deactivates only the pawn's GameObject; the pawn stays mapped.
                controller.MyPawn.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// 通过返回的游戏双方的玩家数据，创建AI对战
    /// </summary>
    /// <param name="playerData"></param>
    public FSimulateController CreateControllerByMatchPlayerData(CSMatchPlayerData playerData, bool isReconnect)
    {
        // FindController also finds the local player and team PVE bots, so an id held by any of
        // them is never rebuilt here.
        FController existController = FindController(playerData.wCharacterId);
        if (existController != null)
        {
            if (!isReconnect)
            {
                FPVPFileLogger.Log("SimController has Exited, rspData.astOterPlayerList[i].stRoleInfo.iId="
                    + playerData.wCharacterId);
            }
            return null;
        }

        FSimulateController simulateController = this.CreateSimulateController(playerData);
        if (simulateController == null)
        {
            FPVPFileLogger.LogError("Create SimController Failed!!");
            return null;
        }

        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            FPawn pawn = simulateController.MyPawn;
            pawn.ServerNotifyHealth = playerData.iHP;
            pawn.ServerNotifyMaxHealth = playerData.iMaxHp;
            if (FGameManager.Instance != null
                && FGameManager.Instance.PVEPlayerMoveMgr != null)
            {
                FBunker validSpawnPoint = FGameManager.Instance.PVEPlayerMoveMgr.GetCurValidBunker();
                if (validSpawnPoint != null)
                {
                    FMatchWidget matchWidget = validSpawnPoint.GetComponent<FMatchWidget>();
                    if (matchWidget != null)
                    {
                        FFileLogger.Log(string.Format("MapInfoNotify, Other Player id:{0}, bunkerId:{1}, pos:{2}"
                            , playerData.wCharacterId
                            , matchWidget.WidgetID
                            , validSpawnPoint.transform.position));
                    }

                    simulateController.TransportToBunker(validSpawnPoint, 0, false);
                }
            }
            else
            {
                FFileLogger.Log("MapInfoNotify, TeamPVE not find suit bunker, id:" + playerData.wCharacterId);
                MoveToProperBunker(simulateController);
            }
        }

        if(IsShouldFirePVPPawnCreateEvent( playerData))
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.PawnCreated,
                simulateController.MyPawn, playerData);
        }
  
        return simulateController;
    }

    /// <summary>
    /// Builds from the KOF cache. The cached record stays in the map after a successful build;
    /// callers remove it with RemoveFromDelayCreateMatchPlayerData. A missing id returns null with
    /// a debug log.
    /// </summary>
    public FSimulateController CreateSimControllerFromCacheData(UInt16 charId)
    {
        CSMatchPlayerData playerData = null;
        if (delayCreateMatchPlayerDataMapping.ContainsKey(charId))
        {
            playerData = delayCreateMatchPlayerDataMapping[charId];
        }
        else
        {
            FDebug.LogForDebug("GetDelayCreateServerNotifyPawnData failed, charId=" + charId + ", not exited!");
            return null;
        }

        FSimulateController sim = CreateControllerByMatchPlayerData(playerData, false);
        return sim;
    }

    /// <summary>
    /// 有些数据已经通过
    /// </summary>
    public int AddToDelayCreateMatchPlayerData(UInt16 charId, CSMatchPlayerData playerData)
    {
        if (delayCreateMatchPlayerDataMapping.ContainsKey(charId))
        {
            FDebug.LogForDebug("AddToDelayCreateServerNotifyPawnData failed, charId="
                + charId + ", has exited!");
            return -1;
        }

        CSMatchPlayerData copyPlayerData = new CSMatchPlayerData();
        FPVPUtil.CopyCSMatchPlayerData(copyPlayerData, playerData);
        delayCreateMatchPlayerDataMapping.Add(charId, copyPlayerData);

        //存储混战的兵种数据
        if (FPVPManger.Instance.IsLansquenetKOF())
        {
            if (playerData.iTeamNum == 0)
            {
                redTeamLansquenetsList.Add(playerData.wCharacterId);
            }
            else if (playerData.iTeamNum == 1)
            {
                blueTeamLansquenetsList.Add(playerData.wCharacterId);
            }
        }
        return 0;
    }

    /// <summary>
    /// 成功创建兵种后，移除缓存
    /// </summary>
    public int RemoveFromDelayCreateMatchPlayerData(UInt16 charId)
    {
        if (!delayCreateMatchPlayerDataMapping.ContainsKey(charId))
        {
            FDebug.LogForDebug("RemoveFromDelayCreateMatchPlayerData failed, charId="
                + charId + ", not exited!");
            return -1;
        }

        delayCreateMatchPlayerDataMapping.Remove(charId);
        return 0;
    }

    /// <summary>
    /// Returns the stored instance, so changes a caller makes to it stay in the cache; a missing id
    /// logs and returns null.
    /// </summary>
    public CSMatchPlayerData GetDelayCreateMatchPlayerData(UInt16 charId)
    {
        if (delayCreateMatchPlayerDataMapping.ContainsKey(charId))
        {
            return delayCreateMatchPlayerDataMapping[charId];
        }

        FDebug.LogForDebug("GetDelayCreateServerNotifyPawnData failed, charId="
            + charId + ", not exited!");
        return null;
    }

    /// <summary>
    /// Tells every active FPVPMovableCollider in the scene that the game has started;
    /// FindObjectsOfType scans the loaded scene on each call and skips inactive objects.
    /// </summary>
    void StartMovableCollider()
    {
        FPVPMovableCollider[] movableCollider = FindObjectsOfType<FPVPMovableCollider>();
        if (movableCollider != null)
        {
            for (int i = 0; i < movableCollider.Length; i++)
            {
                movableCollider[i].OnGameStarted();
            }
        }
    }

    /// <summary>
    /// PVP在角色创建后是否要发角色创建成功事件
    /// </summary>
    /// <returns>true-是，false-否</returns>
    public static bool IsShouldFirePVPPawnCreateEvent(CSMatchPlayerData playerData)
    {
        if(FPVPManger.Instance.IsLansquenetKOF())
        {
            if(playerData.chIsLansquenet>0)
            {
                return true;
            }
            return false;
        }
        else if(FPVPManger.Instance.IsPKWithLans())
        {
            return true;
        }
		else if(FPVPManger.Instance.IsSelectLansPK())
		{
			return false;
		}

        return false;
    }

    /// <summary>
    /// Places the local player on the teammate bunker chosen by the PVE widget manager; without
    /// that manager it logs and leaves the player in place.
    /// </summary>
    private void MoveToProperBunker(FPlayerController playerController)
    {
        if (FGameManager.Instance.PVEWidgetMgr == null)
        {
            FDebug.LogError("MoveToProperBunker failed, FGameManager.Instance.PVEWidgetMgr  is null!");
            return;
        }

        FBunker validSpawnPoint = FGameManager.Instance.PVEWidgetMgr.GetTeamateBunkerForPlayer();
        playerController.TransportToBunker(validSpawnPoint, 0, false);
    }

    /// <summary>
    /// Same placement for a simulate controller. Here the null check is on the controller, and
    /// PVEWidgetMgr is used without a check.
    /// </summary>
    private void MoveToProperBunker(FSimulateController simController)
    {
        if (simController == null)
        {
            FDebug.LogError("MoveToProperBunker failed, simController is null!");
            return;
        }

        FBunker validSpawnPoint = FGameManager.Instance.PVEWidgetMgr.GetTeamateBunkerForPlayer();
        simController.TransportToBunker(validSpawnPoint, 0, false);
    }

    /// <summary>
    /// Turns a simulate controller into an offline AI controller on the same GameObject. The AI
    /// component must already be on the object. It is registered in the AI manager, copies team,
    /// bunkers, transform, id and route index, becomes the pawn's controller and every weapon's
    /// owner, and is enabled, renamed and swapped into the notify center. Finally only the
    /// FSimulateController component is destroyed. It returns false when either component is
    /// missing.
    /// </summary>
    private bool ManageAI(CSMatchCommon matchCommon, UInt16 characterId, int elo, int pvpLadderLevel)
    {
        FSimulateController simController = this.FindSimController(characterId);
        if (simController == null)
        {
            FFileLogger.LogError("ManageAI failed! simController is null! characterId=" + characterId);
            return false;
        }

        // The observer sender is told before the swap, with the same arguments.
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.ManageAI(matchCommon, characterId, elo, pvpLadderLevel);
        }

        // The free-move component is removed before any state is copied.
        simController.RemoveFreeMoveComponent();

        FPawn pawn = simController.MyPawn;
        FOfflinePlayerAIController aiController
            = simController.gameObject.GetComponent<FOfflinePlayerAIController>();
        if (aiController != null)
        {
            // Registered in the AI manager before configuration, so Find by id returns it at once.
            AIManager.Add(characterId, aiController);

            aiController.Elo = elo;
            aiController.teamNum = simController.teamNum;
            // CurBunker must be non-null here; its GameObject becomes the AI's current attack
            // bunker.
            aiController.curAttackingBunker = simController.CurBunker.gameObject;
            aiController.SrcBunker = simController.SrcBunker;
            aiController.IsInBunker = simController.IsInBunker();
            aiController.transform.position = simController.transform.position;
            aiController.transform.eulerAngles = simController.transform.eulerAngles;
            aiController.CharactorId = simController.CharactorId;

            simController.StopMove();
            aiController.nowInRouteIndex = simController.nowInRouteIndex;

            pawn.controller = aiController;

            FRefinablePawn refinePawn = pawn as FRefinablePawn;
            if (refinePawn != null)
            {
                // Marks the pawn as an AI player and applies the ladder level from the notify.
                refinePawn.isAIPlayer = true;
                refinePawn.SetPVPLadderLevel(pvpLadderLevel);
            }

            // Each weapon is switched to AI mode and re-pointed at the AI controller; empty binder
            // slots and binders without a gun are skipped.
            FWeaponKeyBinder[] keyBinder = aiController.MyWeaponManager.guns;
            if (keyBinder != null)
            {
                for (int i = 0, count = keyBinder.Length; i < count; ++i)
                {
                    FWeaponKeyBinder binder = keyBinder[i];
                    if (binder == null)
                        continue;

                    FWeapon weapon = binder.gun;
                    if (null == weapon)
                        continue;

                    weapon.ToAIWeapon();
                    weapon.controller = aiController;
                }
            }

            aiController.enabled = true;
            // Renamed with its character id, for example OfflineAIController_10005.
            aiController.gameObject.name = "OfflineAIController_" + aiController.CharactorId;

            FGameManager.Instance.PVPNotifyCenter.DetachSimulateController(simController, aiController);

            aiController.StopAllSkill(false);
            // Destroy on a component removes only that component, at the end of the frame, so the
            // GameObject and pawn stay; StopAllSkill on the AI controller runs first.
            Destroy(simController);

            return true;
        }
        else
        {
            FFileLogger.LogError("there is no FOfflinePlayerAIController in simcontroller! charactorId="
                + characterId);
            return false;
        }
    }

    /// <summary>
    /// 同步分数信息
    /// </summary>
    /// <param name="matchCommon"></param>
    /// <param name="notifyData"></param>
    /// <returns></returns>
    private bool SyncMatchScore(CSMatchCommon matchCommon, CSMatchSyncScoreNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.SyncMatchScore(matchCommon, notifyData);
        }

        if (FGameManager.Instance != null)
        {
            FGameManager.Instance.SetPVPScore(notifyData.iRedTeamScore, notifyData.iBlueTeamScore);
        }
        FPVPManger.Instance.RefreshPlayerScore(notifyData.astPlayerList, notifyData.iPlayerCount);
        return true;

    }

    /// <summary>
    /// 观战者离开战局
    /// </summary>
    /// <param name="matchCommon"></param>
    /// <param name="rspData"></param>
    /// <returns></returns>
    bool WatcherLeaveMatchNotify(CSMatchCommon matchCommon, CSMatchOnlookQuitNotify rspData)
    {
        List<CSMatchPlayerData> watchList = FPVPManger.Instance.RoomWatchPlayerList;
        for (int i = 0; i < watchList.Count; i++)
        {
            if (watchList[i].ullRoleID == rspData.ullOnlookRoleId)
            {
                watchList.RemoveAt(i);
                break;
            }
        }
        return false;
    }

    /// <summary>
    /// 有人离开战局
    /// </summary>
    /// <param name="matchCommon"></param>
    /// <param name="notifyData"></param>
    /// <returns></returns>
    bool LeaveMatchNotify(CSMatchCommon matchCommon, CSMatchLeaveMatchNotify notifyData)
    {
        if (inGameOnLookNotifySender != null)
        {
            inGameOnLookNotifySender.LeaveMatchNotify(matchCommon, notifyData);
        }

        FDebug.LogWarning("recv LeaveMatchNotify, charId=" + matchCommon.wCharacterId);

        FPlayerController player = FPlayerController.Instance;
        //如果是自己则不处理
        if (player != null && notifyData.wCharacterId == FPlayerController.Instance.CharactorId)
        {
            return true;
        }
        
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            // A missing record means the player was already removed; the method returns true
            // without touching the map.
            CSMatchPlayerData playerData = FPVPManger.Instance.GetMatchPlayerDataByCharactorId(notifyData.wCharacterId);
            if (playerData == null)
            {
                FFileLogger.LogError("LeaveMatchNotify already remove player!playerID = " + notifyData.wCharacterId);
                return true;
            }
            // Team PVE removes the room entry, notifies the bot manager, then unmaps the pawn and
            // destroys its controller object.
            FPVPManger.Instance.RemoveRoomPlayerById(playerData.wCharacterId);
            FGameManager.Instance.TeamPVEBotMgr.OnTeammateLeave(playerData.wCharacterId);
            RemoveFromPawnMapping(notifyData.wCharacterId, true);
            return true;
        }
        else
        {
            //开房混战删除战局记分板信息
            if (FPVPManger.Instance.RoomMgr.IsInManualRoom()
                && notifyData.wCharacterId != FPlayerController.Instance.CharactorId)
            {
                // Only manual rooms drop the score row here; in other modes the leaver's score row
                // stays.
                FPVPManger.Instance.RemovePlayerScoreData(notifyData.wCharacterId);
            }

            CSMatchPlayerData playerData = FPVPManger.Instance.GetMatchPlayerDataByCharactorId(notifyData.wCharacterId);

            // pawnName and teamNum start empty and 0 and are filled from whichever controller is
            // found; the AI controller, checked second, overwrites values taken from the simulate
            // controller.
            string pawnName = string.Empty;
            int teamNum = 0;
            FSimulateController simulateController = this.FindSimController(notifyData.wCharacterId);
            if (simulateController != null)
            {
                if (simulateController.MyPawn != null)
                {
                    pawnName = simulateController.MyPawn.pawnName;
                    teamNum = simulateController.MyPawn.teamNum;
                }
                // The controller GameObject is destroyed after the short delay in
                // RemoveFromPawnMapping.
                this.RemoveFromPawnMapping(notifyData.wCharacterId, true);
            }
            else
            {
                FFileLogger.Log("LeaveMatchNotify failed! rspData.wCharacterId=" + notifyData.wCharacterId);
            }

            FOfflinePlayerAIController aiController = AIManager.Find(notifyData.wCharacterId);
            if (aiController != null)
            {
                if (aiController.MyPawn != null)
                {
                    pawnName = aiController.MyPawn.pawnName;
                    teamNum = aiController.MyPawn.teamNum;
                }
                // The AI controller leaves the AI manager and its GameObject is destroyed
                // immediately; this path shows no leave tip.
                AIManager.Remove(notifyData.wCharacterId);
                Destroy(aiController.gameObject);

                return true;
            }
            else
            {
                // In lansquenet KOF a leave applies to the whole team: every mapped pawn and every
                // cached record with the leaver's team number goes on the leave list.
                if (FPVPManger.Instance.IsLansquenetKOF())
                {

                    foreach (KeyValuePair<UInt16, FPawn> kv in allPawnMapping)
                    {
                        FPawn pawn = kv.Value;
                        if (pawn != null && pawn.teamNum == teamNum)
                        {
                            FPVPManger.Instance.AddLeaveMiddlist(pawn.GetID());
                        }
                    }

                    foreach (KeyValuePair<ushort, CSMatchPlayerData> kv in delayCreateMatchPlayerDataMapping)
                    {
                        CSMatchPlayerData csMatchPlayerData = kv.Value;
                        if (csMatchPlayerData != null && csMatchPlayerData.iTeamNum == teamNum)
                        {
                            FPVPManger.Instance.AddLeaveMiddlist(csMatchPlayerData.wCharacterId);
                        }
                    }

                }
                else
                {
                    FPVPManger.Instance.AddLeaveMiddlist(notifyData.wCharacterId);
                }

                // No tip is shown when neither controller provided a name.
                if (pawnName != string.Empty)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(239), pawnName), 2);
                }

                return true;
            }
        }
    }

    /// <summary>
    /// Only forwards to the on-look sender; the client takes no other action on match start here.
    /// </summary>
    private bool StartMatchNotify(CSMatchCommon matchCommon, CSMatchStartMatchNotify notifyData)
    {
        if (inGameOnLookNotifySender != null)
        {
            inGameOnLookNotifySender.StartMatchNotify(matchCommon, notifyData);
        }

        return true;
    }

    /// <summary>
    /// Holds the last end-match notify. It is set before EndMatchHandler runs, which reads all its
    /// end data from here, and IsReceiveEndMatchMsg reports whether one has arrived. Nothing in
    /// this class clears it.
    /// </summary>
    private CSMatchEndMatchNotify endMatchNotifyCache = null;

    public bool IsReceiveEndMatchMsg()
    {
        return endMatchNotifyCache != null;
    }

    /// <summary>
    /// Ends the match. It forwards the notify, stops in-game reconnect and caches the notify. When
    /// no level is loading, it marks the team PVE game finished and tries the play-again flow. Then
    /// it runs EndMatchHandler.
    /// </summary>
    private bool EndMatchNotify(CSMatchCommon matchCommon, CSMatchEndMatchNotify notifyData)
    {
        if (inGameOnLookNotifySender != null)
        {
            inGameOnLookNotifySender.EndMatchNotify(matchCommon, notifyData);
        }

        // Reconnect stops treating the match as running before the end flow starts.
        InGameReconnectMgr.IsGaming = false;

        endMatchNotifyCache = notifyData;
        if(!FGlobalMiscData.Instance.isLoadingLevel)
        {
            FTeamPVEMgr.Instance.IsFinishLastGame = true; //整局游戏结束，允许组队再起一局
            FTeamPVEMgr.Instance.TryCreateFriendTeamAndPlayAgain();
        }

        EndMatchHandler();

        return true;
    }
    /// <summary>
    /// 游戏结束逻辑
    /// </summary>
    bool EndMatchHandler()
    {
        if (FPVPManger.Instance.RoomMgr.IsObserver()) //ob走再来一局流程
        {
            FPlayerController.Instance.gameObject.SetActive(true);
        }

        if (FPVPManger.Instance.IsInPVPGame())
        {
            FPVPManger.Instance.pvpBattleId = endMatchNotifyCache.iBattleId;
            if (endMatchNotifyCache.iEndMatchReason == 0)
            {
                if (!isLocalPlayerCheat)
                {
                    FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
                }
                // The win is decided by whether the winner team is friendly to the local player.
                bool isWin = FHUD.IsLocalPlayerFriend(endMatchNotifyCache.chWinerTeamNum);

                FPlayerController playerController = FPlayerController.Instance;

                if (playerController != null && playerController.actionSender != null)
                {
                    playerController.actionSender.SummaryAndSendClientSecRound(isWin);
                }

                if (FGameManager.GetGameManagerSlow() != null)
                {
                    FGameManager.GetGameManagerSlow().SetPVPScore(
                        endMatchNotifyCache.iScoreTeamA, endMatchNotifyCache.iScoreTeamB);
                    // isLMMode and isBountyMode are reassigned on every normal end, so a flag from
                    // an earlier match is cleared when this match has another sub type. The battle
                    // id is copied only for the matching sub type.
                    FCompetitionMgr.Instance.isLMMode =
                        endMatchNotifyCache.iMatchSubType == (uint)EPvpModeType.MODE_POINTCOMPETE;
                    if (endMatchNotifyCache.iMatchSubType ==
                        (uint) EPvpModeType.MODE_POINTCOMPETE)
                    {
                        FCompetitionMgr.Instance.BattleID = endMatchNotifyCache.iBattleId;
                    }

                    FBountyMgr.Instance.isBountyMode =
                        endMatchNotifyCache.iMatchSubType == (uint) EPvpModeType.MODE_BOUNTY;
                    if (endMatchNotifyCache.iMatchSubType == (uint) EPvpModeType.MODE_BOUNTY)
                    {
                        FBountyMgr.Instance.BattleID = endMatchNotifyCache.iBattleId;
                    }

                    FGameManager.GetGameManagerSlow().EndGame(isWin);
                }
            }
            else
            {
                FDebug.LogError("End match in wrong reason=" +
                    (EEndMatchReason)endMatchNotifyCache.iEndMatchReason);
                FPlayerController playerController = FPlayerController.Instance;
                if (playerController != null && playerController.actionSender != null)
                {
                    playerController.actionSender.SummaryAndSendClientSecRound(false);
                }
            }

            if (FGameManager.Instance != null)
            {
                FGameManager.Instance.SendPVPNetReport();
            }

            AIManager.GameEnd();

            return true;
        }
        else
        {
            FPVPFileLogger.LogError("receive end match msg in no-pvp mode!");
            return false;
        }

    }

    /// <summary>
    /// Wraps a single shot in the batch form, with iShotCount 1 and the shot in slot 0, and reuses
    /// ShootDataNotify, so single and batched shots share one path.
    /// </summary>
    private bool OneSimpleShootDataNotify(CSMatchCommon matchCommon,
        CSMatchOneShootDataNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.OneSimpleShootDataNotify(matchCommon, notifyData);
        }

        CSMatchShotDataNotify shotDataNotify = new CSMatchShotDataNotify();
        shotDataNotify.stAimPosition = notifyData.stAimPosition;
        shotDataNotify.stFaceDirection = notifyData.stFaceDirection;
        shotDataNotify.iShotCount = 1;
        shotDataNotify.astShotList[0] = notifyData.stShootData;
        return ShootDataNotify(matchCommon, shotDataNotify);
    }

    /// <summary>
    /// Applies server-reported shot damage, then animates the shooter. Damage is applied only to
    /// entries with positive final damage, and only when the client does not calculate damage
    /// itself. Each hit target records a bullet hit and takes the shield value. Animation is
    /// skipped for the local player, offline AI controllers and unknown shooters, all of which
    /// return true.
    /// </summary>
    private bool ShootDataNotify(CSMatchCommon matchCommon, CSMatchShotDataNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.ShootDataNotify(matchCommon, notifyData);
        }

        CSMatchOneShootNotifyData[] astShotList = notifyData.astShotList;

        FPawn attackerPawn = FindPawn(matchCommon.wCharacterId);
        // The attacker is looked up once before the loop and may be null; ServerTakeDamage
        // receives it as it is.
        for (int count = 0; count < notifyData.iShotCount; count++)
        {
            if (astShotList[count].iFinalDamage > 0)
            {
                FPawn targetPawn = null;
                if (!FPVPManger.IsClientCalcuDamage())
                {
                    targetPawn = FindPawn(astShotList[count].wCharacterId);
                    if (targetPawn != null)
                    {
                        targetPawn.lastDamageType = DamageType.DAMAGETYPE_BULLET;
                        targetPawn.ServerTakeDamage(astShotList[count].iFinalDamage, attackerPawn);
                        // The shield value is overwritten with the server's value after the
                        // damage.
                        targetPawn.SheildValue = astShotList[count].wShieldValue;
                    }
                }
            }
        }

        // The local player's own shots are not animated here.
        if (FPlayerController.Instance != null && FPlayerController.Instance.GetCharactorId() == matchCommon.wCharacterId)
        {
            return true;
        }

        if (AIManager.Find(matchCommon.wCharacterId) != null)
        {
            return true;
        }

        FSimulateController simController = FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            return true;
        }

        if (notifyData.iShotCount > 0)
        {
            simController.StartFire(notifyData.iShotCount, notifyData.astShotList);
        }
        else
        {
            simController.StartFire(notifyData.iShotCount, null);   //当发射子弹为0时浪费了一次网络消息，判定为等同于StopFire
        }

        // Facing turns with the 0.4 argument, the same value StopFireNotify and
        // FaceDirectionNotify pass.
        Vector3 faceDir = Utility.ToNormalDir(notifyData.stFaceDirection);
        simController.SetPlayerRotation(faceDir, 0.4f);
        return true;
    }

    /// <summary>
    /// The simulate controller is looked up before forwarding, so notifies for unknown ids or
    /// non-simulated characters never reach the on-look sender. The enter flag is cast to
    /// EWeaponStateMask unchanged.
    /// </summary>
    private bool WeaponStateChangeNotify(CSMatchCommon matchCommon,
        CSMatchWeaponSuperModeNotify notifyData)
    {
        FSimulateController simController = FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            return true;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.WeaponStateChangeNotify(matchCommon, notifyData);
        }

        Vector3 tragetPos = Utility.ToNormalPos(notifyData.stTargetPosition);
        simController.OnWeaponStateChange(notifyData.iWeaponResId, (EWeaponStateMask)notifyData.chIsEnterSuperMode,tragetPos);
        return true;
    }

    /// <summary>
    /// Stops a remote player's fire and turns it to the reported facing. Unlike ShootDataNotify, a
    /// missing simulate controller is an error and returns false, before anything is forwarded.
    /// </summary>
    public bool StopFireNotify(CSMatchCommon matchCommon, CSMatchStopFireNotify notifyData)
    {
        FSimulateController simController = FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            FDebug.LogError("simController is null!");
            return false;
        }
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.StopFireNotify(matchCommon, notifyData);
        }

        simController.StopFire();
        Vector3 faceDir = Utility.ToNormalDir(notifyData.stFaceDirection);
        simController.SetPlayerRotation(faceDir, 0.4f);

        return true;
    }

    /// <summary>
    /// Plays a reload of the given weapon resource id on a remote player; a missing controller
    /// returns false before forwarding.
    /// </summary>
    private bool ReloadWeaponNotify(CSMatchCommon matchCommon, CSMatchReloadWeaponNotify notifyData)
    {
        FSimulateController simController = FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            FDebug.LogError("simController is null!");
            return false;
        }
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.ReloadWeaponNotify(matchCommon, notifyData);
        }

        simController.ReloadWeapon(notifyData.iWeaponResId);
        return true;
    }

    /// <summary>
    /// Switches a remote player's weapon by resource and skin ids, with the same lookup and
    /// forwarding order as the reload handler.
    /// </summary>
    private bool SwitchWeaponNotify(CSMatchCommon matchCommon, CSMatchSwitchWeaponNotify notifyData)
    {
        FSimulateController simController = FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            FDebug.LogError("simController is null!");
            return false;
        }
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.SwitchWeaponNotify(matchCommon, notifyData);
        }

        simController.SwitchWeaponByResId(notifyData.iDestWeaponResId, notifyData.iDestWeaponSkinAvatarId);
        return true;
    }

    /// <summary>
    /// Stands a remote player up toward the reported facing, passing GetSimPlayerNetOffset from the
    /// match timer; a missing controller is only a warning here.
    /// </summary>
    private bool StandUpNotify(CSMatchCommon matchCommon, CSMatchStandUpNotify notifyData)
    {
        FSimulateController simController = FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            FDebug.LogWarning("simController is null!");
            return false;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.StandUpNotify(matchCommon, notifyData);
        }

        Vector3 faceDir = Utility.ToNormalDir(notifyData.stFaceDirection);
        simController.SimulateStandUp(faceDir, FMatchTimerMgr.Instance.GetSimPlayerNetOffset());
        return true;
    }

    /// <summary>
    /// Crouch uses the same lookup, forwarding and timer offset as stand-up, but logs a missing
    /// controller as an error.
    /// </summary>
    private bool CrouchNotify(CSMatchCommon matchCommon, CSMatchCrouchNotify notifyData)
    {
        FSimulateController simController = this.FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            FDebug.LogError("simController is null!");
            return false;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.CrouchNotify(matchCommon, notifyData);
        }

        simController.SimPlayerCrouch(FMatchTimerMgr.Instance.GetSimPlayerNetOffset());
        return true;
    }

    /// <summary>
    /// Starts a move between covers with a position. Move info, when present, records covers, start
    /// time, rotation times and the start position, and millisecond rotation times become seconds,
    /// so 250 becomes 0.25. In team PVE the move is skipped when the current and target covers have
    /// different level indices. If any bunker or widget lookup fails, the move goes ahead.
    /// </summary>
    public bool SwitchCoverStartWithPosNotify(CSMatchCommon matchCommon,
        CSMatchSwitchCoverWithPosStartNotify notifyData)
    {
        FSimulateController simController = this.FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            FDebug.LogError("simController is null!");
            return false;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.SwitchCoverStartWithPosNotify(matchCommon, notifyData);
        }

        FSimulateControllerMoveInfo moveInfo = simController.moveInfo;
        if (moveInfo != null)
        {
            moveInfo.srcBunkerId = notifyData.iSrcCoverID;
            moveInfo.dstBunkerId = notifyData.iTargetCoverID;
            moveInfo.moveStartTime = matchCommon.dwCurTime;
            moveInfo.postRotatetime = notifyData.dwPostMoveRotationTime / 1000.0f;
            moveInfo.preRotatetime = notifyData.dwPreMoveRotationTime / 1000.0f;
            moveInfo.preMovePostion = Utility.ToNormalPos(notifyData.stPlayerPos);
            moveInfo.moveTime = notifyData.dwMoveTime;
            moveInfo.LeftPostiveIndex = notifyData.iLeftPostiveIndex;
        }

        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            bool blocked = false;
            if (simController.CurBunker != null)
            {
                FMatchWidget srcBunker = simController.CurBunker.GetComponent<FMatchWidget>();
                if (srcBunker != null)
                {
                    // The target cover is resolved by id; a null bunker or a missing widget
                    // component leaves blocked false.
                    FBunker destBunker = GetBunker(notifyData.iTargetCoverID);
                    if (destBunker != null)
                    {
                        FMatchWidget dstBunker = destBunker.GetComponent<FMatchWidget>();
                        if (dstBunker != null && srcBunker.levelIdx != dstBunker.levelIdx)
                        {
                            blocked = true;
                        }
                    }
                }
            }

            if (!blocked)
            {
                simController.MoveToBunker(notifyData.iSrcCoverID, notifyData.iTargetCoverID,
                    notifyData.bDisPercent, FMatchTimerMgr.Instance.GetSimPlayerNetOffset());
            }
        }
        else
        {
            simController.MoveToBunker(notifyData.iSrcCoverID, notifyData.iTargetCoverID,
                notifyData.bDisPercent, FMatchTimerMgr.Instance.GetSimPlayerNetOffset());
        }

        return true;
    }

    /// <summary>
    /// Like the positioned variant, but the source cover is the controller's current bunker and the
    /// distance argument is 0. No move info is written here.
    /// </summary>
    private bool SwitchCoverStartNotify(CSMatchCommon matchCommon, CSMatchSwitchCoverStartNotify notifyData)
    {
        FSimulateController simController = this.FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            FDebug.LogError("simController is null!");
            return false;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.SwitchCoverStartNotify(matchCommon, notifyData);
        }

        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            bool blocked = false;
            if (simController.CurBunker != null)
            {
                FMatchWidget srcBunker = simController.CurBunker.GetComponent<FMatchWidget>();
                if (srcBunker != null)
                {
                    FBunker destBunker = GetBunker(notifyData.iTargetCoverID);
                    if (destBunker != null)
                    {
                        FMatchWidget dstBunker = destBunker.GetComponent<FMatchWidget>();
                        if (dstBunker != null && srcBunker.levelIdx != dstBunker.levelIdx)
                        {
                            blocked = true;
                        }
                    }
                }
            }

            if (!blocked)
            {
                simController.MoveToBunker(simController.CurBunker.GetWidgetID(), 
                    notifyData.iTargetCoverID, 0, FMatchTimerMgr.Instance.GetSimPlayerNetOffset());
            }
        }
        else
        {
            simController.MoveToBunker(simController.CurBunker.GetWidgetID(),
                notifyData.iTargetCoverID, 0, FMatchTimerMgr.Instance.GetSimPlayerNetOffset());
        }
        return true;
    }

    /// <summary>
    /// Teleports a remote player between covers by id, with the timer offset and true as the last
    /// argument; CreateSimulateController uses the bunker overload with false instead.
    /// </summary>
    private bool TransportNotify(CSMatchCommon matchCommon, CSMatchTransportNotify notifyData)
    {
        FSimulateController simController = this.FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            FDebug.LogError("simController is null!");
            return false;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.TransportNotify(matchCommon, notifyData);
        }
        simController.TransportToBunker(notifyData.iFromCoverID,
            notifyData.iTargetCoverID, FMatchTimerMgr.Instance.GetSimPlayerNetOffset(), true);
        return true;
    }

    /// <summary>
    /// Corrects a remote player's position mid-route: position, source and destination covers, and
    /// current and next route indices go to SyncPosition with the timer offset.
    /// </summary>
    public bool SyncPositionNotify(CSMatchCommon matchCommon, CSMatchSyncPositionNotify notifyData)
    {
        string testStr = "SyncPosition  " + matchCommon.dwCurTime + "     ";
        testStr += notifyData.iNowRouteIndex + "    " + notifyData.stPosition.x + " " + notifyData.stPosition.y + " " + notifyData.stPosition.z;
        FSimulateController simController = this.FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            FDebug.LogError("simController is null!");
            return false;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.SyncPositionNotify(matchCommon, notifyData);
        }

        simController.SyncPosition(Utility.ToNormalPos(notifyData.stPosition),
            notifyData.iSrcCoverId, notifyData.iDestCoverId, notifyData.iNowRouteIndex,
            notifyData.iNextRouteIndex, FMatchTimerMgr.Instance.GetSimPlayerNetOffset());
        return true;
    }

    /// <summary>
    /// Destroys a map widget, crediting the attacker pawn when found. A destroyed widget of the
    /// special poison barrel type also reports its position to the notify center, with 2.5 as the
    /// second argument. It returns true even when the map manager is missing.
    /// </summary>
    private bool DestroyWidgetNotify(CSMatchCommon matchCommon, CSMatchDestroyWidgetNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.DestroyWidgetNotify(matchCommon, notifyData);
        }

        FPawn attackerPawn = FindPawn(matchCommon.wCharacterId);
        FMatchMapMgr mapMgr = FMatchMapMgr.Instance;
        if (mapMgr != null)
        {
            FMatchWidget widget = mapMgr.DestroyWidget(notifyData.iWidgetID, attackerPawn);
            if (null != widget && widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_POISION_BARREL_SP)
            {
                Vector3 pos = widget.transform.position;
                FGameManager.Instance.PVPNotifyCenter.NotifyPosionBarrelExploded(ref pos, 2.5f);
            }
        }
        return true;
    }

    /// <summary>
    /// Gives the caster's child pawn the aircraft id assigned by the server. For the local player
    /// the child pawn's controller id and pawn id change. For a remote player the simulate
    /// controller's ChildCharactorId is also set, before the child is checked. The &amp;&amp; tests
    /// use Unity's object truth check, which also treats destroyed objects as false.
    /// </summary>
    private bool UseCallDroneSkillNotify(CSMatchCommon matchCommon, CSMatchUseSkillStartRspNotifly notifyData)
    {
        if (matchCommon.wCharacterId == FPlayerController.Instance.CharactorId)
        {
            if (FPlayerController.Instance && FPlayerController.Instance.MyPawn != null)
            {
                FPawn air = FPlayerController.Instance.MyPawn.ChildPawn;
                if (air && air.controller)
                {
                    air.controller.CharactorId = notifyData.wAirCraftID;
                    air.PawnID = notifyData.wAirCraftID;
                }
            }
        }
        else
        {
            FSimulateController controller = FindSimController(matchCommon.wCharacterId);
            if (controller != null && controller.MyPawn != null)
            {
                controller.ChildCharactorId = notifyData.wAirCraftID;

                FPawn air = controller.MyPawn.ChildPawn;
                if (air && air.controller)
                {
                    air.controller.CharactorId = notifyData.wAirCraftID;
                    air.PawnID = notifyData.wAirCraftID;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Starts a skill on a remote simulate controller with the target position and server time. If
    /// no such controller exists, the id is tried as a barrel pawn, and only the PVP barrel type
    /// can use it. A null common block is logged and reported as handled.
    /// </summary>
    public bool UseSkillNotify(CSMatchCommon matchCommon, CSMatchUseSkillStartNotify notifyData)
    {
        if (matchCommon == null)
        {
            FFileLogger.LogError(string.Format("FMatchMsgDispatcher::UseSkillNotify\tnull == matchCommon,"
                + "rspData.iSkillID:{0}", notifyData.iSkillID));
            return true;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.UseSkillNotify(matchCommon, notifyData);
        }

        FSimulateController simController = FindSimController(matchCommon.wCharacterId);
        if (simController != null)
        {
            // The last argument is the server's current time taken from the common block.
            simController.SimPlayerUseSkillById(
                notifyData.iSkillID,
                null, Utility.ToNormalPos(notifyData.stTargetPosition),
                true, matchCommon.dwCurTime); //上帝模式命中问题
            return true;
        }

        FBarrelPawn barrel = FMatchMapMgr.Instance.GetBarrel(matchCommon.wCharacterId);
        if (barrel != null)
        {
            FPVPBarrelPawn pvpBarrel = barrel as FPVPBarrelPawn;
            if (pvpBarrel != null)
            {
                pvpBarrel.UseSkill(notifyData.iSkillID,
                    Utility.ToNormalPos(notifyData.stTargetPosition),
                    null);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Multi-target skill for barrel pawns only. The positions of the first iTargetNum entries are
    /// collected, and the first entry's position is also passed separately as the main target.
    /// </summary>
    public bool UseSkillNotifyMulityTarget(CSMatchCommon matchCommon, CSMatchUseMultiTargetSkillStartNotify notifyData)
    {
        if (matchCommon == null)
        {
            FFileLogger.LogError(string.Format("FMatchMsgDispatcher::UseSkillNotify\tnull == matchCommon,"
                + "rspData.iSkillID:{0}", notifyData.iSkillID));
            return true;
        }

        FBarrelPawn barrel = FMatchMapMgr.Instance.GetBarrel(matchCommon.wCharacterId);
        if (barrel != null)
        {
            FPVPBarrelPawn pvpBarrel = barrel as FPVPBarrelPawn;
            if (pvpBarrel != null)
            {
                List<Vector3> posList = new List<Vector3>();
                for (int i = 0; i < notifyData.iTargetNum; i++)
                {
                    posList.Add(Utility.ToNormalPos(notifyData.astTargetList[i].stTargetPosition));
                }

                pvpBarrel.UseSkill(notifyData.iSkillID,
                    Utility.ToNormalPos(notifyData.astTargetList[0].stTargetPosition),
                    posList);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Hands a new-skill notify to whatever pawn FindPawn returns, which includes the local pawn
    /// and barrels.
    /// </summary>
    private bool SynNewSkillNotify(CSMatchCommon matchCommon, CSMatchSyncNewSkillNotify notifyData)
    {
        FPawn pawn = FindPawn(matchCommon.wCharacterId);
        if (pawn == null)
        {
            FDebug.LogForDebug("FindPawn failed, charId=" + matchCommon.wCharacterId
                    + ", rspData.iSkillID=" + notifyData.iSkillID);
            return false;
        }
        pawn.SyncNewSkill(notifyData);
        return true;
    }

    /// <summary>
    /// Same lookup as SynNewSkillNotify, for the skill effect set.
    /// </summary>
    private bool SynNewSkillEffectSetNotify(CSMatchCommon matchCommon, CSMatchSyncNewSkillEffectSetNotify notifyData)
    {
        FPawn pawn = FindPawn(matchCommon.wCharacterId);
        if (pawn == null)
        {
            FDebug.LogForDebug("FindPawn failed, charId=" + matchCommon.wCharacterId
                    + ", rspData.iSkillID=" + notifyData.iSkillID);
            return false;
        }
        pawn.SyncNewSkillEffectSet(notifyData);
        return true;
    }


    /// <summary>
    /// Confirms a skill phase on a remote simulate controller at the reported target; returns false
    /// when the id has no simulate controller.
    /// </summary>
    public bool ConfirmSkillNotify(CSMatchCommon matchCommon, CSMatchConfirmSkillNotify notifyData)
    {
        if (matchCommon == null)
        {
            FFileLogger.LogError(string.Format("FMatchMsgDispatcher::ConfirmSkillNotify\tnull == matchCommon,"
                + "notifyData.iSkillID:{0}, notifyData.nSkillPhase:{1}", notifyData.iSkillID,
                notifyData.nSkillPhase));
            return true;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.ConfirmSkillNotify(matchCommon, notifyData);
        }

        FSimulateController simController = this.FindSimController(matchCommon.wCharacterId);
        if (simController != null)
        {
            simController.SimPlayerConfirmSkill(Utility.ToNormalPos(notifyData.stTargetPosition), notifyData.nSkillPhase);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Ends a skill on a remote simulate controller. Forwarding happens before the null check on
    /// matchCommon. A NullReferenceException inside is caught, logged with its stack trace and
    /// reported as handled.
    /// </summary>
    public bool UseSkillEndNotify(CSMatchCommon matchCommon, CSMatchUseSkillEndNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.UseSkillEndNotify(matchCommon, notifyData);
        }

        try
        {
            if (matchCommon == null)
            {

                FFileLogger.LogError(string.Format("FMatchMsgDispatcher::UseSkillEndNotify\tnull == matchCommon,"
                    + "rspData.iSkillID:{0}", notifyData.iSkillID));
                return true;
            }

            FSimulateController simController = this.FindSimController(matchCommon.wCharacterId);
            if (simController != null)
            {
                simController.SimPlayerUseSkillEnd(notifyData.iSkillID);
                return true;
            }
        }
        catch (NullReferenceException ex)
        {
            FFileLogger.LogError(string.Format("FMatchMsgDispatcher::UseSkillEndNotify NullReferenceException!"
                + "rspData.iSkillID:{0}\r\nex.StackTrace:{1}\r\nex.Message:{2}",
                notifyData.iSkillID,
                ex.StackTrace, ex.Message));
            return true;
        }
        return false;
    }

    /// <summary>
    /// 服务器广播的血量改变消息
    /// </summary>
    private bool ChangeHealthNotify(CSMatchCommon matchCommon, CSMatchChangeHealthNotify notifyData)
    {
        if (notifyData == null || notifyData.iDataCount <= 0)
        {
            return true;
        }
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.ChangeHealthNotify(matchCommon, notifyData);
        }

        // The attacker is found once for the whole batch and may be null.
        FPawn attackerPawn = FindPawn(matchCommon.wCharacterId);
        for (int i = 0; i < notifyData.iDataCount; i++)
        {
            CSHealthChangeData healthChangeData = notifyData.astDataList[i];

            FPawn targetPawn = FindPawn(healthChangeData.wCharacterId);
            if (targetPawn != null && !targetPawn.isDead)
            {
                //0为掉血
                if (healthChangeData.chType == 0)
                {
                    // Damage through this path never counts as a headshot and is tagged as
                    // explosion damage.
                    targetPawn.isHeadShoot = false;
                    targetPawn.lastDamageType = DamageType.DAMAGETYPE_EXPLOSION;
                    if (FGlobalMiscData.Instance.IsTeamPVEMode())
                    {
                        // PVE团队战，这个消息做两个任务： 
                        // 1、需要服务器血量不同步强行纠正客户端血量
                        // 2、需要使得血量增加之后立即显示Ui
                        targetPawn.ServerSetHP((int)healthChangeData.dwCurrentHP);
                    }
                    else
                    {
                        targetPawn.ServerTakeDamage(healthChangeData.iValue, attackerPawn);
                    } 
                    targetPawn.SheildValue = healthChangeData.wShieldValue;

                    // Team PVE flashes red on the screen of a human-controlled target when the
                    // damage type asks for it.
                    if (FGlobalMiscData.Instance.IsTeamPVEMode()
                        && targetPawn.IsHummanControlled()
                        && healthChangeData.chDmgType == (byte)ENPC_DMG_TYPE.ENPT_ReceiveDmgRed)
                    {
                        targetPawn.ShowScreenDamageRed(healthChangeData.iValue);
                    }

                    // A pawn not yet marked dead is kept at 1 HP rather than zero or below: with
                    // Health 30 and a change of 50 the result is -20, which is reset to 1.
                    if (!targetPawn.isDead && targetPawn.Health <= 0)
                    {
                        FDebug.LogWarning(targetPawn + " not die, invalid changeHealth value ="
                            + healthChangeData.iValue);
                        targetPawn.Health = 1;
                    }

                    // Lava damage shows a tip only when the target is controlled by the player
                    // controller.
                    if (healthChangeData.chDmgType == (byte)ENPC_DMG_TYPE.ENPT_DotDmgLava 
                        && targetPawn.controller is FPlayerController)
                    {
                        FPlayerController.Instance.ShowLavaTips();
                    }
                }
                else //其他:加血
                {
                    // Healing also passes whether the damage type is the inherent current-add
                    // heal.
                    targetPawn.ServerHealDamage(healthChangeData.iValue, attackerPawn, 
                        healthChangeData.chDmgType == (byte)ENPC_DMG_TYPE.ENPT_HealInherentCurAdd);
                }
            }
            else
            {
                FDebug.LogWarning("pawn is not exits! healthChangeData.wCharactorId = " + healthChangeData.wCharacterId);
            }
        }
        return true;
    }

    /// <summary>
    /// Processes a kill: team scores in PVP, and daily task counters when the local player is the
    /// killer. It sets the killer and multi-kill levels, runs festival hooks, records the last
    /// damage type and marks bullet-time boss kills. Then comes the target's death and, in team
    /// PVE, boss lines, bot bookkeeping and task notifications. It returns false only when the
    /// target pawn is not found, after scores and tasks are already updated.
    /// </summary>
    private bool KillRoleNotify(CSMatchCommon matchCommon, CSMatchKillRoleNotify notifyData)
    {
        if (FGlobalMiscData.Instance.IsPVPMode() && (FGameManager.Instance != null))
        {
            FGameManager.Instance.SetPVPScore(notifyData.iRedTeamScore, notifyData.iBlueTeamScore);
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.KillRoleNotify(matchCommon, notifyData);
        }

        //每日任务需记录爆头数,杀戮数,死亡数等信息
        if (FPlayerController.Instance.CharactorId == matchCommon.wCharacterId)
        {
            // The totals reported by the server are sent as they are, not as increments.
            int headShootCount = notifyData.nTotalHeadShootCount;
            int killCount = notifyData.nTotalKillCount;
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, (int)DailyTaskID.PVP_HEAD_SHOOT_ACC, headShootCount), null);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, (int)DailyTaskID.PVP_KILLS_ACC, killCount), null);
        }

        FPawn attacker = FindPawn(matchCommon.wCharacterId);
        FPawn targetPawn = FindPawn(notifyData.wCharacterId);

        if (targetPawn != null)
        {
            if (attacker != null)
            {
                // Killer is set only when the attacker pawn is found.
                targetPawn.Killer = attacker;

                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    // The server's multi-kill level is stored one lower: 3 becomes 2.
                    attacker.mutiKillLevel = (UInt16)(notifyData.wKillerMutiKillLevel - 1);
                    // The headshot level is stored as sent.
                    attacker.mutiHeadShotLevel = notifyData.wKillerHeadShootLevel;
                    FPVPFileLogger.Log("notifyData.wKillerMutiKillLevel=" + notifyData.wKillerMutiKillLevel
                        + ",notifyData.wKillerHeadShootLevel=" + notifyData.wKillerHeadShootLevel);
                }     
            }

            //同步分数与排序
            //处理组队玩法相关的
            if (null != FGameManager.Instance && FGameManager.Instance.PvpFestivalMgr.IsFestivalMode())
            {
                FGameManager.Instance.PvpFestivalMgr.curFestivalMode.OnKillRole(targetPawn, attacker);
                FGameManager.Instance.PvpFestivalMgr.curFestivalMode.OnDied(targetPawn, attacker);
            }

            // An unknown damage type leaves lastDamageType as earlier handlers set it; known types
            // not listed here only log an error.
            CSDamageType killTargetDamageType = (CSDamageType)notifyData.chKillTargetDamageType;
            if (killTargetDamageType != CSDamageType.CSDamageType_Unknow)
            {
                if (killTargetDamageType == CSDamageType.CSDamageType_Bullet)
                {
                    targetPawn.lastDamageType = DamageType.DAMAGETYPE_BULLET;
                }
                else if (killTargetDamageType == CSDamageType.CSDamageType_Bomb)
                {
                    targetPawn.lastDamageType = DamageType.DAMAGETYPE_EXPLOSION;
                }
                else if (killTargetDamageType == CSDamageType.CSDamageType_RPG)
                {
                    targetPawn.lastDamageType = DamageType.DAMAGETYPE_RPG;
                }
                else if (killTargetDamageType == CSDamageType.CSDamageType_Grenade)
                {
                    targetPawn.lastDamageType = DamageType.DAMAGETYPE_GRENADE;
                }
                else
                {
                    FFileLogger.LogError("invalid chKillTargetDamageType="
                        + killTargetDamageType);
                }
            }

            //子弹时间击败boss也要触发成就等相关事件。
            if (attacker != null
                && FPlayerController.Instance.CharactorId == attacker.controller.CharactorId
                && targetPawn.isBoss && targetPawn.IsBulletDead)
            {
                // Requires the attacker to be the local player and the target a boss whose
                // IsBulletDead is set.
                FPlayerController.Instance.isBulletKill = true;
            }
            // Died uses the last damage type settled above; every kill passes true as its second
            // argument.
            targetPawn.Died(targetPawn.lastDamageType, true);

            if (FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                FTeamPVEBotMgr botMgr = FGameManager.Instance.TeamPVEBotMgr;
                if (botMgr != null)
                {
                    // BossDied carries the boss resource id, the killer's name and the KO score;
                    // state is read after this boss has died.
                    if(targetPawn.IsBoss() && null != attacker)
                    {
                        // 每一个boss死都会出台词，因此可能出现连续出现台词。true和false对应bossCount==0和bossCount>0，死亡boss索引减一之后
                        bool state = ( 0 == botMgr.GetAliveBossCount());
                        // 最后一个boss死了和boss没有存活时才出杀boss台词
                        if (!targetPawn.CanReborn || state)
                        {
                            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.BossDied, new FLevelTipsTriggerBossDied() { BossID = targetPawn.npcResId ,Killer = attacker.pawnName , Score  =notifyData.iKOBossAddScore}, false);
                        }
                        // 最后一个boss死了会有成就等逻辑
                        if (state)
                        {
                            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.KillAllBoss, null, null);
                        }
                    }
                    // Both OnUnitDied overloads run, the second with ids, revive time and revive
                    // coins; the unit id is then recorded.
                    botMgr.OnUnitDied(targetPawn);
                    botMgr.OnUnitDied(notifyData.wCharacterId, targetPawn,
                        matchCommon.wCharacterId, attacker, notifyData.bMultiPveLeftReliveTime, notifyData.bMultiPveReliveCoin);
                    botMgr.Record_UnitDied(targetPawn.UnitID);
                }

                // Targets that are not player pawns are also reported to the task manager as
                // barrel targets.
                if (targetPawn as FPlayerPawn == null)
                {
                    FTaskManager.NotifyKillOf(new FTaskTargetBarrel() { obj = targetPawn });
                }
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Revives a character at the server's cover. A missing cover falls back to the Bunker0 object
    /// in team PVE, or elsewhere to the spawn point of the character's team, which is team 0 when
    /// no controller is found. The local player in team PVE keeps its current bunker when that
    /// bunker's level index is higher. The invincible time arrives in milliseconds and becomes
    /// seconds: 3000 gives 3.0. Remote characters are tried as simulate and then offline AI
    /// controllers.
    /// </summary>
    private bool RebornNotify(CSMatchCommon matchCommon, CSMatchRebornNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.RebornNotify(matchCommon, notifyData);
        }

        FBunker bunker = GetBunker(notifyData.iCoverID);
        int teamNum = 0;
        if (bunker == null)
        {
            if (FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                GameObject clientBunker = GameObject.Find("Bunker0");
                if (clientBunker != null)
                {
                    bunker = clientBunker.GetComponent<FBunker>();
                }
            }
            else
            {
                FPVPManger.LogError("reborn Bunker is not exits! rspData.iCoverID="
                            + notifyData.iCoverID);
                FController controller = FindController(matchCommon.wCharacterId);
                if (controller != null)
                {
                    teamNum = controller.GetTeamNum();
                }
                bunker = FMatchMapMgr.Instance.GetSpawnPoint(teamNum);
            }
        }

        FController fcontroller = null;
        FPlayerController playerController = FPlayerController.Instance;
        if (matchCommon.wCharacterId == playerController.CharactorId)
        {
            if (FGlobalMiscData.Instance.IsTeamPVEMode() && (null != playerController.CurBunker))
            {
                FMatchWidget curBunker = playerController.CurBunker.GetComponent<FMatchWidget>();
                if (null != curBunker && null != bunker && curBunker.levelIdx > bunker.GetLevelIdx())
                {
                    bunker = playerController.CurBunker;
                    FFileLogger.Log(string.Format("FMatchMsgDispatcher::RebornNotify\tfixed bunker!rspData.iCoverID = {0}, playerController.CurBunkerID = {1}, curBunkerLevelIndex = {2}, rebornBunkerLevelIndex = {3}, curLevelIndex = {4}",
                         notifyData.iCoverID, curBunker.WidgetID, curBunker.levelIdx, bunker.GetLevelIdx(), FGameManager.Instance.TeamPVEBotMgr.GetCurLevelIndex()));
                }
            }
            playerController.PlayerReborn(bunker, notifyData.iInvincibleTime / (float)1000);
            fcontroller = playerController;
        }
        else
        {
            FSimulateController simController = this.FindSimController(matchCommon.wCharacterId);
            if (simController != null)
            {
                simController.PlayerReborn(bunker, notifyData.iInvincibleTime / (float)1000);
                fcontroller = simController;
            }
            else
            {
                FOfflinePlayerAIController playerOnLookAIController = AIManager.Find(matchCommon.wCharacterId);
                if (playerOnLookAIController != null)
                {
                    playerOnLookAIController.PlayerReborn(bunker, notifyData.iInvincibleTime / (float)1000);
                    fcontroller = playerOnLookAIController;
                }
                else
                {
                    FPVPManger.LogError("PlayerId=" + matchCommon.wCharacterId
                        + " reborn failed! ");
                }
            }
        }

        if (FGlobalMiscData.Instance.IsTeamPVEMode()
            && FGameManager.Instance.TeamPVEBotMgr != null)
        {
            // The team PVE bot manager hears of every reborn character by id, even one that no
            // controller handled.
            FGameManager.Instance.TeamPVEBotMgr.OnPlayerReborn(matchCommon.wCharacterId);
        }
        if (FGameManager.Instance.PvpFestivalMgr.IsFestivalMode() && null != fcontroller)
        {
            // Festival hooks run only when a controller handled the reborn.
            FGameManager.Instance.PvpFestivalMgr.curFestivalMode.OnReborn(fcontroller.MyPawn);
        }
        
        return true;
    }

    /// <summary>
    /// Applies each facing entry through FaceDirectionNotify by id; failed entries are not counted,
    /// and the batch always returns true.
    /// </summary>
    private bool FaceDirBatchingNotify(CSMatchCommon matchCommon, CSMatchBatchFaceDirectionNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.FaceDirBatchingNotify(matchCommon, notifyData);
        }

        for (int i = 0; i < notifyData.iDataCount; ++i)
        {
            CSMatchFaceDirectionData matchFaceDirData = notifyData.astDataList[i];
            FaceDirectionNotify(matchFaceDirData.wCharacterId, matchFaceDirData.stFaceDirection, matchFaceDirData.stAimPosition);
        }

        return true;
    }

    /// <summary>
    /// 同步朝向
    /// </summary>
    /// <param name="characterId"></param>
    /// <param name="stFaceDirection"></param>
    /// <param name="stAimPosition"></param>
    /// <returns></returns>
    public bool FaceDirectionNotify(UInt16 characterId, CSVector3s stFaceDirection, CSVector3s stAimPosition)
    {
        FPlayerController clientHost = FPlayerController.Instance;
        if (clientHost != null && clientHost.CharactorId == characterId)
        {
            FDebug.LogForDebug("Should not recv PlayerController FaceDirectionNotify!");
            return false;
        }

        FPawn insPawn = this.FindPawn(characterId);
        if (insPawn == null)
        {
            FDebug.LogForDebug("FindPawn failed, characterId=" + characterId);
            return false;
        }

        FSimulateController simController = insPawn.controller as FSimulateController;
        if (simController != null)
        {
            Vector3 faceDir = Utility.ToNormalDir(stFaceDirection);
            Vector3 aimPos = Utility.ToNormalPos(stAimPosition);

            simController.SetPlayerRotation(faceDir, 0.4f);
            simController.OnPlayerAimPostionChange(aimPos);
        }
        else
        {
            // The as cast is tested with Unity's object truth check, so a destroyed AI controller
            // counts as missing.
            if (insPawn.controller as FAIController)
            {
                //do nothing
            }
            else
            {
                FDebug.LogError("simController is null! matchCommon.wCharacterId=" + characterId);
                return false;
            }

        }
        return true;
    }


    /// <summary>
    /// 同步朝向
    /// </summary>
    public bool FaceDirectionNotify(CSMatchCommon matchCommon, CSMatchFaceDirectionNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.FaceDirectionNotify(matchCommon, notifyData);
        }
        FaceDirectionNotify(matchCommon.wCharacterId, notifyData.stFaceDirection, notifyData.stAimPosition);
        return true;
    }


    /// <summary>
    /// Points an AI attacker at a new target. Both pawns must be found. Only an FAIController
    /// attacker changes its target and enemy; other controllers just log. Returns true once both
    /// pawns exist.
    /// </summary>
    private bool ChangeTargetNotify(CSMatchCommon matchCommon, CSMatchChangeTargetNotify notifyData)
    {

        FPawn attackerPawn = this.FindPawn(matchCommon.wCharacterId);
        if (attackerPawn == null)
        {
            FDebug.LogForDebug("FindPawn failed, pawnid=" + matchCommon.wCharacterId);
            return false;
        }
        FPawn targetpawn = this.FindPawn(notifyData.wTargetCharId);
        if (targetpawn == null)
        {
            FDebug.LogForDebug("FindPawn failed, pawnId=" + notifyData.wTargetCharId);
            return false;

        }
        FAIController ai = attackerPawn.controller as FAIController;
        if (ai != null)
        {
            // Both the attack target field and SetEnemy receive the target's GameObject.
            ai.curAttackTarget = targetpawn.gameObject;
            ai.SetEnemy(targetpawn.gameObject);
        }
        else
        {
            FDebug.LogForDebug("attackerPawn.controller=" + attackerPawn.controller +
                " can't sync face dir, pawnId=" + matchCommon.wCharacterId);
        }

        return true;
    }


    private bool CookieDataNotify(CSMatchCommon matchCommon, CSMatchCookieData notifyData)
    {
        return true;
    }


    /// <summary>
    /// Spawns a pickup or barrel at a map widget. An unknown widget id falls back to a random spawn
    /// point, or returns false if none exists. Neutral widgets owned by an enemy team are skipped
    /// and reported as handled. A rocket widget not on the local team shows a tip. The spawned
    /// object is placed at the widget. Pickups get id and team and are registered; other objects
    /// are set up as PVP barrels when they have that component.
    /// </summary>
    private bool SpawnPickupNotify(CSMatchCommon matchCommon, CSMatchSpawnPickupNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.SpawnPickupNotify(matchCommon, notifyData);
        }

        FMatchWidget bunker = FMatchMapMgr.Instance.GetWidget(notifyData.iCoverId);
        if (bunker == null)
        {
            FDebug.LogError("invalid pickupSpawnPointId=" + notifyData.iCoverId);
            FBunker random = FMatchMapMgr.Instance.GetRandomSpawnPoint(0, 0);
            if (random == null)
                return false;
            bunker = random.GetComponent<FMatchWidget>();
        }

        if (FMatchWidget.IsNeutralWidget(bunker.WidgetType))
        {
            // Neutral widgets spawn only when owned by a team friendly to the local player.
            if (!FHUD.IsLocalPlayerFriend(bunker.teamNum))
            {
                FDebug.LogForDebug("SpawnPickupNotify failed, don't spawn enemey's Neutral! widgetId=" + notifyData.iCoverId);
                return true;
            }

        }
        if (bunker.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_ROCKET_WIDGET_SP && bunker.teamNum != FPlayerController.Instance.teamNum)
        {
            FPopMsgMgr.Instance.Show(700623, POPMSG_TYPE.TIPS);
        }

        GameObject spawnObj = FPickupManager.Instance.CreatePickup(
            notifyData.iPickupResId,
            bunker.teamNum,
            bunker.WidgetID, bunker);

        if (spawnObj == null)
        {
            // Failures log a warning only for resource ids below 100; both cases return false.
            if (notifyData.iPickupResId < 100)
            {
                FDebug.LogWarning("Create spawnObject Failed! resId=" + notifyData.iPickupResId);
            }

            return false;
        }

        spawnObj.transform.position = bunker.transform.position;
        spawnObj.transform.rotation = bunker.transform.rotation;

        FPickup pickup = spawnObj.GetComponent<FPickup>();
        if (pickup != null)
        {
            pickup.pickupId = notifyData.iPickupId;
            pickup.SetTeamNum(bunker.teamNum);
            // Registered by pickup id so GainPickupNotify and DestroyPickupNotify can find it
            // later.
            FPickupManager.Instance.AddToPickupMapping(pickup.pickupId, pickup);
        }
        else
        {
            FPVPBarrelPawn barrelMaster = spawnObj.GetComponent<FPVPBarrelPawn>();
            if (barrelMaster != null)
            {
                barrelMaster.SetTeamNum(bunker.teamNum);
                // Rocket widgets also set the barrel's teamNum field directly after SetTeamNum.
                if (bunker.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_ROCKET_WIDGET_SP)
                {
                    barrelMaster.teamNum = bunker.teamNum;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Lets the named character's controller collect the pickup. A missing pickup or controller
    /// returns false; FindController also covers the local player and team PVE bots.
    /// </summary>
    private bool GainPickupNotify(CSMatchCommon matchCommon, CSMatchGainPickupNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.GainPickupNotify(matchCommon, notifyData);
        }

        FPickup pickup = FPickupManager.Instance.GetPickup(notifyData.iPickupId);
        if (null == pickup)
        {
            FDebug.LogError("pickup is null!");
            return false;
        }

        FController controller = this.FindController(notifyData.wCharacterId);
        if (null == controller)
        {
            FDebug.LogError("controller is null!");
            return false;
        }

        pickup.TouchPickup(controller);


        return true;
    }

    /// <summary>
    /// Removes the pickup after a 0.01 second delay and always returns true, even for unknown ids.
    /// </summary>
    private bool DestroyPickupNotify(CSMatchCommon matchCommon, CSMatchDestroyPickupNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.DestroyPickupNotify(matchCommon, notifyData);
        }
        FPickupManager.Instance.RemovePickup(notifyData.iPickupId, 0.01f);
        return true;
    }

    private bool DynamicColliderNotify(CSMatchCommon matchCommon, CSMatchDynamicColliderNotify notifyData)
    {
        return true;
    }

    /// <summary>
    /// Renames a pawn and, in lansquenet KOF, every mapped pawn and cached record of the same team,
    /// so units built later from the cache carry the new name. An unknown target returns false
    /// before anything is forwarded.
    /// </summary>
    private bool ChangeNameNotify(CSMatchCommon matchCommon, CSMatchChangeNameNotify notifyData)
    {
        FPawn targetpawn = this.FindPawn(notifyData.wTargetCharactorId);
        if (targetpawn == null)
        {
            FPVPFileLogger.LogError("change name failed, notifyData.wTargetCharactorId "
                + notifyData.wTargetCharactorId + " not exits!");
            return false;
        }
        FFileLogger.Log("FMatchMsgDispatcher::ChangeNameNotify pawnId:" + notifyData.wTargetCharactorId
            + ", change name from" + targetpawn.pawnName + ",teamId=" + FTableMgr.BytesToString(ref notifyData.szNewName));

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.ChangeNameNotify(matchCommon, notifyData);
        }

        string newName = FTableMgr.BytesToString(ref notifyData.szNewName);
        ChangePawnName(targetpawn, newName);

        if (FPVPManger.Instance.IsLansquenetKOF())
        {

            foreach (KeyValuePair<UInt16, FPawn> kv in allPawnMapping)
            {
                FPawn pawn = kv.Value;
                if (pawn != null && pawn.teamNum == targetpawn.teamNum)
                {
                    ChangePawnName(pawn, newName);
                }
            }

            foreach (KeyValuePair<ushort, CSMatchPlayerData> kv in delayCreateMatchPlayerDataMapping)
            {
                CSMatchPlayerData csMatchPlayerData = kv.Value;
                if (csMatchPlayerData != null && csMatchPlayerData.iTeamNum == targetpawn.teamNum)
                {
                    // The new name bytes are copied into the cached record's existing name array.
                    FPVPUtil.CopyArray<Byte>(csMatchPlayerData.szPlayerName, notifyData.szNewName);
                }
            }

        }

        return true;
    }

    /// <summary>
    /// Sets the name, clears the title id to 0, refreshes the health bar name when the pawn has
    /// one, and updates the score table entry for the pawn's id.
    /// </summary>
    void ChangePawnName(FPawn pawn, string newName)
    {
        pawn.pawnName = newName;
        pawn.pawnTitleID = 0;
        FHealthBar healthBar = pawn.GetComponent<FHealthBar>();
        if (healthBar != null)
        {
            healthBar.RefreshName();
        }
        FPVPManger.Instance.ChangePlayerScoreDataName(pawn.GetID(), pawn.pawnName);
    }

    /// <summary>
    /// Logs the free-move response error code with the server and client positions; it moves
    /// nothing.
    /// </summary>
    private bool FreeMoveRsp(CSFreeMoveRsp freeMoveRsp)
    {
        if (freeMoveRsp == null)
        {
            FDebug.LogError("freeMoveRsp is null!");
            return false;
        }

        // The raw position fields are read directly, only for the log.
        Vector3 serverPosition = new Vector3(freeMoveRsp.stPosition.x,
            freeMoveRsp.stPosition.y, freeMoveRsp.stPosition.z);

        if (FPlayerController.Instance != null)
        {
            FFileLogger.Log("FreeMoveRsp iEno=" + freeMoveRsp.iEno + ", serverPosition=" + serverPosition
                    + ", client position=" + FPlayerController.Instance.transform.position);
        }
        return true;
    }

    /// <summary>
    /// Applies a batch of simple free-move updates in order. Outside free-move mode it returns
    /// false after forwarding. At most 10 entries are processed: with iNotifyCount 12, indices 0 to
    /// 9 run and the last two are ignored.
    /// </summary>
    private bool BatchFreeMoveNotify(CSBatchFreeMoveNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.BatchFreeMoveNotify(notifyData);
        }

        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            FFileLogger.LogError("Recv freemove msg in wrong mode=" + FGlobalMiscData.Instance.gameMode);
            return false;
        }

        for (int i = 0; i < notifyData.iNotifyCount && i < 10; ++i)
        {
            FreeMoveSimpleNotify(notifyData.astNotifyList[i]);
        }

        return true;
    }

    /// <summary>
    /// Feeds a remote player's free-move update. Outside free-move mode it returns false before
    /// forwarding, and only simulate controllers are updated. With ENABLE_NEW_FREE_MOVE_CODE the
    /// simulator receives position, speed, direction and client time unless the pawn is missing or
    /// dead. Otherwise the whole notify goes to the track adjuster.
    /// </summary>
    private bool FreeMoveNotify(CSFreeMoveNotify notifyData)
    {
        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            return false;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.FreeMoveNotify(notifyData);
        }

        FController controller = this.FindController(notifyData.wCharacterId);
        if (controller == null)
        {
            FDebug.LogWarning("controller is null!");
            return false;
        }

        FSimulateController simulateController = controller as FSimulateController;
        if (simulateController == null)
        {
            FDebug.LogWarning("simulateController is null!");
            return false;
        }

        if (FPVPManger.ENABLE_NEW_FREE_MOVE_CODE)
        {
            if (simulateController.freeMoveSimulator != null)
            {
                // PVE Buff 触发死亡之后，有可能服务器仍然会发送位置移动消息，
                // 为了不让AI不动，需要正动消息删除
                if(simulateController.MyPawn && !simulateController.MyPawn.isDead)
                {
                    simulateController.freeMoveSimulator.SetFreeMoveInfo(Utility.ToNormalVector(notifyData.stPosition), Utility.ToNormalVector(notifyData.stSpeed),
                                                Utility.ToNormalVector(notifyData.stDirection), notifyData.dwClientTime);
                }
            }
            else
            {
                FDebug.LogError("simulateController.PlayerMoveSimulator is NULL!");
            }

            return true;
        }
        else
        {
            if (simulateController.PlayerTrackAdjuster == null)
            {
               return false;
            }

            // Legacy path: the track adjuster receives the full notify; a missing adjuster returns
            // false.
            simulateController.PlayerTrackAdjuster.SetTrackPacket(notifyData);
        }
        return true;
    }


    
    /// <summary>
    /// Simple variant of FreeMoveNotify. The local player's own updates are ignored, and without
    /// ENABLE_NEW_FREE_MOVE_CODE nothing is applied and false is returned. Otherwise it follows
    /// FreeMoveNotify's new path.
    /// </summary>
    private bool FreeMoveSimpleNotify(CSSimpleFreeMoveNotify notifyData)
    {
        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            return false;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.FreeMoveSimpleNotify(notifyData);
        }

        FPlayerController playerController = FPlayerController.Instance;

        bool isPlayerControllerCharactor = false;
        if(playerController != null && playerController.CharactorId == notifyData.wCharacterId)
        {
            isPlayerControllerCharactor = true;
        }

        if (isPlayerControllerCharactor)
        {
            return false;
        }

        FController controller = this.FindController(notifyData.wCharacterId);
        if (controller == null)
        {
            FDebug.LogWarning("controller is null!");
            return false;
        }

        FSimulateController simulateController = controller as FSimulateController;
        if (simulateController == null)
        {
            FDebug.LogWarning("simulateController is null!");
            return false;
        }

        if (FPVPManger.ENABLE_NEW_FREE_MOVE_CODE)
        {
            if (simulateController.freeMoveSimulator != null)
            {
                // PVE Buff 触发死亡之后，有可能服务器仍然会发送位置移动消息，
                // 为了不让AI不动，需要正动消息删除
                if (simulateController.MyPawn && !simulateController.MyPawn.isDead)
                {
                    simulateController.freeMoveSimulator.SetFreeMoveInfo(Utility.ToNormalPos(notifyData.stPosition), Utility.ToNormalPos(notifyData.stSpeed),
                                                Utility.ToNormalDir(notifyData.stDirection), notifyData.dwClientTime);
                }
            }
            else
            {
                FDebug.LogError("simulateController.PlayerMoveSimulator is NULL!");
            }

            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// Makes a remote player jump using the local player's jumpSpeed, or 5 when there is no local
    /// player. Dead or missing pawns do not jump, and true is returned even when the mover is
    /// missing.
    /// </summary>
    private bool JumpNotify(CSJumpNotify notifyData)
    {
        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            return false;
        }

        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.JumpNotify(notifyData);
        }

        FSimulateController controller = this.FindSimController(notifyData.wCharacterId);
        if (controller == null)
        {
            FDebug.LogWarning("controller is null!");
            return false;
        }

        if (controller.FreeMover != null)
        {
            float speedY = 5f;
            if (FPlayerController.Instance != null)
            {
                speedY = FPlayerController.Instance.jumpSpeed;
            }

            if (controller.MyPawn && !controller.MyPawn.isDead)
            {
                controller.FreeMover.Jump(speedY, true);
            }
        }
        else
        {
            FDebug.LogError("simulateController.PlayerMoveSimulator is NULL!");
        }

        return true;
    }


    /// <summary>
    /// Rebuilds the team after a reconnect. The room is reset to online mode with no AI and
    /// refilled from the notify. The local player takes its HP and max HP and dies after 0.1
    /// seconds if HP is 0 or less. Remote entries with bGameState 0 are skipped and existing
    /// controllers are kept. Others are built with their HP and placed at their cover, corrected
    /// for the current level. Id lists and team PVE tables are then refreshed. PVP_PlayerCreated
    /// fires even for a null notify.
    /// </summary>
    private bool ReconnetSyncTeamerNotify(CSSyncTeamer2PlayerNotify syncTeamerNotify)
    {
        if (syncTeamerNotify == null)
        {
            FFileLogger.LogError("FMatchMsgDispatcher::ReconnectEnd null == FMultiPVEConnectMgr.Instance.TeamersInfo");
        }
        else
        {
            FDebug.Log(string.Format("FMatchMsgDispatcher::ReconnectEnd\tteamerInfo.iOtherPlayerCount{0}", syncTeamerNotify.iOtherPlayerCount));
            // The room is cleared and refilled from the notify before any controller is built.
            FPVPManger.Instance.PVPNetMode = EPVPNetMode.PVP_MODE_ONLINE;
            FPVPManger.Instance.pvpAICount = 0; 
            FPVPManger.Instance.ClearRoomData();
            FPVPManger.Instance.SetRoomPlayerData(syncTeamerNotify.iOtherPlayerCount, syncTeamerNotify.astOtherPlayerList);


            for (int i = 0; i < syncTeamerNotify.iOtherPlayerCount; ++i)
            {
                CSMatchPlayerData playerData = syncTeamerNotify.astOtherPlayerList[i];
                if (playerData.wCharacterId == FPlayerController.Instance.CharactorId)
                {
                    FPawn pawn = FPlayerController.Instance.MyPawn;
                    pawn.Health = playerData.iHP;
                    pawn.maxHealth = playerData.iMaxHp;
                    if (playerData.iHP <= 0)
                    {
                        pawn.DelayDied(DamageType.DAMAGETYPE_UNKNOW, true, 0.1f);
                    }
                }
                else
                {
                    if (playerData.bGameState == 0)//连上：战局未开始，客户端请求
                    {
                        FFileLogger.Log(string.Format("FMatchMsgDispatcher::ReconnetSyncTeamerNotify\tno need create!,create by ReconnetAddTeamerNotify! wCharacterId = {0}" , playerData.wCharacterId));
                        continue;
                    }
                    FSimulateController customerController = this.FindSimController(playerData.wCharacterId);
                    if (customerController != null)
                    {
                        FPVPFileLogger.LogError("SimController has Exited, playerData.stRoleInfo.iId="
                            + playerData.wCharacterId);
                        continue;
                    }

                    FSimulateController simulateController = this.CreateSimulateController(playerData);
                    if (simulateController == null)
                    {
                        FPVPFileLogger.LogError("Create SimController Failed!!");
                        continue;
                    }

                    //设置重连玩家血量
                    FPawn pawn = simulateController.MyPawn;
                    pawn.ServerNotifyHealth = playerData.iHP;
                    pawn.ServerNotifyMaxHealth = playerData.iMaxHp;
                    //进度与该用户一样
                    if (playerData.iHP <= 0)
                    {
                        pawn.DelayDied(DamageType.DAMAGETYPE_UNKNOW, true, 0.1f);
                    }

                    // FixCurLevelWidget maps the reported cover onto the current level index
                    // before the bunker lookup.
                    int bunkerId = FGameManager.Instance.PVEPlayerMoveMgr.FixCurLevelWidget(playerData.iCoverId
                        , FGameManager.Instance.TeamPVEBotMgr.GetCurLevelIndex());
                    FBunker validSpawnPoint = GetBunker(bunkerId);

                    FDebug.Log(string.Format("FMatchMsgDispatcher::ReconnetAddTeamerNotify\tplayerData.iCoverId = {0}, fixedBunker = {1}, curLevelIndex = {2}", 
                        playerData.iCoverId, bunkerId, FGameManager.Instance.TeamPVEBotMgr.GetCurLevelIndex()));

                    simulateController.TransportToBunker(validSpawnPoint, 0, false);
                }
            }

            CollectPlayerIdList();
            this.PlayerIDList = playerIdList.ToArray();
            if (FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                CSMatchPlayerData[] dataArr = syncTeamerNotify.astOtherPlayerList;
                FGameManager.Instance.TeamPVEBotMgr.InitPVETeammateInfo(dataArr);
                FGameManager.Instance.PVEWidgetMgr.InitDamageRankList(dataArr);
            }
        }

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.PVP_PlayerCreated, null, null);
        return true;
    }

    /// <summary>
    /// Adds one teammate who rejoined. It builds a controller, applies HP and places it at the
    /// cover corrected for the current level. It marks the pawn dead after 0.1 seconds when HP is 0
    /// or less and shows a tip. The id is added to the id lists before the room player is
    /// registered and the bot manager is told.
    /// </summary>
    private bool ReconnetAddTeamerNotify(CSSyncPlayer2TeamersNotify addTeamerNotify)
    {
        FDebug.Log(string.Format("FMatchMsgDispatcher::ReconnetAddTeamerNotify\tiCoverId:{0},ullRoleID:{1}", addTeamerNotify.stOtherPlayerList.iCoverId,addTeamerNotify.stOtherPlayerList.ullRoleID));

        CSMatchPlayerData playerData = addTeamerNotify.stOtherPlayerList;
        FSimulateController simulateController = this.CreateSimulateController(playerData);
        if (simulateController == null)
        {
            FPVPFileLogger.LogError("Create SimController Failed!!");
            return false;
        }

        //设置重连玩家血量
        FPawn pawn = simulateController.MyPawn;
        pawn.ServerNotifyHealth = playerData.iHP;
        pawn.ServerNotifyMaxHealth = playerData.iMaxHp;

        int bunkerId = FGameManager.Instance.PVEPlayerMoveMgr.FixCurLevelWidget(playerData.iCoverId
            , FGameManager.Instance.TeamPVEBotMgr.GetCurLevelIndex());
        FDebug.Log(string.Format("FMatchMsgDispatcher::ReconnetAddTeamerNotify\tplayerData.iCoverId = {0}, fixedBunker = {1}, curLevelIndex = {2}", 
            playerData.iCoverId, bunkerId, FGameManager.Instance.TeamPVEBotMgr.GetCurLevelIndex()));
        FBunker validSpawnPoint = GetBunker(bunkerId);
        simulateController.TransportToBunker(validSpawnPoint, 0, false);
        //进度与该用户一样
        if (playerData.iHP <= 0)
        {
            pawn.DelayDied(DamageType.DAMAGETYPE_UNKNOW, true, 0.1f);
        }

        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(
                FTableMgr.Instance.GetPopMsgStr(700266), FTableMgr.BytesToString(ref playerData.szPlayerName)), 2);


        playerIdList.Add(playerData.wCharacterId);
        PlayerIDList = playerIdList.ToArray();
        FPVPManger.Instance.AddRoomPlayerById(playerData);
        FFileLogger.Log(string.Format("FMatchMsgDispatcher::ReconnetAddTeamerNotify\tplayerData.wCharacterId:{0}", playerData.wCharacterId));
        FGameManager.Instance.TeamPVEBotMgr.OnTeammateReconnect(playerData);
        
        return true;
    }

    /// <summary>
    /// 延迟一段时间后，广播显示疯狂剩余时间，ui层其实有倒计时
    /// </summary>
    /// <param name="leftTime"></param>
    /// <param name="delayTime"></param>
    /// <returns></returns>
    IEnumerator NotifyShowCrazyTimer(int leftTime,float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.Event_Boss_Crazy_Start_Time, leftTime, null);

        yield return null;
    }

    /// <summary>
    /// Completes an observer reconnect. It sets the in-game state, battle UI, match clock (server
    /// time if none was set), the local player at the spawn cover, the boss crazy timer, and every
    /// NPC the server lists. NPCs already spawned are skipped. Each new NPC resumes its walk, free
    /// move or skill, gets its HP and skips its spawn animation and intro cutscenes; bosses show
    /// their health bar. Finally the bot manager refreshes revive state and restarts movement when
    /// the sub-level changed.
    /// </summary>
    private bool ReconnectEnd(CSSyncNpcInfo syncNpcInfo)
    {
        FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_INGAME;
        FPlayerController.Instance.IsPVPGameStarted = true;
        FPVPManger.Instance.InitBattlUI();

        // Clears the team reconnect flag that MapInfoNotify reads.
        FMultiPVEConnectMgr.Instance.isPveTeamReconnectting = false;

        // Shared PVE info is reset only when the share manager exists and its review-or-guest
        // check returns false.
        if (FShareManager.Instance != null && !FShareManager.Instance.CheckIsAppleReviewOrGuest())
        {
            FShareManager.Instance.ResetMultPVEInfo();
        }
        if (FMatchTimerMgr.Instance.MatchStartTime == 0)
        {
            FMatchTimerMgr.Instance.MatchStartTime = FMatchTimerMgr.Instance.GetServerTime();
        }
        
        FPlayerController.Instance.TransportToBunker(GetBunker(FPVPManger.Instance.SpawnCoverId), 0, false);

        // A positive irritable time starts the crazy timer after 0.5 seconds. If it has reached
        // the boss total time the remaining time is 0; otherwise it is (total - irritable) * 1000,
        // so total 120 and irritable 90 give 30000.
        if (syncNpcInfo.dwIrritableTime > 0)
        {
            if (syncNpcInfo.dwIrritableTime >= syncNpcInfo.dwBossTotalTime)
            {
                StartCoroutine(NotifyShowCrazyTimer(0, 0.5f));
            }
            else
            {
                int remainderTime = (int)(syncNpcInfo.dwBossTotalTime - syncNpcInfo.dwIrritableTime) * 1000;
                StartCoroutine(NotifyShowCrazyTimer(remainderTime, 0.5f));
            }
        }

        if (syncNpcInfo.iNpcCount != 0)
        {
            FDebug.Log(string.Format("FMatchMsgDispatcher::ReconnectEnd\tsyncNpcInfo.iNpcCount:{0}", syncNpcInfo.iNpcCount));
            // 重连npc信息
            for (int i = 0; i < syncNpcInfo.iNpcCount; ++i)
            {
                SyncNpcData npcInfo = syncNpcInfo.astSyncNpcData[i];
                if (FGameManager.Instance.TeamPVEBotMgr.HasSpawnedUnit(npcInfo.wObjectID))
                {
                    FFileLogger.LogError(string.Format("FMatchMsgDispatcher::ReconnectEnd\tHasSpawnedUnit npcInfo.wObjectID:{0} not create!", npcInfo.wObjectID));
                    continue;
                }

                // Spawned with identity rotation at the source position; facing is set afterwards
                // from the target.
                FPawn pawn = FGameManager.Instance.TeamPVEBotMgr.UnitSpawn(npcInfo.wObjectID, npcInfo.iNpcID
                        , npcInfo.iLevel, npcInfo.nSpawnPointID
                        , Utility.ToNormalVector(npcInfo.stSrcPosition), Quaternion.identity, 0);
                if (null == pawn)
                {
                    FFileLogger.LogError(string.Format("FMatchMsgDispatcher::ReconnectEnd\tSpawnedUnit npcInfo.wObjectID:{0}", npcInfo.wObjectID));
                    continue;
                }

                pawn.RebornTimes = npcInfo.wReliveCnt;
                // 初始化方向
                FController targetController = FindController(npcInfo.wTargetObjectID);
                if (null != targetController)
                {
                    // Turns the NPC toward its current target when that target has a controller.
                    pawn.controller.transform.LookAt(targetController.transform);
                }

                switch ((SYNC_NPC_STATUS_TYPE)npcInfo.wStatus)
                {
                    case SYNC_NPC_STATUS_TYPE.ENST_Walk:
                        {
							// Walk resumes the route at the reported node index with the server's
							// current time.
							FGameManager.Instance.TeamPVEBotMgr.CallAbilityMovePath(pawn, npcInfo.iRouteIndex, -1.0f, syncNpcInfo.dwCurTime, true, npcInfo.iNodeIndex, false, npcInfo.wBeAttackedId);
                            break;
                        }
                    case SYNC_NPC_STATUS_TYPE.ENST_FreeMove:
                        {
							// Free move resumes toward the reported destination position.
							FGameManager.Instance.TeamPVEBotMgr.CallAbilityMoveToPos(pawn, Utility.ToNormalVector(npcInfo.stDestPosition), -1.0f, syncNpcInfo.dwCurTime, true, false, npcInfo.wBeAttackedId, npcInfo.wSwitchAPIndex);
                            break;
                        }
                    case SYNC_NPC_STATUS_TYPE.ENST_Attack:
                        {
                            // A zero cast time means no skill is resumed.
                            if (0 != npcInfo.wCastSkillTime)
                            {
                                // Skills resume with a start time set back by the elapsed cast
                                // time: wCastSkillTime 2 gives the current time minus 2000.
                                FGameManager.Instance.TeamPVEBotMgr.CallAbilityUseSkill((FNetController)pawn.GetController(), npcInfo.wTargetObjectID, Vector3.zero, npcInfo.iSkillID,(uint)( FMatchTimerMgr.Instance.GetCurrentTime() - (ulong)npcInfo.wCastSkillTime * 1000), (uint)npcInfo.iSkillSN);
                            }
                            break;
                        }
                }
                pawn.ServerNotifyHealth = npcInfo.iHP;

                FController controller = pawn.controller;
                if (controller is FAIController)
                {
                    ((FAIController)controller).SetShowSpawnAnim(false);
                }
                // IsSpawn is cleared on the animator for every respawned NPC, not only
                // AI-controlled ones.
                controller.MyAnimator.SetBool("IsSpawn", false);
                if (pawn.IsBoss())
                {
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.ShowBossHealthBar
                        , npcInfo.wObjectID, 0f);
                }

                var components = controller.GetComponents<FLevelCutsceneEventTrigger>();
                if (null != components && components.Length != 0)
                {
                    for (int j = 0, jmax = components.Length; j < jmax; ++j)
                    {
                        FLevelCutsceneEventTrigger comp = components[j];
                        // Only the two spawn-introduce cutscene trigger types are disabled; other
                        // triggers on the controller stay enabled.
                        if (comp.levelCutsceneType == ELevelCutsceneType.ELevelCutsceneType_SpawnIntroduce
                        || comp.levelCutsceneType == ELevelCutsceneType.ELevelCutsceneType_SpawnIntroduceNew)
                        {
                            comp.enabled = false;
                        }
                    }
                }
            }
        }

        if (FGameManager.Instance.TeamPVEBotMgr != null)
        {
            FGameManager.Instance.TeamPVEBotMgr.OnRefreshReviveStateReconnect();
            if (syncNpcInfo.iSubLevel != FMultiPVEConnectMgr.Instance.reconnectSubLevel)
            {
				FGameManager.Instance.TeamPVEBotMgr.OnPlayerStartMove();
            }
        }
        FFileLogger.Log("FMatchMsgDispatcher::ReconnectEnd");

        return true;
    }


    /// <summary>
    /// Bunker lookup by widget id, null outside team games; CreateSimulateController and
    /// RebornNotify rely on that null to choose their fallbacks.
    /// </summary>
    public static FBunker GetBunker(int bunkerId)
    {
        if(FGlobalMiscData.Instance.IsTeamGame())
        {
            return FMatchMapMgr.Instance.GetBunker(bunkerId);
        }

        return null;
    }

    /// <summary>
    /// Ids whose integer division by 100 equals 2, that is 200 to 299, return null before any
    /// lookup: 250 / 100 is 2, while 199 and 300 pass through. Outside team games it also returns
    /// null.
    /// </summary>
    public static FBarrelPawn GetBarrel(int widgetId)
    {
        //此部分逻辑是为了解决FMatchCoverPoint 返回为null的错误，因为getWireget的实现方案存在多个子类兵种复用Id空间的问题
        if (widgetId / 100 == 2)    //兵种ID段
        {
            return null;
        }
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            return FMatchMapMgr.Instance.GetBarrel(widgetId);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Same team-game guard as GetBunker, for fractured chunks.
    /// </summary>
    public static FFracturedChunk GetFracturedChunk(int widgetId)
    {
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            return FMatchMapMgr.Instance.GetFracturedChunk(widgetId);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Same team-game guard as GetBunker, for any widget type.
    /// </summary>
    public static FMatchWidget GetWidget(int widgetId)
    {
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            return FMatchMapMgr.Instance.GetWidget(widgetId);
        }
        return null;
    }

    /// <summary>
    /// Appends one weight entry per mapped pawn and returns the sum of the weights added. Every
    /// entry gets the same weight: the local player's taunt times hate factor times battle power,
    /// or 100 without a local player. With three mapped pawns and weight 100 it returns 300. The
    /// list is not cleared first.
    /// </summary>
    public float FillWeightList(List<SeekEnemy.sWeightItem> weightItems)
    {
        float totalWeight = 100.0f;
        float totalWeightValue = 0;
        FPlayerController controller = FPlayerController.Instance;
        if (controller != null)
        {
            totalWeight = FPlayerController.Instance.tauntValue
					       * FPlayerController.Instance.hateFractor4Bot
                       * FPlayerController.Instance.GetBattlePower();
        }

        foreach (KeyValuePair<UInt16, FPawn> kv in allPawnMapping)
        {
            SeekEnemy.sWeightItem item = new SeekEnemy.sWeightItem();
            item.weight = totalWeight;
            // Each entry targets the GameObject of the pawn's controller.
            item.target = kv.Value.controller.gameObject;
            weightItems.Add(item);
            totalWeightValue += totalWeight;
        }
        return totalWeightValue;
    }

    /// <summary>
    /// Applies a server-added buff through the buff event. The target and buff table row must
    /// exist. Pawn-target buffs hit the target; in team PVE a boss-skill buff also hits every other
    /// teammate pawn except id 0. Weapon-target buffs collect the target's weapons. The event fires
    /// only when targets were found. In lansquenet PK a source pawn that owns this buff as a
    /// parallel buff marks it used.
    /// </summary>
    public void AddBuffNotify(CSMatchCommon matchCommon, CSMatchAddBuffNotify notifyData)
    {
        if (notifyData == null)
        {
            return;
        }

        FPawn target = FindPawn(notifyData.wTargetId);
        if (target == null)
        {
            FDebug.LogForDebug("[FMatchMsgDispatcher]::NotifyUnitAddBuff target pawn not find id= " + notifyData.wTargetId);
            return;
        }

        tdrStruct.ResBuffCfg table = FTableMgr.Instance.buffCfgTable.FindRecord(notifyData.iBuffResId);
        if (table == null)
        {
            FDebug.LogForDebug("[FMatchMsgDispatcher]::NotifyUnitAddBuff buff not find id= " + notifyData.iBuffResId);
            return;
        }

        BuffDataMsg msg = new BuffDataMsg();
        if (msg == null)
        {
            return;
        }

        msg.targetList.Clear();
        msg.buffID = notifyData.iBuffResId;
        msg.buffTargetType = table.iTargetType;
        msg.bNetBuff = true;

        // The source pawn may be null; the event still fires.
        FPawn source = FindPawn(matchCommon.wCharacterId);
        msg.source = source;
        if (table.iTargetType == (int)EBuffTargetType.BUFF_TARGET_PAWN)
        {
            msg.targetList.Add(target);
            if (FGlobalMiscData.Instance.IsTeamPVEMode() && table.iType == (int)EBuffType.BUFFTYPE_BOSS_SKILL)
            {
                foreach( UInt16 charId in FGameManager.Instance.TeamPVEBotMgr.mPVETeammateList.Keys)
                {
                    if(charId == 0 || charId == notifyData.wTargetId)
                    {
                        continue;
                    }

                    target = this.FindPawn(charId);
                    if(target == null)
                    {
                        continue;
                    }
                    msg.targetList.Add(target);
                }
            }
        }
        else if (table.iTargetType == (int)EBuffTargetType.BUFF_TARGET_WEAPON)
        {
            if (target.weaponManager != null)
            {
                target.weaponManager.CollectAllWeapon(msg.targetList);
            }
        }
        else
        {
            FDebug.LogWarning("[FMatchMsgDispatcher]::NotifyUnitAddBuff error targettype= " + table.iTargetType);
        }
        if (msg.targetList.Count > 0)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, msg, null);
        }
        if (FPVPManger.Instance.IsLansquenetPK())
        {
            FRefinablePawn simRef = source as FRefinablePawn;
            if (simRef != null)
            {
                if (simRef.IsThisPawnParallelBuff(notifyData.iBuffResId))
                {
                    simRef.SetParallelUsed();
                }
            }
        }
    }

    /// <summary>
    /// Mirror of AddBuffNotify without the team spread or parallel handling; the message's source
    /// is not set.
    /// </summary>
    public void RemoveBuffNotify(CSMatchCommon matchCommon, CSMatchRemoveBuffNotify notifyData)
    {
        FPawn target = FindPawn(notifyData.wTargetId);
        if (target == null)
        {
            FDebug.LogWarning("[FMatchMsgDispatcher]::NotifyUnitRemoveBuff pawn not find id= " + notifyData.wTargetId);
            return;
        }

        tdrStruct.ResBuffCfg table = FTableMgr.Instance.buffCfgTable.FindRecord(notifyData.iBuffResId);
        if (table == null)
        {
            FDebug.LogWarning("[FMatchMsgDispatcher]::NotifyUnitRemoveBuff buff not find id= " + notifyData.iBuffResId);
            return;
        }

        BuffDataMsg msg = new BuffDataMsg();
        if (msg == null)
        {
            return;
        }
        msg.buffID = notifyData.iBuffResId;
        msg.buffTargetType = table.iTargetType;
        msg.bNetBuff = true;

        if (table.iTargetType == (int)EBuffTargetType.BUFF_TARGET_PAWN)
        {
            msg.targetList.Add(target);
        }
        else if (table.iTargetType == (int)EBuffTargetType.BUFF_TARGET_WEAPON)
        {
            if (target.weaponManager != null)
            {
                target.weaponManager.CollectAllWeapon(msg.targetList);
            }
        }
        else
        {
            FDebug.LogWarning("[FMatchMsgDispatcher]::NotifyUnitAddBuff error targettype= " + table.iTargetType);
        }
        if (msg.targetList.Count > 0)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_REMOVE_EVENT, msg, null);
        }
    }

    /// <summary>
    /// 对战参数变化消息
    /// </summary>
    public void PVPParamNotify(CSMatchCommon matchCommon, CSPVPParamNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.PVPParamNotify(matchCommon, notifyData);
        }

        if(notifyData.fShootDataCacheTime > 0.01f)
        {
            FMatchMsgSender[] matchMsgSenders = FindObjectsOfType<FMatchMsgSender>();
            if (matchMsgSenders != null)
            {
                for (int i = 0; i < matchMsgSenders.Length; i++)
                {
                    matchMsgSenders[i].SetPVPParam(notifyData);
                }
            }
        }
    }

    /// <summary>
    /// 更新当前生命值
    /// </summary>
    public bool ChangeHpNotify(CSMatchCommon matchCommon, CSMatchChangeHpNotify notifyData)
    {
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.ChangeHpNotify(matchCommon, notifyData);
        }

        if (notifyData == null || notifyData.iDataCount <= 0)
        {
            return true;
        }

        FPawn attackerPawn = this.FindPawn(matchCommon.wCharacterId);

        for (int i = 0; i < notifyData.iDataCount; i++)
        {
            CSHpChangeData hpChangeData = notifyData.astDataList[i];

            FPawn targetPawn = this.FindPawn(hpChangeData.wCharacterId);
            if (targetPawn != null)
            {
                //以下部分为联机对战音效的添加
                if (!targetPawn.isDead)
                {
                    targetPawn.ServerSetHP(hpChangeData.iHp);

                    //播放爆头音效
                    if (FGlobalMiscData.Instance.isPlayPVPSound
                        && FGlobalMiscData.Instance.IsPVPMode()
                        && targetPawn == FPlayerController.Instance.MyPawn
                        && hpChangeData.chIsHeadShot == 1
                        && Time.time - targetPawn.lastHeadShotSoundTime > 0.2f)
                    {
                        targetPawn.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_HeadShotShout);
                        targetPawn.lastHeadShotSoundTime = Time.time;
                    }

                    if (targetPawn.Health <= 0)
                    {
                        targetPawn.Health = 1;
                    }
                }
            }
            else
            {
                FDebug.LogWarning("pawn is not exits! ChangeHpNotify.wCharactorId = "
                    + hpChangeData.wCharacterId);
            }
        }
        return true;
    }

    /// <summary>
    /// 开始射击
    /// </summary>
    public bool StartFireNotify(CSMatchCommon matchCommon, CSMatchStartFireNotify notifyData)
    {
        if (!FPVPManger.Instance.IsObMode() && !FGameManager.IsOptimizeShoot())
        {
            //如果没有开启射击优化则不屏蔽具体消息。 
            return true;
        }
        if (this.inGameOnLookNotifySender != null)
        {
            this.inGameOnLookNotifySender.StartFireNotify(matchCommon, notifyData);
        }

        FSimulateController controller = this.FindSimController(matchCommon.wCharacterId);
        if (controller == null)
        {
            return true;
        }

        //先判断是否需要切换武器
        if (controller.MyWeaponManager != null)
        {
            FWeapon weapon = controller.MyWeaponManager.currentWeapon;
            if (weapon == null)
            {
                return true;
            }
            //当前武器不同
            if (weapon.weaponResId != notifyData.iWeaponResId)
            {
                controller.MyWeaponManager.SwitchWeaponByResId(notifyData.iWeaponResId,
                    notifyData.iWeaponSkinAvatarId);
            }
        }
        else
        {
            return true;
        }

        Vector3 faceDir = Utility.ToNormalDir(notifyData.stFaceDirection);
        Vector3 aimPos = Utility.ToNormalPos(notifyData.stAimPosition);
        controller.SetPlayerRotation(faceDir, 0f);
        controller.OnPlayerAimPostionChange(aimPos);

        if (controller.MyWeaponManager != null && controller.MyWeaponManager.currentWeapon != null)
        {
            controller.MyWeaponManager.currentWeapon.SetSimpulateAmmo(9999);
            if (controller.MyWeaponManager.currentWeapon.Reloading)
            {
                controller.MyWeaponManager.currentWeapon.Reloading = false;
                controller.NotifyFinishReload(controller.MyWeaponManager.currentWeapon);
            }

            controller.StartFire();
        }

        return true;
    }

    /// <summary>
    /// Passes the in-game reconnect response to the reconnect manager and returns its result; a
    /// null payload returns false.
    /// </summary>
    public bool DispatchInGameReconnectRsp(UInt16 msgID, ref CSMsgBody pkg)
    {
        CSPvpInGameReconnectRsp reconnectRsp = pkg.stInGameReconnectRsp;
        if (reconnectRsp == null)
        {
            FDebug.LogError(pkg + " is not an valid CSPvpInGameReconnectRsp");
            return false;
        }

        return this.inGameReconnectMgr.InGameReconnectRsp(reconnectRsp);
    }

    /// <summary>
    /// Fills an on-look status report. Each entry is written at index iPlayerCount, which is then
    /// incremented: the local player first, then each mapped pawn with a simulate controller, then
    /// the AI manager's controllers. The status array must be large enough for all of them; pawns
    /// with other controllers are logged and skipped.
    /// </summary>
    public void BuildObserverFrame(CSInGameOnlookChangeTargetReport reqData)
    {
        if (FPlayerController.Instance != null)
        {
            CollectPlayerControllerState(FPlayerController.Instance,
                reqData.astPlayerStatusList[reqData.iPlayerCount]);
            reqData.iPlayerCount++;
        }

        foreach (KeyValuePair<UInt16, FPawn> kv in allPawnMapping)
        {
            FPawn simPawn = kv.Value;
            if (simPawn != null)
            {
                FSimulateController simController = simPawn.controller as FSimulateController;
                if (simController == null)
                {
                    FFileLogger.LogError("BuildObserverFrame failed, simPawn.controller=" + simPawn.controller
                            + ", simPawn=" + simPawn);
                    continue;
                }

                CollectSimControllerState(simController,
                    reqData.astPlayerStatusList[reqData.iPlayerCount]);
                reqData.iPlayerCount++;
            }
        }

        AIManager.CollectAiControllerState(reqData);
    }

    /// <summary>
    /// Copies HP, id, position, facing, state, covers, skill and weapon from the local player.
    /// State priority is dead, moving, standing, crouching; if none applies, chPlayerState keeps
    /// its earlier value. Weapon resource ids below 1000 are reported as 0: 999 becomes 0 and 1001
    /// stays.
    /// </summary>
    private void CollectPlayerControllerState(FPlayerController controller, CSMatchPlayerStatusData playerStatusData)
    {
        playerStatusData.iMaxHp = controller.MyPawn.maxHealth;
        playerStatusData.iCurHP = controller.MyPawn.Health;
        playerStatusData.wCharactorId = controller.CharactorId;
        playerStatusData.stCurPosition = Utility.ToProtoPos(controller.transform.position);
        // Facing is the forward vector rotated by the controller's face rotation.
        playerStatusData.stFaceDirection = Utility.ToProtoDir(controller.GetFaceRotation() * Vector3.forward);

        if (controller.MyPawn != null && controller.MyPawn.isDead)
        {
            playerStatusData.chPlayerState = (sbyte)EMatchPlayerState.STATE_DEAD;
        }
        else if (controller.IsMoveState())
        {
            playerStatusData.chPlayerState = (sbyte)EMatchPlayerState.STATE_MOVING;
        }
        else if (controller.IsStand())
        {
            playerStatusData.chPlayerState = (sbyte)EMatchPlayerState.STATE_STANDUP;
        }
        else if (controller.IsCrouchState())
        {
            playerStatusData.chPlayerState = (sbyte)EMatchPlayerState.STATE_CROUCHDOWN;
        }

        if (controller.SrcBunker != null)
        {
            playerStatusData.iSrcCoverId = controller.SrcBunker.GetWidgetID();
        }

        if (controller.CurBunker != null)
        {
            playerStatusData.iDestCoverId = controller.CurBunker.GetWidgetID();
        }

        if (controller.MyWeaponManager != null)
        {
            playerStatusData.iCurUsingSkillId = controller.MyWeaponManager.GetCurUsingSkill();
            if (controller.MyWeaponManager.currentWeapon != null)
            {
                playerStatusData.iWeaponResId = controller.MyWeaponManager.currentWeapon.weaponResId;
                if (playerStatusData.iWeaponResId < 1000)
                {
                    playerStatusData.iWeaponResId = 0;
                }
            }
        }
    }

    /// <summary>
    /// Same copy for a simulate controller, using IsStandState for the standing test.
    /// </summary>
    private void CollectSimControllerState(FSimulateController controller, CSMatchPlayerStatusData playerStatusData)
    {
        playerStatusData.iMaxHp = controller.MyPawn.maxHealth;
        playerStatusData.iCurHP = controller.MyPawn.Health;
        playerStatusData.wCharactorId = controller.CharactorId;
        playerStatusData.stCurPosition = Utility.ToProtoPos(controller.transform.position);
        playerStatusData.stFaceDirection = Utility.ToProtoDir(controller.GetFaceRotation() * Vector3.forward);

        if (controller.MyPawn != null && controller.MyPawn.isDead)
        {
            playerStatusData.chPlayerState = (sbyte)EMatchPlayerState.STATE_DEAD;
        }
        else if (controller.IsMoveState())
        {
            playerStatusData.chPlayerState = (sbyte)EMatchPlayerState.STATE_MOVING;
        }
        else if (controller.IsStandState())
        {
            playerStatusData.chPlayerState = (sbyte)EMatchPlayerState.STATE_STANDUP;
        }
        else if (controller.IsCrouchState())
        {
            playerStatusData.chPlayerState = (sbyte)EMatchPlayerState.STATE_CROUCHDOWN;
        }

        if (controller.SrcBunker != null)
        {
            playerStatusData.iSrcCoverId = controller.SrcBunker.GetWidgetID();
        }

        if (controller.CurBunker != null)
        {
            playerStatusData.iDestCoverId = controller.CurBunker.GetWidgetID();
        }

        if (controller.MyWeaponManager != null)
        {
            playerStatusData.iCurUsingSkillId = controller.MyWeaponManager.GetCurUsingSkill();
            if (controller.MyWeaponManager.currentWeapon != null)
            {
                playerStatusData.iWeaponResId = controller.MyWeaponManager.currentWeapon.weaponResId;
                if (playerStatusData.iWeaponResId < 1000)
                {
                    playerStatusData.iWeaponResId = 0;
                }
            }
        }
    }

    /// <summary>
    /// 派发组队语音相关的消息
    /// </summary>
    private bool DispatchMultiTalkMsg(UInt16 msgID, ref CSMsgBody pkg)
    {
        MsgID messageId = (MsgID)msgID;
        bool ret = false;
        switch (messageId)
        {
            case MsgID.MSGID_WX_SWIFT_GAME_RSP: //语音相关，返回后再开启语音
                {
                    CSWxSwiftGameRsp msg = pkg.stWxSwfitRsp;
                    if (msg == null)
                    {
                        FDebug.LogError(pkg + " is not an valid CSWxSwiftGameRsp");
                        return false;
                    }
                    ret = MultiTalkAuthRsp(msg);
                    break;
                }
        }

        return ret;
    }

    /// <summary>
    /// 对局中的组队语音Auth返回
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    private bool MultiTalkAuthRsp(CSWxSwiftGameRsp msg)
    {
        int iEno = msg.iEno;
        WxSwiftErrCode errCode;
        if (iEno != (int)WxSwiftErrCode.WxSwiftErrCode_Success)
        {
            errCode = (WxSwiftErrCode)iEno;
            FFileLogger.LogError(string.Format("FMatchMsgDispatcher::MultiTalkAuthRsp\tAuth Error! errCode:{0}", errCode));
            return false;
        }

        if (msg.chOperation == (sbyte)MultiTalkAuthRspType.MultiTalkAuthRspType_GetRoomIdCrc32)
        {
            FFileLogger.Log(string.Format("MultiTalkAuthRsp,dwRoomIdCrc32:{0}", msg.stWxSwiftDataRsp.stWxSwiftGetRoomIdCrc32Rsp.dwRoomIdCrc32));
            JoinMultiTalk(msg.stWxSwiftDataRsp.stWxSwiftGetRoomIdCrc32Rsp.dwRoomIdCrc32);
            return true;
        }

        MultiTalkMgr multiTalkMgr = MultiTalkMgr.Instance;
        if (null == multiTalkMgr)
        {
            FFileLogger.LogError("FMatchMsgDispatcher::MultiTalkAuthRsp\tnull == multiTalkMgr");
            return false;
        }
        string authCode = string.Empty;
        string joinRtCode = string.Empty;
        if (multiTalkMgr.CurSdkType == MultiTalkSdkType.WX)
        {
            CSWxSwiftAuthRsp authRsp = msg.stWxSwiftDataRsp.stWxSwiftAuthRsp;
            authCode = FTableMgr.BytesToString(ref authRsp.szCode);
            joinRtCode = _roomID.ToString();
        }
        else if (multiTalkMgr.CurSdkType == MultiTalkSdkType.QQ)
        {
            CSWxSwiftQQGetSigRsp qqAuthRsp = msg.stWxSwiftDataRsp.stWxSwiftQQGetSigRsp;
            authCode = FTableMgr.BytesToString(ref qqAuthRsp.szSig);
            joinRtCode = _roomID.ToString();
        }
        // Logs only whether an auth code arrived, never its value.
        FFileLogger.Log(string.Format("FMatchMsgDispatcher::MultiTalkAuthRsp\tauthCode received:{0}", !string.IsNullOrEmpty(authCode)));

        try
        {
            MultiTalkInitErrType errType = multiTalkMgr.ReqAuth(authCode);
            switch (errType)
            {
                case MultiTalkInitErrType.MultiTalkInitErrTypeFail:
                    FFileLogger.LogError("FMatchMsgDispatcher::MultiTalkAuthRsp\tInit Failed");
                    break;

                case MultiTalkInitErrType.MultiTalkInitErrTypeInAuth:
                    multiTalkMgr.EnterMultiTalk(joinRtCode);
                    break;
                default:
                    break;
            }
        }
        catch (Exception ex)
        {
            FFileLogger.LogError(string.Format("FMatchMsgDispatcher::MultiTalkAuthRsp\tcatch error! ex.Message:{0},"
                + "  ex.Source:{1}, ex.StackTrace:{2}", ex.Message, ex.Source, ex.StackTrace));
        }

        return true;
    }

    /// <summary>
    /// 对局中的组队语音发送Auth
    /// </summary>
    private void SendMultiTalkReqAuth()
    {
        MultiTalkMgr multiTalkMgr = MultiTalkMgr.Instance;
        if (null == multiTalkMgr)
        {
            FFileLogger.LogError("FMatchMsgDispatcher::SendMultiTalkReqAuth\tnull == multiTalkMgr, return");
            return;
        }

        CSWxSwiftDataReq multiTalkDataReq = null;
        MultiTalkReqType reqType = MultiTalkReqType.MultiTalkReqType_Null;
        if (multiTalkMgr.CurSdkType == MultiTalkSdkType.WX)
        {
            CSWxSwiftAuthReq multiTalkAuthReq = new CSWxSwiftAuthReq();
            multiTalkAuthReq.ullRoleId = FGlobalPlayerData.Instance.PlayerGid;
            multiTalkDataReq = new CSWxSwiftDataReq();
            multiTalkDataReq.stWxSwiftAuthReq = multiTalkAuthReq;
            reqType = MultiTalkReqType.MultiTalkReqType_Auth;
        }
        else if (multiTalkMgr.CurSdkType == MultiTalkSdkType.QQ)
        {
            CSWxSwiftQQGetSigReq multiTalkAuthReq = new CSWxSwiftQQGetSigReq();
            multiTalkAuthReq.ullRoleId = FGlobalPlayerData.Instance.PlayerGid;
            multiTalkDataReq = new CSWxSwiftDataReq();
            multiTalkDataReq.stWxSwiftQQGetSigReq = multiTalkAuthReq;
            reqType = MultiTalkReqType.MultiTalkReqType_QQGetSig;
        }
        if (null == multiTalkDataReq)
        {
            FFileLogger.LogError("FMatchMsgDispatcher::SendMultiTalkReqAuth\tnull == multiTalkDataReq, return");
            return;
        }
        CSWxSwiftGameReq multiTalkGameReq = new CSWxSwiftGameReq();
        multiTalkGameReq.chOperation = (sbyte)reqType;
        multiTalkGameReq.stWxSwiftDataReq = multiTalkDataReq;

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_WX_SWIFT_GAME_REQ, multiTalkGameReq);
        FFileLogger.Log(string.Format("FMatchMsgDispatcher::SendMultiTalkReqAuth\tullRoleId:{0}, CurSdkType:{1}",
            FGlobalPlayerData.Instance.PlayerGid,
            multiTalkMgr.CurSdkType));
    }

    /// <summary>
    /// 对局中的组队语音先发送GetRoomIdCrc32
    /// </summary>
    public void SendWxSwiftGetRoomIdCrc32Req()
    {
        CSWxSwiftDataReq wxSwiftDataReq = new CSWxSwiftDataReq();
        wxSwiftDataReq.stWxSwiftGetRoomIdCrc32Req = new CSWxSwiftGetRoomIdCrc32Req();
        wxSwiftDataReq.stWxSwiftGetRoomIdCrc32Req.ullRoleId = FGlobalPlayerData.Instance.PlayerGid;
        wxSwiftDataReq.stWxSwiftGetRoomIdCrc32Req.ullRoomId = FPVPManger.Instance.roomId;
        CSWxSwiftGameReq multiTalkGameReq = new CSWxSwiftGameReq
                            { chOperation = (sbyte)MultiTalkReqType.MultiTalkReqType_GetRoomIdCrc32
                                , stWxSwiftDataReq = wxSwiftDataReq };

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_WX_SWIFT_GAME_REQ, multiTalkGameReq);
        FFileLogger.Log(string.Format("FMatchMsgDispatcher::SendWxSwiftGetRoomIdCrc32Req\tullRoleId:{0}, ullRoomId:{1}",
            FGlobalPlayerData.Instance.PlayerGid,
            FPVPManger.Instance.roomId));
    }

    /// <summary>
    /// Voice state. _roomID is the room set by JoinMultiTalk. Until _startJoinMultiTalk is true,
    /// speaker changes go into the cache fields, keeping only the latest, and they are replayed
    /// once joining starts.
    /// </summary>
    UInt32 _roomID;
    bool _hasSpeakCache;
    Boolean _startJoinMultiTalk = false;
    UInt16 _curSpeakerCache;
    Int32 _speakTimeSecCache;
    Int32 _nextSpeakCDCache;
    /// <summary>
    /// 真正的组队语音进房间
    /// </summary>
    public void JoinMultiTalk(UInt32 roomId32)
    {
        _roomID = roomId32;
        _startJoinMultiTalk = true;

        if (_hasSpeakCache)
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_NOTIFY, new VoipStateChangeEvent { speakerCharID = _curSpeakerCache, speakTimeSec = _speakTimeSecCache, nextSpeakCD = _nextSpeakCDCache }, null);
        }

        try
        {
            MultiTalkMgr multiTalkMgr = MultiTalkMgr.Instance;
            if (null != multiTalkMgr)
            {
                MultiTalkSdkType loginSdkType = MultiTalkSdkType.None;
                // Each supported login platform value maps to one SDK type; unlisted platforms map
                // to None.
                switch (MSDK.Instance.loginRetInfo.platform)
                {
                    case PlatformType.Weixin:
                        loginSdkType = MultiTalkSdkType.WX;
                        break;

                    case PlatformType.QQ:
                    case PlatformType.QQHall:
                        loginSdkType = MultiTalkSdkType.QQ;
                        break;
                }
                if (loginSdkType == MultiTalkSdkType.None)
                {
                    FFileLogger.Log(string.Format("FMatchMsgDispatcher::JoinMultiTalk\tloginSdkType == MultiTalkSdkType.None, Not Join." +
                        "MSDK.Instance.loginRetInfo.platform:{0}", MSDK.Instance.loginRetInfo.platform));
                    return;
                }
                MultiTalkInitErrType errType = multiTalkMgr.Init(loginSdkType);
                switch (errType)
                {
                    case MultiTalkInitErrType.MultiTalkInitErrTypeFail:
                        FFileLogger.LogError("FMatchMsgDispatcher::JoinMultiTalk\tInit Failed");
                        break;

                    case MultiTalkInitErrType.MultiTalkInitErrTypeSuccess:
                        if (loginSdkType == MultiTalkSdkType.WX)
                        {
                            multiTalkMgr.EnterMultiTalk(_roomID.ToString());
                        }
                        else
                        {
                            SendMultiTalkReqAuth();
                        }
                        break;

                    case MultiTalkInitErrType.MultiTalkInitErrTypeNeedAuth:
                        SendMultiTalkReqAuth();
                        break;
                    default:
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            FFileLogger.LogError(string.Format("FMatchMsgDispatcher::JoinMultiTalk\tcatch error! ex.Message:{0},"
                + "  ex.Source:{1}, ex.StackTrace:{2}", ex.Message, ex.Source, ex.StackTrace));
        }
    }


    /// <summary>
    /// 语音开麦/闭麦的消息返回
    /// </summary>
    /// <param name="changeVoipStateRsp"></param>
    private bool ChangeVoipStateRsp(int iEno, CSMatchChangeVoipStateRsp changeVoipStateRsp)
    {
        if (iEno != 0)
        {
            VoipErrType errType = (VoipErrType)iEno;
            switch (iEno)
            {
                case protocolMacros.VOIP_INTERNAL_ERROR:
                case protocolMacros.VOIP_PLAYER_IS_AI:
                case protocolMacros.VOIP_ROME_NOT_EXISTS:
                case protocolMacros.VOIP_ROLE_NOT_EXISTS:
                    FFileLogger.LogError(string.Format("FMatchMsgDispatcher::ChangeVoipStateRsp\tError!errType:{0}", errType));
                    break;
            }
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_RSP_FAILED, errType, null);
            return true;
        }

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_RSP_SUCCESS,
            new VoipStateChangeEvent()
            {
                speakerCharID = changeVoipStateRsp.wCurrSpeaker,
                speakTimeSec = changeVoipStateRsp.iSpeakTimeSecs,
                nextSpeakCD = changeVoipStateRsp.iCoolDownTimeSecs
            }, null);

        return true;
    }

    /// <summary>
    /// 广播
    /// </summary>
    private void ChangeVoipStateNotify(CSMatchChangeVoipStateNotify changeVoipStateNotify)
    {
        if (_startJoinMultiTalk)
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_NOTIFY,
                new VoipStateChangeEvent()
                {
                    speakerCharID = changeVoipStateNotify.wCurrSpeaker,
                    speakTimeSec = changeVoipStateNotify.iSpeakTimeSecs,
                    nextSpeakCD = changeVoipStateNotify.iCoolDownTimeSecs
                }, null);
        }
        else
        {
            _hasSpeakCache = true;
            _curSpeakerCache = changeVoipStateNotify.wCurrSpeaker;
            _speakTimeSecCache = changeVoipStateNotify.iSpeakTimeSecs;
            _nextSpeakCDCache = changeVoipStateNotify.iCoolDownTimeSecs;
        }
    }

    /// <summary>
    /// Voice activation for a character. For the local player, the bot manager stores Active or
    /// Ban, and when deactivated every teammate is set to Forbid_Speak; an event with the inverted
    /// active flag follows. For a teammate, Forbid_Speak becomes Cant_Speak; otherwise the flag
    /// gives Ban or Active, and the ban is recorded in ShutDownTalkDict.
    /// </summary>
    private bool OnVoipInGameActiveNotify(CSMatchCommon matchCommon, CSMatchVoipInGameActiveNotify voipInGameActiveNotify)
    {

        UInt16 charID = voipInGameActiveNotify.wCharacterId;
        //主控角色
        if (charID == FPlayerController.Instance.CharactorId)
        {
            //设置主角色的激活状态
            UInt16 controllerPlayerID = FPlayerController.Instance.CharactorId;
            if (FGameManager.Instance.TeamPVEBotMgr != null)
            {
                FGameManager.Instance.TeamPVEBotMgr.SetVoipState(controllerPlayerID, voipInGameActiveNotify.chIsActive == 1 ? EVoipState.Active : EVoipState.Ban);
                if (voipInGameActiveNotify.chIsActive != 1)
                {
                    Dictionary<ushort, FTeamPVEGameRoleInfo> roleDict = FGameManager.Instance.TeamPVEBotMgr.mPVETeammateList;
                    if (null != roleDict)
                    {
                        foreach (KeyValuePair<UInt16, FTeamPVEGameRoleInfo> kvp in roleDict)
                        {
                            UInt16 playerID = kvp.Key;
                            if (controllerPlayerID == playerID)
                            {
                                continue;
                            }

                            FTeamPVEGameRoleInfo tv = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(playerID);
                            if (null != tv)
                            {
                                tv.SetVoipState(EVoipState.Forbid_Speak);
                            }
                        }
                    }
                }
            }
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_MULTI_TALK_ACTIVE, voipInGameActiveNotify.chIsActive != 1, null);
        }
            //子角色
        else
        {
            if (FGameManager.Instance.TeamPVEBotMgr != null)
            {
                FTeamPVEGameRoleInfo teammate = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(charID);
                if (teammate != null)
                {
                    teammate.SetVoipState(teammate.GetVoipState() == EVoipState.Forbid_Speak ? EVoipState.Cant_Speak : voipInGameActiveNotify.chIsActive == 0 ? EVoipState.Ban : EVoipState.Active);
                    if (ShutDownTalkDict.ContainsKey(charID))
                    {
                        ShutDownTalkDict[charID] = voipInGameActiveNotify.chIsActive == 0;
                    }
                    else
                    {
                        ShutDownTalkDict.Add(charID, voipInGameActiveNotify.chIsActive == 0);
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Per teammate, true when its last activation notify had chIsActive 0; OnVoipMaskRsp uses it
    /// to choose Ban over Active when a mask is lifted.
    /// </summary>
    readonly Dictionary<ushort, bool> ShutDownTalkDict = new Dictionary<UInt16, bool>();

    /// <summary>
    /// Mask 1 sets Cant_Speak; otherwise a teammate recorded as banned gets Ban and others get
    /// Active.
    /// </summary>
    private bool OnVoipMaskRsp(CSMatchCommon matchCommon, CSMatchVoipMaskRsp voipMaskRsp)
    {
        if (FGameManager.Instance.TeamPVEBotMgr != null)
        {
            var teammate = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(voipMaskRsp.wCharacterId);
            if (teammate == null)
            {
                FDebug.LogError("teammate is null");
                return true;
            }
            teammate.SetVoipState(voipMaskRsp.chIsMask == 1 ? EVoipState.Cant_Speak : ShutDownTalkDict.ContainsKey(voipMaskRsp.wCharacterId) && ShutDownTalkDict[voipMaskRsp.wCharacterId] ? EVoipState.Ban : EVoipState.Active);
        }
        return true;
    }

    /// <summary>
    /// Applies the local activation response and fires the same inverted-flag event as the notify
    /// path.
    /// </summary>
    private bool OnVoipInGameActiveRsp(CSMatchCommon matchCommon, CSMatchVoipInGameActiveRsp voipInGameActiveRsp)
    {
        //设置是否打开局内语音的开关
        SetMultiTalkActive(voipInGameActiveRsp.chIsActive == 1);
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_MULTI_TALK_ACTIVE, voipInGameActiveRsp.chIsActive != 1, null);
        return true;
    }

    /// <summary>
    /// Activates or bans the local player and updates each teammate: activation restores its last
    /// voice state, deactivation sets Forbid_Speak.
    /// </summary>
    private void SetMultiTalkActive(bool isActive)
    {
        //设置主角色的激活状态
        UInt16 controllerPlayerID = FPlayerController.Instance.CharactorId;
        if (FGameManager.Instance.TeamPVEBotMgr != null)
        {
            FGameManager.Instance.TeamPVEBotMgr.SetVoipState(controllerPlayerID, isActive ? EVoipState.Active : EVoipState.Ban);
        }
        Dictionary<ushort, FTeamPVEGameRoleInfo> roleDict = FGameManager.Instance.TeamPVEBotMgr.mPVETeammateList;
        if (null != roleDict)
        {
            foreach (KeyValuePair<UInt16, FTeamPVEGameRoleInfo> kvp in roleDict)
            {
                UInt16 playerID = kvp.Key;
                if (controllerPlayerID == playerID)
                {
                    continue;
                }

                FTeamPVEGameRoleInfo tv = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(playerID);
                if (null != tv)
                {
                    tv.SetVoipState(isActive ? tv.GetLastVoipState() : EVoipState.Forbid_Speak);
                }
            }
        }
    }

    //处理观战消息解析
    public void ObMsgnotifyDeal(MatchOpType type, CSInGameOnlookPkgNotify notify, UInt16 CharactorId)
    {
        CSMatchCommon matchCommon = new CSMatchCommon();
        matchCommon.wCharacterId = CharactorId;
        switch (type)
        {
            case MatchOpType.MATCH_PLAYER_LEAVE_MATCH:
                LeaveMatchNotify(matchCommon, notify.stLeaveMatchNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_SHOOT:
                ShootDataNotify(matchCommon, notify.stShotDataNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_STOP_FIRE:
                StopFireNotify(matchCommon, notify.stStopFireNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_RELOAD:
                ReloadWeaponNotify(matchCommon, notify.stReloadWeaponNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_SWITCH_WEAPON:
                SwitchWeaponNotify(matchCommon, notify.stSwitchWeaponNotify); break;
            case MatchOpType.MATCH_MAN_ROLE_CROUCH:
                CrouchNotify(matchCommon, notify.stCrouchNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_STANDUP:
                StandUpNotify(matchCommon, notify.stStandUpNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_SWITCH_COVER:
                SwitchCoverStartNotify(matchCommon, notify.stSwitchCoverStartNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_PLAY_ANIMATION:
                break;

            case MatchOpType.MATCH_MAN_ROLE_DESTROY_WIDGET:
                DestroyWidgetNotify(matchCommon, notify.stDestroyWidgetNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_USE_SKILL:
                UseSkillNotify(matchCommon, notify.stUseSkillStartNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_CONFIRM_SKILL:
                ConfirmSkillNotify(matchCommon, notify.stConfirmSkillNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_USE_SKILL_END:
                UseSkillEndNotify(matchCommon, notify.stUseSkillEndNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_CHANGE_HEALTH:
                ChangeHealthNotify(matchCommon, notify.stChangeHealthNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_SWITCH_COVER_WITH_POS:
                SwitchCoverStartWithPosNotify(matchCommon, notify.stSwitchCoverWithPosStartNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_KILL_ROLE:
                KillRoleNotify(matchCommon, notify.stKillRoleNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_REBORN:
                RebornNotify(matchCommon, notify.stRebornNotify); break;

            //currently donnot need to construct 
            case MatchOpType.MATCH_MAN_ROLE_FACE_DIR:
                FaceDirectionNotify(matchCommon, notify.stFaceDirectionNotify); break;
            //currently donnot need to construct 
            case MatchOpType.MATCH_MAN_ROLE_SPAWN_PICKUP:
                SpawnPickupNotify(matchCommon, notify.stSpawnPickupNotify); break;
            case MatchOpType.MATCH_MAN_ROLE_GAIN_PICKUP:
                GainPickupNotify(matchCommon, notify.stGainPickupNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_DESTROY_PICKUP:
                DestroyPickupNotify(matchCommon, notify.stDestoryPickupNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_SYNC_SCORE:
                SyncMatchScore(matchCommon, notify.stSyncScoreNotify);
                break;

            case MatchOpType.MATCH_MAN_ROLE_DYNAMIC_COLLIDER:
                DynamicColliderNotify(matchCommon, notify.stDynamicColliderNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_START_FIRE:
                StartFireNotify(matchCommon, notify.stStartFireNotify); break;

            case MatchOpType.MATCH_CHARACTOR_NOTIFY_ADD_BUFF:
                AddBuffNotify(matchCommon, notify.stAddBuffNotify); break;

            case MatchOpType.MATCH_CHARACTOR_NOTIFY_REMOVE_BUFF:
                RemoveBuffNotify(matchCommon, notify.stRemoveBuffNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_CHANGE_HP:
                ChangeHpNotify(matchCommon, notify.stChangeHpNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_CHANGE_NAME:
                ChangeNameNotify(matchCommon, notify.stChangeNameNotify); break;
            case MatchOpType.MATCH_MAN_ROLE_TRANSPORT:
                TransportNotify(matchCommon, notify.stTransportNotify); break;
            case MatchOpType.MATCH_MAN_ROLE_SYNC_POSTION:
                SyncPositionNotify(matchCommon, notify.stSyncPositionNotify); break;

            case MatchOpType.MATCH_WEAPON_ENTER_SUPER_MODE:
                WeaponStateChangeNotify(matchCommon, notify.stWeaponSuperModeNotify); break;

            case MatchOpType.MATCH_MAN_PAVP_PARAM_NOTIFY:
                PVPParamNotify(matchCommon, notify.stPVPParamNotify); break;
            case MatchOpType.MATCH_MAN_BATCH_FACE_DIR:
                FaceDirBatchingNotify(matchCommon, notify.stBatchFaceDirectionNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_ONE_SHOOT:
                OneSimpleShootDataNotify(matchCommon, notify.stOneShootDataNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_FREEMOVE:
                FreeMoveNotify(notify.stFreeMoveNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_BATCH_FREEMOVE:
                BatchFreeMoveNotify(notify.stBatchFreeMoveNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_FREEMOVEJUMP:
                JumpNotify(notify.stFreeMovejumpNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_FREEMOVE_SIMPLE:
                FreeMoveSimpleNotify(notify.stSimpleFreeMoveNotify);
                break;
            default:
                FDebug.LogError("ObMsgnotifyDeal, unsolve matchObType=" + type);
                break;

        }
    }

    /// <summary>
    /// Builds the observer's view. The record matching lookRoleId becomes the local player's
    /// identity, the others become simulate controllers, and weapon extra attributes are then
    /// recalculated from the whole list. playerlist must hold at least num records.
    /// </summary>
    public void CtreateSimList(int num, CSMatchPlayerData[] playerlist)
    {
        for (int i = 0; i < num; i++)
        {
            if (playerlist[i].ullRoleID == FPVPManger.Instance.lookRoleId)
            {
                FPlayerController.Instance.CharactorId = playerlist[i].wCharacterId;
                FPlayerController.Instance.teamNum = playerlist[i].iTeamNum;
                FPlayerController.Instance.MyPawn.PawnID = playerlist[i].wCharacterId;
                FPlayerController.Instance.MyPawn.teamNum = playerlist[i].iTeamNum;
                FPlayerController.Instance.MyPawn.pawnName = FTableMgr.BytesToString(ref playerlist[i].szPlayerName);
                FPlayerController.Instance.MyPawn.pawnTitleID = playerlist[i].iTitleId;
                //不发送主机控制AI
                if (playerlist[i].bIsAI != 1)
                {
                    FGameRoot.rootEventDispatcher.FireSynchorEvent((int)FEventDefine.SimControllerCreated, FPlayerController.Instance, null);
                }
                
            }
            else
            {
                CreateSimulateController(playerlist[i]);
            }
        }
        //如果用作组队或假杀，可以用CollectPlayerIdList来更新playeridlist的值

        FWeaponUtil.Instance.ResetExParallelAttrs();
        FWeaponUtil.Instance.ProcessWeaponExParralles(playerlist);
    }

    /// <summary>
    /// Applies a status snapshot to the mapped simulate controller, else to an offline AI
    /// controller with false as the flag (SyncCurFramePlayerStatus passes true), else logs.
    /// </summary>
    public void SyncSimulateState(CSMatchPlayerStatusData statedata)
    {
        FSimulateController simController = null;
        if (allPawnMapping.ContainsKey(statedata.wCharactorId))
        {
            simController = allPawnMapping[statedata.wCharactorId].controller as FSimulateController;
        }

        if (simController != null)
        {
            simController.SyncPlayerState(statedata);
        }
        else
        {
            FOfflinePlayerAIController aiPlayer = AIManager.Find(statedata.wCharactorId);
            if (aiPlayer != null)
            {
                aiPlayer.SyncPlayerState(statedata, false);
            }
            else
            {
                FFileLogger.LogError("SyncSimulateState failed, can't find controller for charId=" +
                    statedata.wCharactorId);
            }
        }

    }

    /// <summary>
    /// Observer version of the game-start steps in MapInfoNotify, without pawn creation.
    /// </summary>
    public bool ObserverRecvLoadMapFinishNotify()
    {
        FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_INGAME;
        FPVPManger.Instance.InitBattlUI();
        FPlayerController playerController = FPlayerController.Instance;
        playerController.IsPVPGameStarted = true;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.NotifyPlayerController, null, null);

        return true;
    }

    /// <summary>
    /// Converts observed player requests into notifies: for each case a new notify is filled with
    /// the listed request fields and passed to the usual handler, and unlisted fields stay at
    /// defaults. The plain cover switch reads its target from the positioned switch request.
    /// </summary>
    public void ObMsgReqDeal(MatchOpType type, CSInGameOnlookPkgReq req, UInt16 CharactorId)
    {
        CSMatchCommon matchCommon = new CSMatchCommon();
        matchCommon.wCharacterId = CharactorId;
        switch (type)
        {
            case MatchOpType.MATCH_PLAYER_LEAVE_MATCH:
                CSMatchLeaveMatchNotify tmpLeaveMatchNotify = new CSMatchLeaveMatchNotify();
                tmpLeaveMatchNotify.wCharacterId = CharactorId;
                LeaveMatchNotify(matchCommon, tmpLeaveMatchNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_ONE_SHOOT:
                // One-shot requests are converted by LookDataSwitchMgr into the batch shot form.
                ShootDataNotify(matchCommon, LookDataSwitchMgr.SwitchToCSMatchShotDataNotify(req.stOneShootDataReq)); break;

            case MatchOpType.MATCH_MAN_ROLE_STOP_FIRE:
                CSMatchStopFireNotify tmpStopFireNotify = new CSMatchStopFireNotify();
                tmpStopFireNotify.stFaceDirection = req.stStopFireReq.stFaceDirection;
                StopFireNotify(matchCommon, tmpStopFireNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_RELOAD:
                CSMatchReloadWeaponNotify tmpReloadWeaponNotify = new CSMatchReloadWeaponNotify();
                tmpReloadWeaponNotify.iWeaponResId = req.stReloadWeaponReq.iWeaponResId;
                tmpReloadWeaponNotify.chReserve = req.stReloadWeaponReq.chReserve;
                ReloadWeaponNotify(matchCommon, tmpReloadWeaponNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_SWITCH_WEAPON:
                CSMatchSwitchWeaponNotify tmpSwitchWeaponNotify = new CSMatchSwitchWeaponNotify();
                tmpSwitchWeaponNotify.iDestWeaponResId = req.stSwitchWeaponReq.iDestWeaponResId;
                SwitchWeaponNotify(matchCommon, tmpSwitchWeaponNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_CROUCH:
                CSMatchCrouchNotify tmpCrouchNotify = new CSMatchCrouchNotify();
                tmpCrouchNotify.chReserve = req.stCrouchReq.chReserve;
                CrouchNotify(matchCommon, tmpCrouchNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_STANDUP:
                CSMatchStandUpNotify tmpStandUpNotify = new CSMatchStandUpNotify();
                tmpStandUpNotify.stFaceDirection = req.stStandUpReq.stFaceDirection;
                StandUpNotify(matchCommon, tmpStandUpNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_SWITCH_COVER:
                CSMatchSwitchCoverStartNotify tmpSwitchCoverStartNotify = new CSMatchSwitchCoverStartNotify();
                tmpSwitchCoverStartNotify.iTargetCoverID = req.stSwitchCoverWithPosStartReq.iTargetCoverID;
                SwitchCoverStartNotify(matchCommon, tmpSwitchCoverStartNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_PLAY_ANIMATION:
                break;

            case MatchOpType.MATCH_MAN_ROLE_USE_SKILL:
                CSMatchUseSkillStartNotify tmpUseSkillStartNotify = new CSMatchUseSkillStartNotify();
                tmpUseSkillStartNotify.iSkillID = req.stUseSkillStartReq.iSkillID;
                tmpUseSkillStartNotify.stTargetPosition = req.stUseSkillStartReq.stTargetPosition;
                tmpUseSkillStartNotify.stDirection = req.stUseSkillStartReq.stDirection;
                UseSkillNotify(matchCommon, tmpUseSkillStartNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_CONFIRM_SKILL:
                CSMatchConfirmSkillNotify tmpConfirmSkillNotify = new CSMatchConfirmSkillNotify();
                tmpConfirmSkillNotify.iSkillID = req.stConfirmSkillReq.iSkillID;
                tmpConfirmSkillNotify.nSkillPhase = req.stConfirmSkillReq.nSkillPhase;
                tmpConfirmSkillNotify.stTargetPosition = req.stConfirmSkillReq.stTargetPosition;
                tmpConfirmSkillNotify.stDirection = req.stConfirmSkillReq.stDirection;
                ConfirmSkillNotify(matchCommon, tmpConfirmSkillNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_USE_SKILL_END:
                CSMatchUseSkillEndNotify tmpUseSkillEndNotify = new CSMatchUseSkillEndNotify();
                tmpUseSkillEndNotify.iSkillID = req.stUseSkillEndReq.iSkillID;
                UseSkillEndNotify(matchCommon, tmpUseSkillEndNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_SWITCH_COVER_WITH_POS:
                CSMatchSwitchCoverWithPosStartNotify tmpSwitchCoverWithPosStartNotify = new CSMatchSwitchCoverWithPosStartNotify();
                tmpSwitchCoverWithPosStartNotify.iTargetCoverID = req.stSwitchCoverWithPosStartReq.iTargetCoverID;
                tmpSwitchCoverWithPosStartNotify.iSrcCoverID = req.stSwitchCoverWithPosStartReq.iSrcCoverID;
                tmpSwitchCoverWithPosStartNotify.bDisPercent = req.stSwitchCoverWithPosStartReq.bDisPercent;
                SwitchCoverStartWithPosNotify(matchCommon, tmpSwitchCoverWithPosStartNotify); break;

            //currently donnot need to construct 
            case MatchOpType.MATCH_MAN_ROLE_FACE_DIR:
                CSMatchFaceDirectionNotify tmpFaceDirectionNotify = new CSMatchFaceDirectionNotify();
                tmpFaceDirectionNotify.stAimPosition = req.stFaceDirectionReq.stAimPosition;
                tmpFaceDirectionNotify.stFaceDirection = req.stFaceDirectionReq.stFaceDirection;
                FaceDirectionNotify(matchCommon, tmpFaceDirectionNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_TRANSPORT:
                CSMatchTransportNotify tmpTransportNotify = new CSMatchTransportNotify();
                tmpTransportNotify.iFromCoverID = req.stTransportReq.iFromCoverID;
                tmpTransportNotify.iTargetCoverID = req.stTransportReq.iTargetCoverID;
                tmpTransportNotify.stPosition = req.stTransportReq.stPosition;
                TransportNotify(matchCommon, tmpTransportNotify); break;

            case MatchOpType.MATCH_MAN_ROLE_SYNC_POSTION:
                CSMatchSyncPositionNotify tmpSyncPositionNotify = new CSMatchSyncPositionNotify();
                tmpSyncPositionNotify.iDestCoverId = req.stSyncPositionReq.iDestCoverId;
                tmpSyncPositionNotify.stPosition = req.stSyncPositionReq.stPosition;
                tmpSyncPositionNotify.iSrcCoverId = req.stSyncPositionReq.iSrcCoverId;
                tmpSyncPositionNotify.iNowRouteIndex = req.stSyncPositionReq.iNowRouteIndex;
                tmpSyncPositionNotify.iNextRouteIndex = req.stSyncPositionReq.iNextRouteIndex;
                SyncPositionNotify(matchCommon, tmpSyncPositionNotify); break;

            default:
                FDebug.LogError("ObMsgnotifyDeal, unsolve matchObType=" + type);
                break;

        }
    }

    /// <summary>
    /// Shows a tip for a non-zero join error; always returns true for a non-null response.
    /// </summary>
    private bool JoinMatchRsp(CSMatchCommon matchCommon, CSMatchJoinMatchRsp joinMatchRsp)
    {
        if (joinMatchRsp == null)
        {
            FDebug.LogError("joinMatchRsp is null!");
            return false;
        }

        if (joinMatchRsp.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, 
                FTableMgr.Instance.GetPopMsgStr(joinMatchRsp.iEno), 2);
        }
        return true;
    }

    /// <summary>
    /// Fills pawnList with living, active enemy pawns from the dispatcher's map, skipping mercenary
    /// controllers, and stops once maxCount is reached. It returns -1, after clearing the list,
    /// when there is no dispatcher, and 0 otherwise. With maxCount 2 and four enemies, only the
    /// first two in map order are added.
    /// </summary>
    public static int FindEnemey(List<FPawn> pawnList, int selfTeamNum, int maxCount = int.MaxValue)
    {
        pawnList.Clear();

        FMatchMsgDispatcher pvpSim = FGameManager.Instance.MatchMsgDispatcher;
        if (pvpSim == null)
        {
            return -1;
        }

        foreach (KeyValuePair<ushort, FPawn> kv in pvpSim.allPawnMapping)
        {
            FPawn p = kv.Value;

            if (p == null)
            {
                continue;
            }

            if (p.isDead)
            {
                continue;
            }

            if (p.controller == null)
            {
                continue;
            }
            if (p.gameObject.activeSelf == false)
            {
                continue;
            }
            if (p.controller.gameObject.activeSelf == false)
            {
                continue;
            }
            // Mercenary controllers are excluded through Unity's object truth check on the cast.
            if (p.controller as FMercenaryController)
            {
                continue;
            }

            if (p.teamNum != selfTeamNum)
            {
                pawnList.Add(p);
                if (pawnList.Count >= maxCount)
                {
                    break;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Routes match responses by operation. A wrong id or null payload returns false at once. Any
    /// non-zero error shows a tip before routing, whatever the operation. Handler results are not
    /// returned.
    /// </summary>
    public bool DispatchMatchRsp(UInt16 msgID, ref CSMsgBody pkg)
    {
        MsgID messageId = (MsgID)msgID;
        if (messageId != MsgID.MSGID_MATCH_MAN_ROLE_RSP || pkg.stMatchRes == null)
        {
            FDebug.LogForDebug("DispatchMatchRsp failed, messageId=" + messageId);
            return false;
        }

        bool isProcessed = false;
        MatchOpType oprType = MatchOpType.MATCH_INVALID_OPR;
        CSMatchRes rspData = pkg.stMatchRes;
        if (rspData.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, 
                FTableMgr.Instance.GetPopMsgStr(rspData.iEno), 2);
        }

        CSMatchCommon matchCommon = rspData.stMatchCommon;

        oprType = (MatchOpType)rspData.chOperation;
        switch (oprType)
        {
            case MatchOpType.MATCH_PLAYER_LEAVE_MATCH:
                {
                    isProcessed = this.LeaveMatchRsp(matchCommon, rspData.stMatchDataRes.stLeaveMatchRsp);
                    break;
                }

            case MatchOpType.MATCH_ONLOOKMODE_QUIT:
                {
                    isProcessed = this.WatherLeaveMatch(matchCommon, rspData.stMatchDataRes.stOnlookQuitRsp);
                    break;
                }
            case MatchOpType.MATCH_VOIP_CHANGE_STATE_REQ:
                {
                    isProcessed = this.ChangeVoipStateRsp(rspData.iEno, rspData.stMatchDataRes.stChangeVoipStateRsp);
                    break;
                }
            case MatchOpType.MATCH_VOIP_MASK_REQ:
                {
                    isProcessed = this.OnVoipMaskRsp(matchCommon, rspData.stMatchDataRes.stVoipMaskRsp);
                    break;
                }
            case MatchOpType.MATCH_VOIP_INGAME_ACTIVE_REQ:
                {
                    isProcessed = this.OnVoipInGameActiveRsp(matchCommon, rspData.stMatchDataRes.stVoipInGameActiveRsp);
                    break;
                }
            case MatchOpType.MATCH_JOIN_MATCH:
                {
                    isProcessed = this.JoinMatchRsp(matchCommon, rspData.stMatchDataRes.stJoinMatchRsp);
                    break;
                }
            case MatchOpType.MATCH_MAN_ROLE_CONFIRM_SKILL:
                {
                    isProcessed = this.ConfrimSkillRsp(matchCommon, rspData.stMatchDataRes.stConfirmSkillRsp);
                    break;
                }
            case MatchOpType.MATCH_MAN_ROLE_NEW_SKILL:
                {
                    isProcessed = this.SynNewSkillRsp(matchCommon, rspData.stMatchDataRes.stSyncNewSkillRsp);
                    break;
                }

            case MatchOpType.MATCH_MAN_ROLE_TRIGGER_PARALLEL:
                {
                    isProcessed = this.TriggerParallelRsp(matchCommon,
                        rspData.stMatchDataRes.stTriggerParallelRsp);
                    break;
                }

            default:
                break;

        }
        return false;
    }

    /// <summary>
    /// Logs a failed leave; a missing simulate controller returns false first.
    /// </summary>
    private bool LeaveMatchRsp(CSMatchCommon matchCommon, CSMatchLeaveMatchRsp rspData)
    {
        FSimulateController simController = this.FindSimController(matchCommon.wCharacterId);
        if (simController == null)
        {
            FDebug.LogWarning("simController is null!");
            return false;
        }

        if (rspData.iEno != 0)
        {
            FDebug.LogError("Leave Match failed, iEno=" + rspData.iEno);
        }
        return true;
    }

    private bool WatherLeaveMatch(CSMatchCommon matchCommon, CSMatchOnlookQuitRsp rspData)
    {
        return false;
    }

    /// <summary>
    /// Handles the skill confirm response for the heal item. A mismatched character or a skill id
    /// other than 1003 only logs. A failed use returns true at once. On success, the local human
    /// pawn's heal routine starts its cooldown and one carried item of that type is removed.
    /// </summary>
    private bool ConfrimSkillRsp(CSMatchCommon matchCommon, CSMatchConfirmSkillRsp rspData)
    {
        if (FPlayerController.Instance == null)
        {
            FDebug.LogForDebug("ConfrimSkillRsp failed, PlayerController is null!");
            return false;
        }

        if (matchCommon.wCharacterId != FPlayerController.Instance.CharactorId)
        {
            FDebug.LogForDebug("ConfrimSkillRsp may be wrong, FPlayerController.Instance.CharactorId="
                    + FPlayerController.Instance.CharactorId + ",matchCommon.wCharacterId="
                    + matchCommon.wCharacterId);
        }

        if (rspData.iSkillID != 1003)
        {
            FDebug.LogForDebug("Currenent only use for Throw Medkit need rsp!");
        }

        if (rspData.chIsUseSkillSuccess <= 0)
        {
            FDebug.LogForDebug("你已死亡，无法使用医疗包, charId=" + matchCommon.wCharacterId);
            return true;
        }



        FPawn pawn = FindPawn(matchCommon.wCharacterId);
        if (pawn != null
           && pawn.IsHummanControlled())
        {
            // The heal routine is found by the HEAL item resource id.
            FSkillRoutine medicKitRoutine
                 = pawn.weaponManager.GetSkillRoutineByItemResId(SkillResID.HEAL);
            if (medicKitRoutine != null)
            {
                if (null != pawn.controller)
                {
                    pawn.controller.OnSkillUseTimeChanged(medicKitRoutine.skillId, medicKitRoutine.coolDown);
                }
                FGlobalPlayerData.Instance.RemoveCarriedItem(medicKitRoutine.itemResId, 1);
            }
            else
            {
                FDebug.LogForDebug("_medicKitRoutine is null!");
            }
        }
        else
        {
            FDebug.LogForDebug("pawn is null, matchCommon.wCharacterId=" + matchCommon.wCharacterId);
        }


        return true;
    }

    /// <summary>
    /// Passes the new-skill response to the controller's PVP skill manager; a missing controller or
    /// manager is logged.
    /// </summary>
    private bool SynNewSkillRsp(CSMatchCommon matchCommon, CSMatchSyncNewSkillRsp rspData)
    {
        FController controller = this.FindController(matchCommon.wCharacterId);
        if (controller != null && controller.pvpSkillMananger != null)
        {
            controller.pvpSkillMananger.OnRecvNewSkillRsp(rspData);
        }
        else
        {
            FFileLogger.LogError("SynNewSkillRsp failed, "
                + " pvpSkillMananger is null ! skillId=" + rspData.iSkillId
                + ", matchCommonCharId=" + matchCommon.wCharacterId);
        }

        return true;
    }

    /// <summary>
    /// Same routing for the parallel trigger response.
    /// </summary>
    private bool TriggerParallelRsp(CSMatchCommon matchCommon, CSMatchTriggerParallelRsp rspData)
    {
        FController controller = this.FindController(matchCommon.wCharacterId);
        if (controller != null && controller.pvpSkillMananger != null)
        {
            controller.pvpSkillMananger.TriggerParallelRsp(rspData);
        }
        else
        {
            FDebug.LogForDebug("TriggerParallelRsp failed, "
                + " pvpSkillMananger is null ! skillId=" + rspData.iParallelId
                + ", matchCommonCharId=" + matchCommon.wCharacterId);
        }

        return true;
    }

    /// <summary>
    /// With the new move system outside free-move mode, state notifies are queued on the sender's
    /// simulate controller; otherwise they run at once.
    /// </summary>
    public bool DealStateMsgData(CSMatchNotify notifydata)
    {
        if (FPVPManger.Instance.IsNewMove() && !FPVPManger.Instance.IsFreeMoveMode())
        {
            AddToSimData(notifydata);
            return true;
        }

        return RunStateMsgData(notifydata);
    }

    /// <summary>
    /// Runs one state notify by operation and returns the handler's result; operations without a
    /// case return true with no action.
    /// </summary>
    public bool RunStateMsgData(CSMatchNotify notifydata)
    {
        bool dealresult = true;
        MatchOpType oprType = MatchOpType.MATCH_INVALID_OPR;
        oprType = (MatchOpType)notifydata.chOperation;
        switch (oprType)
        {
            case MatchOpType.MATCH_MAN_ROLE_SYNC_POSTION:
                dealresult = SyncPositionNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stSyncPositionNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_SWITCH_COVER_WITH_POS:
                dealresult = SwitchCoverStartWithPosNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stSwitchCoverWithPosStartNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_START_FIRE:
                dealresult = StartFireNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stStartFireNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_STOP_FIRE:
                dealresult = StopFireNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stStopFireNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_USE_SKILL:
                dealresult = UseSkillNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stUseSkillStartNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_USE_MULIT_SKILL:
                dealresult = UseSkillNotifyMulityTarget(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stUseMultiTargetSkillStartNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_CONFIRM_SKILL:
                dealresult = ConfirmSkillNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stConfirmSkillNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_USE_SKILL_END:
                dealresult = UseSkillEndNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stUseSkillEndNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_FACE_DIR:
                dealresult = FaceDirectionNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stFaceDirectionNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_RELOAD:
                dealresult = ReloadWeaponNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stReloadWeaponNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_SWITCH_WEAPON:
                dealresult = SwitchWeaponNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stSwitchWeaponNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_NEW_SKILL:
                dealresult = SynNewSkillNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stSyncNewSkillNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_NEW_SKILL_EFFECT_SET:
                dealresult = SynNewSkillEffectSetNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stSyncNewSkillEffectSetNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_TRANSPORT:
                dealresult = TransportNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stTransportNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_STANDUP:
                dealresult = StandUpNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stStandUpNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_CROUCH:
                dealresult = CrouchNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stCrouchNotify);
                break;
            case MatchOpType.MATCH_MAN_ROLE_SWITCH_COVER:
                dealresult = SwitchCoverStartNotify(notifydata.stMatchCommon, notifydata.stMatchDataNotify.stSwitchCoverStartNotify);
                break;

        }


        return dealresult;
    }

    /// <summary>
    /// A sender without a simulate controller has the notify run immediately instead of queued.
    /// </summary>
    private void AddToSimData(CSMatchNotify notify)
    {
        FSimulateController simController = this.FindSimController(notify.stMatchCommon.wCharacterId);
        if (simController == null)
        {
            RunStateMsgData(notify);
            return;
        }

        simController.AddMsgBuffData(notify);
    }

    #region ====================Surprising Pk += = ===============================

    /// <summary>
    /// Returns the cached record that follows charId in its team's KOF order. Team 0 uses the red
    /// list and team 1 the blue list; any other team logs an error. With the list 10001, 10004,
    /// 10007, charId 10004 gives the record for 10007, while 10007 or an unknown id gives null.
    /// </summary>
    public CSMatchPlayerData GetNextMatchPlayerData(UInt16 charId, int teamNum)
    {
        List<UInt16> lansquenetList = null;
        if(teamNum == 0)
        {
            lansquenetList = redTeamLansquenetsList;
        }
        else if(teamNum ==1)
        {
            lansquenetList = blueTeamLansquenetsList;
        }

        if (lansquenetList == null)
        {
            FDebug.LogError("GetNextMatchPlayerData failed, lansquenetList is null,teamNum=" + teamNum);
            return null;
        }


        UInt16 nextCharId = 0;
        for (int i = 0; i < lansquenetList.Count;i++ )
        {
            if(lansquenetList[i] == charId )
            {
                if(i+1 < lansquenetList.Count)
                {
                    nextCharId = lansquenetList[i + 1];
                }
            }
        }

        if(nextCharId == 0)
        {
            return null;
        }

        return GetDelayCreateMatchPlayerData(nextCharId);
    }

    #endregion

    #region 兵种混战，只缓存数据创建兵种，不创建角色物体

    /// <summary>
    /// KOF缓存下来的兵种
    /// </summary>
    private List<UInt16> redTeamLansquenetsList = new List<ushort>();
    /// <summary>
    /// Team KOF order lists, filled by AddToDelayCreateMatchPlayerData in arrival order and read by
    /// GetNextMatchPlayerData.
    /// </summary>
    private List<UInt16> blueTeamLansquenetsList = new List<ushort>();

    #endregion
}
