// Stands in for the game's server: the answers to storage and mercenaries, worked out from the request, the role's account and the game's tables.
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public partial class GameSession
{
    /// <summary>ResItemInfo's consumables (iType 3): weapon upgrade items are of sub type 1, mercenary exp items of 3.</summary>
    private const int ITEM_TYPE_CONSUME = 3;
    private const int SUBTYPE_WEAPON_UP = 1;
    private const int SUBTYPE_LANSQUENET_EXP = 3;

    private bool HandleStorageRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_WEAPON_LEVELUP_REQ:
                WeaponLevelUp(body.stWeaponLevelUpReq, seq);
                return true;
            case MsgID.MSGID_WEAPON_PROMOTE_REQ:
                WeaponPromote(body.stWeaponPromptReq, seq);
                return true;
            case MsgID.MSGID_CHANGE_PLAY_LIST_REQ:
                ChangePlayList(body.stChangePlayListReq, seq);
                return true;
            case MsgID.MSGID_ADD_LANSQUENET_EXP_REQ:
                AddLansquenetExp(body.stAddLansquenetEXPReq, seq);
                return true;
            case MsgID.MSGID_UPGRADE_GRADE_REQ:
                UpgradeGrade(body.stUpgradeGradeReq, seq);
                return true;
            case MsgID.MSGID_CHANGE_LANS_OPT_REQ:
                ChangeLansOpt(body.stLansOptSchemeChangeReq, seq);
                return true;
            case MsgID.MSGID_WEAPON_COMPOSE_REQ:
                WeaponCompose(body.stWeaponComposeReq, seq);
                return true;
            case MsgID.MSGID_SKIN_REQ:
                Skin(body.stSkinTaskReq, seq);
                return true;
            case MsgID.MSGID_WEAPON_SKIN_BIND_REQ:
                WeaponSkinBind(body.stWeaponSkinBindReq, seq);
                return true;
            case MsgID.MSGID_STRENGTHEN_EQUIPMENT_REQ:
                StrengthenEquipment(body.stStrengthenEquipmentReq, seq);
                return true;
        }
        return false;
    }

    /// <summary>The cost tables of the equipment pieces, by the client's index (FUIActorUtil.GetEquipConsumeTable).</summary>
    private static readonly string[] equipmentTables = { "EquipmentHeadgearConsume", "EquipmentClothesConsume", "EquipmentTrousersConsume", "EquipmentShoesConsume", "EquipmentGloveConsume" };

    private static ResItemInfo ItemInfo(int resID)
    {
        return GameServer.Table<ResItemInfo>("ResItemInfo").Find(delegate(ResItemInfo r) { return r.iItemResId == resID; });
    }

    private static ResWeaponQuality WeaponQuality(int quality)
    {
        return GameServer.Table<ResWeaponQuality>("ResWeaponQuality").Find(delegate(ResWeaponQuality r) { return r.iCurWeaponQuality == quality; });
    }

    private static ResWeaponLevelUpCost WeaponLevelCost(int level)
    {
        return GameServer.Table<ResWeaponLevelUpCost>("ResWeaponLevelUpCost").Find(delegate(ResWeaponLevelUpCost r) { return r.iWeaponLevel == level; });
    }

    private static ResLansquenetUpgrade LansquenetLevel(int level)
    {
        return GameServer.Table<ResLansquenetUpgrade>("ResLansquenetUpgrade").Find(delegate(ResLansquenetUpgrade r) { return r.iLevel == level; });
    }

    private static ResLansquenetQuality LansquenetQuality(int quality)
    {
        return GameServer.Table<ResLansquenetQuality>("ResLansquenetQuality").Find(delegate(ResLansquenetQuality r) { return r.iLevelId == quality; });
    }

    /// <summary>
    /// The experience the items bring, each of the item type and sub type and held in the count
    /// asked; 0 when one is not.
    /// </summary>
    private int ItemsExp(CSItemEntry[] items, int count, int subType)
    {
        Dictionary<int, int> need = new Dictionary<int, int>();
        int exp = 0;
        for (int i = 0; i < count && i < items.Length; i++)
        {
            ResItemInfo res = ItemInfo(items[i].iResId);
            if (res == null || res.iType != ITEM_TYPE_CONSUME || res.iSubType != subType || res.iExp <= 0 || items[i].nCnt <= 0)
            {
                return 0;
            }
            int sum;
            need.TryGetValue(items[i].iResId, out sum);
            need[items[i].iResId] = sum + items[i].nCnt;
            if (account.ItemCount(items[i].iResId) < sum + items[i].nCnt)
            {
                return 0;
            }
            exp += res.iExp * items[i].nCnt;
        }
        return exp;
    }

    /// <summary>
    /// Takes the items eaten; told to the client (Give) unless its answer's handler takes them
    /// itself, as the weapon upgrade's does.
    /// </summary>
    private void TakeItems(CSItemEntry[] items, int count, bool notify)
    {
        for (int i = 0; i < count && i < items.Length; i++)
        {
            if (notify)
            {
                Give(items[i].iResId, -items[i].nCnt);
            }
            else
            {
                account.AddItem(items[i].iResId, -items[i].nCnt);
            }
        }
    }

    /// <summary>
    /// A weapon eats upgrade items: their experience adds up, each level the total reaches (up
    /// to its quality's limit) costs that level's gold. Too little gold refuses it all.
    /// </summary>
    private void WeaponLevelUp(CSWeaponLevelUpReq req, uint seq)
    {
        CSWeaponLevelUpRsp rsp = new CSWeaponLevelUpRsp();
        rsp.iTarget = req.iTarget;
        lock (account)
        {
            WeaponDetail weapon = account.Weapons.Find(delegate(WeaponDetail w) { return w.iId == req.iTarget; });
            int exp = (weapon == null) ? 0 : ItemsExp(req.astItem, req.chItemCnt, SUBTYPE_WEAPON_UP);
            ResWeaponQuality quality = (weapon == null) ? null : WeaponQuality(weapon.bQuality);
            int level = (weapon == null) ? 0 : weapon.nLevel;
            int gold = 0;
            ResWeaponLevelUpCost cost;
            while (quality != null && level < quality.iQualityLevelLimit && (cost = WeaponLevelCost(level)) != null && weapon.dwExp + exp >= cost.iAccumulationExp)
            {
                gold += cost.iLevelUpMoney;
                level++;
            }
            if (weapon == null)
            {
                rsp.iEno = protocolMacros.WEAPON_ERR_INVALID_TARGET;
            }
            else if (exp == 0)
            {
                rsp.iEno = protocolMacros.WEAPON_ERR_INVALID_CONSUME;
            }
            else if (quality == null || weapon.nLevel >= quality.iQualityLevelLimit)
            {
                rsp.iEno = protocolMacros.WEAPON_ERR_LEVEL_LIMIT;
            }
            else if (gold > account.Gold)
            {
                rsp.iEno = protocolMacros.WEAPON_ERR_NO_ENOUGH_MONEY;
            }
            else
            {
                Give(GameServer.GOLD_RESID, -gold);
                TakeItems(req.astItem, req.chItemCnt, false);
                weapon.dwExp += (uint)exp;
                weapon.nLevel = (short)level;
            }
            if (weapon != null)
            {
                rsp.iQuality = weapon.bQuality;
                rsp.iExp = (int)weapon.dwExp;
                rsp.wLevel = (ushort)weapon.nLevel;
                rsp.iCombatScore = weapon.iCombatScore;
            }
        }
        Send((ushort)MsgID.MSGID_WEAPON_LEVELUP_RSP, seq, rsp);
    }

    /// <summary>
    /// A weapon at its quality's level limit takes the next quality by eating weapons of its kind
    /// (as many and as good as the quality asks) that nobody holds.
    /// </summary>
    private void WeaponPromote(CSWeaponPromptReq req, uint seq)
    {
        CSWeaponPromptRsp rsp = new CSWeaponPromptRsp();
        rsp.iTarget = req.iTarget;
        lock (account)
        {
            WeaponDetail weapon = account.Weapons.Find(delegate(WeaponDetail w) { return w.iId == req.iTarget; });
            ResWeaponQuality quality = (weapon == null) ? null : WeaponQuality(weapon.bQuality);
            List<WeaponDetail> eaten = new List<WeaponDetail>();
            for (int i = 0; weapon != null && i < req.chItemCnt && i < req.astItem.Length; i++)
            {
                WeaponDetail m = account.Weapons.Find(delegate(WeaponDetail w) { return w.iId == req.astItem[i].iInstId; });
                if (m != null && m != weapon && !eaten.Contains(m) && m.iResId == weapon.iResId && quality != null && m.bQuality >= quality.iNeedWeaponQuality && !Holds(m.iId))
                {
                    eaten.Add(m);
                }
            }
            if (weapon == null)
            {
                rsp.iEno = protocolMacros.WEAPON_ERR_INVALID_TARGET;
            }
            else if (quality == null || quality.iNextWeaponQuality == 0 || weapon.bQuality >= weapon.bQualityLimit || weapon.nLevel < quality.iQualityLevelLimit)
            {
                rsp.iEno = protocolMacros.WEAPON_ERR_QUALITY_REACH_LIMIT;
            }
            else if (eaten.Count < Math.Max(1, quality.iWeaponNum) || eaten.Count < req.chItemCnt)
            {
                rsp.iEno = protocolMacros.WEAPON_ERR_CONSUME_ITEM_LESS;
            }
            else
            {
                foreach (WeaponDetail m in eaten)
                {
                    account.Weapons.Remove(m);
                }
                weapon.bQuality = (byte)quality.iNextWeaponQuality;
            }
            if (weapon != null)
            {
                rsp.iQuality = weapon.bQuality;
                rsp.iExp = (int)weapon.dwExp;
                rsp.wLevel = (ushort)weapon.nLevel;
                rsp.iCombatScore = weapon.iCombatScore;
            }
        }
        Send((ushort)MsgID.MSGID_WEAPON_PROMOTE_RSP, seq, rsp);
    }

    /// <summary>Whether a weapon is in a hand of the play list.</summary>
    private bool Holds(int weaponGID)
    {
        return account.PlayList.Exists(delegate(PlayListDetail p) { return p.iMainHandID == weaponGID || p.iOffHandID == weaponGID; });
    }

    /// <summary>
    /// A play list change: a weapon into the main or off hand of entry iIndex (a weapon another
    /// hand holds swaps with the one it replaces), or a mercenary into mercenary slot iIndex (one
    /// in another slot swaps with it). The answer is the whole play list.
    /// </summary>
    private void ChangePlayList(CSChangePlayListReq req, uint seq)
    {
        CSChangePlayListRsp rsp = new CSChangePlayListRsp();
        lock (account)
        {
            PlayListDetail entry = (req.iIndex >= 0 && req.iIndex < account.PlayList.Count) ? account.PlayList[req.iIndex] : null;
            bool hand = req.iChangeType == (int)ChangeTypeMacros.MAIN_HAND || req.iChangeType == (int)ChangeTypeMacros.OFF_HAND;
            if (!hand && req.iChangeType != (int)ChangeTypeMacros.LANSQUENET_CHANGE)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_INVALID_CHANGE_PLAY_LIST_TYPE;
            }
            else if (entry == null || (hand && entry.iRoleID == 0) || (!hand && req.iIndex == 0))
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_PLAY_LIST_INVALID_INDEX;
            }
            else if (hand && !account.Weapons.Exists(delegate(WeaponDetail w) { return w.iId == req.iTarget; }))
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_INVALID_TARGET;
            }
            else if (!hand && req.iTarget != 0 && !account.Lansquenets.Exists(delegate(LansquenetDetail l) { return l.iId == req.iTarget; }))
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_LANS_INVALID;
            }
            else if (hand)
            {
                bool main = req.iChangeType == (int)ChangeTypeMacros.MAIN_HAND;
                int old = main ? entry.iMainHandID : entry.iOffHandID;
                foreach (PlayListDetail p in account.PlayList)
                {
                    if (p.iMainHandID == req.iTarget)
                    {
                        p.iMainHandID = old;
                    }
                    if (p.iOffHandID == req.iTarget)
                    {
                        p.iOffHandID = old;
                    }
                }
                if (main)
                {
                    entry.iMainHandID = req.iTarget;
                }
                else
                {
                    entry.iOffHandID = req.iTarget;
                }
            }
            else
            {
                PlayListDetail was = account.PlayList.Find(delegate(PlayListDetail p) { return req.iTarget != 0 && p != account.PlayList[0] && p.iRoleID == req.iTarget; });
                if (was != null)
                {
                    was.iRoleID = entry.iRoleID;
                }
                entry.iRoleID = req.iTarget;
            }
            if (rsp.iEno == 0)
            {
                rsp.iPlayListCount = account.PlayList.Count;
                account.PlayList.CopyTo(rsp.astPlayList);
            }
        }
        Send((ushort)MsgID.MSGID_CHANGE_PLAY_LIST_RSP, seq, rsp);
    }

    /// <summary>
    /// A mercenary eats exp items: the experience adds up and the level follows it (up to its
    /// quality's limit and the main role's level), for a tenth of the experience in gold, counting
    /// no more than its quality's last level still needs (FUIActorUtil.GetNowlevelUpCastMoney). A
    /// mercenary at the main role's level takes none.
    /// </summary>
    private void AddLansquenetExp(CSAddLansquenetEXPReq req, uint seq)
    {
        CSAddLansquenetEXPRsp rsp = new CSAddLansquenetEXPRsp();
        rsp.iTarget = req.iTarget;
        lock (account)
        {
            LansquenetDetail lans = account.Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == req.iTarget; });
            int exp = (lans == null) ? 0 : ItemsExp(req.astItemList, req.iItemCnt, SUBTYPE_LANSQUENET_EXP);
            ResLansquenetQuality quality = (lans == null) ? null : LansquenetQuality(lans.bQuality);
            int cap = (quality == null || account.MainRole == null) ? 0 : Math.Min(quality.iMaxLevel, account.MainRole.iLevel);
            ResLansquenetUpgrade last = (quality == null) ? null : LansquenetLevel(quality.iMaxLevel - 1);
            int gold = Math.Max(0, Math.Min(exp, ((last == null) ? 0 : last.iTotalExp) - ((lans == null) ? 0 : lans.iLevelExp))) / 10;
            if (lans == null)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_LANS_INVALID;
            }
            else if (exp == 0)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_INVALID_CONSUME;
            }
            else if (lans.wLevel >= cap)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_LEVEL_LIMIT;
            }
            else if (gold > account.Gold)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GOLD;
            }
            else
            {
                Give(GameServer.GOLD_RESID, -gold);
                TakeItems(req.astItemList, req.iItemCnt, true);
                AddLevelExp(lans, exp);
            }
            if (lans != null)
            {
                rsp.iExp = lans.iLevelExp;
                rsp.iLevel = lans.wLevel;
            }
        }
        Send((ushort)MsgID.MSGID_ADD_LANSQUENET_EXP_RSP, seq, rsp);
    }

    /// <summary>
    /// A mercenary gains experience and the level follows it, up to its quality's limit and the
    /// main role's level (the caller holds the account's lock).
    /// </summary>
    private void AddLevelExp(LansquenetDetail lans, int exp)
    {
        ResLansquenetQuality quality = LansquenetQuality(lans.bQuality);
        int cap = (quality == null || account.MainRole == null) ? 0 : Math.Min(quality.iMaxLevel, account.MainRole.iLevel);
        lans.iLevelExp += exp;
        ResLansquenetUpgrade next;
        while (lans.wLevel < cap && (next = LansquenetLevel(lans.wLevel)) != null && lans.iLevelExp >= next.iTotalExp)
        {
            lans.wLevel++;
        }
    }

    /// <summary>
    /// A mercenary's next quality: it eats as many idle mercenaries as its quality asks, and the
    /// quality's gold and diamonds, up to the quality its kind allows.
    /// </summary>
    private void UpgradeGrade(CSUpgradeGradeReq req, uint seq)
    {
        CSUpgradeGradeRsp rsp = new CSUpgradeGradeRsp();
        rsp.iTarget = req.iTarget;
        lock (account)
        {
            LansquenetDetail lans = account.Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == req.iTarget; });
            ResLansquenetBase kind = (lans == null) ? null : GameServer.Table<ResLansquenetBase>("ResLansquenetBase").Find(delegate(ResLansquenetBase r) { return r.iID == lans.iResId; });
            ResLansquenetQuality quality = (lans == null) ? null : LansquenetQuality(lans.bQuality);
            List<LansquenetDetail> eaten = new List<LansquenetDetail>();
            for (int i = 0; lans != null && i < req.iItemCnt && i < req.astItemList.Length; i++)
            {
                LansquenetDetail m = account.Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == req.astItemList[i].iInstId; });
                if (m != null && m != lans && !eaten.Contains(m) && !account.PlayList.Exists(delegate(PlayListDetail p) { return p.iRoleID == m.iId; }))
                {
                    eaten.Add(m);
                }
            }
            if (lans == null)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_LANS_INVALID;
            }
            else if (kind == null || quality == null || lans.bQuality >= kind.iMaxQuality)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_QUALITY_REACH_LIMIT;
            }
            else if (eaten.Count < quality.iConsumNum || eaten.Count < req.iItemCnt)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_LANS;
            }
            else if (quality.iNeedGold > account.Gold)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GOLD;
            }
            else if (quality.iNeedDiamond > account.Diamond)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GEM;
            }
            else
            {
                Give(GameServer.GOLD_RESID, -quality.iNeedGold);
                Give(GameServer.DIAMOND_RESID, -quality.iNeedDiamond);
                foreach (LansquenetDetail m in eaten)
                {
                    account.Lansquenets.Remove(m);
                }
                lans.bQuality++;
            }
            rsp.iGrade = (lans == null) ? 0 : lans.bQuality;
        }
        Send((ushort)MsgID.MSGID_UPGRADE_GRADE_RSP, seq, rsp);
    }

    /// <summary>
    /// The substitute mercenaries: operation 3 puts a mercenary (with a weapon) at a position, 1
    /// empties it. The notice holds every position.
    /// </summary>
    private void ChangeLansOpt(CSLansOptSchemeChangeReq req, uint seq)
    {
        CSLansOptSchemeChangeNtf ntf = new CSLansOptSchemeChangeNtf();
        lock (account)
        {
            LansBriefEx at = (req.iOpIdx >= 0 && req.iOpIdx < account.LansOpt.Length) ? account.LansOpt[req.iOpIdx] : null;
            if (at == null || (req.chOperation != 1 && req.chOperation != 3))
            {
                ntf.iEno = protocolMacros.ROLE_OP_ERR_PLAY_LIST_INVALID_INDEX;
            }
            else if (req.chOperation == 3 && !account.Lansquenets.Exists(delegate(LansquenetDetail l) { return l.iId == req.iLansID; }))
            {
                ntf.iEno = protocolMacros.ROLE_OP_ERR_LANS_INVALID;
            }
            else if (req.chOperation == 3 && req.iWeaponID != 0 && !account.Weapons.Exists(delegate(WeaponDetail w) { return w.iId == req.iWeaponID; }))
            {
                ntf.iEno = protocolMacros.ROLE_OP_ERR_INVALID_TARGET;
            }
            else
            {
                at.iLansID = (req.chOperation == 3) ? req.iLansID : 0;
                at.iWeaponID = (req.chOperation == 3) ? req.iWeaponID : 0;
            }
            ntf.stLansOptInfoEx.iPlayLansCount = account.LansOpt.Length;
            for (int i = 0; i < account.LansOpt.Length; i++)
            {
                ntf.stLansOptInfoEx.astLansOptDetailEx[i] = account.LansOpt[i];
            }
        }
        Send((ushort)MsgID.MSGID_CHANGE_LANS_OPT_NTF, seq, ntf);
    }

    /// <summary>
    /// Raw fragments make a weapon their compose table lists: the fragments are taken and the
    /// new weapon, of its table quality and level 1, goes into storage (a role update).
    /// </summary>
    private void WeaponCompose(CSWeaponComposeReq req, uint seq)
    {
        CSWeaponComposeRsp rsp = new CSWeaponComposeRsp();
        rsp.iRawResID = req.iRawResID;
        rsp.iWeaponResID = req.iWeaponResID;
        rsp.iWeaponRevID = req.iWeaponRevID;
        CSUpdateRoleData update = null;
        lock (account)
        {
            ResRawMatWeaponCompose compose = GameServer.Table<ResRawMatWeaponCompose>("ResRawMatWeaponCompose").Find(delegate(ResRawMatWeaponCompose r) { return r.iRawResID == req.iRawResID; });
            WeaponComposeDetail detail = (compose == null) ? null : Array.Find(compose.astWeapons, delegate(WeaponComposeDetail d) { return d != null && d.iResID != 0 && d.iResID == req.iWeaponResID && d.iRevID == req.iWeaponRevID; });
            ResWeaponType type = GameServer.Table<ResWeaponType>("ResWeaponType").Find(delegate(ResWeaponType r) { return r.iWeaponResId == req.iWeaponResID; });
            if (detail == null || type == null)
            {
                rsp.iRetCode = (int)ComposeWeaponError.ERROR_COMPOSE_WEAPON_RESID_CFG_NO_FIND;
            }
            else if (account.ItemCount(req.iRawResID) < detail.iNeedRawCount)
            {
                rsp.iRetCode = (int)ComposeWeaponError.ERROR_COMPOSE_WEAPON_ITEM_NO_ENOUGH;
            }
            else
            {
                update = ComposeWeapon(req.iRawResID, detail.iNeedRawCount, type);
            }
        }
        if (update != null)
        {
            Send((ushort)MsgID.MSGID_UPDATE_ROLE_DATA, 0, update);
        }
        Send((ushort)MsgID.MSGID_WEAPON_COMPOSE_RSP, seq, rsp);
    }

    /// <summary>
    /// Takes the parts and gives the weapon they compose (level 1, its type's quality); the role
    /// update that tells the client of both.
    /// </summary>
    private CSUpdateRoleData ComposeWeapon(int partResID, int partCount, ResWeaponType type)
    {
        account.AddItem(partResID, -partCount);
        WeaponDetail weapon = new WeaponDetail();
        weapon.iId = account.NextGID++;
        weapon.iResId = type.iWeaponResId;
        weapon.bQuality = (byte)type.iWeaponQuality;
        weapon.bQualityLimit = (byte)type.iWeaponQualityLimit;
        weapon.nLevel = 1;
        account.Weapons.Add(weapon);
        CSUpdateRoleData update = new CSUpdateRoleData();
        update.dwSvrTime = GameServer.Now();
        update.iWeaponCount = 1;
        update.astWeapons[0] = weapon;
        update.iPropNum = 1;
        update.astPropItems[0].wResID = (ushort)partResID;
        update.astPropItems[0].wNum = (ushort)account.ItemCount(partResID);
        return update;
    }

    /// <summary>
    /// Role skins: SKIN_ALL answers every skin the role owns; SKIN_REPLACE wears an owned skin (0
    /// takes the worn one off) and answers the one that changed (SKIN_UP).
    /// </summary>
    private void Skin(CSSkinReq req, uint seq)
    {
        CSSkinRes res = new CSSkinRes();
        res.dwNow = GameServer.Now();
        lock (account)
        {
            if (req.chOp == (sbyte)SkinOpType.SKIN_ALL)
            {
                res.chOp = req.chOp;
                SkinAllInfo all = (SkinAllInfo)res.stDataRes.select(req.chOp);
                all.chSkinCount = (sbyte)account.Skins.Count;
                account.Skins.CopyTo(all.astSkinOnes);
            }
            else
            {
                SkinOne worn = account.Skins.Find(delegate(SkinOne s) { return s.chState == (sbyte)SKIN_STATE_TYPE.SKIN_STATE_ON; });
                SkinOne wear = account.Skins.Find(delegate(SkinOne s) { return s.iAvatarID == req.iDataReq; });
                if (req.chOp != (sbyte)SkinOpType.SKIN_REPLACE || (wear == null && req.iDataReq != 0) || (wear != null && wear.dwExpireTime != 0 && wear.dwExpireTime <= res.dwNow))
                {
                    res.chOp = req.chOp;
                    res.iRetCode = protocolMacros.ROLE_OP_ERR_INVALID_TARGET;
                }
                else
                {
                    if (worn != null)
                    {
                        worn.chState = (sbyte)SKIN_STATE_TYPE.SKIN_STATE_HAVE_BUY;
                    }
                    if (wear != null)
                    {
                        wear.chState = (sbyte)SKIN_STATE_TYPE.SKIN_STATE_ON;
                    }
                    res.chOp = (sbyte)SkinOpType.SKIN_UP;
                    res.stDataRes.select(res.chOp);
                    res.stDataRes.stUpdate = wear ?? worn ?? res.stDataRes.stUpdate;
                }
            }
        }
        Send((ushort)MsgID.MSGID_SKIN_RES, seq, res);
    }

    /// <summary>
    /// Binds an owned weapon skin to an owned weapon (taking it off the weapon that showed it);
    /// a weapon of 0 takes the skin off.
    /// </summary>
    private void WeaponSkinBind(CSWeaponSkinBindReq req, uint seq)
    {
        CSWeaponSkinBindRsp rsp = new CSWeaponSkinBindRsp();
        rsp.iTarget = req.iTarget;
        lock (account)
        {
            WeaponSkinInfo skin = account.WeaponSkins.Find(delegate(WeaponSkinInfo s) { return s.iId == req.iTarget; });
            WeaponDetail weapon = account.Weapons.Find(delegate(WeaponDetail w) { return w.iId == req.iWeaponId; });
            if (skin == null || (weapon == null && req.iWeaponId != 0))
            {
                rsp.iEno = protocolMacros.WEAPON_ERR_INVALID_TARGET;
            }
            else
            {
                foreach (WeaponDetail w in account.Weapons)
                {
                    if (w.iSkinId == skin.iId || w == weapon)
                    {
                        w.iSkinId = 0;
                        w.iSkinAvatarId = 0;
                    }
                }
                foreach (WeaponSkinInfo s in account.WeaponSkins)
                {
                    if (weapon != null && s.iWeaponId == weapon.iId)
                    {
                        s.iWeaponId = 0;
                    }
                }
                skin.iWeaponId = req.iWeaponId;
                if (weapon != null)
                {
                    weapon.iSkinId = skin.iId;
                    weapon.iSkinAvatarId = skin.iAvatarId;
                }
            }
            rsp.iWeaponId1 = (skin == null) ? 0 : skin.iWeaponId;
        }
        Send((ushort)MsgID.MSGID_WEAPON_SKIN_BIND_RES, seq, rsp);
    }

    /// <summary>
    /// One of a role's five equipment pieces (iEquipmentType from 1) a level up, up to the role's
    /// own level and the last level its cost table holds: the pieces, gold and diamonds of the
    /// table's row for the level it has.
    /// </summary>
    private void StrengthenEquipment(CSStrengthenEquipmentReq req, uint seq)
    {
        CSStrengthenEquipmentRsp rsp = new CSStrengthenEquipmentRsp();
        rsp.iTarget = req.iTarget;
        rsp.iType = req.iType;
        rsp.iEquipmentType = req.iEquipmentType;
        lock (account)
        {
            TeamMemberDetail main = (req.iType == 1 && account.MainRole != null && account.MainRole.iId == req.iTarget) ? account.MainRole : null;
            LansquenetDetail lans = (req.iType == 2) ? account.Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == req.iTarget; }) : null;
            int part = req.iEquipmentType - 1;
            int[] levels = null;
            if (main != null)
            {
                levels = new int[] { main.iHelmetLevel, main.iJacketLevel, main.iTrousersLevel, main.iShoesLevel, main.iGlovesLevel };
            }
            else if (lans != null)
            {
                levels = new int[] { lans.wHelmetLevel, lans.wJacketLevel, lans.wTrousersLevel, lans.wShoesLevel, lans.wGlovesLevel };
            }
            if (levels == null || part < 0 || part >= levels.Length)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_INVALID_TARGET;
                Send((ushort)MsgID.MSGID_STRENGTHEN_EQUIPMENT_RSP, seq, rsp);
                return;
            }
            int level = levels[part];
            List<ResEquipmentConsume> table = GameServer.Table<ResEquipmentConsume>(equipmentTables[part]);
            ResEquipmentConsume cost = table.Find(delegate(ResEquipmentConsume r) { return r.iLevel == level; });
            int[] pieces = (cost == null) ? new int[0] : new int[] { cost.iWhitePieceID, cost.iWhitePieceNum, cost.iGreenPieceID, cost.iGreenPieceNum,
                cost.iBluePieceID, cost.iBluePieceNum, cost.iPurplePieceID, cost.iPurplePieceNum, cost.iOrangePieceID, cost.iOrangePieceNum };
            bool enough = true;
            for (int i = 0; i < pieces.Length; i += 2)
            {
                enough &= pieces[i + 1] <= 0 || account.ItemCount(pieces[i]) >= pieces[i + 1];
            }
            if (cost == null || !table.Exists(delegate(ResEquipmentConsume r) { return r.iLevel == level + 1; }) || level >= ((main != null) ? main.iLevel : lans.wLevel))
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_LEVEL_LIMIT;
            }
            else if (!enough)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_CONSUME_ITEM_LESS;
            }
            else if (cost.iNeedGold > account.Gold)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GOLD;
            }
            else if (cost.iNeedDiamond > account.Diamond)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GEM;
            }
            else
            {
                for (int i = 0; i < pieces.Length; i += 2)
                {
                    if (pieces[i + 1] > 0)
                    {
                        Give(pieces[i], -pieces[i + 1]);
                    }
                }
                Give(GameServer.GOLD_RESID, -cost.iNeedGold);
                Give(GameServer.DIAMOND_RESID, -cost.iNeedDiamond);
                levels[part]++;
                if (main != null)
                {
                    main.iHelmetLevel = levels[0]; main.iJacketLevel = levels[1]; main.iTrousersLevel = levels[2]; main.iShoesLevel = levels[3]; main.iGlovesLevel = levels[4];
                }
                else
                {
                    lans.wHelmetLevel = (ushort)levels[0]; lans.wJacketLevel = (ushort)levels[1]; lans.wTrousersLevel = (ushort)levels[2]; lans.wShoesLevel = (ushort)levels[3]; lans.wGlovesLevel = (ushort)levels[4];
                }
            }
            rsp.iEquipmentLevel = levels[part];
        }
        Send((ushort)MsgID.MSGID_STRENGTHEN_EQUIPMENT_RSP, seq, rsp);
    }
}
