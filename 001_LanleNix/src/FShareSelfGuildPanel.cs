/*
 * Shows the player's own guild card on the front-end HUD so that the base class can capture and
 * share it. Show fills the icon, name, ID, level and member count from FGuildManager's cached
 * guild detail, then arms the base timer and activates the panel. When the share interface reports
 * a friend or space share, the matching override records it on FGuildManager and fires the
 * GuildShare event.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class FShareSelfGuildPanel : FSharePanelBase
{
    public UITexture iconTex;
    public UILabel nameLab;
    public UILabel idLab;
    public UILabel lvLab;
    public UILabel memberNumLab;
    public UILabel platForm;//for client
    public UILabel phoneType;//for client

    private UITweener[] twns;
    private UnpauseParticleSystem[] UnPar;

    public override void Awake()
    {
        // Found before base.Awake deactivates the panel, since lookups on inactive children would
        // return nothing.
        twns = gameObject.GetComponentsInChildren<UITweener>();
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = false;
            }
        }

        UnPar = gameObject.GetComponentsInChildren<UnpauseParticleSystem>();

        base.Awake();
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareSelfGuildPanel = this;
        }
        panelStyle = FShareManager.PanelStyle.MainPage;
        if (FShareManager.Instance != null)
        {
            // The show duration is taken from FShareManager's guild setting when the manager
            // exists.
            this.showTime = FShareManager.Instance.shareSelfGuildTime;
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Detaches the icon texture from the widget as the panel is destroyed, then drops the
        // front-end HUD reference.
        if (iconTex != null)
        {
            iconTex.mainTexture = null;
        }
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareSelfGuildPanel = null;
        }
    }

    public void Show()
    {
        // Without cached guild detail, the panel stays hidden and no capture is armed.
        FGuildSummaryInfo detail = FGuildManager.Instance.mSelfGuildDetailInfo;
        if (detail == null)
        {
            return;
        }
        if (iconTex)
        {
            FUICommon.SetItemIconByPath(iconTex, FGuildManager.Instance.DefaultIconPath(detail.nIconIndex));
        }

        //设置平台
        if (platForm)
        {
            // The platform text depends on the login platform. Any platform other than QQ or
            // Weixin hides the label.
            if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
            {
                platForm.text = FTableMgr.Instance.GetPopMsgStr(696);
            }
            else if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
            {
                platForm.text = FTableMgr.Instance.GetPopMsgStr(695);
            }
            else
            {
                platForm.gameObject.SetActive(false);
            }
        }

        //设置手机类型
        if (phoneType)
        {
            phoneType.text = FTableMgr.Instance.GetPopMsgStr(698);
        }


        if (nameLab)
        {
            nameLab.text = detail.strName;
        }
        if (idLab)
        {
            idLab.text = detail.ullID.ToString();
        }
        if (lvLab)
        {
            lvLab.text = FGuildManager.getGuildLevelTypeName(detail.nLevel);
        }
        if (memberNumLab)
        {
            // The member count is the single argument formatted into the table message.
            memberNumLab.text = string.Format(FTableMgr.Instance.GetPopMsgStr(586), detail.nMemberCount.ToString());
        }

        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.GUILDSELF;
        // The countdown is armed before activation, because Update only runs while the object is
        // active.
        ResetWaitAction();
        this.gameObject.SetActive(true);

        if (UnPar != null)
        {
            for (int i = 0; i < UnPar.Length; i++)
            {
                UnPar[i].Replay();
            }
        }
        // Scale forwarded to the share interface with the capture.
        scaleFactor = 0.78f;


        if (platForm)
        {
            platForm.gameObject.SetActive(false);
        }
        if (phoneType)
        {
            phoneType.gameObject.SetActive(false);
        }

    }
    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public override void ShareFriendDone()
    {
        SetShareDone(0);
    }

    public override void ShareSpaceDone()
    {
        SetShareDone(1);
    }

    /// <summary>
    /// num selects the channel: 0 comes from ShareFriendDone and 1 from ShareSpaceDone. Without an
    /// FGuildManager, nothing is recorded and no event fires.
    /// </summary>
    public void SetShareDone(int num = 0)
    {
        if (FGuildManager.Instance)
        {
            FGuildManager.Instance.SetGuildShared(num, true);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GuildShare, null);
        }
    }
}
