/*
 * Drives a share panel. Awake wires the share buttons and the description toggles, shows the
 * button for the logged-in platform and requests that platform's share picture config. It also
 * starts with the description collapsed. SetWelfareInfo builds the description text from
 * pop-message lines and the activity period, then updates the limit labels. A share click is
 * ignored for one second after the last accepted one; ShareRedBag then reads the platform picture
 * from the global config dictionary and calls the matching MSDK share method.
 */
using System;
using UnityEngine;

public class FWelfareInfoShareMode : MonoBehaviour
{
    public UITexture shareImg;
    public UILabel desc;

    public GameObject descRoot;
    public GameObject descBtn;

    public GameObject btnShareQQFriend;
    public GameObject btnShareWXFriend;

    public UILabel vipLimit;
    public UILabel levelLimit;

    /// <summary>
    /// Set on an accepted share click and cleared by DelayClick one second later.
    /// </summary>
    private bool isClicked = false;

    #region FWelfareShare

    /// <summary>
    /// Click handlers are attached before the login check. When there is no login info, both
    /// buttons keep their prefab visibility and descRoot is not hidden.
    /// </summary>
    private void Awake()
    {
        UIEventListener.Get(btnShareQQFriend).onClick = OnBtnClick;
        UIEventListener.Get(btnShareWXFriend).onClick = OnBtnClick;
        UIEventListener.Get(descRoot).onClick         = OnDescClick;
        UIEventListener.Get(descBtn).onClick          = OnDescClick;

        //判断平台个数
        if (MSDK.Instance.loginRetInfo == null)
            return;

        // Platforms other than QQ, QQHall and Weixin send no request and leave both buttons as
        // they are in the prefab.
        switch (MSDK.Instance.loginRetInfo.platform) {
            case PlatformType.QQ:
            case PlatformType.QQHall:
                // ShareRedBag reads this key from FGlobalMiscData.dicGlobalCfg and returns without
                // sharing if it is absent.
                FGameRoot.Instance.loginMgr.HandleGloablCfgReq((int)protocol.GlobalCfgKey.GCK_LOGIN_WELCUST_SHARINT_QQPIC);
                btnShareQQFriend.SetActive(true);
                btnShareWXFriend.SetActive(false);
                break;
            case PlatformType.Weixin:
                FGameRoot.Instance.loginMgr.HandleGloablCfgReq((int)protocol.GlobalCfgKey.GCK_LOGIN_WELCUST_SHARINT_WECHATPIC);
                btnShareQQFriend.SetActive(false);
                btnShareWXFriend.SetActive(true);
                break;
        }

        descRoot.SetActive(false);
    }

    /// <summary>
    /// Only a null act is checked; cfg is used directly. The text is message 700237 on its own
    /// line, then 700238 followed by the begin and end times, then 700239 to 700241 each on its own
    /// line, with 700242 last.
    /// </summary>
    public void SetWelfareInfo(FIdipAct idipAct)
    {
        if (idipAct == null)
            return;

        protocol.ActivityCfg activityCfg = idipAct.cfg;

        string info = string.Empty;
        info = FTableMgr.Instance.GetPopMsgStr(700237)+"\n";
        info += FTableMgr.Instance.GetPopMsgStr(700238);
        info += Convert.ToDateTime(FTableMgr.BytesToString(ref activityCfg.szBeginTime)).ToString("yyyy/MM/dd HH:mm") + " - ";
        info += Convert.ToDateTime(FTableMgr.BytesToString(ref activityCfg.szEndTime)).ToString("yyyy/MM/dd HH:mm") +"\n";
        info += FTableMgr.Instance.GetPopMsgStr(700239) + "\n";
        info += FTableMgr.Instance.GetPopMsgStr(700240) + "\n";
        info += FTableMgr.Instance.GetPopMsgStr(700241) + "\n";
        info += FTableMgr.Instance.GetPopMsgStr(700242);
        desc.text = info;

        RefreshLimit(idipAct.cfg);
    }

    /// <summary>
    /// descBtn and descRoot toggle each other: clicking the button expands the description, and
    /// clicking the expanded root collapses it again.
    /// </summary>
    private void OnDescClick(GameObject go)
    {
        if (go == descBtn) {
            descBtn.SetActive(false);
            descRoot.SetActive(true);
        }else if(go == descRoot) {
            descBtn.SetActive(true);
            descRoot.SetActive(false);
        }
    }

    private void DelayClick()
    {
        isClicked = false;
    }

    private void OnBtnClick(GameObject go)
    {
        //防止连续点分享
        if (isClicked)
            return;
        // Invoke finds DelayClick by its name string, so renaming that method would leave the gate
        // closed for good.
        isClicked = true;
        Invoke("DelayClick", 1.0f);
        
        if (btnShareQQFriend == go) {
            ShareRedBag(ShareTargetType.QQSession);
        }else if (btnShareWXFriend == go) {
            ShareRedBag(ShareTargetType.QQSession);
        }
    }

    /// <summary>
    /// The login platform, not the clicked button, picks the share call. The title and description
    /// come from messages 700264 and 700265, and a missing config key ends the share without a
    /// message.
    /// </summary>
    private void ShareRedBag(ShareTargetType scene)
    {
        if (MSDK.Instance.loginRetInfo == null)
            return;

        string title = FTableMgr.Instance.GetPopMsgStr(700264);
        string desc  = FTableMgr.Instance.GetPopMsgStr(700265);
        switch (MSDK.Instance.loginRetInfo.platform) {
            case PlatformType.QQ:
            case PlatformType.QQHall:
                if (!FGlobalMiscData.Instance.dicGlobalCfg.ContainsKey((int)protocol.GlobalCfgKey.GCK_LOGIN_WELCUST_SHARINT_QQPIC))
                    return;

                protocol.GlobalCfg cfg = FGlobalMiscData.Instance.dicGlobalCfg[(int)protocol.GlobalCfgKey.GCK_LOGIN_WELCUST_SHARINT_QQPIC];
                // The picture value is the config's szStrValue bytes converted to a string;
                // message 200023 supplies the last argument.
                MSDK.Instance.shareStructMsg_QQ(scene, title, desc, FTableMgr.BytesToString(ref cfg.szStrValue), FTableMgr.Instance.GetPopMsgStr(200023));
                break;
            case PlatformType.Weixin:
                if(!FGlobalMiscData.Instance.dicGlobalCfg.ContainsKey((int)protocol.GlobalCfgKey.GCK_LOGIN_WELCUST_SHARINT_WECHATPIC))
                    return;
                protocol.GlobalCfg cfg2 = FGlobalMiscData.Instance.dicGlobalCfg[(int)protocol.GlobalCfgKey.GCK_LOGIN_WELCUST_SHARINT_WECHATPIC];

                // The Weixin share passes the "MSG_INVITE" tag, the invite path from FShareManager
                // and an empty final string.
                MSDK.Instance.shareWithUrl_WX(scene, title, desc, FTableMgr.BytesToString(ref cfg2.szStrValue), "MSG_INVITE", FShareManager.Instance.GetShareInvitePath(), string.Empty);
                break;
        }
    }

    #endregion

    //显示VIP与等级跳转条件
    private void RefreshLimit(protocol.ActivityCfg cfg)
    {
        // Uses the same label rules as the award mode's limit refresh, with no jump flag.
        vipLimit.gameObject.SetActive(false);
        levelLimit.gameObject.SetActive(false);
        if (null == cfg) {
            return;
        }

        //VIP
        if (cfg.chCompassableMaxVIPLevel != 0) {
            vipLimit.gameObject.SetActive(true);
            //只有最大VIPLevel
            if (cfg.chCompassableMinVIPLevel == cfg.chCompassableMaxVIPLevel) {
                string temp = string.Format(FTableMgr.Instance.GetPopMsgStr(1118),cfg.chCompassableMaxVIPLevel);
                vipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700406), temp);
                
            } else {
                vipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1117),
                    cfg.chCompassableMinVIPLevel, cfg.chCompassableMaxVIPLevel);
            }
        }

        //角色等级
        if (cfg.chCompassableMaxLevel != 0) {
            levelLimit.gameObject.SetActive(true);

            if (cfg.chCompassableMinLevel == cfg.chCompassableMaxLevel) {
                levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700408), cfg.chCompassableMaxLevel);
            }else 
            {
                levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700408),
                                        cfg.chCompassableMinLevel+"~"+cfg.chCompassableMaxLevel);
            }
        }
    }
}
