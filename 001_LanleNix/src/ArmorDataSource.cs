using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// The player's armour: every piece of the armour table (owned or to buy), the equip schemes with
/// the piece worn on each part, and the scheme in use (numbered from 1). Equip changes go to the
/// server as armour scheme requests and are announced with GVIE_ARMOR_INFO_REFRESH.
/// </summary>
public class ArmorDataSource
{
    /// <summary>The armour parts, ARMOR_SYSTEM_TYPE 1 to 5; a scheme holds one piece per part.</summary>
    public const int PART_COUNT = 5;

    private static ArmorDataSource mInstance;

    public static ArmorDataSource Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ArmorDataSource();
                if (FNetMsgManager.Instance != null)
                {
                    FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_ARMER_EQUIP_RES, mInstance.HandleArmerSchemeRsp);
                }
            }
            return mInstance;
        }
    }

    protected ArmorEquipSchemeInfo schemeInfo = new ArmorEquipSchemeInfo();
    /// <summary>The pieces the player owns, by instance id.</summary>
    protected Dictionary<int, ArmorInfo> ownedArmors = new Dictionary<int, ArmorInfo>();

    protected ArmorDataSource()
    {
        schemeInfo.SchemeNum = 1;
        schemeInfo.CurScheme = 1;
        schemeInfo.SchemeList.Add(new ArmorEquipInfo());
    }

    /// <summary>Takes the owned pieces and the schemes from the role's enter data.</summary>
    public void RefreshRoleEnterData(CSRoleEnterData data)
    {
        if (data == null)
        {
            return;
        }
        ownedArmors.Clear();
        if (data.astArmerList != null)
        {
            for (int i = 0; i < data.iArmerNum && i < data.astArmerList.Length; ++i)
            {
                ArmerInfo net = data.astArmerList[i];
                if (net != null && net.iArmerId != 0)
                {
                    ownedArmors[net.iArmerId] = MakeArmor(net.iArmerResId, net.iArmerId, net.dwExpireTime);
                }
            }
        }
        ArmerEquipSchemeList list = data.stArmShemeList;
        schemeInfo.SchemeList.Clear();
        int schemeCount = (list == null) ? 0 : System.Math.Min(list.iSchemeNum, list.astSchemeList.Length);
        for (int i = 0; i < schemeCount; ++i)
        {
            ArmorEquipInfo scheme = new ArmorEquipInfo();
            ArmerEquipScheme net = list.astSchemeList[i];
            for (int part = 0; net != null && part < net.iArmerPartNum && part < net.ArmerSet.Length; ++part)
            {
                ArmorInfo armor;
                if (net.ArmerSet[part] != 0 && ownedArmors.TryGetValue(net.ArmerSet[part], out armor))
                {
                    scheme.EquitList.Add(armor);
                }
            }
            schemeInfo.SchemeList.Add(scheme);
        }
        if (schemeInfo.SchemeList.Count == 0)
        {
            schemeInfo.SchemeList.Add(new ArmorEquipInfo());
        }
        schemeInfo.SchemeNum = schemeInfo.SchemeList.Count;
        int cur = (list == null) ? 1 : list.iCurSchemeID;
        schemeInfo.CurScheme = (cur >= 1 && cur <= schemeInfo.SchemeNum) ? cur : 1;
        MarkEquipment();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GVIE_ARMOR_DATA_RECV, null, null);
    }

    /// <summary>The pieces the player owns.</summary>
    internal IEnumerable<ArmorInfo> GetAllOwned()
    {
        return ownedArmors.Values;
    }

    public int GetCurArmorSchemeIndex()
    {
        return schemeInfo.CurScheme;
    }

    public List<ArmorInfo> GetCurArmorScheme()
    {
        return CurScheme().EquitList;
    }

    /// <summary>The piece worn on a part in the scheme in use, or null.</summary>
    public ArmorInfo GetCurEquipArmor(ARMOR_SYSTEM_TYPE type)
    {
        List<ArmorInfo> list = CurScheme().EquitList;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].ArmorType == type)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>Whether every part of the scheme in use has a piece on.</summary>
    public bool CheckAllEquiped()
    {
        for (int part = 1; part <= PART_COUNT; ++part)
        {
            if (GetCurEquipArmor((ARMOR_SYSTEM_TYPE)part) == null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The armour of one part and kind: each owned piece, and one entry for a piece of the table
    /// the player has none of (to buy), with the shop offers of that piece.
    /// </summary>
    public List<ArmorInfo> GetArmorData(ARMOR_SYSTEM_TYPE type, ARMOR_SYSTEM_ATTRTYPE attr)
    {
        List<ArmorInfo> result = new List<ArmorInfo>();
        foreach (ArmorInfo armor in ownedArmors.Values)
        {
            if (armor.ArmorType == type && armor.ArmorAttr == attr)
            {
                result.Add(armor);
            }
        }
        RecordTable<ResArmorSystem> table = FTableMgr.Instance.resArmorSysCfg;
        for (int i = 0; table != null && i < table.Count; ++i)
        {
            ResArmorSystem res = table.GetRecord(i);
            if (res == null || res.nType != (short)type || res.nAttrType != (short)attr || IsOwned(res.iResID))
            {
                continue;
            }
            result.Add(MakeArmor(res.iResID, 0, 0));
        }
        return result;
    }

    /// <summary>Whether the shop offers this piece now.</summary>
    public bool IsArmorOnSell(ArmorInfo armor)
    {
        if (armor == null)
        {
            return false;
        }
        if (armor.ShopCfgList.Count == 0)
        {
            FillShopCfg(armor);
        }
        return armor.OnSell;
    }

    /// <summary>Wears an owned piece on its part in the scheme in use; instance 0 takes the part off.</summary>
    public void UpdateCurEquipScheme(ARMOR_SYSTEM_TYPE type, int instanceID)
    {
        List<ArmorInfo> list = CurScheme().EquitList;
        list.RemoveAll(delegate(ArmorInfo a) { return a.ArmorType == type; });
        ArmorInfo armor;
        if (instanceID != 0 && ownedArmors.TryGetValue(instanceID, out armor) && armor.ArmorType == type)
        {
            list.Add(armor);
        }
        MarkEquipment();
        SendSchemeReq(ArmerSchemeOp.CS_ARMER_SCHEME_OP_UPDATE, schemeInfo.CurScheme);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GVIE_ARMOR_INFO_REFRESH, null, null);
    }

    /// <summary>Uses another scheme (numbered from 1).</summary>
    public void ChangeCurEquipScheme(int index)
    {
        if (index < 1 || index > schemeInfo.SchemeNum || index == schemeInfo.CurScheme)
        {
            return;
        }
        schemeInfo.CurScheme = index;
        MarkEquipment();
        SendSchemeReq(ArmerSchemeOp.CS_ARMER_SCHEME_OP_SEL, index);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GVIE_ARMOR_INFO_REFRESH, null, null);
    }

    /// <summary>Fills every empty part with the first owned piece of that part.</summary>
    public void OneKeyEquipDefault()
    {
        for (int part = 1; part <= PART_COUNT; ++part)
        {
            ARMOR_SYSTEM_TYPE type = (ARMOR_SYSTEM_TYPE)part;
            if (GetCurEquipArmor(type) != null)
            {
                continue;
            }
            foreach (ArmorInfo armor in ownedArmors.Values)
            {
                if (armor.ArmorType == type)
                {
                    CurScheme().EquitList.Add(armor);
                    break;
                }
            }
        }
        MarkEquipment();
        SendSchemeReq(ArmerSchemeOp.CS_ARMER_SCHEME_OP_UPDATE, schemeInfo.CurScheme);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GVIE_UPDATE_DEFAULT_ARMOR, null, null);
    }

    /// <summary>Asks the server for the schemes again (after it refused a start for expired armour).</summary>
    public void SyncEquipScheme()
    {
        SendSchemeReq(ArmerSchemeOp.CS_ARMER_SCHEME_OP_REFRESH, schemeInfo.CurScheme);
    }

    /// <summary>The scheme in use as the room and team requests carry it: the piece on each part.</summary>
    public ArmerEquipScheme GetCurAromorSchemeToSrv()
    {
        ArmerEquipScheme scheme = new ArmerEquipScheme();
        scheme.iArmerPartNum = PART_COUNT;
        for (int part = 1; part <= PART_COUNT; ++part)
        {
            ArmorInfo armor = GetCurEquipArmor((ARMOR_SYSTEM_TYPE)part);
            scheme.ArmerSet[part - 1] = (armor == null) ? 0 : armor.InstanceID;
        }
        return scheme;
    }

    protected ArmorEquipInfo CurScheme()
    {
        int index = schemeInfo.CurScheme - 1;
        if (index < 0 || index >= schemeInfo.SchemeList.Count)
        {
            index = 0;
        }
        return schemeInfo.SchemeList[index];
    }

    protected void MarkEquipment()
    {
        foreach (ArmorInfo armor in ownedArmors.Values)
        {
            armor.InEquipment = false;
        }
        List<ArmorInfo> list = CurScheme().EquitList;
        for (int i = 0; i < list.Count; ++i)
        {
            list[i].InEquipment = true;
        }
    }

    protected bool IsOwned(int resID)
    {
        foreach (ArmorInfo armor in ownedArmors.Values)
        {
            if (armor.ResId == resID)
            {
                return true;
            }
        }
        return false;
    }

    protected ArmorInfo MakeArmor(int resID, int instanceID, uint expireTime)
    {
        ArmorInfo armor = new ArmorInfo();
        armor.ResId = resID;
        armor.InstanceID = instanceID;
        armor.ExpireTime = expireTime;
        armor.IsUnlimitedTime = expireTime == 0;
        ResArmorSystem res = FTableMgr.Instance.resArmorSysCfg.FindRecord(resID);
        if (res != null)
        {
            armor.ArmorType = (ARMOR_SYSTEM_TYPE)res.nType;
            armor.ArmorAttr = (ARMOR_SYSTEM_ATTRTYPE)res.nAttrType;
        }
        return armor;
    }

    /// <summary>The armour shop's offers of this piece (shop entries whose item is the piece).</summary>
    protected void FillShopCfg(ArmorInfo armor)
    {
        List<FShopItemInfo> shop = FBusinessMgr.Instance.GetShopItemList((int)ShopType.SHOP_TYPE_ARMER_DEFINE);
        for (int i = 0; shop != null && i < shop.Count; ++i)
        {
            ResShopCfg cfg = shop[i].cfg;
            if (cfg == null || cfg.astItems == null)
            {
                continue;
            }
            for (int k = 0; k < cfg.iItemCount && k < cfg.astItems.Length; ++k)
            {
                if (cfg.astItems[k] != null && cfg.astItems[k].iResID == armor.ResId)
                {
                    armor.ShopCfgList.Add(cfg);
                    break;
                }
            }
        }
    }

    protected virtual void SendSchemeReq(ArmerSchemeOp op, int schemeID)
    {
        CSArmerSchemeReq req = new CSArmerSchemeReq();
        req.chOperation = (sbyte)op;
        req.stArmerSchemeDataReq.select((long)op);
        if (op == ArmerSchemeOp.CS_ARMER_SCHEME_OP_SEL)
        {
            req.stArmerSchemeDataReq.stArmerSchemeSelReq.iSchemeId = schemeID;
        }
        else if (op == ArmerSchemeOp.CS_ARMER_SCHEME_OP_REFRESH)
        {
            req.stArmerSchemeDataReq.stArmerShemeRefreshReq.iSchemeId = schemeID;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ARMER_EQUIP_REQ, req);
    }

    private bool HandleArmerSchemeRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSArmerSchemeRsp rsp = pkg.stArmerSchemeRsp;
        if (rsp == null)
        {
            return false;
        }
        if (rsp.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), FPopMsgMgr.TIME_COMMON_SHORT);
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GVIE_ARMOR_INFO_REFRESH, null, null);
        return true;
    }
}
