/// <summary>
/// Static helpers for PVP rooms, plus the event ID tables used by the network, resource, HTTP,
/// data-pool, logic-core and app managers. Room-type helpers map a room type to its players per
/// team and back, keeping the free-move or whole family of the old type. The Copy methods fill an
/// existing destination record in place from a source of the same type, and nested records go
/// through the matching Copy helper. The other helpers pick a lansquenet lookup key for the current
/// PVP mode, draw an unused AI head icon, and return pawns or controllers to the Unit spawn pool.
/// Each event class owns its own block of IDs: 2000s, 2100s, 2200s, 2300s, 2400s and 2500s.
/// </summary>
public class FPVPUtil
{
    /// <summary>
    /// Returns the number of players on one team, read from the "NvN" size of the type;
    /// freemove_5v5 and any type not listed fall through to 5, so whole_4v4 gives 4 and
    /// freemove_5v5 gives 5.
    /// </summary>
    public static int GetMaxplayerNum(protocol.RoomType type)
    {
        if (type == protocol.RoomType.whole_1v1 || type == protocol.RoomType.freemove_1v1)
        {
            return 1;
        }

        if (type == protocol.RoomType.whole_2v2 || type == protocol.RoomType.freemove_2v2)
        {
            return 2;
        }

        if (type == protocol.RoomType.freemove_3v3)
        {
            return 3;
        }

        if (type == protocol.RoomType.whole_4v4)
        {
            return 4;
        }

        return 5;
    }

    public static bool IsFreeMovePVP(protocol.RoomType roomType)
    {
        // Relies on the enum's numeric order: any value numbered from freemove_1v1 through
        // freemove_5v5 inclusive counts as free-move, so all free-move types must stay inside that
        // range.
        return ((int)roomType >= (int)protocol.RoomType.freemove_1v1 && (int)roomType <= (int)protocol.RoomType.freemove_5v5);
    }

    /// <summary>
    /// 获取当前房间类型
    /// </summary>
    /// <param name="oldType">原来的房间类型</param>
    /// <param name="teamPlayerLimit">当前选择的队伍限制</param>
    /// <returns></returns>
    public static protocol.RoomType GetRoomType(protocol.RoomType oldType, int teamPlayerLimit)
    {
        // The family comes from the old type and the size comes from the limit, so GetRoomType(t,
        // GetMaxplayerNum(t)) returns t for every listed type. Free-move accepts 1, 2, 3 and 5,
        // and whole accepts 1, 2 and 4; for example freemove_2v2 with a limit of 4 logs an error
        // and falls back to freemove_1v1.
        if (IsFreeMovePVP(oldType))
        {
            switch (teamPlayerLimit)
            {
                case 1:
                    return protocol.RoomType.freemove_1v1;
                case 2:
                    return protocol.RoomType.freemove_2v2;
                case 3:
                    return protocol.RoomType.freemove_3v3;
                case 5:
                    return protocol.RoomType.freemove_5v5;
                default:
                    FFileLogger.LogError("freemove pvp: invalid playerNum=" + teamPlayerLimit);
                    return protocol.RoomType.freemove_1v1;
            }
        }
        else
        {
            switch (teamPlayerLimit)
            {
                case 1:
                    return protocol.RoomType.whole_1v1;
                case 2:
                    return protocol.RoomType.whole_2v2;
                case 4:
                    return protocol.RoomType.whole_4v4;
                default:
                    FFileLogger.LogError("fixpvp: invalid playerNum=" + teamPlayerLimit);
                    return protocol.RoomType.whole_1v1;
            }
        }
    }

    public static void CopyCSMatchPlayerData(protocol.CSMatchPlayerData dest, protocol.CSMatchPlayerData src)
    {
        // Writes only into objects that already exist; nothing is allocated, so with a null
        // argument the destination is left unchanged.
        if (dest == null || src == null)
        {
            return;
        }

        dest.iCoverId = src.iCoverId;
        dest.ullRoleID = src.ullRoleID;
        dest.iTeamNum = src.iTeamNum;
        dest.wCharacterId = src.wCharacterId;
        dest.iVipLevel = src.iVipLevel;
        dest.iHP = src.iHP;
        dest.iMaxHp = src.iMaxHp;
        dest.chLadderLevel = src.chLadderLevel;
        dest.bReviveTime = src.bReviveTime;
        dest.bGameState = src.bGameState;
        dest.chIsVoipActive = src.chIsVoipActive;
        dest.bIsAI = src.bIsAI;
        dest.chIsLansquenet = src.chIsLansquenet;
        dest.chIsDelayCreate = src.chIsDelayCreate;
        dest.iTitleId = src.iTitleId;
        // stGuildShowInfo is read on both records without a null check, so both must already hold
        // one.
        dest.stGuildShowInfo.chBadge = src.stGuildShowInfo.chBadge;
        dest.stGuildShowInfo.szGuildName = src.stGuildShowInfo.szGuildName;
        // Nested role, weapon and lansquenet records are copied field by field into dest's own
        // sub-objects, so dest keeps its existing instances.
        CopyTeamMemberDetail(dest.stRoleInfo, src.stRoleInfo);
        CopyWeapon(dest.stMainWeapon, src.stMainWeapon);
        CopyWeapon(dest.stSubWeapon, src.stSubWeapon);

        // Only the overlapping prefix of the name bytes is copied; any longer tail of dest keeps
        // its old bytes.
        CopyArray<byte>(dest.szPlayerName, src.szPlayerName);

        dest.iCarriedLansquenetCount = src.iCarriedLansquenetCount;
        CopyLansquenetDetail(dest.stCarriedLansquenets, src.stCarriedLansquenets);

        CopyArray<byte>(dest.szPicture, src.szPicture);
    }

    public static void CopyCSRoomPlayerData(protocol.CSRoomPlayerData dest, protocol.CSRoomPlayerData src)
    {
        // Same in-place rules as the match copy, but the room record also carries a team ID and
        // ready flag, and it has no HP, revive or game-state fields.
        if (dest == null || src == null)
        {
            return;
        }

        dest.iTeamID = src.iTeamID;
        dest.ullRoleID = src.ullRoleID;
        dest.bIsReady = src.bIsReady;
        dest.bIsAI = src.bIsAI;
        dest.iVipLevel = src.iVipLevel;

        dest.stGuildShowInfo.chBadge = src.stGuildShowInfo.chBadge;
        dest.stGuildShowInfo.szGuildName = src.stGuildShowInfo.szGuildName;

        dest.iCarriedLansquenetCount = src.iCarriedLansquenetCount;
        dest.iTitleId = src.iTitleId;

        CopyTeamMemberDetail(dest.stRoleInfo, src.stRoleInfo);
        CopyWeapon(dest.stMainWeapon, src.stMainWeapon);
        CopyWeapon(dest.stSubWeapon, src.stSubWeapon);

        CopyArray<byte>(dest.szPlayerName, src.szPlayerName);

        dest.iCarriedLansquenetCount = src.iCarriedLansquenetCount;
        CopyLansquenetDetail(dest.stCarriedLansquenets, src.stCarriedLansquenets);

        CopyArray<byte>(dest.szPicture, src.szPicture);
    }

    public static void CopyArray<T>(T[] dest, T[] src)
    {
        if (dest == null || src == null)
        {
            return;
        }

        // Copies min(src.Length, dest.Length) elements and never resizes: with src of 5 and dest
        // of 3, the first 3 are copied; with src of 2 and dest of 4, dest[2] and dest[3] keep
        // their values. For reference types, the element references are what gets copied.
        for (int i = 0; i < src.Length && i < dest.Length; ++i)
        {
            dest[i] = src[i];
        }
    }

    public static void CopyWeapon(protocol.WeaponDetail dest, protocol.WeaponDetail src)
    {
        if (dest == null || src == null)
        {
            return;
        }

        dest.iId = src.iId;
        dest.iResId = src.iResId;
        dest.bQuality = src.bQuality;
        // The quality limit is not taken from src: it is looked up again from the weapon's
        // resource ID and cast to byte, which keeps only the low 8 bits of the result.
        dest.bQualityLimit = (byte)FWeaponUtil.Instance.GetWeaponQualiytLimit(src.iResId);
        dest.nLevel = src.nLevel;
        dest.dwExp = src.dwExp;
        dest.iCombatScore = src.iCombatScore;

        CopyArray<ushort>(dest.Part, src.Part);
        dest.bFlag = src.bFlag;
        dest.dwSerial = src.dwSerial;
        dest.dwExpireTime = src.dwExpireTime;
        dest.chIsLock = src.chIsLock;
        dest.iSkinAvatarId = src.iSkinAvatarId;
    }

    public static void CopyWeapon(WeaponDetail_TssSdt dest, WeaponDetail_TssSdt src)
    {
        if (dest == null || src == null)
        {
            return;
        }

        // Same field set as the protocol overload; here the lock flag is named isLocked rather
        // than chIsLock.
        dest.iId = src.iId;
        dest.iResId = src.iResId;
        dest.bQuality = src.bQuality;
        dest.bQualityLimit = (byte)FWeaponUtil.Instance.GetWeaponQualiytLimit(src.iResId);
        dest.nLevel = src.nLevel;
        dest.dwExp = src.dwExp;
        dest.iCombatScore = src.iCombatScore;

        CopyArray<ushort>(dest.Part, src.Part);
        dest.bFlag = src.bFlag;
        dest.dwSerial = src.dwSerial;
        dest.dwExpireTime = src.dwExpireTime;
        dest.isLocked = src.isLocked;
        dest.iSkinAvatarId = src.iSkinAvatarId;
    }

    public static void CopyTeamMemberDetail(protocol.TeamMemberDetail dest, protocol.TeamMemberDetail src)
    {
        if (dest == null || src == null)
        {
            return;
        }

        // Copies the identity, level and experience fields, the five armour-slot levels and the
        // eight attribute levels.
        dest.iId = src.iId;
        dest.iResId = src.iResId;
        dest.iAvatarResId = src.iAvatarResId;
        dest.iLevel = src.iLevel;
        dest.iLevelExp = src.iLevelExp;

        dest.iHelmetLevel = src.iHelmetLevel;
        dest.iJacketLevel = src.iJacketLevel;
        dest.iTrousersLevel = src.iTrousersLevel;
        dest.iGlovesLevel = src.iGlovesLevel;
        dest.iShoesLevel = src.iShoesLevel;

        dest.iAttr1Level = src.iAttr1Level;
        dest.iAttr2Level = src.iAttr2Level;
        dest.iAttr3Level = src.iAttr3Level;
        dest.iAttr4Level = src.iAttr4Level;
        dest.iAttr5Level = src.iAttr5Level;
        dest.iAttr6Level = src.iAttr6Level;
        dest.iAttr7Level = src.iAttr7Level;
        dest.iAttr8Level = src.iAttr8Level;
    }

    public static void CopyLansquenetDetail(protocol.LansquenetDetail dest, protocol.LansquenetDetail src)
    {
        if (dest == null || src == null)
        {
            return;
        }

        // Mirrors CopyTeamMemberDetail for a lansquenet, adding quality and the lock flag.
        dest.iId = src.iId;
        dest.iResId = src.iResId;
        dest.wLevel = src.wLevel;
        dest.iLevelExp = src.iLevelExp;
        dest.bQuality = src.bQuality;

        dest.wHelmetLevel = src.wHelmetLevel;
        dest.wJacketLevel = src.wJacketLevel;
        dest.wTrousersLevel = src.wTrousersLevel;
        dest.wGlovesLevel = src.wGlovesLevel;
        dest.wShoesLevel = src.wShoesLevel;

        dest.wAttr1Level = src.wAttr1Level;
        dest.wAttr2Level = src.wAttr2Level;
        dest.wAttr3Level = src.wAttr3Level;
        dest.wAttr4Level = src.wAttr4Level;
        dest.wAttr5Level = src.wAttr5Level;
        dest.wAttr6Level = src.wAttr6Level;
        dest.wAttr7Level = src.wAttr7Level;
        dest.wAttr8Level = src.wAttr8Level;
        dest.chIsLock = src.chIsLock;
    }

    public static void CopyCSSimleRoomInfo(protocol.CSSimpleRoomInfo dest, protocol.CSSimpleRoomInfo src)
    {
        if (dest == null || src == null)
        {
            return;
        }

        // Copies map, room ID, type, player count, password flag and manual state, then the
        // overlapping prefix of the name bytes.
        dest.iMapId = src.iMapId;
        dest.ullRoomId = src.ullRoomId;
        dest.chRoomType = src.chRoomType;
        dest.chPlayerNum = src.chPlayerNum;
        dest.chHasPassword = src.chHasPassword;
        dest.chManualRoomState = src.chManualRoomState;
        CopyArray<byte>(dest.szRoomName, src.szRoomName);
    }

    public static int GetLansParallelKey(tdrStruct.ResLansquenetBase lansBase)
    {
        // lansBase is dereferenced here before any check, so it must not be null. Outside PVP the
        // plain iID is returned unchanged.
        int lansId = lansBase.iID;
        if( FGlobalMiscData.Instance.IsPVPMode() )
        {
            if( FPVPManger.Instance.IsLansquenetKOF() )
            {
                lansId = lansBase.iPVPParallelKey;
            }
            else if(FPVPManger.Instance.IsSelectLansPK())
            {
                lansId = lansBase.iSelectLansParallelKey;
            }
            else
            {
                // A PVP mode that is neither KOF nor select-lans PK still gets the PVP key, but it
                // also logs the room type and match sub-type.
                lansId = lansBase.iPVPParallelKey;
                FDebug.LogError("GetLansParallelKey, roomType=" + FPVPManger.Instance.roomType + ", matchSubType=" + FPVPManger.Instance.matchSubType);
            }
        }
        return lansId;
    }

    public static int GetRandomAIIconIndex(System.Collections.Generic.List<int> usedAIIconList)
    {
        int iReturn = 0;
        // Random get idx in ResAIHead.
        // table has 40 AI head icon
        int[] unusedIndex = new int[40];	// unused Icon index
        int unusedCount = 0;
        // Icons are numbered 1 to 40, and 0 is never a candidate; every index not already in the
        // list is gathered into the front of unusedIndex.
        for (int index = 1; index <= 40; ++index)
        {
            if (!usedAIIconList.Contains(index))
            {
                unusedIndex[unusedCount] = index;
                unusedCount++;
            }
        }

        iReturn = 0;
        if (unusedCount > 0)
        {
            // Random in unused Icon index
            int idx = UnityEngine.Random.Range(0, unusedCount);
            iReturn = unusedIndex[idx];
        }
        // The pick is appended so later calls with the same list avoid it. Once all 40 are taken
        // the result is 0, and 0 is appended again on each call. The list must not be null.
        usedAIIconList.Add(iReturn);
        return iReturn;
    }

    public static void DespawnPawn(FPawn lansPawn)
    {
        if (lansPawn == null)
        {
            FDebug.LogForDebug("DespawnPawn failed! lansPawn is null");
            return;
        }

        // In PVP the match dispatcher maps pawn IDs, so the pawn's entry is removed before the
        // pawn goes back to the pool.
        if (FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsPVPMode() && null != FGameManager.Instance && FGameManager.Instance.MatchMsgDispatcher != null)
        {
            FGameManager.Instance.MatchMsgDispatcher.RemoveFromPawnMapping(lansPawn.GetID(), false);
        }

        PathologicalGames.SpawnPool pool = FPoolUtils.GetPool(EPoolType.Unit);
        if (pool!=null)
        {
            // Reparenting under the pool's transform takes the pawn out of its old scene hierarchy
            // before despawning.
            lansPawn.transform.parent = pool.transform;
        }

        // The controller link is cleared so a pawn reused from the pool does not point at its old
        // controller.
        lansPawn.controller = null;
        FPoolUtils.Despawn(lansPawn.gameObject, EPoolType.Unit);
    }

    public static void DespawnDeformTurret(FController controller)
    {
        if (controller == null)
        {
            FDebug.LogForDebug("DespawnControllerWithPawn failed! controller is null");
            return;
        }

        // MatchMsgDispatcher记录了pawn与phyID的映射，释放该角色时需要清除
        if (controller.MyPawn != null && FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsPVPMode() && null != FGameManager.Instance && FGameManager.Instance.MatchMsgDispatcher != null)
        {
            FGameManager.Instance.MatchMsgDispatcher.RemoveFromPawnMapping(controller.MyPawn.GetID(), false);
        }

        PathologicalGames.SpawnPool pool = FPoolUtils.GetPool(EPoolType.Unit);
        if (pool != null)
        {
            controller.transform.parent = pool.transform;
        }

        // Uses the limited-inactive despawn rather than the plain FPoolUtils.Despawn used
        // elsewhere in this class.
        FPoolUtils.LimitMaxInactiveDespawn(controller.gameObject, EPoolType.Unit, 2);
    }

    public static void DespawnSingleController(FController controller)
    {
        if (controller == null)
        {
            FDebug.LogForDebug("DespawnControllerWithPawn failed! controller is null");
            return;
        }

        // Unlike DespawnDeformTurret, no dispatcher mapping is removed here.
        PathologicalGames.SpawnPool pool = FPoolUtils.GetPool(EPoolType.Unit);
        if (pool != null)
        {
            controller.transform.parent = pool.transform;
        }

        if (controller != null)
        {
            // Pawn, animator and weapon-manager references are cleared before pooling, so a reused
            // controller starts without them.
            controller.MyPawn = null;
            controller.MyAnimator = null;
            controller.MyWeaponManager = null;
        }
        FPoolUtils.Despawn(controller.gameObject, EPoolType.Unit);
    }
}

/// <summary>
/// Holds one public field each of CharacterJoint, NavMesh, NavMeshObstacle and Avatar.
/// </summary>
public class __Dummy
{
    public UnityEngine.CharacterJoint __CharacterJoint;
    public UnityEngine.NavMesh __NavMesh;
    public UnityEngine.NavMeshObstacle __NavMeshObstacle;
    public UnityEngine.Avatar __Avatar;
}

/// <summary>
/// Connection event IDs run from 2001 to 2011.
/// </summary>
public class NetMgrEventDefs
{
	// when you want connect, post this
	public const uint CON_ESTABLISH_NEW_TRY = 2001;
	// clock control if this connection should retry
	public const uint CON_ESTABLISH_RE_TRY = 2002;
	// connection make success, enter into normal progress
	public const uint CON_ESTABLISHED = 2003;
	// connection become disable by force, this is notify event
	public const uint CON_LOST_FORCE = 2004;
	// connection become disable by system find , this is notify event
	public const uint CON_LOST = 2005;
	// The user has been re-logging after the connection is re-established s failure
	public const uint CON_LOST_AFTER = 2006;
	// to notify Game application if the initial connection fails
	public const uint CON_ESTABLISH_FAILED = 2007;
	// notify ui obtain DNS ip record to display msg
	public const uint CON_IP_RECORD = 2008;
	// tweb cmd is stopped
	public const uint CON_TWEB_CMD_STOP = 2009;
	// protocal overtime
	public const uint CON_PROTOCAL_OVERTIME = 2010;

	// 重连流程结束
	public const uint RECON_END = 2011;
	
}

/// <summary>
/// Resource-manager event IDs run from 2100 to 2105.
/// </summary>
public class ResMgrEventDefs
{
	// AssetBundle from server load finished
	public const uint ASSET_BUNDLE_LOAD_FINISHED = 2100;
	// audio load finished
	public const uint AUDIO_PREPARE_FINISHED = 2101;
	// card resource load finished
	public const uint CARD_ENTRY_LOAD_FINISHED = 2102;
	// AssetBundle from server send to ui renderer finished
	public const uint ASSET_BUNDLE_READY_TO_SEND_FINISH = 2103;
	// Card from server send to ui renderer finished
	public const uint CARD_ENTRY_READY_TO_SEND_FINISH = 2104;
	// current card resources count from online resource load
	public const uint CARD_RES_NET_LOAD = 2105;
}

public class HttpMgrEventDefs
{
	/// <summary>
	/// These names repeat ones in NetMgrEventDefs but have values in the 2200 block, so references
	/// must be qualified by class name.
	/// </summary>
	public const uint CON_ESTABLISHED = 2200;
	public const uint CON_ESTABLISH_FAILED = 2201;
	public const uint ROUTINE_FINISHED = 2202;
	public const uint RECEIVE_PROGRESS = 2203;
	public const uint ROUTINE_REREDIRECT = 2204;
	public const uint ROUTINE_REDOWNLOAD = 2205;
	public const uint NET_SIGNAL_EXCEPT = 2206;
	public const uint NO_NET = 2207;
}
/// <summary>
/// Data-pool event IDs are 2300 and 2301.
/// </summary>
public class DataPoolEventDefs
{
	// table data load finished
	public const uint TABLE_DATA_LOAD_FINISHED = 2300;
	public const uint RELEASE_UNIT_POOL = 2301;
}
public class LogicCoreEventDefs
{	
	/// <summary>
	/// Application pause and resume take 2400 and 2401, kept separate from the game pause and
	/// resume IDs below.
	/// </summary>
	public const uint APPLICATION_PAUSE = 2400;
	public const uint APPLICATION_RESUME = 2401;

	// Awake函数开始
	public const uint APPLICATION_AWAKE_START = 2402;
	// Awake函数结束
	public const uint APPLICATION_AWAKE_END = 2403;

    /// <summary>
    /// Game-level pause and resume have their own IDs, 2404 and 2405, distinct from the application
    /// events at 2400 and 2401.
    /// </summary>
    public const uint Game_Pause_Event = 2404;
    public const uint Game_Resume_Event = 2405;

}
/// <summary>
/// App-manager event IDs start at 2500.
/// </summary>
public class AppMgrEventDefs
{
	// Quit game now
	public const uint QUIT_GAME_NOW = 2500;
}
