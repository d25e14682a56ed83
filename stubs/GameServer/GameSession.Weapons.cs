// Stands in for the game's server: the weapon plans' updates, a weapon composed from its parts and a mercenary's lock, worked out from the request, the role's account and the game's tables.
using protocol;
using tdrStruct;

public partial class GameSession
{
    private bool HandleWeaponsRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_EQUIP_SCHEME_REQ:
                return UpdateWeaponPlan(body.stEquipSchemeReq, seq);
            case MsgID.MSGID_COMPOSE_WEAPON_REQ:
                ComposeFromParts(body.stComposeWeaponReq, seq);
                return true;
            case MsgID.MSGID_LANSQUENET_LOCK_REQ:
                LockLansquenet(MsgID.MSGID_LANSQUENET_LOCK_REQ, body.stLansquenetLockReq, true, seq);
                return true;
            case MsgID.MSGID_LANSQUENET_UNLOCK_REQ:
                LockLansquenet(MsgID.MSGID_LANSQUENET_UNLOCK_REQ, body.stLansquenetUnlockReq, false, seq);
                return true;
        }
        return false;
    }

    /// <summary>
    /// A plan's main or off hand set to a weapon the role owns (the main hand never empty), kept in
    /// the account for the next query (GameSession.Pvp.cs answers it); a plan not unlocked is
    /// refused, as is a weapon the role does not own.
    /// </summary>
    private bool UpdateWeaponPlan(CSEquipSchemeGameReq req, uint seq)
    {
        if (req.chOperation != (sbyte)EquipSchemeOpType.EquipSchemeOpType_Update)
        {
            return false;
        }
        CSEquipSchemeUpdateReq update = req.stEquipSchemeDataReq.stEquipSchemeUpdateReq;
        CSEquipSchemeGameRsp rsp = new CSEquipSchemeGameRsp();
        rsp.chOperation = req.chOperation;
        CSEquipSchemeUpdateRsp done = (CSEquipSchemeUpdateRsp)rsp.stEquipSchemeDataRsp.select(req.chOperation);
        bool main = update.iUpdateType == (int)ChangeTypeMacros.MAIN_HAND;
        lock (account)
        {
            EquipScheme[] plans = account.WeaponPlans();
            EquipScheme plan = (update.iSchemeId >= 1 && update.iSchemeId <= plans.Length) ? plans[update.iSchemeId - 1] : null;
            if (plan == null || plan.iUnlocked == 0 || (!main && update.iUpdateType != (int)ChangeTypeMacros.OFF_HAND) || (main && update.iId == 0))
            {
                rsp.iEno = protocolMacros.EQUIPSCHEME_INVALID_PARAMETERS;
            }
            else if (update.iId != 0 && !account.Weapons.Exists(delegate(WeaponDetail w) { return w.iId == update.iId; }))
            {
                rsp.iEno = protocolMacros.WEAPON_ERR_INVALID_TARGET;
            }
            else
            {
                if (main)
                {
                    plan.iMainHand = update.iId;
                }
                else
                {
                    plan.iOffHand = update.iId;
                }
                done.iSchemeId = update.iSchemeId;
                done.iUpdateType = update.iUpdateType;
                done.iId = update.iId;
            }
        }
        Send((ushort)MsgID.MSGID_EQUIP_SCHEME_RSP, seq, rsp);
        return true;
    }

    /// <summary>
    /// A weapon made from its parts: the part's ResItemInfo names the weapon (iComposeID) and how
    /// many parts it takes (iNeedCount); those are taken and the weapon, of its type's quality and
    /// level 1, goes into storage (a role update). The answer names the part, whose record the
    /// parts dialog reads to show the weapon made.
    /// </summary>
    private void ComposeFromParts(CSComposeWeaponReq req, uint seq)
    {
        CSComposeWeaponRsp rsp = new CSComposeWeaponRsp();
        rsp.iResId = req.iResId;
        CSUpdateRoleData update = null;
        lock (account)
        {
            ResItemInfo part = ItemInfo(req.iResId);
            ResWeaponType type = (part == null || part.iComposeID == 0) ? null
                : GameServer.Table<ResWeaponType>("ResWeaponType").Find(delegate(ResWeaponType r) { return r.iWeaponResId == part.iComposeID; });
            if (type == null || part.iNeedCount <= 0)
            {
                rsp.iEno = (int)ComposeWeaponError.ERROR_COMPOSE_WEAPON_RESID_CFG_NO_FIND;
            }
            else if (account.ItemCount(req.iResId) < part.iNeedCount)
            {
                rsp.iEno = (int)ComposeWeaponError.ERROR_COMPOSE_WEAPON_ITEM_NO_ENOUGH;
            }
            else
            {
                update = ComposeWeapon(req.iResId, part.iNeedCount, type);
            }
        }
        if (update != null)
        {
            Send((ushort)MsgID.MSGID_UPDATE_ROLE_DATA, 0, update);
        }
        Send((ushort)MsgID.MsgIdCsComposeWeaponRsp, seq, rsp);
    }

    /// <summary>
    /// A mercenary locked or unlocked: kept in the account, the next sign-in's role data carries it
    /// (LansquenetDetail.chIsLock), and a locked one is not sold. Locking a locked one or unlocking
    /// an unlocked one changes nothing and is refused. The answer is empty (the client reads
    /// none); a refusal comes by the error answer before it.
    /// </summary>
    private void LockLansquenet(MsgID request, CSLansquenetLockReq req, bool locking, uint seq)
    {
        int code = 0;
        lock (account)
        {
            LansquenetDetail lans = account.Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == req.iTarget; });
            if (lans == null)
            {
                code = protocolMacros.ROLE_OP_ERR_LANS_INVALID;
            }
            else if ((lans.chIsLock != 0) == locking)
            {
                code = locking ? protocolMacros.WEAPON_ERR_HAVE_LOCK : protocolMacros.WEAPON_ERR_HAVE_UNLOCK;
            }
            else
            {
                lans.chIsLock = (sbyte)(locking ? 1 : 0);
            }
        }
        if (code != 0)
        {
            Refuse(request, code, seq);
        }
        Send((ushort)(locking ? MsgID.MSGID_LANSQUENET_LOCK_RSP : MsgID.MSGID_LANSQUENET_UNLOCK_RSP), seq, new CSLansquenetLockRsp());
    }
}
