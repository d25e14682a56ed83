/*
 * Fills one friend row with name, level and icon, and enables or greys out its send button based
 * on a cooldown since the friend's last invitation. The cooldown length comes from global config
 * entry 50067; the remaining time drives an FCountTime countdown, whose callback re-enables the
 * button. A click sends a message to the friend's open id through the invite view, asks the friend
 * system to record the send time, and stores the current server time on the row's data.
 */
using UnityEngine;
using protocol;
public class FSendMsgFriendItem : MonoBehaviour
{
    public UITexture playerIcon;
    public UILabel playerName;
    public UILabel playerLv;
    public UIButton btnSend;
    public FCountTime countTime;

    FriendNewBaseInfo info;

    void Awake()
    {
        UIEventListener.Get(btnSend.gameObject).onClick = OnBtnSendClick;
    }

    public void SetData(FriendNewBaseInfo info)
    {
        this.info = info;
        playerName.text = FTableMgr.BytesToString(ref info.stRoleBaseInfo.szName);
        playerLv.text = "LV" + info.stRoleBaseInfo.iLevel;
        MSDKUserMgr.Instance.GetUserIcon(info.ullGID.ToString(), ref playerIcon);
        // With no config entry, leftTime stays 0 and the button is usable at once.
        uint now = 0;
        int leftTime = 0;
        if (FGlobalMiscData.Instance.dicGlobalCfg.ContainsKey(50067))
        {
            GlobalCfg cfg = FGlobalMiscData.Instance.dicGlobalCfg[50067];
            now = FGlobalPlayerData.Instance.NowServerTime;
            // Server time earlier than the invitation time would wrap the unsigned subtraction, so
            // elapsed time is clamped to 0.
            if (now >= info.stRoleBaseInfo.dwInvitationTime)
                now -= info.stRoleBaseInfo.dwInvitationTime;
            else now = 0;
            // Example: a cooldown of 3600 with an invitation 1000 seconds ago gives 2600, so the
            // button is grey, has no collider, and the countdown shows.
            leftTime = cfg.iValue - (int)now;
        }
        btnSend.defaultColor = (leftTime <= 0) ? Color.white : Color.gray;
        btnSend.UpdateColor(true, true);
        btnSend.collider.enabled = (leftTime <= 0);
        
        if (leftTime > 0)
        {
            countTime.SetTime(null, leftTime, OnTimeLeaveFunc, FCountTime.ETimeFormat.HH_MM);
            countTime.gameObject.SetActive(true);
        }
        else
        {
            countTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called when the countdown ends; it restores the state SetData gives when leftTime is 0 or
    /// less.
    /// </summary>
    void OnTimeLeaveFunc()
    {
        btnSend.defaultColor = Color.white;
        btnSend.collider.enabled = true;
        countTime.gameObject.SetActive(false);
    }

    void OnBtnSendClick(GameObject go)
    {
        // Without the friend panel and its invite view, the click does nothing.
        if (FFrontEndHUD.Instance._friendSysPanel != null && FFrontEndHUD.Instance._friendSysPanel.invitePlayerView != null)
        {
            string openId = FTableMgr.BytesToString(ref info.stMsdkFriendInfo.szOpenId);
            FFrontEndHUD.Instance._friendSysPanel.invitePlayerView.SendCenterMsgToFriend(openId);
            FGameRoot.Instance.friendSysManager.HandleSetSendMsgFriendTimeReq(info.ullGID);
            // The new time only changes the button once SetData runs again.
            info.stRoleBaseInfo.dwInvitationTime = FGlobalPlayerData.Instance.NowServerTime;
        }
    }
}
