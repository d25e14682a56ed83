// Stands in for the game's server: the settings' switches -- the viewing (observe) flag and the role's switch word, both kept in the account.
using protocol;

public partial class GameSession
{
    private bool HandleSettingsRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MsgIDCsRoleSetOBFlagReq:
                CSRoleSetOBFlagRsp look = new CSRoleSetOBFlagRsp();
                ulong switches = SetSwitches(protocolMacros.CS_SWITCH_FORBID_OB, body.stRoleSetOBFlagReq.chOBForBidFlag != 0);
                look.chCurrOBForBidFlag = (sbyte)((switches & protocolMacros.CS_SWITCH_FORBID_OB) != 0 ? 1 : 0);
                Send((ushort)MsgID.MsgIDCsRoleSetOBFlagRsp, seq, look);
                return true;
            case MsgID.MsgIDSwitchChangeReq:
                CSSwitchChangeNotify notify = new CSSwitchChangeNotify();
                notify.ullFlag = SetSwitches(body.stSwitchChangeReq.ullFlag, body.stSwitchChangeReq.bEnable != 0);
                Send((ushort)MsgID.MsgIDSwitchChangeNotify, seq, notify);
                return true;
        }
        return false;
    }

    /// <summary>
    /// Sets or clears the given bits of the role's switch word; the whole word as it is then.
    /// </summary>
    private ulong SetSwitches(ulong bits, bool on)
    {
        lock (account)
        {
            account.Switches = on ? account.Switches | bits : account.Switches & ~bits;
            return account.Switches;
        }
    }
}
