/*
 * Settings popup for nearby-player options, with one switch for allowing chat and one for sharing
 * position. Each click sends a switch-change request to the login manager and locks that switch.
 * The lock is cleared only when the matching Refresh…State method runs, which also sets the switch
 * from FLbsManager's flags.
 */
using UnityEngine;

public class FNearFriendSettingPanel : MonoBehaviour
{
    public GameObject closeBtn;             //关闭按钮
    public FSwitchBtn chatSwitch;           //聊天开关
    public FSwitchBtn posiSwitch;           //定位开关

    /// <summary>
    /// Set when a request is sent and cleared only by RefreshChatSwitchState, so further clicks are
    /// ignored until the state is refreshed.
    /// </summary>
    bool isChatCD;                          //聊天开关cd
    bool isPosiCD;                          //定位开关cd

    void Awake()
    {
        if (closeBtn) UIEventListener.Get(closeBtn).onClick = Close;

        if (chatSwitch != null)
            UIEventListener.Get(chatSwitch.gameObject).onClick = SwitchChat;

        if (posiSwitch) UIEventListener.Get(posiSwitch.gameObject).onClick = SwitchPosi;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);

        RefreshSwitchState();
    }

    public void RefreshSwitchState()
    {
        RefreshChatSwitchState();
        RefreshPosiSwitchState();
    }

    public void RefreshChatSwitchState()
    {
        if (chatSwitch)
        {
            isChatCD = false;
            // The switch shows the inverse of the manager's disabled flag, so it is on when chat
            // is allowed.
            chatSwitch.SetState(!FLbsManager.Instance.isDisabledAllowedChat);
        }
    }

    public void RefreshPosiSwitchState()
    {
        if (posiSwitch)
        {
            isPosiCD = false;
            posiSwitch.SetState(!FLbsManager.Instance.isDisabledSharePosi);
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void Close(GameObject btn)
    {
        Hide();
    }

    private void SwitchChat(GameObject btn)
    {
        if (isChatCD)
        {
            //cd中
            return;
        }

        // Sends true when chat is currently not disabled and false otherwise. The switch is not
        // changed here; it waits for a state refresh.
        if (!FLbsManager.Instance.isDisabledAllowedChat)
        {
            FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((uint)SWITCH_ID.ALLOW_SHOW, true);
        }
        else 
        {
            FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((uint)SWITCH_ID.ALLOW_SHOW, false);
        }

        isChatCD = true;
    }

    private void SwitchPosi(GameObject btn)
    {
        //cd
        if (isPosiCD)
        {
            return;
        }

        // Same pattern as SwitchChat, for the SHARE_POSI_ID switch and the isDisabledSharePosi
        // flag.
        if (!FLbsManager.Instance.isDisabledSharePosi)
        {
            FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((uint)SWITCH_ID.SHARE_POSI_ID, true);
        }
        else
        {
            FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((uint)SWITCH_ID.SHARE_POSI_ID, false);
        }
        
        isPosiCD = true;
    }

    void Start()
    {

    }
}
