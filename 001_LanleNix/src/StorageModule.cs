/*
 * Keeps the client's copy of the role's storage and answers inventory questions for the rest of
 * the game. RefreshRoleEnterData clears everything and rebuilds it from the enter data while
 * loaded is false, then reads the carried skill items back from PlayerPrefs and sets loaded. After
 * that, the per-kind refresh methods merge server messages, and only then can they mark entries
 * new or raise onWeaponAdded. Weapons, mercenaries and vehicles are keyed by instance id, while
 * bag stacks are keyed by resource id. Play list entry 0 is the main role and mercenary slot n is
 * entry n+1, the mapping every slot method relies on. The remaining methods sort, rank by quality
 * colour, test capacity and time the challenge skip against server time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// The player's storage: main roles, mercenaries (lansquenets), weapons, vehicles, skins and the
/// stacked items (consumables, fragments, materials, gifts), the play list that says who fights
/// with which weapons, the skill items carried into each kind of level, and the challenge skip.
/// Filled from the role's enter data and kept up to date by the role messages.
/// </summary>
public class StorageModule
{
    /// <summary>
    /// FGameRoot.Instance is dereferenced on every access; the module holds no static copy of
    /// itself.
    /// </summary>
    public static StorageModule Instance
    {
        get { return FGameRoot.Instance.storageModule; }
    }

    /// <summary>Item main types of ResItemInfo.iType.</summary>
    public const int ITEM_TYPE_WEAPON = 1;
    public const int ITEM_TYPE_LANSQUENET = 2;
    public const int ITEM_TYPE_CONSUME = 3;
    public const int ITEM_TYPE_FRAGILE = 4;
    public const int ITEM_TYPE_MATERIAL = 5;
    /// <summary>
    /// Gift is 11, not 6; StorageTypeOfItem maps each of these to its ENM_STORAGE_TYPE, and type 3
    /// or any unlisted number to consumables.
    /// </summary>
    public const int ITEM_TYPE_GIFT = 11;

    /// <summary>Skill item slots carried into a level.</summary>
    public const int CARRIED_SKILL_ITEM_COUNT = 3;

    /// <summary>Quality steps of one colour: quality 1..5 is colour 0, 6..10 colour 1, ...</summary>
    public const int mQualityLvlMaxCount = 5;

    public static string[] mItemSubTypeIcon = new string[] { "T_Icon_Type_All", "T_Icon_Type_Rifle", "T_Icon_Type_Sniper", "T_Icon_Type_Shotgun", "T_Icon_Type_MachineGun", "T_Icon_Type_Rocket", "T_Icon_Type_Pistol" };
    /// <summary>Pop-up message ids of the weapon and mercenary sub type names (index 0: all).</summary>
    public static int[] mItemWeaponTypeStr = new int[] { 700601, 700602, 700603, 700604, 700605, 700606, 700607 };
    /// <summary>
    /// Same layout as mItemWeaponTypeStr, for mercenaries; GetTypeNameByType indexes both by sub
    /// type and falls back to index 0 outside 0..6.
    /// </summary>
    public static int[] mItemLansqTypeStr = new int[] { 700611, 700612, 700613, 700614, 700615, 700616, 700617 };
    public static int[] mRawPartsTypeStr = new int[] { 700621, 700622, 700623, 700624 };
    /// <summary>The raw fragments that exchange for weapons, by colour.</summary>
    public static int[] mRawPurpleResID = new int[] { 3301, 3302, 3303, 3304 };
    /// <summary>
    /// CheckIsComposedWeapon tests the blue set as the common composition and the purple set as the
    /// advanced one; one ready fragment in a set is enough.
    /// </summary>
    public static int[] mRawBlueResID = new int[] { 3201, 3202, 3203, 3204 };

    /// <summary>
    /// These image arrays, qualityColor and qualityColorDesc all have six entries, one per colour
    /// index 0..5; ColorIndex clamps every lookup into that range.
    /// </summary>
    private static string[] qualityBgImg = new string[] { "T_Quality_Bg_White", "T_Quality_Bg_Green", "T_Quality_Bg_Blue", "T_Quality_Bg_Purple", "T_Quality_Bg_Orange", "T_Quality_Bg_Red" };
    private static string[] qualityLineImg = new string[] { "T_Quality_Line_White", "T_Quality_Line_Green", "T_Quality_Line_Blue", "T_Quality_Line_Purple", "T_Quality_Line_Orange", "T_Quality_Line_Red" };
    private static string[] qualityAngleImg = new string[] { "T_Quality_Angle_White", "T_Quality_Angle_Green", "T_Quality_Angle_Blue", "T_Quality_Angle_Purple", "T_Quality_Angle_Orange", "T_Quality_Angle_Red" };
    private static string[] qualityFlagImg = new string[] { "T_Quality_Star_White", "T_Quality_Star_Green", "T_Quality_Star_Blue", "T_Quality_Star_Purple", "T_Quality_Star_Orange", "T_Quality_Star_Red" };
    private static Color[] qualityColor = new Color[] { new Color(1f, 1f, 1f), new Color(0.31f, 0.86f, 0.27f), new Color(0.2f, 0.6f, 1f), new Color(0.8f, 0.33f, 1f), new Color(1f, 0.6f, 0.1f), new Color(1f, 0.2f, 0.2f) };
    /// <summary>Pop-up message ids of the colour names.</summary>
    private static int[] qualityColorDesc = new int[] { 700631, 700632, 700633, 700634, 700635, 700636 };

    /// <summary>
    /// Result of CheckIsComposedWeapon: which of the two raw fragment sets, common blue or advanced
    /// purple, has a fragment ready to compose.
    /// </summary>
    public enum FragileComposed
    {
        Composed_Null,
        Common_Composed,
        Advance_Composed,
        Composed_All,
    }

    /// <summary>
    /// Play list: entry 0 is the main role, the next entries are the mercenary slots the server
    /// has opened (a 0 role id is an empty slot).
    /// </summary>
    public List<PlayListDetail> playerWeaponTaken = new List<PlayListDetail>();
    public int MAX_TOKEN_SOLDIER_COUNT = 3;

    /// <summary>
    /// mainRoles keeps the team members in enter-data order. The next three stores are keyed by
    /// instance id (gID), while propItems is keyed by resource id and holds one stack per item.
    /// </summary>
    private List<FMainRoleProp> mainRoles = new List<FMainRoleProp>();
    private Dictionary<int, FLansquenetProp> lansquenets = new Dictionary<int, FLansquenetProp>();
    private Dictionary<int, FWeaponProp> weapons = new Dictionary<int, FWeaponProp>();
    private Dictionary<int, FVehicleProp> vehicles = new Dictionary<int, FVehicleProp>();
    private Dictionary<int, FBaseProp> propItems = new Dictionary<int, FBaseProp>();

    /// <summary>
    /// Every skin the role owns, with its state. After an update carrying SKIN_STATE_ON, that skin
    /// is the only one on, as HandleAvatarRspOperation demotes the others first.
    /// </summary>
    private List<SkinOne> playerAvatarInfo = new List<SkinOne>();
    private List<WeaponSkinInfo> weaponAvatarInfoList = new List<WeaponSkinInfo>();
    /// <summary>
    /// The worn skin's id, captured when a wear request is sent, or 0 if none was worn. Only
    /// HandleAvatarReqOperation writes it, and Clear does not reset it.
    /// </summary>
    private int preEquipAvatarID = 0;

    /// <summary>
    /// Per level type, a list of exactly CARRIED_SKILL_ITEM_COUNT resource ids with 0 for an empty
    /// slot; Carried creates lists on demand and every edit here keeps the slot count.
    /// </summary>
    private Dictionary<ELevelType, List<int>> carriedSkillItems = new Dictionary<ELevelType, List<int>>();

    /// <summary>
    /// New and recommended marks hold instance ids for weapons and mercenaries but resource ids for
    /// materials; the delete methods drop the matching marks along with the entry.
    /// </summary>
    private HashSet<int> newWeapons = new HashSet<int>();
    private HashSet<int> newLansquenets = new HashSet<int>();
    private HashSet<int> newMaterials = new HashSet<int>();
    private HashSet<int> recommendWeapons = new HashSet<int>();
    private HashSet<int> recommendLansquenets = new HashSet<int>();
    /// <summary>
    /// False after Clear and while RefreshRoleEnterData rebuilds storage. While false, refreshes
    /// mark nothing new and fire no onWeaponAdded, and InitCarriedSkilItem keeps saved items
    /// without checking holdings.
    /// </summary>
    private bool loaded = false;
    /// <summary>
    /// Weapon and mercenary counts recorded by SetLotteryBeginCount; IsFullLotteryByAddCount
    /// measures against the larger of these and the current count.
    /// </summary>
    private int lotteryBeginWeaponCount = 0;
    private int lotteryBeginLansquenetCount = 0;

    /// <summary>
    /// The time-limited challenge skip: its resource id and its expiry in server seconds. Clear
    /// leaves these as they are; RefreshChlgJumpDate replaces them.
    /// </summary>
    private int chlgSkipResId = 0;
    private int chlgSkipExpireDate = 0;
    private bool isChlgCarriedJumpLevel = false;
    public bool IsChlgJumpTimesCarried = false;

    /// <summary>Told of each weapon that comes into storage after the role's data has loaded.</summary>
    public Action<FWeaponProp> onWeaponAdded;

    /// <summary>
    /// Both properties hand out the same live list, not a copy, so changes made through one show
    /// through the other.
    /// </summary>
    public List<SkinOne> PlayerAvatorInfo { get { return playerAvatarInfo; } }
    public List<SkinOne> PlayerAvatarAllInfo { get { return playerAvatarInfo; } }
    public List<WeaponSkinInfo> WeaponAvatarInfoList { get { return weaponAvatarInfoList; } }
    public bool IsChlgCarriedJumpLevel { get { return isChlgCarriedJumpLevel; } }

    /// <summary>
    /// Clear empties the play list and team, so the carried items reloaded next are read under the
    /// key of main role 0 and are not checked against holdings.
    /// </summary>
    public void InstanceInit()
    {
        Clear();
        InitCarriedSkilItem();
    }

    /// <summary>
    /// Empties the stores and marks and lowers loaded. The carried skill items, the skin captured
    /// for a wear request and the challenge skip fields are left untouched.
    /// </summary>
    private void Clear()
    {
        playerWeaponTaken.Clear();
        mainRoles.Clear();
        lansquenets.Clear();
        weapons.Clear();
        vehicles.Clear();
        propItems.Clear();
        playerAvatarInfo.Clear();
        weaponAvatarInfoList.Clear();
        newWeapons.Clear();
        newLansquenets.Clear();
        newMaterials.Clear();
        recommendWeapons.Clear();
        recommendLansquenets.Clear();
        loaded = false;
    }

    #region enter data and role messages

    /// <summary>
    /// Clears first, so a null data leaves storage empty with loaded false. The refreshes below run
    /// while loaded is false, so nothing in the enter data is marked new or reported to
    /// onWeaponAdded.
    /// </summary>
    public void RefreshRoleEnterData(CSRoleEnterData data)
    {
        Clear();
        if (data == null)
        {
            return;
        }
        RefrehsMainRole(data.iTeamMemberCount, data.astTeamMember);
        // markNew is false here, and with loaded false it would make no difference, since new
        // marks also need loaded.
        RefrehsLansquenet(data.iLansquenetCount, data.astLansquenets, false);
        RefrehsWeapon(data.iWeaponCount, data.astWeapons, false);
        RefreshVehicle(data.iVehicleCount, data.astVehicles);
        if (data.stBagInfo != null)
        {
            RefrehsPropItem(data.stBagInfo.iPropNum, data.stBagInfo.astPropItems);
        }
        RefrehsPlayerWeaponTaken(data.iPlayListCount, data.astPlayList);
        // isUpdate false: the weapon skin list is replaced, not merged.
        RefreshWeaponAvatarInfo(data.iWeaponSkinNum, data.astWeaponSkinList, false);
        // Without stSkipChlg the previous skip fields stay, since Clear does not reset them.
        if (data.stSkipChlg != null)
        {
            RefreshChlgJumpDate(data.stSkipChlg.iSkipChlgResId, data.stSkipChlg.iExpireDate);
        }
        // Runs after the play list is refreshed, so the PlayerPrefs key uses the real main role
        // id. It also runs before loaded is set, so saved items are taken without checking counts.
        InitCarriedSkilItem();
        loaded = true;
    }

    /// <summary>
    /// Rebuilds the team from scratch. The loop stops at the smaller of count and the array length,
    /// and a null array leaves mainRoles empty.
    /// </summary>
    public void RefrehsMainRole(int count, TeamMemberDetail[] details)
    {
        mainRoles.Clear();
        for (int i = 0; details != null && i < count && i < details.Length; i++)
        {
            FMainRoleProp prop = new FMainRoleProp();
            prop.SetMainRoleInfo(details[i]);
            mainRoles.Add(prop);
        }
    }

    /// <summary>
    /// Replaces or adds the mercenaries sent; markNew marks the ones not held before as new.
    /// </summary>
    public void RefrehsLansquenet(int count, LansquenetDetail[] details, bool markNew)
    {
        // Mercenaries not in the message are kept, and each one sent replaces its entry with a
        // fresh FLansquenetProp.
        for (int i = 0; details != null && i < count && i < details.Length; i++)
        {
            if (details[i] == null)
            {
                continue;
            }
            // New marks need markNew, loaded and an id not yet held, so a refresh of a known
            // mercenary never marks it.
            if (markNew && loaded && !lansquenets.ContainsKey(details[i].iId))
            {
                newLansquenets.Add(details[i].iId);
            }
            FLansquenetProp prop = new FLansquenetProp();
            prop.SetLansquenetInfo(details[i]);
            // Each mercenary entry is one piece; GetItemCount counts mercenaries by entries, not
            // by this field.
            prop.count = 1;
            lansquenets[details[i].iId] = prop;
        }
    }

    public void RefrehsWeapon(int count, WeaponDetail[] details, bool markNew)
    {
        for (int i = 0; details != null && i < count && i < details.Length; i++)
        {
            if (details[i] == null)
            {
                continue;
            }
            // added is worked out before the entry is written, and it is true only after loading
            // and for an id not yet stored.
            bool added = loaded && !weapons.ContainsKey(details[i].iId);
            if (markNew && added)
            {
                newWeapons.Add(details[i].iId);
            }
            FWeaponProp prop = new FWeaponProp();
            prop.SetWeaponInfo(details[i]);
            weapons[details[i].iId] = prop;
            // onWeaponAdded fires for each new weapon even when markNew is false; refreshing a
            // weapon already held does not raise it.
            if (added && onWeaponAdded != null)
            {
                onWeaponAdded(prop);
            }
        }
    }

    private void RefreshVehicle(int count, VehicleDetail[] details)
    {
        for (int i = 0; details != null && i < count && i < details.Length; i++)
        {
            if (details[i] == null)
            {
                continue;
            }
            FVehicleProp prop = new FVehicleProp();
            prop.SetVehicleInfo(details[i]);
            prop.count = 1;
            vehicles[details[i].iId] = prop;
            // vehicleGID is set for each vehicle in turn, so FVehicleManager keeps the last
            // non-null one sent.
            FVehicleManager.Instance.vehicleGID = details[i].iId;
        }
    }

    /// <summary>The stacked items as the server counts them; a count of 0 removes the item.</summary>
    public void RefrehsPropItem(int count, PropItem[] items)
    {
        // Items not in the message keep their counts; only the stacks sent are set, through
        // SetPropItemCount.
        for (int i = 0; items != null && i < count && i < items.Length; i++)
        {
            if (items[i] == null)
            {
                continue;
            }
            SetPropItemCount(items[i].wResID, items[i].wNum);
        }
    }

    public void RefrehsPlayerWeaponTaken(int count, PlayListDetail[] list)
    {
        // Replaces the play list and drops null entries, so slot positions come from the entries
        // that remain.
        playerWeaponTaken.Clear();
        for (int i = 0; list != null && i < count && i < list.Length; i++)
        {
            if (list[i] != null)
            {
                playerWeaponTaken.Add(list[i]);
            }
        }
    }

    public void RefreshWeaponAvatarInfo(int count, WeaponSkinInfo[] list, bool isUpdate)
    {
        // isUpdate false starts a new list; true keeps the old entries and overwrites those with
        // the same iId.
        if (!isUpdate)
        {
            weaponAvatarInfoList.Clear();
        }
        for (int i = 0; list != null && i < count && i < list.Length; i++)
        {
            if (list[i] == null)
            {
                continue;
            }
            // Matches by iId, so when an id appears twice in one message, the later entry is the
            // one left in place.
            int old = weaponAvatarInfoList.FindIndex(delegate(WeaponSkinInfo s) { return s.iId == list[i].iId; });
            if (old >= 0)
            {
                weaponAvatarInfoList[old] = list[i];
            }
            else
            {
                weaponAvatarInfoList.Add(list[i]);
            }
        }
    }

    /// <summary>Sends a skin request; the answer comes back to HandleAvatarRspOperation.</summary>
    public void HandleAvatarReqOperation(int avatarID, SkinOpType op)
    {
        // Only a wear request records the skin worn beforehand; other operations leave
        // preEquipAvatarID as it was.
        if (op == SkinOpType.TYPE_WEAR)
        {
            SkinOne current = GetEquipAvatarInfo();
            preEquipAvatarID = (current == null) ? 0 : current.iAvatarID;
        }
        CSSkinReq req = new CSSkinReq();
        // The operation and skin id go out as they are. Nothing here changes local skin state,
        // which waits for the answer.
        req.chOp = (sbyte)op;
        req.iDataReq = avatarID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_SKIN_REQ, req);
    }

    /// <summary>
    /// A skin answer carries either every skin the role owns or the one skin that changed.
    /// </summary>
    public void HandleAvatarRspOperation(CSSkinRes res)
    {
        // A failed or empty answer changes nothing.
        if (res == null || res.iRetCode != 0 || res.stDataRes == null)
        {
            return;
        }
        SkinAllInfo all = res.stDataRes.stAllInfo;
        // A full list needs a positive chSkinCount; an all-info block with count 0 falls through
        // to the single update.
        if (all != null && all.astSkinOnes != null && all.chSkinCount > 0)
        {
            playerAvatarInfo.Clear();
            for (int i = 0; i < all.chSkinCount && i < all.astSkinOnes.Length; i++)
            {
                playerAvatarInfo.Add(all.astSkinOnes[i]);
            }
            return;
        }
        SkinOne update = res.stDataRes.stUpdate;
        if (update == null)
        {
            return;
        }
        // Worn skins drop to SKIN_STATE_HAVE_BUY before the update is stored, so the updated skin
        // ends up the only one on; its own old entry is demoted and then replaced.
        if (update.chState == (sbyte)SKIN_STATE_TYPE.SKIN_STATE_ON)
        {
            // Only one skin is worn at a time.
            for (int i = 0; i < playerAvatarInfo.Count; i++)
            {
                if (playerAvatarInfo[i].chState == (sbyte)SKIN_STATE_TYPE.SKIN_STATE_ON)
                {
                    playerAvatarInfo[i].chState = (sbyte)SKIN_STATE_TYPE.SKIN_STATE_HAVE_BUY;
                }
            }
        }
        // An existing entry for the skin is replaced by the update object, and an unknown skin is
        // appended.
        int index = playerAvatarInfo.FindIndex(delegate(SkinOne s) { return s.iAvatarID == update.iAvatarID; });
        if (index >= 0)
        {
            playerAvatarInfo[index] = update;
        }
        else
        {
            playerAvatarInfo.Add(update);
        }
    }

    #endregion

    #region roles and play list

    /// <summary>The main role's id: the role of the first play list entry, else the first team member.</summary>
    public int GetMainRoleGID()
    {
        // Example: a play list starting with role 7 gives 7. An empty play list or a 0 role id in
        // entry 0 falls back to the first team member, and no team gives 0.
        if (playerWeaponTaken.Count > 0 && playerWeaponTaken[0].iRoleID != 0)
        {
            return playerWeaponTaken[0].iRoleID;
        }
        if (mainRoles.Count > 0)
        {
            return mainRoles[0].gID;
        }
        return 0;
    }

    public bool IsMainRole(int gid)
    {
        // Checks the team list only, not the play list.
        return mainRoles.Exists(delegate(FMainRoleProp p) { return p.gID == gid; });
    }

    public FMainRoleProp GetMainRoleInfo(int gid)
    {
        return mainRoles.Find(delegate(FMainRoleProp p) { return p.gID == gid; });
    }

    public FMainRoleProp GetNowMainRoleInfo()
    {
        return GetMainRoleInfo(GetMainRoleGID());
    }

    public PlayListDetail GetPlayerWeaponTakenInfo(int roleGID)
    {
        return playerWeaponTaken.Find(delegate(PlayListDetail p) { return p.iRoleID == roleGID; });
    }

    /// <summary>
    /// A new PlayListDetail holding just the role and both hand ids, so edits to it leave the play
    /// list alone; null when the role has no entry.
    /// </summary>
    public PlayListDetail GetPlayerWeaponTakenInfoCopy(int roleGID)
    {
        PlayListDetail src = GetPlayerWeaponTakenInfo(roleGID);
        if (src == null)
        {
            return null;
        }
        PlayListDetail copy = new PlayListDetail();
        copy.iRoleID = src.iRoleID;
        copy.iMainHandID = src.iMainHandID;
        copy.iOffHandID = src.iOffHandID;
        return copy;
    }

    /// <summary>
    /// Raw play list index: 0 is the main role's entry and mercenary slot n is index n+1.
    /// </summary>
    public PlayListDetail GetPlayerWeaponTakenInfoByIndex(int index)
    {
        if (index < 0 || index >= playerWeaponTaken.Count)
        {
            return null;
        }
        return playerWeaponTaken[index];
    }

    /// <summary>
    /// Returns the raw play list index, or -1 when absent; 0 is the entry the main role occupies.
    /// </summary>
    public int GetSlotIndexByRoleGID(int roleGID)
    {
        return playerWeaponTaken.FindIndex(delegate(PlayListDetail p) { return p.iRoleID == roleGID; });
    }

    /// <summary>
    /// The main hand of the main role's entry; 0 when that role has no entry.
    /// </summary>
    public int GetMainHandWeaponId()
    {
        PlayListDetail main = GetPlayerWeaponTakenInfo(GetMainRoleGID());
        return (main == null) ? 0 : main.iMainHandID;
    }

    /// <summary>The mercenaries of the play list's slots, in slot order (0 for an empty slot).</summary>
    public List<int> GetLansquenetTaken()
    {
        List<int> list = new List<int>();
        // Starts at 1 to skip the main role. Example: play list [main, 0, 55] gives [0, 55].
        for (int i = 1; i < playerWeaponTaken.Count; i++)
        {
            list.Add(playerWeaponTaken[i].iRoleID);
        }
        return list;
    }

    /// <summary>The mercenary in a slot; -1 for a slot the server has not opened.</summary>
    public int GetActiveLanquenetGIdByIndex(int index)
    {
        // The slot index counts mercenary slots from zero: slot 0 is play list entry 1. With three
        // entries, slots 0 and 1 exist and slot 2 returns -1; an open empty slot returns 0, not
        // -1.
        if (index < 0 || index + 1 >= playerWeaponTaken.Count)
        {
            return -1;
        }
        return playerWeaponTaken[index + 1].iRoleID;
    }

    public LansquenetDetail GetFirstLansquenetTaken()
    {
        for (int i = 1; i < playerWeaponTaken.Count; i++)
        {
            // Skips empty slots and role ids missing from storage, returning the first held
            // mercenary in slot order.
            FLansquenetProp prop = GetLansqueneInfo(playerWeaponTaken[i].iRoleID);
            if (prop != null)
            {
                return prop.lansquenetDetail;
            }
        }
        return null;
    }

    public bool IsEquipLanquenet(int gid)
    {
        // 0 is rejected first, since empty slots hold 0 and would match it.
        return gid != 0 && GetLansquenetTaken().Contains(gid);
    }

    public bool IsEquipWeapon(int weaponGID)
    {
        // Looks at both hands of every play list entry, the main role's included.
        return weaponGID != 0 && playerWeaponTaken.Exists(delegate(PlayListDetail p) { return p.iMainHandID == weaponGID || p.iOffHandID == weaponGID; });
    }

    /// <summary>Mercenary slot n (1..) is open once the server has added its play list entry.</summary>
    public bool IsUnlockLansquenetSlot(int index)
    {
        // The test runs on the raw play list index: with entries [main, m1, m2], indexes 0 to 2
        // pass and 3 fails.
        return index >= 0 && index < playerWeaponTaken.Count;
    }

    /// <summary>Puts a weapon in a role's main or off hand; a weapon another role holds swaps with it.</summary>
    public void OnPlayerSwitchWeapon(int roleGID, int weaponGID, bool isMain)
    {
        // Changes only the local play list; a role with no entry is ignored.
        PlayListDetail role = GetPlayerWeaponTakenInfo(roleGID);
        if (role == null)
        {
            return;
        }
        // old is the weapon being replaced in the chosen hand, and it moves to wherever weaponGID
        // came from.
        int old = isMain ? role.iMainHandID : role.iOffHandID;
        // Example: role A holds 10/11 and role B holds 12 in its main hand. Putting 12 in A's main
        // hand gives B 10, and A ends with 12/11.
        for (int i = 0; i < playerWeaponTaken.Count; i++)
        {
            PlayListDetail p = playerWeaponTaken[i];
            if (p == role)
            {
                continue;
            }
            if (p.iMainHandID == weaponGID)
            {
                p.iMainHandID = old;
            }
            if (p.iOffHandID == weaponGID)
            {
                p.iOffHandID = old;
            }
        }
        // Within the same role the hands swap: A holding 10/11 and putting 11 in its main hand
        // ends with 11/10.
        if (isMain)
        {
            if (role.iOffHandID == weaponGID)
            {
                role.iOffHandID = old;
            }
            role.iMainHandID = weaponGID;
        }
        else
        {
            if (role.iMainHandID == weaponGID)
            {
                role.iMainHandID = old;
            }
            role.iOffHandID = weaponGID;
        }
    }

    /// <summary>Puts a weapon in the main role's main (isMain) or off hand.</summary>
    public void EquipWeapon(int weaponGID, bool isMain)
    {
        OnPlayerSwitchWeapon(GetMainRoleGID(), weaponGID, isMain);
    }

    /// <summary>Puts a mercenary into a slot (its position in GetLansquenetTaken).</summary>
    public void LansquenetGoBattle(int lansquenetGID, int index)
    {
        // Refuses a slot the server has not opened; an open empty slot, holding 0, passes.
        if (GetActiveLanquenetGIdByIndex(index) < 0)
        {
            return;
        }
        // Example: slots [A, B], i.e. play list [main, A, B]. Sending B to slot 0 finds it at
        // index 2, writes A there, then writes B at index 1, giving [B, A]. An old index of 0 (the
        // main role's entry) or -1 skips the swap.
        int old = GetSlotIndexByRoleGID(lansquenetGID);
        if (old > 0)
        {
            playerWeaponTaken[old].iRoleID = playerWeaponTaken[index + 1].iRoleID;
        }
        playerWeaponTaken[index + 1].iRoleID = lansquenetGID;
    }

    public void LansquenetLeaveBattle(int index)
    {
        if (GetActiveLanquenetGIdByIndex(index) < 0)
        {
            return;
        }
        // The entry stays in the play list, so the slot remains open with 0 in it.
        playerWeaponTaken[index + 1].iRoleID = 0;
    }

    #endregion

    #region mercenaries, weapons, vehicles

    public List<int> GetOwnLansquenetList()
    {
        // A copy of the keys, so callers may sort or change it without touching storage.
        return new List<int>(lansquenets.Keys);
    }

    public FLansquenetProp GetLansqueneInfo(int gid)
    {
        FLansquenetProp prop;
        // TryGetValue leaves prop null for an unknown id, so callers get null.
        lansquenets.TryGetValue(gid, out prop);
        return prop;
    }

    public void DeleteLansqueneInfo(int gid)
    {
        // Also drops the id's new and recommended marks along with the entry.
        lansquenets.Remove(gid);
        newLansquenets.Remove(gid);
        recommendLansquenets.Remove(gid);
    }

    /// <summary>Takes a mercenary out of storage and out of any slot it held.</summary>
    public void RemoveLansquenet(int gid)
    {
        DeleteLansqueneInfo(gid);
        // Clears every mercenary slot holding the id but keeps the entries, so the slots stay
        // open.
        for (int i = 1; i < playerWeaponTaken.Count; i++)
        {
            if (playerWeaponTaken[i].iRoleID == gid)
            {
                playerWeaponTaken[i].iRoleID = 0;
            }
        }
    }

    public List<int> GetOwnWeaponList()
    {
        return new List<int>(weapons.Keys);
    }

    public FWeaponProp GetWeaponInfo(int gid)
    {
        FWeaponProp prop;
        weapons.TryGetValue(gid, out prop);
        return prop;
    }

    public void ModifyWeaponInfo(FWeaponProp weapon)
    {
        if (weapon != null)
        {
            // Stored under the object's own gID and added if absent; no new mark or onWeaponAdded
            // event is raised here.
            weapons[weapon.gID] = weapon;
        }
    }

    public void DeleteWeaponInfo(int gid)
    {
        weapons.Remove(gid);
        newWeapons.Remove(gid);
        recommendWeapons.Remove(gid);
    }

    public FVehicleProp GetVehicleInfo(int gid)
    {
        FVehicleProp prop;
        vehicles.TryGetValue(gid, out prop);
        return prop;
    }

    /// <summary>Removes whatever storage entry has this instance id (weapon, mercenary or vehicle).</summary>
    public void DeleteItemByGID(int gid)
    {
        // Weapons are checked first, then mercenaries. An id in neither is removed from vehicles,
        // which does nothing if it is absent there too.
        if (weapons.ContainsKey(gid))
        {
            DeleteWeaponInfo(gid);
        }
        else if (lansquenets.ContainsKey(gid))
        {
            RemoveLansquenet(gid);
        }
        else
        {
            vehicles.Remove(gid);
        }
    }

    public ResItemInfo GetLocalLansItemDescByGID(int gid)
    {
        FLansquenetProp prop = GetLansqueneInfo(gid);
        return (prop == null) ? null : GetLocalItemDescByResID(prop.resID);
    }

    private int WeaponQuality(int gid)
    {
        FWeaponProp prop = GetWeaponInfo(gid);
        // Missing weapons and missing details count as quality 0, and as level 0 below, so they
        // sort lowest.
        return (prop == null || prop.weaponDetail == null) ? 0 : prop.weaponDetail.bQuality;
    }

    private int WeaponLevel(int gid)
    {
        FWeaponProp prop = GetWeaponInfo(gid);
        return (prop == null || prop.weaponDetail == null) ? 0 : prop.weaponDetail.nLevel;
    }

    /// <summary>Compares two weapons by quality (then level, then id); above 0 when the first is better.</summary>
    public int CompareWeaponByQuality(int gidA, int gidB)
    {
        // Example: A is quality 7 level 3 and B is quality 7 level 5. The qualities tie and level
        // gives -1, so A ranks below B. The gid step keeps even equal weapons in a fixed order.
        int ret = WeaponQuality(gidA).CompareTo(WeaponQuality(gidB));
        if (ret == 0)
        {
            ret = WeaponLevel(gidA).CompareTo(WeaponLevel(gidB));
        }
        if (ret == 0)
        {
            ret = gidA.CompareTo(gidB);
        }
        return ret;
    }

    /// <summary>Compares the colours (quality tiers) of two weapons.</summary>
    public int CompareWeaponByParentQuality(int gidA, int gidB)
    {
        // Compares colour indexes, so quality 6 and quality 10, both colour 1, compare equal.
        return GetColorIndexByQuality(WeaponQuality(gidA)).CompareTo(GetColorIndexByQuality(WeaponQuality(gidB)));
    }

    public void SortWeaponListByDesc(List<int> list)
    {
        // The arguments are swapped to reverse the order, putting the best weapon first.
        list.Sort(delegate(int a, int b) { return CompareWeaponByQuality(b, a); });
    }

    public void SortWeaponListByAsc(List<int> list)
    {
        // Weakest first.
        list.Sort(CompareWeaponByQuality);
    }

    private int CompareLansquenet(int gidA, int gidB)
    {
        FLansquenetProp a = GetLansqueneInfo(gidA);
        FLansquenetProp b = GetLansqueneInfo(gidB);
        // Quality comes from lansquenetDetail.bQuality and level from RealLevel. A missing
        // mercenary is 0 on both, so an empty slot's id 0 ranks below any held one with quality or
        // level above 0.
        int qa = (a == null || a.lansquenetDetail == null) ? 0 : a.lansquenetDetail.bQuality;
        int qb = (b == null || b.lansquenetDetail == null) ? 0 : b.lansquenetDetail.bQuality;
        int ret = qa.CompareTo(qb);
        if (ret == 0)
        {
            ret = ((a == null) ? 0 : a.RealLevel).CompareTo((b == null) ? 0 : b.RealLevel);
        }
        if (ret == 0)
        {
            ret = gidA.CompareTo(gidB);
        }
        return ret;
    }

    public void SortLansListByDesc(List<int> list)
    {
        list.Sort(delegate(int a, int b) { return CompareLansquenet(b, a); });
    }

    public void SortLansListByAsc(List<int> list)
    {
        list.Sort(CompareLansquenet);
    }

    #endregion

    #region stacked items

    private static ENM_STORAGE_TYPE StorageTypeOfItem(ResItemInfo res)
    {
        // Without a table record the item is treated as a consumable.
        if (res == null)
        {
            return ENM_STORAGE_TYPE.STORAGE_TYPE_CONSUME;
        }
        switch (res.iType)
        {
            case ITEM_TYPE_WEAPON:
                return ENM_STORAGE_TYPE.STORAGE_TYPE_WEAPON;
            case ITEM_TYPE_LANSQUENET:
                return ENM_STORAGE_TYPE.STORAGE_TYPE_LANSQUENET;
            case ITEM_TYPE_FRAGILE:
                return ENM_STORAGE_TYPE.STORAGE_TYPE_FRAGILE;
            case ITEM_TYPE_MATERIAL:
                return ENM_STORAGE_TYPE.STORAGE_TYPE_MATERIAL;
            case ITEM_TYPE_GIFT:
                return ENM_STORAGE_TYPE.STORAGE_TYPE_GIFT;
            // ITEM_TYPE_CONSUME and any type not listed above both end here.
            default:
                return ENM_STORAGE_TYPE.STORAGE_TYPE_CONSUME;
        }
    }

    private void SetPropItemCount(int resID, int count)
    {
        // A zero or negative count removes the stack outright; no stack of 0 is ever kept.
        if (count <= 0)
        {
            propItems.Remove(resID);
            return;
        }
        FBaseProp prop;
        if (!propItems.TryGetValue(resID, out prop))
        {
            // The concrete prop class is picked once, on first sight of the id, from the item
            // table; weapon and mercenary types and unknown ids get FConsumeProp.
            switch (StorageTypeOfItem(GetLocalItemDescByResID(resID)))
            {
                case ENM_STORAGE_TYPE.STORAGE_TYPE_FRAGILE:
                    prop = new FFragileProp();
                    break;
                case ENM_STORAGE_TYPE.STORAGE_TYPE_MATERIAL:
                    prop = new FMaterialProp();
                    // Only materials are marked new, and only after loading, so the materials in
                    // the enter data are never marked.
                    if (loaded)
                    {
                        newMaterials.Add(resID);
                    }
                    break;
                case ENM_STORAGE_TYPE.STORAGE_TYPE_GIFT:
                    prop = new FGiftProp();
                    break;
                default:
                    prop = new FConsumeProp();
                    break;
            }
            prop.resID = resID;
            propItems[resID] = prop;
        }
        // Existing and new stacks both take the server count, capped at MAX_ITEM_PILE_NUM.
        prop.count = Math.Min(count, protocolMacros.MAX_ITEM_PILE_NUM);
    }

    /// <summary>How many of an item the role holds: stacked items by count, weapons and mercenaries by pieces.</summary>
    public int GetItemCount(int resID)
    {
        FBaseProp prop;
        // A bag stack wins: its count is returned, and weapons and mercenaries are not counted for
        // that id.
        if (propItems.TryGetValue(resID, out prop))
        {
            return prop.count;
        }
        int count = 0;
        // Otherwise each weapon and mercenary whose resource id matches counts as one, so two
        // copies of the same weapon give 2.
        foreach (FWeaponProp weapon in weapons.Values)
        {
            if (weapon.weaponDetail != null && weapon.weaponDetail.iResId == resID)
            {
                count++;
            }
        }
        foreach (FLansquenetProp lans in lansquenets.Values)
        {
            if (lans.resID == resID)
            {
                count++;
            }
        }
        return count;
    }

    public void AddPropItem(int resID, int num)
    {
        // num may be negative. A total of 0 or less removes the stack, and the total is capped as
        // in SetPropItemCount.
        SetPropItemCount(resID, GetPropCount(resID) + num);
    }

    private int GetPropCount(int resID)
    {
        FBaseProp prop;
        return propItems.TryGetValue(resID, out prop) ? prop.count : 0;
    }

    public void DeleteProp(FBaseProp prop)
    {
        if (prop == null)
        {
            return;
        }
        // Weapons, mercenaries and vehicles go by instance id through DeleteItemByGID; anything
        // else goes by resource id from the bag.
        if (prop.type == ENM_STORAGE_TYPE.STORAGE_TYPE_WEAPON || prop.type == ENM_STORAGE_TYPE.STORAGE_TYPE_LANSQUENET || prop.type == ENM_STORAGE_TYPE.STORAGE_TYPE_VEHICLE)
        {
            DeleteItemByGID(prop.gID);
        }
        else
        {
            propItems.Remove(prop.resID);
        }
    }

    private T GetProp<T>(int resID) where T : FBaseProp
    {
        FBaseProp prop;
        propItems.TryGetValue(resID, out prop);
        // The as cast returns null when the stack is of another class, e.g. GetMaterialInfo on a
        // consumable id.
        return prop as T;
    }

    public FConsumeProp GetConsumeInfo(int resID)
    {
        return GetProp<FConsumeProp>(resID);
    }

    public FMaterialProp GetMaterialInfo(int resID)
    {
        return GetProp<FMaterialProp>(resID);
    }

    public FFragileProp GetFragileInfo(int resID)
    {
        return GetProp<FFragileProp>(resID);
    }

    public FBaseProp GetBaseItem(int resID)
    {
        return GetProp<FBaseProp>(resID);
    }

    public FBaseProp GetBasePropInfoByResID(int resID)
    {
        return GetProp<FBaseProp>(resID);
    }

    public void ModifyConsumeInfo(FConsumeProp prop)
    {
        ModifyProp(prop);
    }

    public void ModifyMaterialInfo(FMaterialProp prop)
    {
        ModifyProp(prop);
    }

    public void ModifyFragileInfo(FFragileProp prop)
    {
        ModifyProp(prop);
    }

    private void ModifyProp(FBaseProp prop)
    {
        if (prop == null)
        {
            return;
        }
        // Unlike SetPropItemCount, no pile cap is applied, and the object passed in replaces the
        // stored one under its resID.
        if (prop.count <= 0)
        {
            propItems.Remove(prop.resID);
        }
        else
        {
            propItems[prop.resID] = prop;
        }
    }

    private List<int> OwnList(ENM_STORAGE_TYPE type)
    {
        List<int> list = new List<int>();
        foreach (FBaseProp prop in propItems.Values)
        {
            if (prop.type == type)
            {
                list.Add(prop.resID);
            }
        }
        // Sorted by resource id, ascending.
        list.Sort();
        return list;
    }

    public List<int> GetOwnConsumeList()
    {
        List<int> list = OwnList(ENM_STORAGE_TYPE.STORAGE_TYPE_CONSUME);
        // Consumables come first, then gifts, and each block is sorted on its own rather than
        // merged.
        list.AddRange(OwnList(ENM_STORAGE_TYPE.STORAGE_TYPE_GIFT));
        return list;
    }

    public List<int> GetOwnMaterialList()
    {
        return OwnList(ENM_STORAGE_TYPE.STORAGE_TYPE_MATERIAL);
    }

    public List<int> GetOwnFragileList()
    {
        return OwnList(ENM_STORAGE_TYPE.STORAGE_TYPE_FRAGILE);
    }

    /// <summary>The held items of an item type and sub type.</summary>
    public List<FBaseProp> GetPropItemByType(int type, int subType)
    {
        List<FBaseProp> list = new List<FBaseProp>();
        foreach (FBaseProp prop in propItems.Values)
        {
            // Reads the item table for each stack, so items without a record are left out.
            ResItemInfo res = GetLocalItemDescByResID(prop.resID);
            if (res != null && res.iType == type && res.iSubType == subType)
            {
                list.Add(prop);
            }
        }
        return list;
    }

    /// <summary>Orders experience items from the smallest experience up, so the small ones go first.</summary>
    public int CompareExpValue(FBaseProp a, FBaseProp b)
    {
        ResItemInfo ra = GetLocalItemDescByResID(a.resID);
        ResItemInfo rb = GetLocalItemDescByResID(b.resID);
        // Ascending experience, with missing records counted as 0; equal experience falls back to
        // resource id.
        int ret = ((ra == null) ? 0 : ra.iExp).CompareTo((rb == null) ? 0 : rb.iExp);
        return (ret != 0) ? ret : a.resID.CompareTo(b.resID);
    }

    private int CompareItemByColor(int resA, int resB)
    {
        ResItemInfo ra = GetLocalItemDescByResID(resA);
        ResItemInfo rb = GetLocalItemDescByResID(resB);
        // The arguments are reversed on colour, so higher colours come first. For colours 3 and 1,
        // 1.CompareTo(3) = -1 puts the colour 3 item first. Ties go by ascending resource id.
        int ret = ((rb == null) ? 0 : rb.iColor).CompareTo((ra == null) ? 0 : ra.iColor);
        return (ret != 0) ? ret : resA.CompareTo(resB);
    }

    public void SortPartsListByDesc(List<int> list)
    {
        list.Sort(CompareItemByColor);
    }

    public void SortMaterailListByDesc(List<int> list)
    {
        list.Sort(CompareItemByColor);
    }

    /// <summary>Items whose stack is fullest first.</summary>
    public void SortItemListByFullNum(List<int> list)
    {
        list.Sort(delegate(int a, int b)
        {
            // Descending count, read through GetPropCount, so ids not in the bag count 0; ties go
            // by ascending id.
            int ret = GetPropCount(b).CompareTo(GetPropCount(a));
            return (ret != 0) ? ret : a.CompareTo(b);
        });
    }

    /// <summary>The festival's chests and their keys are bag items: the bag's counts, which item notices keep.</summary>
    public int GetChestOrKeyNum(int resID)
    {
        // Reads the same bag stack as any other item, 0 when absent.
        return GetPropCount(resID);
    }

    public void RefreshChestOrKey(int resID, int count)
    {
        // Goes through SetPropItemCount, so a count of 0 removes the stack and larger counts are
        // capped.
        SetPropItemCount(resID, count);
    }

    /// <summary>A festival chest, or the key ResChestToKeyCfg names for one.</summary>
    public bool IsChestOrKey(int resID)
    {
        // The three chest ids are fixed on FFestivalManager; keys are found by scanning every
        // chestToKeyCfg record.
        if (resID == FFestivalManager.BRONZE_CHEST_RESID || resID == FFestivalManager.SILVER_CHEST_RESID || resID == FFestivalManager.GOLD_CHEST_RESID)
        {
            return true;
        }
        for (int i = 0; i < FTableMgr.Instance.chestToKeyCfg.Count; i++)
        {
            if (FTableMgr.Instance.chestToKeyCfg.GetRecord(i).iKeyId == resID)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsMaterial(int resID)
    {
        // Goes through the storage mapping, so only item type 5 matches.
        return StorageTypeOfItem(GetLocalItemDescByResID(resID)) == ENM_STORAGE_TYPE.STORAGE_TYPE_MATERIAL;
    }

    public bool IsConsume(int resID)
    {
        ResItemInfo res = GetLocalItemDescByResID(resID);
        // Checks for type 3 itself, so items of unlisted types, which StorageTypeOfItem files as
        // consumables, return false here.
        return res != null && res.iType == ITEM_TYPE_CONSUME;
    }

    /// <summary>Whether the fragments held make a weapon through exchange (enough of a fragment to compose).</summary>
    public bool CheckIsExChangeWeapon(int resID)
    {
        ResItemInfo res = GetLocalItemDescByResID(resID);
        // Needs a compose target, a positive need count and at least that many held: a need of 30
        // with 30 held is true, with 29 held false.
        return res != null && res.iComposeID != 0 && res.iNeedCount > 0 && GetPropCount(resID) >= res.iNeedCount;
    }

    /// <summary>Which raw fragment sets (blue: common, purple: advanced) can compose a weapon now.</summary>
    public FragileComposed CheckIsComposedWeapon()
    {
        bool common = CanCompose(mRawBlueResID);
        bool advance = CanCompose(mRawPurpleResID);
        if (common && advance)
        {
            return FragileComposed.Composed_All;
        }
        if (common)
        {
            return FragileComposed.Common_Composed;
        }
        if (advance)
        {
            return FragileComposed.Advance_Composed;
        }
        return FragileComposed.Composed_Null;
    }

    private bool CanCompose(int[] resIDs)
    {
        // One ready fragment in the set is enough; the later ones are not looked at.
        for (int i = 0; i < resIDs.Length; i++)
        {
            if (CheckIsExChangeWeapon(resIDs[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both flags are kept per main role: the key is the prefix followed by GetMainRoleGID, so role
    /// 12 gets the prefix plus 12.
    /// </summary>
    private const string PREF_FRAG_CLICK = "STORAGE_FRAG_CLICK_";
    private const string PREF_AD_FRAG_CLICK = "STORAGE_AD_FRAG_CLICK_";

    public bool isLocalFragClick()
    {
        // An unset key reads as 0, so the flag is false until the matching Set method writes 1.
        return PlayerPrefs.GetInt(PREF_FRAG_CLICK + GetMainRoleGID(), 0) != 0;
    }

    public bool isLocalADFragClick()
    {
        return PlayerPrefs.GetInt(PREF_AD_FRAG_CLICK + GetMainRoleGID(), 0) != 0;
    }

    public void SetLocalLocalFragClick()
    {
        PlayerPrefs.SetInt(PREF_FRAG_CLICK + GetMainRoleGID(), 1);
    }

    public void SetLocalLocalAdFragClick()
    {
        PlayerPrefs.SetInt(PREF_AD_FRAG_CLICK + GetMainRoleGID(), 1);
    }

    #endregion

    #region capacity

    public bool IsAnyStorageFull()
    {
        // True if any of the three stores is at its protocol limit, whatever store a given reward
        // would go to.
        return weapons.Count >= protocolMacros.MAX_WEAPON_COUNT || lansquenets.Count >= protocolMacros.MAX_LAUSQUENETS_COUNT || propItems.Count >= protocolMacros.MAX_BAG_PROP_NUM;
    }

    /// <summary>Whether the storage an item goes to has no room for one more.</summary>
    public bool IsFullByItemResID(int resID)
    {
        switch (StorageTypeOfItem(GetLocalItemDescByResID(resID)))
        {
            case ENM_STORAGE_TYPE.STORAGE_TYPE_WEAPON:
                return weapons.Count >= protocolMacros.MAX_WEAPON_COUNT;
            case ENM_STORAGE_TYPE.STORAGE_TYPE_LANSQUENET:
                return lansquenets.Count >= protocolMacros.MAX_LAUSQUENETS_COUNT;
            default:
                // A bag item already held stacks and so never counts as full; a new one needs a
                // free bag entry.
                return !propItems.ContainsKey(resID) && propItems.Count >= protocolMacros.MAX_BAG_PROP_NUM;
        }
    }

    /// <summary>The storage counts when a lottery starts, so its results can be checked against room.</summary>
    public void SetLotteryBeginCount()
    {
        // Call when a lottery starts; the counts stay until the next call.
        lotteryBeginWeaponCount = weapons.Count;
        lotteryBeginLansquenetCount = lansquenets.Count;
    }

    /// <summary>Whether adding count pieces overflows a storage: 1 items, 2 weapons, 3 mercenaries.</summary>
    public bool IsFullLotteryByAddCount(int count, int type)
    {
        switch (type)
        {
            case 1:
                return propItems.Count + count > protocolMacros.MAX_BAG_PROP_NUM;
            case 2:
                // The larger of the current and starting counts is used: if storage held 40
                // weapons at the start and 38 now, 40 plus count is checked against the limit.
                return Math.Max(weapons.Count, lotteryBeginWeaponCount) + count > protocolMacros.MAX_WEAPON_COUNT;
            default:
                // Any type other than 1 and 2 is measured against the mercenary store.
                return Math.Max(lansquenets.Count, lotteryBeginLansquenetCount) + count > protocolMacros.MAX_LAUSQUENETS_COUNT;
        }
    }

    #endregion

    #region item descriptions and quality

    public ResItemInfo GetLocalItemDescByResID(int resID)
    {
        // Returns null before the tables are loaded, and callers here treat null as type 0 or as a
        // consumable.
        FTableMgr tables = FTableMgr.Instance;
        if (tables == null || tables.itemDescTable == null)
        {
            return null;
        }
        return tables.itemDescTable.FindRecord(resID);
    }

    public int GetItemTypeByResID(int resID)
    {
        ResItemInfo res = GetLocalItemDescByResID(resID);
        // 0 when the item has no record.
        return (res == null) ? 0 : res.iType;
    }

    public int GetItemSubTypeByResID(int resID)
    {
        ResItemInfo res = GetLocalItemDescByResID(resID);
        return (res == null) ? 0 : res.iSubType;
    }

    /// <summary>The storage name of an item type, with the sub type name for weapons and mercenaries.</summary>
    public string GetTypeNameByType(int type, int subType)
    {
        int[] names = null;
        if (type == ITEM_TYPE_WEAPON)
        {
            names = mItemWeaponTypeStr;
        }
        else if (type == ITEM_TYPE_LANSQUENET)
        {
            names = mItemLansqTypeStr;
        }
        if (names == null)
        {
            // Other types read message 700640 plus the type, so type 3 reads 700643.
            return FTableMgr.Instance.GetPopMsgStr(ITEM_TYPE_NAME_MSG + type);
        }
        // A sub type outside the array falls back to index 0.
        return FTableMgr.Instance.GetPopMsgStr(names[(subType >= 0 && subType < names.Length) ? subType : 0]);
    }

    private const int ITEM_TYPE_NAME_MSG = 700640;

    private static int ColorIndex(int color)
    {
        // Clamped into 0..5, the indexes of the six quality arrays.
        return Mathf.Clamp(color, 0, qualityBgImg.Length - 1);
    }

    public int GetColorIndexByQuality(int quality)
    {
        if (quality <= 0)
        {
            return 0;
        }
        // Five quality steps per colour: quality 5 is colour 0, 7 gives (7-1)/5 = colour 1, and 31
        // clamps to colour 5. Quality 0 or below is colour 0.
        return ColorIndex((quality - 1) / mQualityLvlMaxCount);
    }

    /// <summary>The lowest quality of a colour.</summary>
    public int GetItemQualityByColor(int color)
    {
        // The lowest quality that GetColorIndexByQuality maps to this colour: colour 2 gives 2*5+1
        // = 11.
        return ColorIndex(color) * mQualityLvlMaxCount + 1;
    }

    public string GetQualityBgImg(int color)
    {
        return qualityBgImg[ColorIndex(color)];
    }

    public string GetQualityLineImgName(int color)
    {
        return qualityLineImg[ColorIndex(color)];
    }

    public string GetQualityAngleImgName(int color)
    {
        return qualityAngleImg[ColorIndex(color)];
    }

    /// <summary>The star of a quality tier; gray for a step not reached.</summary>
    public string GetQualityFlagImg(int flag, bool gray = false)
    {
        string img = qualityFlagImg[ColorIndex(flag)];
        // The gray star is the same image name with _Gray added.
        return gray ? img + "_Gray" : img;
    }

    public Color GetColorVaule(int color)
    {
        return qualityColor[ColorIndex(color)];
    }

    public string GetColorDesc(int quality)
    {
        // Takes a quality, not a colour: quality 12 gives colour 2 and that colour's name message.
        return FTableMgr.Instance.GetPopMsgStr(qualityColorDesc[GetColorIndexByQuality(quality)]);
    }

    #endregion

    #region skins

    /// <summary>The skin worn now; null when none is.</summary>
    public SkinOne GetEquipAvatarInfo()
    {
        // The first skin found in the on state.
        return playerAvatarInfo.Find(delegate(SkinOne s) { return s.chState == (sbyte)SKIN_STATE_TYPE.SKIN_STATE_ON; });
    }

    public SkinOne GetAvatarInfoByID(int avatarID)
    {
        return playerAvatarInfo.Find(delegate(SkinOne s) { return s.iAvatarID == avatarID; });
    }

    public ResAvatarType GetLocalAvatarInfo(int avatarID)
    {
        return FTableMgr.Instance.resAvatarType.FindRecord(avatarID);
    }

    /// <summary>The skin worn before the last wear request.</summary>
    public int GetPreEquipAvatarID()
    {
        return preEquipAvatarID;
    }

    /// <summary>A skin with an expiry time (0: never) that has passed.</summary>
    public bool IsAvatarExpired(int avatarID)
    {
        SkinOne skin = GetAvatarInfoByID(avatarID);
        if (skin == null)
        {
            return true;
        }
        // An unknown skin counts as expired. An expiry of 0 never passes; otherwise the skin is
        // expired once server time reaches it.
        return skin.dwExpireTime != 0 && skin.dwExpireTime <= ServerNow();
    }

    public ResSkillBase GetAvatarSkillInfo(int avatarID)
    {
        ResAvatarType avatar = GetLocalAvatarInfo(avatarID);
        if (avatar == null)
        {
            return null;
        }
        // Null when the avatar has no record; otherwise the skill is the record named by
        // iAvatarSkillID.
        return FTableMgr.Instance.skillBaseTable.FindRecord(avatar.iAvatarSkillID);
    }

    #endregion

    #region carried skill items

    private const string PREF_CARRIED = "STORAGE_CARRIED_SKILL_ITEM_";

    private List<int> Carried(ELevelType levelType)
    {
        List<int> list;
        if (!carriedSkillItems.TryGetValue(levelType, out list))
        {
            // Three zeros, so a level type with nothing saved still has three empty slots.
            list = new List<int>(new int[CARRIED_SKILL_ITEM_COUNT]);
            carriedSkillItems[levelType] = list;
        }
        return list;
    }

    /// <summary>The skill items carried into a kind of level: always three slots, 0 for an empty one.</summary>
    public List<int> GetSkillItems(ELevelType levelType)
    {
        // A copy, so callers can change slots only through the methods below.
        return new List<int>(Carried(levelType));
    }

    public bool IsSkillItemIsCarried(int resID, ELevelType levelType)
    {
        // 0 marks an empty slot, so it never counts as carried.
        return resID != 0 && Carried(levelType).Contains(resID);
    }

    public bool IsFullCarriedItem(ELevelType levelType)
    {
        return !Carried(levelType).Contains(0);
    }

    public int GetEmptySkillItemIndex(ELevelType levelType)
    {
        return Carried(levelType).IndexOf(0);
    }

    /// <summary>Carries an item in a slot; index -1 takes the first empty slot.</summary>
    public bool AddToSkillItem(int resID, int index, ELevelType levelType = ELevelType.Pass)
    {
        // Slot writes go to the live list, so a later GetSkillItems reflects them.
        List<int> list = Carried(levelType);
        if (index < 0)
        {
            index = list.IndexOf(0);
        }
        // Fails when -1 finds no empty slot, when the index is outside 0..2, or when the item is
        // already carried; an explicit index overwrites whatever sits there.
        if (index < 0 || index >= list.Count || list.Contains(resID))
        {
            return false;
        }
        list[index] = resID;
        return true;
    }

    /// <summary>Empties the item's slot; packed moves the items after it forward.</summary>
    public void RemoveCarryitems(int resID, ELevelType levelType, bool packed = false)
    {
        List<int> list = Carried(levelType);
        int index = list.IndexOf(resID);
        if (index < 0 || resID == 0)
        {
            return;
        }
        // Example: removing 5 from [5, 7, 9] gives [7, 9, 0] when packed and [0, 7, 9] otherwise;
        // the list keeps three slots either way.
        if (packed)
        {
            list.RemoveAt(index);
            list.Add(0);
        }
        else
        {
            list[index] = 0;
        }
    }

    /// <summary>Keeps the carried items on this device for the role.</summary>
    public void StoreCarriedSkillItem()
    {
        foreach (KeyValuePair<ELevelType, List<int>> pair in carriedSkillItems)
        {
            // The key is the prefix, the main role id, an underscore and the level type number;
            // the value is the slots joined with commas, e.g. 5,0,9. Only level types with a list
            // in the dictionary are written.
            PlayerPrefs.SetString(PREF_CARRIED + GetMainRoleGID() + "_" + (int)pair.Key, string.Join(",", pair.Value.ConvertAll(delegate(int i) { return i.ToString(); }).ToArray()));
        }
        PlayerPrefs.Save();
    }

    /// <summary>Reads back what StoreCarriedSkillItem kept, dropping items the role no longer holds.</summary>
    public void InitCarriedSkilItem()
    {
        carriedSkillItems.Clear();
        // Every ELevelType value is tried, whether or not anything was saved for it.
        foreach (ELevelType levelType in Enum.GetValues(typeof(ELevelType)))
        {
            string saved = PlayerPrefs.GetString(PREF_CARRIED + GetMainRoleGID() + "_" + (int)levelType, string.Empty);
            if (string.IsNullOrEmpty(saved))
            {
                continue;
            }
            List<int> list = Carried(levelType);
            string[] ids = saved.Split(',');
            // Entries beyond three are ignored, and an unparsable entry or one failing the check
            // leaves its slot at 0.
            for (int i = 0; i < ids.Length && i < list.Count; i++)
            {
                int id;
                // Holdings are checked only once loaded is true; before that every parsed id is
                // kept.
                if (int.TryParse(ids[i], out id) && (!loaded || GetItemCount(id) > 0))
                {
                    list[i] = id;
                }
            }
        }
    }

    #endregion

    #region challenge skip

    /// <summary>The server's time by the heartbeat, or the local clock as server time before one.</summary>
    public static uint ServerNow()
    {
        uint now = (FNetMsgManager.Instance == null) ? 0 : FNetMsgManager.Instance.GetHeartBeatServerTime();
        // A heartbeat time of 0 means none has arrived yet, so the local clock passed through
        // Utility.LocalTimeToServerTime is used instead.
        return (now != 0) ? now : Utility.LocalTimeToServerTime(DateTime.Now);
    }

    private ResSkipChlg SkipCfg(RES_SKIP_ID id)
    {
        RecordTable<ResSkipChlg> table = FTableMgr.Instance.skipChlgCfg;
        // Null before the skip table is loaded, which SkipLevel turns into 0.
        return (table == null) ? null : table.FindRecord((int)id);
    }

    private int SkipLevel(RES_SKIP_ID id)
    {
        ResSkipChlg cfg = SkipCfg(id);
        return (cfg == null) ? 0 : cfg.iSkipLevel;
    }

    public void RefreshChlgJumpDate(int resID, int expireDate)
    {
        chlgSkipResId = resID;
        chlgSkipExpireDate = expireDate;
        // A carried skip is dropped when the new data leaves no time; with time left, the carried
        // flag is kept as it was.
        if (GetChlgJumpLvRestTime() <= 0)
        {
            isChlgCarriedJumpLevel = false;
        }
    }

    /// <summary>Seconds left on the time-limited skip; 0 when there is none.</summary>
    public int GetChlgJumpLvRestTime()
    {
        if (chlgSkipResId == 0 || chlgSkipExpireDate <= 0)
        {
            return 0;
        }
        // Example: an expiry of 1000 and a server time of 940 give 60; after expiry the result is
        // 0, never negative.
        return Math.Max(0, chlgSkipExpireDate - (int)ServerNow());
    }

    /// <summary>Carries the skip into the challenge; refused (false) while no skip time is left.</summary>
    public bool SetChlgJumpLvCarried(bool carried)
    {
        // Dropping the skip (false) always succeeds. Carrying it needs time left, and a refused
        // carry also clears the flag.
        if (carried && GetChlgJumpLvRestTime() <= 0)
        {
            isChlgCarriedJumpLevel = false;
            return false;
        }
        isChlgCarriedJumpLevel = carried;
        return true;
    }

    /// <summary>Whether the skip is carried; revise drops a carried skip whose time ran out.</summary>
    public bool IsChlgCarriedJumpLevelRevised(bool revise)
    {
        // With revise false, an expired carry reads as false but the flag stays set; with revise
        // true, the flag is cleared.
        if (isChlgCarriedJumpLevel && GetChlgJumpLvRestTime() <= 0)
        {
            if (!revise)
            {
                return false;
            }
            isChlgCarriedJumpLevel = false;
        }
        return isChlgCarriedJumpLevel;
    }

    public int GetChlgJumpLvNum()
    {
        // Each of these reads iSkipLevel from one skip config record, 0 when the record is
        // missing.
        return SkipLevel(RES_SKIP_ID.RES_FIXSKIP_ID);
    }

    public int GetChlgJumpTimesLvNum()
    {
        return SkipLevel(RES_SKIP_ID.RES_DYNCSKIP_ID);
    }

    public int GetNewChlgJumpTimesLvNum()
    {
        return SkipLevel(RES_SKIP_ID.RES_NEW_CHLG_DYNCSKIP_ID);
    }

    /// <summary>The level index a role must have reached before skipping that many levels.</summary>
    public int GetChlgJumpLvTImeNeedMinNum()
    {
        // Reads the same iSkipLevel as GetChlgJumpTimesLvNum.
        return GetChlgJumpTimesLvNum();
    }

    public int GetNewChlgJumpLvTImeNeedMinNum()
    {
        return GetNewChlgJumpTimesLvNum();
    }

    #endregion

    #region new and recommended marks

    public bool IsNewWeapon(int gid)
    {
        return newWeapons.Contains(gid);
    }

    public void RemoveNewWeapon(int gid)
    {
        newWeapons.Remove(gid);
    }

    public bool IsNewWeaponType()
    {
        // Any weapon marked new, of any sub type.
        return newWeapons.Count > 0;
    }

    public bool IsNewWeaponSubType(int subType)
    {
        foreach (int gid in newWeapons)
        {
            // The sub type comes from the item table through the weapon's resID, and an unknown
            // weapon has sub type 0.
            if (WeaponSubType(gid) == subType)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsNewLansquenet(int gid)
    {
        return newLansquenets.Contains(gid);
    }

    public void RemoveNewLansquenet(int gid)
    {
        newLansquenets.Remove(gid);
    }

    public bool IsNewLansquenetType()
    {
        return newLansquenets.Count > 0;
    }

    public bool IsNewLansquenetSubType(int subType)
    {
        foreach (int gid in newLansquenets)
        {
            ResItemInfo res = GetLocalLansItemDescByGID(gid);
            if (res != null && res.iSubType == subType)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsNewMaterial(int resID)
    {
        return newMaterials.Contains(resID);
    }

    public void RemoveNewMaterial(int resID)
    {
        newMaterials.Remove(resID);
    }

    private int WeaponSubType(int gid)
    {
        FWeaponProp prop = GetWeaponInfo(gid);
        ResItemInfo res = (prop == null) ? null : GetLocalItemDescByResID(prop.resID);
        return (res == null) ? 0 : res.iSubType;
    }

    /// <summary>
    /// Marks the weapons better than the ones a role holds (of a sub type, 0: any): those of a
    /// higher quality than its main hand.
    /// </summary>
    public void RefreshRecommendWeaponList(int roleGID, int subType = 0)
    {
        recommendWeapons.Clear();
        // roleGID 0 means the main role; a role without a play list entry gets no recommendations.
        PlayListDetail role = (roleGID == 0) ? GetPlayerWeaponTakenInfo(GetMainRoleGID()) : GetPlayerWeaponTakenInfo(roleGID);
        if (role == null)
        {
            return;
        }
        foreach (int gid in weapons.Keys)
        {
            // Weapons in any hand of any role are never recommended.
            if (IsEquipWeapon(gid) || (subType != 0 && WeaponSubType(gid) != subType))
            {
                continue;
            }
            // The strict quality test leaves level and id out of it: only a higher quality than
            // the main hand counts. An empty main hand (0) has quality 0, so any weapon above 0
            // qualifies.
            if (CompareWeaponByQuality(gid, role.iMainHandID) > 0 && WeaponQuality(gid) > WeaponQuality(role.iMainHandID))
            {
                recommendWeapons.Add(gid);
            }
        }
    }

    /// <summary>Marks the idle mercenaries better than the weakest one in a slot.</summary>
    public void RefreshRecommendLansquenetList()
    {
        recommendLansquenets.Clear();
        // With no mercenary slots opened, there are no recommendations.
        List<int> taken = GetLansquenetTaken();
        if (taken.Count == 0)
        {
            return;
        }
        int weakest = taken[0];
        for (int i = 1; i < taken.Count; i++)
        {
            // Finds the lowest-ranked slot by CompareLansquenet; an empty slot holds 0, which
            // ranks at the bottom.
            if (CompareLansquenet(taken[i], weakest) < 0)
            {
                weakest = taken[i];
            }
        }
        foreach (int gid in lansquenets.Keys)
        {
            // Idle mercenaries only. When the weakest slot is empty, every idle mercenary is
            // recommended.
            if (!taken.Contains(gid) && (weakest == 0 || CompareLansquenet(gid, weakest) > 0))
            {
                recommendLansquenets.Add(gid);
            }
        }
    }

    public bool IsRecommendWeapon(int gid)
    {
        return recommendWeapons.Contains(gid);
    }

    public bool IsRecommendWeaponType()
    {
        return recommendWeapons.Count > 0;
    }

    public bool IsRecommendWeaponSubType(int subType)
    {
        foreach (int gid in recommendWeapons)
        {
            if (WeaponSubType(gid) == subType)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsRecommendLansquenet(int gid)
    {
        return recommendLansquenets.Contains(gid);
    }

    public bool IsRecommendLansquenetType()
    {
        return recommendLansquenets.Count > 0;
    }

    public bool IsRecommendLansquenetSubType(int subType)
    {
        foreach (int gid in recommendLansquenets)
        {
            ResItemInfo res = GetLocalLansItemDescByGID(gid);
            if (res != null && res.iSubType == subType)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region offline data

    /// <summary>
    /// Storage for playing without a server: one main role holding the default weapons, as the
    /// role data the server would send.
    /// </summary>
    public void MakeFakeRoleEnterData()
    {
        CSRoleEnterData data = new CSRoleEnterData();
        data.construct();
        TeamMemberDetail role = new TeamMemberDetail();
        // Role id 1 is also the main role id in the carried-item PlayerPrefs key during offline
        // play.
        role.iId = 1;
        role.iLevel = 1;
        data.iTeamMemberCount = 1;
        data.astTeamMember[0] = role;

        PlayListDetail play = new PlayListDetail();
        play.iRoleID = role.iId;
        int weaponCount = 0;
        // Takes the default items in order, skipping non-positive ids and anything not of weapon
        // type, up to the capacity of astWeapons.
        for (int i = 0; data.DefaultItem != null && i < data.DefaultItem.Length && weaponCount < data.astWeapons.Length; i++)
        {
            if (data.DefaultItem[i] <= 0 || GetItemTypeByResID(data.DefaultItem[i]) != ITEM_TYPE_WEAPON)
            {
                continue;
            }
            WeaponDetail weapon = new WeaponDetail();
            weapon.construct();
            // Weapons get instance ids 100, 101, ... in the order found, each at quality 1 and
            // level 1.
            weapon.iId = 100 + weaponCount;
            weapon.iResId = data.DefaultItem[i];
            weapon.bQuality = 1;
            weapon.nLevel = 1;
            data.astWeapons[weaponCount++] = weapon;
        }
        data.iWeaponCount = weaponCount;
        // The first two weapons go to the main and off hands; with only one weapon, the off hand
        // stays 0.
        play.iMainHandID = (weaponCount > 0) ? 100 : 0;
        play.iOffHandID = (weaponCount > 1) ? 101 : 0;
        data.iPlayListCount = 1;
        data.astPlayList[0] = play;
        // Loaded like server data: storage is cleared and rebuilt, and loaded ends true.
        RefreshRoleEnterData(data);
    }

    /// <summary>As MakeFakeRoleEnterData, carrying the level's skill items.</summary>
    public void MakeFakeRoleEnterDataForLevel(int subLevelID)
    {
        MakeFakeRoleEnterData();
        // Without a section manager or a matching sub level, only the base offline storage is
        // left.
        FSubLevel level = (FSectionMgr.Instance == null) ? null : FSectionMgr.Instance.GetSublevel(subLevelID);
        if (level == null)
        {
            return;
        }
        // RefreshRoleEnterData has already loaded this list from PlayerPrefs. Each carried item
        // gets one piece added to the bag, so GetItemCount reports it as held.
        List<int> items = Carried(level.levelType);
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != 0)
            {
                AddPropItem(items[i], 1);
            }
        }
    }

    #endregion
}
