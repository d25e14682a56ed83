/*
 * Drives the login screen's server panel: a header showing the selected channel's name and status,
 * a start button that logs in to it, and access to the detail picker. Awake registers the panel
 * with FFrontEndHUD, builds the manager's lists, initialises the detail panel, then validates and
 * wires the widgets. It then hides both panels until Show is called. Selection flows from FChnItem
 * clicks through FChannelManager.CurSelectChannelId into SetCurChnMenuShow, and the start button
 * reads curSelectChnId. A hidden cycle of development-server entries can point the connection away
 * from the public server.
 */
#region using

using UnityEngine;

#endregion
public class FChannelPanel : MonoBehaviour
{
    public FChannelDetailPanel chnDetailPanel;
    public GameObject btnStart;
    public GameObject btnChnList;
    public UILabel curChnStateValue;
    public UISprite curChnState;
    public UILabel curChnName;
    public GameObject btnPass;
    public GameObject btnToggleInnerServer;
    public UILabel innerServerText;

    public UILabel lab_Version;

    /// <summary>
    /// Id shown in the header. SetCurChnMenuShow writes it, and it is handed to the manager when
    /// the start button is pressed.
    /// </summary>
    [HideInInspector]
    public uint curSelectChnId;
    GameObject curSelectChnItem;
    /// <summary>
    /// Blocks the start button for one second after each press; StartClickCD clears it.
    /// </summary>
    bool isClicked = false;
    /// <summary>
    /// Index into EDevelopServer; starting at the public entry keeps OnBtnStartClick on the normal
    /// channel login path.
    /// </summary>
    int curServer = (int)EDevelopServer.DEVELOP_SERVER_PUBLIC;

    [Tooltip("游客帐号绑定面板")]
    public GameObject panelGuestBind;
    [Tooltip("游客帐号绑定提示")]
    public UILabel LabelGuestBind;

    /// <summary>
    /// Slots cycled by ToggleInnerServer. The public entry must stay the largest value, since the
    /// cycle wraps past it back to 0.
    /// </summary>
    enum EDevelopServer
    {
        DEVELOP_SERVER_ROBBY = 0,
        DEVELOP_SERVER_DONALD,
        DEVELOP_SERVER_MICHAEL,
        DEVELOP_SERVER_SCHEMER,
        DEVELOP_SERVER_WENBIN,
        DEVELOP_SERVER_BERG,
        DEVELOP_SERVER_BENSON,
        DEVELOP_SERVER_ZACH,
        DEVELOP_SERVER_ZHIWENTAN,
        DEVELOP_SERVER_JINJIA,
        DEVELOP_SERVER_MINYUAN,
        DEVELOP_SERVER_FENGXLI,		
		DEVELOP_SERVER_PUBLIC,
    }


    private void Awake()
    {
        if (FFrontEndHUD.Instance != null)
        {
            // Registering here lets FChnItem and FChnGroupItem reach this panel and its detail
            // panel through the HUD.
            FFrontEndHUD.Instance.channelPanel = this;
        }
        curSelectChnId = 0;
        curSelectChnItem = null;

        // Must run before chnDetailPanel.Init, which binds to the lists this builds.
        FChannelManager.Instance.SetChannelList();

        if (chnDetailPanel != null)
        {
            chnDetailPanel.Init();
        }
        // If a required widget is missing, Awake stops here and the panel stays active and
        // unwired.
        if(!CheckComponentEixt())
        {
            return;
        }

        // OnComponentInit fills the header labels, so it runs only after CheckComponentEixt has
        // confirmed they exist.
        if(!OnComponentInit())
        {
            return;
        }

        this.gameObject.AddComponent<FUITextureCtrl>();
        // Both panels start hidden; Show activates this one, and the channel-list button activates
        // the detail one.
        this.gameObject.SetActive(false);
        chnDetailPanel.gameObject.SetActive(false);

        if (panelGuestBind)
        {
            panelGuestBind.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // Undoes Awake's setup: frees textures tracked by the added FUITextureCtrl and drops the
        // HUD's reference to this panel.
        FUITextureCtrl.ReleaseTextures(this.gameObject);
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.channelPanel = null;
        }
    }

    public void Show()
    {
        // Mail popups stay off while this panel is shown; Close turns them back on and releases
        // any waiting mail.
        FGlobalMiscData.Instance.IsPopMailEnable = false;
        this.gameObject.SetActive(true);

        if (panelGuestBind)
        {
            // Guest-bind logins see the bind prompt panel with its table message; for all other
            // logins it is hidden.
            if (FGlobalMiscData.Instance.IsGuestBind)
            {//VISITOR_SWITCH
                panelGuestBind.SetActive(true);

                if (LabelGuestBind)
                {
                    LabelGuestBind.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_BIND_SERVERSELECT);
                }
            }
            else
            {
                panelGuestBind.SetActive(false);
            }
        }
    }

    public void Close()
    {
        FGlobalMiscData.Instance.IsPopMailEnable = true;
        FMailManager.Instance.PopWaitMail();
        FFrontEndUILoader.Instance.OnUnloadUI(gameObject);
    }

    private void Start()
    {
        if(null != lab_Version)
        {
            lab_Version.text = FVersionManager.Instance.LocalVersion.ToString();
        }
        if (btnToggleInnerServer != null)
        {
            // The development-server toggle is hidden, so ToggleInnerServer runs only if something
            // shows the button again.
            btnToggleInnerServer.gameObject.SetActive(false);
        }
    }

    //components
    bool CheckComponentEixt()
    {
        if (btnStart == null)
        {
            FDebug.LogWarning("btnStart is null");
            return false;
        }
        if (curChnStateValue == null)
        {
            FDebug.LogWarning("curChnStateValue is null");
            return false;
        }
        if (curChnState == null)
        {
            FDebug.LogWarning("curChnState is null");
            return false;
        }
        if (curChnName == null)
        {
            FDebug.LogWarning("curChnName is null");
            return false;
        }
        if (btnPass == null)
        {
            FDebug.LogWarning("btnPass is null");
            return false;
        }
        // btnPass is hidden once the checks pass, though OnComponentInit still wires its click
        // handler.
        btnPass.gameObject.SetActive(false);
        return true;
    }

    bool OnComponentInit()
    {
        SetCurChnMenuShow(FGlobalMiscData.LastLoginId);
        UIEventListener.Get(btnStart).onClick = OnBtnStartClick;
        UIEventListener.Get(btnChnList).onClick = OnBtnChnListClick;
        UIEventListener.Get(btnPass).onClick = OnBtnPassClick;

        btnChnList.SetActive(false);

        return true;
    }



    public void OnBackClick()
    {
        // The GMSDK logout is skipped for guest-bind logins; the rest of the sequence runs before
        // returning to the login scene.
        if (!FGlobalMiscData.Instance.IsGuestBind)
        {
            GMSDK.Instance.logout();
        }

        FGlobalMiscData.Instance.isMSDKReLogin = true;
        FNetMsgManager.Instance.OnLogout();
        MSDK.Instance.logout();
        MSDKUserMgr.Instance.ClearUserInfos();
        FGlobalMiscData.Instance.isLogin = false;
        FFileLogger.Log("LoadLevel Level_Login");
        Application.LoadLevel("Level_Login");
    }

    /// <summary>
    /// 显示当前选中的服务器
    /// </summary>
    public void SetCurChnMenuShow(uint chnId)
    {
        // Fallback chain: the requested id, then the default-flagged channel, then the last
        // channel. With an empty list the header keeps its old text.
        cChnItem chn = FChannelManager.Instance.GetChnById(chnId);
        if (chn == null)
        {
            chn = FChannelManager.Instance.GetDefaultChn();
        }
        if (chn == null)
        {
            chn = FChannelManager.Instance.GetLastChn();
        }
        if (chn == null)
        {
            //没服务器
            return;
        }

        curSelectChnId = chn.ID;
        curChnName.text = chn.name;
        curChnStateValue.text = GetChnStateStr(chn.state);
        curChnState.spriteName = FChnItem.GetChnState(chn.state);
        // The chosen channel's name and zone are also copied into FGlobalPlayerData for the login
        // that follows.
        FGlobalPlayerData.Instance.LoginChannelName = curChnName.text;
        FGlobalPlayerData.Instance.LoginChannelZoneID = chn.zoneId;
    }

    /// <summary>
    /// 服务器状态
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    string GetChnStateStr(uint state)
    {
        // Each known state gets a colour-tagged table message; unknown states reuse the state-0
        // message with bracketed spacing.
        switch (state)
        {
            case 0:
                return "[ababab] " + FTableMgr.Instance.GetPopMsgStr(401) + " [-]"; //停服
            case 1:
                return "[1eff00] " + FTableMgr.Instance.GetPopMsgStr(402) + " [-]";
            case 2:
                return "[ffb74b] " + FTableMgr.Instance.GetPopMsgStr(403) + " [-]";
            case 3:
                return "[ff3a3a] " + FTableMgr.Instance.GetPopMsgStr(404) + " [-]";
            default:
                return "[ababab][ " + FTableMgr.Instance.GetPopMsgStr(401) + " ][-]";

        }
    }
    void OnBtnCreateClick(GameObject btn)
    {
        if (FFrontEndHUD.Instance.createRolePanel != null)
        {
            FFrontEndHUD.Instance.createRolePanel.Show();
        }
    }

    void StartClickCD()
    {
        isClicked = false;
    }

    void OnBtnStartClick(GameObject btn)
    {
        // Repeated presses within a second are dropped. The flag is set before the emulator check,
        // so a refused press also starts the wait.
        if (isClicked)
        {
            return;
        }
        isClicked = true;
        Invoke("StartClickCD", 1.0f);

        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.LOGIN))
        {
            GMSDKLocalization.showEmulatorForbidden();
            return;
        }

        // A development-server slot logs in against whatever URL ToggleInnerServer set and skips
        // the channel lookup.
        if (curServer != (int)EDevelopServer.DEVELOP_SERVER_PUBLIC)
        {
            FGameRoot.Instance.loginMgr.Login(ELoginType.Connect_Login);
        }
        else
        {
            // Recording the choice in the manager lets the detail panel's Close show it in the
            // header.
            FChannelManager.Instance.CurSelectChannelId = curSelectChnId;

            cChnItem chn = FChannelManager.Instance.GetChnById(curSelectChnId);
            // When the id matches no channel, the press does nothing beyond starting the cooldown.
            if( chn != null)
            {
                uint state = chn.state;
                switch (state)
                {
                    // State 0 shows the maintenance notice and stops; every other state goes on to
                    // login.
                    case 0://停服
                        FPopMsgMgr.Instance.Show(GMSDK.Instance.cdnStrings.serverMaintainNotice, POPMSG_TYPE.OK);
                        return;
                    case 1:
                    case 2:
                    case 3:
                    default:
                        break;
                }            

                string chnUrl = FChannelManager.Instance.GetChnURLById(curSelectChnId);
                 
                // A channel with a connect URL logs in through it; one without a URL takes the
                // branch below.
                if (chnUrl != null)
                {
                    FGameRoot.Instance.gcpConnection.SetServerUrls(chnUrl);
                    FGameRoot.Instance.loginMgr.Login(ELoginType.Connect_Login);
                }   
                else
                {
                    // With NET_TOGGLE off, a held item whose channel has no roles opens role
                    // creation; otherwise login is handled as a success with no data. With
                    // NET_TOGGLE on, a test-login event is fired instead.
                    if (!LoginControl.NET_TOGGLE)
                    {
                        if (curSelectChnItem != null && curSelectChnItem.GetComponent<FChnItem>().chnItem.roleNum <=0 )//if is new channel with no roles available
                        {
                            this.OnBtnCreateClick(null);
                            return;
                        }                                                
                        FGameRoot.Instance.loginMgr.HandleLoginSuccess(null);
                    }
                    else
                    {
                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.ROOT_EVENT_TEST_LOGIN, null, null);
                    }
                }
            }
        }
    }

   
    void OnBtnChnListClick(GameObject btn)
    {
        if (chnDetailPanel != null)
        {
            chnDetailPanel.gameObject.SetActive(true);
        }
    }

    void OnBtnPassClick(GameObject btn)
    {
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.ROOT_EVENT_MSDKTEST, null, null);
    }

    public void ToggleInnerServer(GameObject btn)
    {
        // Steps to the next slot and wraps after the public one: from 12 it goes to 13, which
        // becomes 0.
        curServer += 1;

        if (curServer > (int)EDevelopServer.DEVELOP_SERVER_PUBLIC)
        {
            curServer = 0;
        }

        // Each slot points the connection at its own server and sets the label. Every enum value
        // has a case, so the default only logs.
        switch ((EDevelopServer)curServer)
        {
            case EDevelopServer.DEVELOP_SERVER_MINYUAN:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.6.206.142:6628");
                innerServerText.text = "kestrel内网";
                break;

            case EDevelopServer.DEVELOP_SERVER_ZACH:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.123.9.220:6628");
                innerServerText.text = "heron内网";
                break;

            case EDevelopServer.DEVELOP_SERVER_BERG:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.123.9.221:6628");
                innerServerText.text = "plover内网";
                break;

            case EDevelopServer.DEVELOP_SERVER_FENGXLI:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.12.16.111:6628");
                innerServerText.text = "wren内网";
                break;
            // Choosing the public slot again also restores the channel path in OnBtnStartClick.
            case EDevelopServer.DEVELOP_SERVER_PUBLIC:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://203.0.113.22:6431");
                innerServerText.text = "外网";
                break;

            case EDevelopServer.DEVELOP_SERVER_WENBIN:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.123.101.139:6628");
                innerServerText.text = "finch内网";
                break;
            case EDevelopServer.DEVELOP_SERVER_MICHAEL:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.12.17.144:6628");
                innerServerText.text = "robin内网";
                break;
            case EDevelopServer.DEVELOP_SERVER_ZHIWENTAN:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.123.9.222:6628");
                innerServerText.text = "lark内网";
                break;
            case EDevelopServer.DEVELOP_SERVER_JINJIA:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.123.9.224:6628");
                innerServerText.text = "swift内网";
                break;
            case EDevelopServer.DEVELOP_SERVER_BENSON:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.125.26.49:6628");
                innerServerText.text = "tern内网";
                break;
            case EDevelopServer.DEVELOP_SERVER_ROBBY:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.123.9.227:6628");
                innerServerText.text = "egret内网";
                break;
            case EDevelopServer.DEVELOP_SERVER_DONALD:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.123.9.228:6628");
                innerServerText.text = "crane内网";
                break;
            case EDevelopServer.DEVELOP_SERVER_SCHEMER:
                FGameRoot.Instance.gcpConnection.SetServerUrls("tcp://10.123.101.138:6628");
                innerServerText.text = "ibis内网";
                break;
            default:
                FDebug.LogError("Invalid DevelopSever=" + curServer);
                break;
        }
    }
}
