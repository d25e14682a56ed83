// Stands in for the game's server: the answers to the PVP battle record (the role's last finished matches, as the match server recorded them) and to the KOF line-up's changes.
using System;
using protocol;

public partial class GameSession
{
    private bool HandlePvpMoreRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_PVP_BATTLE_RECORD_REQ:
                BattleRecord(seq);
                return true;
            case MsgID.MSGID_CHANGE_PVPLANS_OPT_REQ:
                ChangeKof(body.stPVPLansOptKOFChgReq.stPVPLansOptList, seq);
                return true;
        }
        return false;
    }

    /// <summary>
    /// The role's finished matches, oldest first; none before its first.
    /// </summary>
    private void BattleRecord(uint seq)
    {
        CSGetPvPBattleRecordRsp rsp = new CSGetPvPBattleRecordRsp();
        lock (account)
        {
            rsp.iRecordCnt = Math.Min(account.Battles.Count, rsp.astRecordList.Length);
            account.Battles.CopyTo(account.Battles.Count - rsp.iRecordCnt, rsp.astRecordList, 0, rsp.iRecordCnt);
        }
        Send((ushort)MsgID.MSGID_PVP_BATTLE_RECORD_RSP, seq, rsp);
    }

    /// <summary>
    /// Puts a mercenary the role owns, with a weapon it owns (or none), in a place of the KOF
    /// line-up, or with mercenary 0 empties the place; the sub weapon's index sets the sub weapon.
    /// A mercenary of a kind another place holds is refused; a weapon placed elsewhere moves here,
    /// as the client's weapon swap (FUIWeaponCompare.ReplaceKOFWeapon) asks. The notice carries the
    /// line-up as it stands and the number of places.
    /// </summary>
    private void ChangeKof(PVPLansOptInfo req, uint seq)
    {
        CSPVPLansOptKOFChgNtf ntf = new CSPVPLansOptKOFChgNtf();
        lock (account)
        {
            LansOptKOFBrief[] places = account.Kof.astLansOptKOFList;
            int lans = req.stTarget.iLansID, weapon = req.stTarget.iLansWeaponID;
            bool sub = req.iIndex == protocolMacros.KOF_CHG_SUB_WEAPON_IDX;
            LansquenetDetail mercenary = account.Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == lans; });
            if (!sub && (req.iIndex < 0 || req.iIndex >= GuestAccount.KOF_SLOTS))
            {
                ntf.iEno = protocolMacros.ROLE_OP_ERR_KOF_INVALID_IDX;
            }
            else if (!sub && lans != 0 && mercenary == null)
            {
                ntf.iEno = protocolMacros.ROLE_OP_ERR_LANS_INVALID;
            }
            else if (!sub && lans != 0 && PlacedElsewhere(req.iIndex, mercenary))
            {
                ntf.iEno = protocolMacros.ROLE_OP_ERR_LANS_SAME_TYPE;
            }
            else if ((lans != 0 || sub) && weapon != 0 && !account.Weapons.Exists(delegate(WeaponDetail w) { return w.iId == weapon; }))
            {
                ntf.iEno = protocolMacros.ROLE_OP_ERR_KOF_INVALID_WEAPON;
            }
            else
            {
                if (lans == 0 && !sub)
                {
                    weapon = 0;
                }
                for (int i = 0; i < GuestAccount.KOF_SLOTS && weapon != 0; i++)
                {
                    if (places[i].iLansWeaponID == weapon)
                    {
                        places[i].iLansWeaponID = 0;
                    }
                }
                if (account.Kof.iSubWeaponID == weapon)
                {
                    account.Kof.iSubWeaponID = 0;
                }
                if (sub)
                {
                    account.Kof.iSubWeaponID = weapon;
                }
                else
                {
                    places[req.iIndex].iLansID = lans;
                    places[req.iIndex].iLansWeaponID = weapon;
                }
            }
            ntf.iPVPLansCount = GuestAccount.KOF_SLOTS;
            ntf.stCurPVPLansOptKOF.iSubWeaponID = account.Kof.iSubWeaponID;
            for (int i = 0; i < places.Length; i++)
            {
                ntf.stCurPVPLansOptKOF.astLansOptKOFList[i].iLansID = places[i].iLansID;
                ntf.stCurPVPLansOptKOF.astLansOptKOFList[i].iLansWeaponID = places[i].iLansWeaponID;
            }
        }
        Send((ushort)MsgID.MSGID_CHANGE_PVPLANS_OPT_NTF, seq, ntf);
    }

    /// <summary>
    /// Whether a place of the line-up other than the one given holds this mercenary or one of its
    /// kind (the same resource).
    /// </summary>
    private bool PlacedElsewhere(int index, LansquenetDetail mercenary)
    {
        for (int i = 0; i < GuestAccount.KOF_SLOTS; i++)
        {
            int placed = account.Kof.astLansOptKOFList[i].iLansID;
            LansquenetDetail other = placed == 0 || i == index ? null : account.Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == placed; });
            if (other != null && other.iResId == mercenary.iResId)
            {
                return true;
            }
        }
        return false;
    }
}
