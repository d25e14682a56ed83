/*
 * Draws one row of a ranking list: the rank badge, head icon, names, score with its caption, VIP
 * badges, title, main-hand weapon and the stamina-gift and add-friend controls. A list owner calls
 * UpdateByFriendGid for friend rankings or UpdateByAreaPlayerGid for server-wide rankings. Each
 * first puts the widgets back to a default layout, then fills the row from FGlobalPlayerData,
 * FFriendSysManager or the passed arguments, depending on whose Gid it is. The setters keep plain
 * copies of the shown texts in the display* fields, so OnBtnPress can redraw them in pressed or
 * released colours. SetHealthState stores nowtype, which OnClickSendHealth later reads to choose
 * the request or popup.
 */
using UnityEngine;
using tdrStruct;
using protocol;

public class FRankingItem : MonoBehaviour {
    /// <summary>
    /// Crown sprite for ranks 1 to 3; setItemInfo shows either this or the number in txtMingCi,
    /// never both.
    /// </summary>
    public UISprite mingCi;
    public UITexture playerIcon;

    public UISprite tiLi;

    //排行榜上的数据
    public UILabel txtDamage;   //伤害
    public UILabel txtPvPDamage;    //PVP排名
    public UILabel txtHistoryDamage;    //历史伤害
    public UILabel txtScoreType;    //PVP积分下面的字

    public UILabel txtName;
    public UILabel txtSnsName;
    public UILabel txtMingCi;
    /// <summary>
    /// These five health widgets are switched by SetHealthState, which hides them all and then
    /// shows the set for one state.
    /// </summary>
    public UISprite SendedIcon;
    public UISprite CanSendIcon;
    public UISprite LeaveTimeBg;
    public UILabel timelabel;
    public FCountTime timeCout;
    public UISprite OffIcon;
    public UISprite ONIcon;

    /// <summary>
    /// UpdateByFriendGid turns these on. The area path hides rightobject and addFriendObj, and the
    /// per-type setters hide the ones their row type does not use.
    /// </summary>
    public GameObject rightobject;
    public GameObject addFriendObj;
    public GameObject beginAddFriendBtn;
    public GameObject endAddFriendBtn;

    [Tooltip("好友的主手武器图标")]
    public UITexture TextureWeaponIcon;
    /// <summary>
    /// Quality sprite paired with TextureWeaponIcon; only SetWeaponIcon shows it, and both Update
    /// methods hide it first.
    /// </summary>
    public UISprite SpriteWeaponQuality;
    public UITexture imageTitleIcon;
    public UITexture imageTitleRibbon;
    /// <summary>
    /// Last state given to SetHealthState: 0 shows CanSendIcon, 1 SendedIcon plus the countdown, 2
    /// OffIcon and 3 ONIcon. OnClickSendHealth branches on this value.
    /// </summary>
    private int nowtype = 0;

    /// <summary>
    /// Role id of the row; 0 until an Update method runs. Comparing it with
    /// FGlobalPlayerData.Instance.PlayerGid decides the self-versus-other behaviour in the press,
    /// click and gift handlers.
    /// </summary>
    private ulong nowGid = 0;
    /// <summary>
    /// Open id passed to every ReqFriendOperation call. It is assigned only when the shown row has
    /// an open id (the local MSDK profile or a friend's MSDK record); otherwise it keeps whatever
    /// was assigned earlier.
    /// </summary>
    private string m_openid;
    private FSelectButton selectBtn = null;

    /// <summary>
    /// index and friendOpType are stored only by UpdateByFriendGid so that RefreshSelf can replay
    /// the same call.
    /// </summary>
    private int index;
    private UIFriendRankType friendOpType = UIFriendRankType.Rank_Normal;
    private ERankViewType rankViewType;
    //RoleHead
    public UILabel VipLabel;
    public UISprite spPlatVip;
    /// <summary>
    /// Caption for last-week scores, loaded once in Awake from pop message 585.
    /// </summary>
    private string displayTypeName;
    /// <summary>
    /// display* fields hold the shown texts without colour markup. OnBtnPress wraps them in new
    /// colour codes, so a setter that writes a label must also update its field or a press will
    /// bring back an older text.
    /// </summary>
    private string displayName = "mySelf";
    private string displaySNSName = "mySelf";
    private string displayScore = "0";
    private string displayScoreType = string.Empty;

    /// <summary>
    /// Read-only access to the row's role id for the list owner.
    /// </summary>
    public ulong NowGid
    {
        get
        {
            return nowGid;
        }
    }

    /// <summary>
    /// The press handler is added with += and removed in OnDestroy. The add-friend click is
    /// assigned with =, which replaces any earlier handler on that button.
    /// </summary>
    void Awake() {
        selectBtn = gameObject.GetComponent<FSelectButton>();
        if (selectBtn == null) {
            FDebug.Log("selectBtn is null");
        }
        UIEventListener.Get(gameObject).onPress += OnBtnPress;
        UIEventListener.Get(beginAddFriendBtn).onClick = OnAddFriend;
        if (timeCout)
        {
            timeCout.IgnoreTimeScale = true;
        }
        // The caption is fetched once here, so every later row update reuses the same string.
        displayTypeName = FTableMgr.Instance.GetPopMsgStr(585);
    }

    /// <summary>
    /// Removes the press handler added in Awake and drops the head texture reference held by the
    /// icon widget.
    /// </summary>
    void OnDestroy()
    {
        FRankingItem irp = this;
        UIEventListener.Get(gameObject).onPress -= irp.OnBtnPress;
        this.playerIcon.mainTexture = null;
    }

    /// <summary>
    /// Only rows of other players react. While pressed, the labels use the darker codes that the
    /// local player's row uses. On release they go back to the colours used for other rows. The
    /// texts come from the display* fields, so only the colour changes. Inactive score labels are
    /// skipped so that hidden labels keep their text.
    /// </summary>
    void OnBtnPress(GameObject btn, bool press)
    {
        if (nowGid != FGlobalPlayerData.Instance.PlayerGid)
        {
            if (press)
            {
                if (txtName)
                {
                    // NGUI colour markup: displayName "Abc" becomes "[163c56]Abc[-]", drawn in
                    // that colour up to the closing [-].
                    txtName.text = "[163c56]" + displayName + "[-]";
                }

                if (txtSnsName)
                {
                    txtSnsName.text = "[094887]" + displaySNSName + "[-]";
                }

                if (txtPvPDamage && txtPvPDamage.gameObject.activeSelf)
                {
                    txtPvPDamage.text = "[0b4c89]" + displayScore + "[-]";
                }

                if (txtHistoryDamage && txtHistoryDamage.gameObject.activeSelf)
                {
                    txtHistoryDamage.text = "[0b4c89]" + displayScore + "[-]";
                }

                if (txtDamage && txtDamage.gameObject.activeSelf)
                {
                    txtDamage.text = "[0b4c89]" + displayScore + "[-]";
                }

                if (txtScoreType && txtScoreType.gameObject.activeSelf)
                {
                    txtScoreType.text = "[0b4c89]" + displayScoreType + "[-]";
                }
            }
            else
            {
                // Release restores the other-player colours the setters use: white name, [43adff]
                // SNS name, white current or PVP score, and [b4b4b4] history score.
                if (txtName)
                {
                    txtName.text = "[ffffff]" + displayName + "[-]";
                }

                if (txtSnsName)
                {
                    txtSnsName.text = "[43adff]" + displaySNSName + "[-]";
                }

                if (txtPvPDamage && txtPvPDamage.gameObject.activeSelf)
                {
                    txtPvPDamage.text = "[ffffff]" + displayScore + "[-]";
                    
                    // The caption takes the colour of whichever score label is visible. When only
                    // txtDamage is visible the caption is left alone, since SetCurrentChlgeScore
                    // hid it.
                    if (txtScoreType)
                    {
                        txtScoreType.text = "[ffffff]" + displayScoreType + "[-]";
                    }
                }

                if (txtHistoryDamage && txtHistoryDamage.gameObject.activeSelf)
                {
                    txtHistoryDamage.text = "[b4b4b4]" + displayScore + "[-]";

                    if (txtScoreType)
                    {
                        txtScoreType.text = "[b4b4b4]" + displayScoreType + "[-]";
                    }
                }

                if (txtDamage && txtDamage.gameObject.activeSelf)
                {
                    txtDamage.text = "[ffffff]" + displayScore + "[-]";
                }
            }
        }
    }

    /// <summary>
    /// Records the clicked role for the current view in FRankManager. For the local player it opens
    /// the team stage with its index reset and fades out the left-bottom and main-page panels. For
    /// anyone else it sets nowViewFriendId and asks the friend system for that player's common
    /// info.
    /// </summary>
    private void OnItemClick()
    {
        FRankManager.Instance.isEnterFromRank = true;
        FRankManager.Instance.StoreClickRoleId(rankViewType, nowGid);
        if (nowGid == FGlobalPlayerData.Instance.PlayerGid)
        {
            FFrontEndHUD.Instance.teamPanel.ResetIndex = 0;
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETeamState), null);

            if (null != FFrontEndHUD.Instance.leftBottomPanel)
            {
                FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
            }

            if (null != FFrontEndHUD.Instance.mainPagePanel)
            {
                FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
            }
        }
        else
        {
            FFriendSysManager.Instance.nowViewFriendId = nowGid;
            FFriendSysManager.Instance.ReqFriendOperation(m_openid, nowGid, (int)FRIEND_OPERATION_TYPE.FRIEND_OP_QUE_IND_INFO, (int)FRIEND_QUERY_INFO_TYPE.QUERY_FRIEND_COMMON_PLAYINFO);
        }
    }

    /// <summary>
    /// Popup callback used by OnClickSendHealth. Only a true answer sends the reject-power request;
    /// false does nothing.
    /// </summary>
    public void RejiectAcHealth(bool IsReject)
    {
        if (IsReject)
        {
            FFriendSysManager.Instance.ReqFriendOperation(m_openid, nowGid, (int)FRIEND_OPERATION_TYPE.FRIEND_OP_REQ_POWER, (int)FRIEND_REQ_GPOWER_FLAG.REQ_POWER_PLYAERID_REJECT);
        }
    }

    /// <summary>
    /// Self row: state 3 first asks for confirmation through a POWER_REJECT popup, and state 2
    /// sends the REQ_POWER_PLYAERID request at once. Other rows: state 0 sends power, while states
    /// 2 and 1 only show tip popups. The remaining pairs (self with 0 or 1, others with 3) do
    /// nothing.
    /// </summary>
    public void OnClickSendHealth()
    {
        if (nowGid == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (nowtype == 3)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.POWER_REJECT, RejiectAcHealth, 0);
            }
            else if (nowtype == 2)
            {
                FFriendSysManager.Instance.ReqFriendOperation(m_openid, nowGid, (int)FRIEND_OPERATION_TYPE.FRIEND_OP_REQ_POWER, (int)FRIEND_REQ_GPOWER_FLAG.REQ_POWER_PLYAERID);
            }
        }
        else
        {
            if (nowtype == 0)
            {
                FFriendSysManager.Instance.ReqFriendOperation(m_openid, nowGid, (int)FRIEND_OPERATION_TYPE.FRIEND_OP_SEND_POWER, 0);
            }
            else if (nowtype == 2)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_REFUSE_STATE), 2, 0, 0);
            }
            else if (nowtype == 1)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_LEAVE_TIME), 2, 0, 0);
            }
        }
    }

    /// <summary>
    /// Passed to timeCout.SetTime as the end callback. It fires FRIEND_ONEHEALTHTIMEEND_EVENT
    /// synchronously with null arguments and leaves any row refresh to the listeners.
    /// </summary>
    public void Timeend()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FRIEND_ONEHEALTHTIMEEND_EVENT, null, null);
    }

    /// <summary>
    /// Starts the countdown from the friend system's remaining time for nowGid, so nowGid must
    /// already belong to this row. A value of 0 or less starts nothing and leaves timelabel with
    /// its previous text.
    /// </summary>
    public void UpdateHealthTime()
    {
        int nLeaveTime = FFriendSysManager.Instance.GetFriendHealthLeaveTime(nowGid);
        if (nLeaveTime <= 0)
        {
            return;
        }

        if (timeCout)
        {
            timeCout.SetTime(timelabel, nLeaveTime, Timeend, FCountTime.ETimeFormat.HH_MM_SS);
        }
    }

    /// <summary>
    /// The five widgets are hidden first so that one state's set is left visible. A type outside 0
    /// to 3 leaves them all hidden, but it is still stored in nowtype.
    /// </summary>
    public void SetHealthState(int type) {
        nowtype = type;
        SendedIcon.gameObject.SetActive(false);
        CanSendIcon.gameObject.SetActive(false);
        LeaveTimeBg.gameObject.SetActive(false);
        OffIcon.gameObject.SetActive(false);
        ONIcon.gameObject.SetActive(false);
        if (type == 0) {
            CanSendIcon.gameObject.SetActive(true);
        } else if (type == 1) {
            SendedIcon.gameObject.SetActive(true);
            LeaveTimeBg.gameObject.SetActive(true);
            // Only state 1 starts a countdown, after its background has been shown.
            UpdateHealthTime();
        } else if (type == 2) {//被关闭 可以点击发送
            OffIcon.gameObject.SetActive(true);
        } else if (type == 3) {//已开启
            ONIcon.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Takes a 1-based rank; both callers pass index + 1. It also clears displayName and the name
    /// label, so a press before a name is set shows an empty name.
    /// </summary>
    public void setItemInfo(int index) {
        this.displayName = string.Empty;
        this.txtName.text = string.Empty;

        // Ranks up to 3 build the crown sprite name from the rank: rank 2 gives "Icon_Crown_02".
        // Rank 4 and above hides the crown and prints the number instead.
        if (index <= 3)
        {
            txtMingCi.gameObject.SetActive(false);
            mingCi.spriteName = "Icon_Crown_0" + index;
            mingCi.gameObject.SetActive(true);
        }
        else
        {
            txtMingCi.gameObject.SetActive(true);
            txtMingCi.text = index.ToString();
            mingCi.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills a server-wide ranking row from its arguments only, without looking anything up in the
    /// friend system. The friend controls are hidden and nowtype is untouched. For other players
    /// the weapon icon stays hidden. Note that index and friendOpType are not stored, so
    /// RefreshSelf does not replay this path.
    /// </summary>
    public void UpdateByAreaPlayerGid(int index, ulong Gid, string name, uint nScore, ERankViewType viewType, UIFriendRankType mode = UIFriendRankType.Rank_Normal, 
        int viplevel = 0, int platLevel = 0, int platLogin = 0, int titleID = 0)
    {
        setItemInfo(index + 1);
        rightobject.SetActive(false);
        addFriendObj.SetActive(false);
        nowGid = Gid;
        rankViewType = viewType;
        // Clears the previous row's head texture before a new one is assigned below.
        playerIcon.mainTexture = null;

        if (SpriteWeaponQuality)
        {
            SpriteWeaponQuality.gameObject.SetActive(false);
        }

        // Default layout: current score on, history off, weapon and title hidden. The score setter
        // called below switches labels from this starting point.
        if (txtHistoryDamage)
        {
            txtHistoryDamage.gameObject.SetActive(false);
        }

        if (txtDamage)
        {
            txtDamage.gameObject.SetActive(true);
        }

        if (txtPvPDamage)
        {
            txtPvPDamage.gameObject.SetActive(true);
        }

        if (TextureWeaponIcon)
        {
            TextureWeaponIcon.gameObject.SetActive(false);
        }

        if (imageTitleIcon)
        {
            imageTitleIcon.gameObject.SetActive(false);
        }

        // The local player's row goes through SetMainSelfRankInfo with isAreaRank true. That path
        // shows this week's score with no fallback, skips the weapon icon and leaves the health
        // widgets alone.
        if (Gid == FGlobalPlayerData.Instance.PlayerGid)
        {
            SetMainSelfRankInfo(mode, false, true);
        }
        else
        {
            // Other players' names are shown in [caf4ff] here. OnBtnPress later rewrites them from
            // displayName in its own colours.
            displayName = name;

            if (txtName)
            {
                txtName.text = "[caf4ff]" + name;
            }

            if (txtSnsName)
            {
                txtSnsName.gameObject.SetActive(false);
            }

            //伤害或者PVP积分等
            if (mode == UIFriendRankType.Rank_PVP || mode == UIFriendRankType.Rank_FreePVP)
            {
                // Only the raw score is passed in, so in the PVP modes the ladder level is derived
                // from it through the rank table.
                int iLevel = CalculatePVPRankLvL(nScore);
                SetCurFriendPVPScore(iLevel, (int)nScore, false);
            }
            else
            {
                SetCurrentChlgeScore((int)nScore, false);
            }

            if (selectBtn != null)
            {
                selectBtn.selected = false;
            }

            // Checks that FGlobalPlayerData.Instance exists before asking it to load the head icon
            // by role id into playerIcon.
            if (FGlobalPlayerData.Instance != null)
            {
                FGlobalPlayerData.Instance.GetIconByRoleId(Gid, playerIcon, string.Empty);
            }

            if (VipLabel != null)
            {
                if (viplevel <= 0)
                {
                    // The VIP label's parent object is the badge, so the code toggles the parent.
                    // A level of 0 or below hides the whole badge.
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                    VipLabel.text = viplevel.ToString();
                }
            }

            //Platform VIP
            if (spPlatVip != null)
            {
                string strPlatVipSprite = string.Empty;
                // GetPlatVipDesc reports whether a sprite fits this level and login pair. The
                // badge shows only when that succeeds and the global setting allows platform VIP.
                bool bSucc = FRoleManager.Instance.GetPlatVipDesc(platLevel, platLogin, out strPlatVipSprite);

                if (FGlobalMiscData.Instance.IsShowPlatVip() && bSucc)
                {
                    spPlatVip.spriteName = strPlatVipSprite;
                    spPlatVip.gameObject.SetActive(true);
                }
                else
                {
                    spPlatVip.gameObject.SetActive(false);
                }
            }

            // The title widget was hidden above; SetUITitleInfo is given titleID and both title
            // textures to fill them.
            if (imageTitleIcon)
            {
                FTitleManager.Instance.SetUITitleInfo(titleID, null, imageTitleIcon, imageTitleRibbon);
            }
        }

        // Turning the icon off and on makes Unity run its OnDisable and OnEnable again after the
        // texture changes above.
        playerIcon.gameObject.SetActive(false);
        playerIcon.gameObject.SetActive(true);
    }

    /// <summary>
    /// Replays UpdateByFriendGid with the stored Gid, index, view and mode. It is meaningful only
    /// after UpdateByFriendGid has run at least once.
    /// </summary>
    public void RefreshSelf()
    {
        UpdateByFriendGid(nowGid, index, rankViewType, friendOpType);
    }

    /// <summary>
    /// Reloads the head icon for the current role; it does nothing while nowGid is still 0 or the
    /// icon is unset.
    /// </summary>
    public void RefreshTexture()
    {
        if (FGlobalPlayerData.Instance != null && playerIcon != null &&  nowGid != 0)
        {
            FGlobalPlayerData.Instance.GetIconByRoleId(nowGid, playerIcon, string.Empty);
        }
    }

    //显示排行榜条目的数据
    public void UpdateByFriendGid(ulong Gid, int index, ERankViewType viewType, UIFriendRankType mode = UIFriendRankType.Rank_Normal) {
        // Fills a friend-ranking row. After the shared reset, the Gid picks one path: the local
        // player, a friend, a recommended friend, or an unknown id. The checks run in that order,
        // so an id that is both a friend and recommended is drawn as a friend.
        this.index = index;
        this.friendOpType = mode;
        setItemInfo(index + 1);

        nowGid = Gid;
        rankViewType = viewType;
		// The friend controls are shown here. SetMainSelfRankInfo and SetFriendRankInfo (after a
		// successful lookup) hide addFriendObj. SetRecommendFriendRankInfo hides rightobject, and
		// SetDefaultFriendRankInfo hides both.
		rightobject.SetActive(true);
		addFriendObj.SetActive(true);
        beginAddFriendBtn.SetActive(true);
        endAddFriendBtn.SetActive(true);
        playerIcon.mainTexture = null;

        if (SpriteWeaponQuality)
        {
            SpriteWeaponQuality.gameObject.SetActive(false);
        }

        if (txtHistoryDamage)
        {
            txtHistoryDamage.gameObject.SetActive(false);
        }

        if (txtDamage)
        {
            txtDamage.gameObject.SetActive(true);
        }

        if (txtPvPDamage)
        {
            txtPvPDamage.gameObject.SetActive(true);
        }

        if (txtSnsName)
        {
            txtSnsName.gameObject.SetActive(true);
        }

        if (TextureWeaponIcon)
        {
            TextureWeaponIcon.gameObject.SetActive(false);
        }

        if (imageTitleIcon)
        {
            imageTitleIcon.gameObject.SetActive(false);
        }

        if (selectBtn != null)
        {
            selectBtn.selected = false;
        }

        // Only the local player's branch passes isHealth true, so its row shows the refuse toggle
        // (state 2 or 3) instead of the gift icons.
        if (Gid == FGlobalPlayerData.Instance.PlayerGid)
        {
            SetMainSelfRankInfo(mode, true);
        }
        else if (FFriendSysManager.Instance.IsFriend(Gid))
        {
            // Friend ids up to 10000 take a separate path: a default head icon, ladder level fixed
            // at 6, and no gift state.
            if (Gid <= 10000)
            {
                SetDefaultFriendRankInfo(Gid, mode);
            }
            else
            {
                SetFriendRankInfo(Gid, mode);
            }
        }
        else if (FFriendSysManager.Instance.IsRecommendFriend(Gid))
        {
            SetRecommendFriendRankInfo(Gid, mode);
        }
        else
        {
            if (txtName)
            {
                // Unknown id: only the name is written, by formatting pop message 580 with the id.
                // The scores, icons and controls keep the defaults set above.
                txtName.text = string.Format(FTableMgr.Instance.GetPopMsgStr(580), Gid.ToString());
            }
        }
        playerIcon.gameObject.SetActive(false);
        playerIcon.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the local player's row from client-side data. The icon and SNS name come from the MSDK
    /// profile and the role name from the account info. Scores come from the PVP manager or the
    /// stored weekly values, then the VIP settings, the equipped main-hand weapon and the current
    /// title are applied. This is the only path that marks the row selected.
    /// </summary>
    private void SetMainSelfRankInfo(UIFriendRankType mode, bool isHealth, bool isAreaRank=false)
    {
        addFriendObj.SetActive(false);
        MSDKUserInfo userInfo = MSDKUserMgr.Instance.userSelf;

        if (userInfo != null)
        {
            m_openid = userInfo.openId;
            // With a profile, m_openid becomes our own open id for later requests from this row.
            // Without one, the default icon is used and m_openid is left unchanged.
            MSDKUserMgr.Instance.GetUserIcon(userInfo.openId, ref playerIcon);
        }
        else
        {
            playerIcon.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
        }

        if (txtSnsName) {
            if (userInfo == null)
            {
                displaySNSName = FTableMgr.Instance.GetPopMsgStr(581);
                txtSnsName.text = "[094887]" + FTableMgr.Instance.GetPopMsgStr(581) + "[-]";
            }
            else
            {
                displaySNSName = userInfo.nickName;
                txtSnsName.text = "[094887]" + displaySNSName + "[-]";
            }
        }
        
        if (txtName) {
            if (FGlobalPlayerData.Instance.AccountInfo != null)
            {
                // szName is a byte buffer converted to text. If it converts to an empty string,
                // the label falls back to pop message 581 below, while displayName stays empty.
                displayName = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
            }
            else
            {
                displayName = FTableMgr.Instance.GetPopMsgStr(581);
            }

            if (string.IsNullOrEmpty(displayName))
            {
                txtName.text = "[163c56]" + FTableMgr.Instance.GetPopMsgStr(581) + "[-]";
            }
            else
            {
                txtName.text = "[163c56]" + displayName +  "[-]";
            }
        }

        //伤害或者PVP积分等
        if (mode == UIFriendRankType.Rank_PVP)
        {
            // PVP modes use the stored ladder level and exp directly, so CalculatePVPRankLvL is
            // not needed for the local player.
            SetCurFriendPVPScore(FPVPManger.Instance.ResultMgr.BaseData.iPVPLadderLevel, FPVPManger.Instance.ResultMgr.BaseData.iPVPLadderExp, true);
        }
        else if (mode == UIFriendRankType.Rank_FreePVP)
        {
            SetCurFriendPVPScore(FPVPManger.Instance.ResultMgr.BaseData.iFreeMoveLadderLevel, FPVPManger.Instance.ResultMgr.BaseData.iFreeMoveLadderExp, true);
        }
        else
        {
            // Modes other than the four handled here leave the score labels in the layout the
            // caller reset.
            if (mode == UIFriendRankType.Rank_Normal)//无尽
            {
                // Area ranking shows this week's best score as it is, even when it is 0.
                if (isAreaRank)//区服排行榜
                {
                    SetCurrentChlgeScore(FGlobalMiscData.Instance.chlgWeeklyHighestScore, true);
                }
                else//好友排行
                {
                    // Friend ranking falls back step by step. A positive weekly best is shown as
                    // the current score. Otherwise last week's score is shown with
                    // displayTypeName, and if that is also 0 or less, the long-ago score with
                    // caption 583. For example, week 0 and last week 1200 shows 1200 under
                    // displayTypeName.
                    if (FGlobalMiscData.Instance.chlgWeeklyHighestScore <= 0)
                    {
                        if (FGlobalPlayerData.Instance.AccountInfo.iChlgLastWkScore <= 0)
                        {
                            SetHistoryChlgeScore(FGlobalPlayerData.Instance.AccountInfo.iChlgLongAgoScore, true, FTableMgr.Instance.GetPopMsgStr(583));
                        }
                        else
                        {
                            SetHistoryChlgeScore(FGlobalPlayerData.Instance.AccountInfo.iChlgLastWkScore, true, displayTypeName);
                        }
                    }
                    else
                    {
                        SetCurrentChlgeScore(FGlobalMiscData.Instance.chlgWeeklyHighestScore, true);
                    }
                }
            }
            else if (mode == UIFriendRankType.Rank_MultPVE) //多人PVE
            {
                if (isAreaRank)//区服排行榜
                {
                    SetCurrentChlgeScore(FGlobalPlayerData.Instance.MultPVEWeeklyScore, true);
                }
                else//好友排行
                {
                    // The same three-step fallback, applied to the multi-player PVE scores.
                    if (FGlobalPlayerData.Instance.MultPVEWeeklyScore <= 0)
                    {
                        if (FGlobalPlayerData.Instance.MultPVELastWeekScore <= 0)
                        {
                            SetHistoryChlgeScore(FGlobalPlayerData.Instance.MultPVEhistoricScore, true, FTableMgr.Instance.GetPopMsgStr(583));
                        }
                        else
                        {
                            SetHistoryChlgeScore(FGlobalPlayerData.Instance.MultPVELastWeekScore, true, displayTypeName);
                        }
                    }
                    else
                    {
                        SetCurrentChlgeScore(FGlobalPlayerData.Instance.MultPVEWeeklyScore, true);
                    }
                }
            }
        }

        // Own row: IsRefuseHealth gives state 2 (OffIcon); otherwise state 3 (ONIcon).
        // OnClickSendHealth maps these to its two self requests.
        if (isHealth) {
            if (FGlobalPlayerData.Instance.IsRefuseHealth) {
                SetHealthState(2);
            }
            else
            {
                SetHealthState(3);
            }
        }

        if (VipLabel != null)
        {
            // For the own row, the game VIP badge also needs IsShowGameVip; other rows check only
            // the level.
            if (FGlobalPlayerData.Instance.VipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = FGlobalPlayerData.Instance.VipLevel.ToString();
            }
        }

        //Platform VIP
        if (spPlatVip != null)
        {
            string strPlatVipSprite = string.Empty;
            bool bSucc = FRoleManager.Instance.GetPlatVipDesc(FGlobalPlayerData.Instance.PlatformLevel, FGlobalPlayerData.Instance.GameCenterLogin, out strPlatVipSprite);

            if (FGlobalMiscData.Instance.IsShowPlatVip() && bSucc)
            {
                spPlatVip.spriteName = strPlatVipSprite;
                spPlatVip.gameObject.SetActive(true);
            }
            else
            {
                spPlatVip.gameObject.SetActive(false);
            }
        }

        // Weapon only on friend rankings. The main role's taken-weapon info gives the main-hand id
        // and the weapon table gives the detail; if either is null, the icon stays hidden from the
        // reset.
        if(TextureWeaponIcon && !isAreaRank)
        {
            protocol.PlayListDetail PlayerInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
            if (null != PlayerInfo)
            {
                WeaponDetail_TssSdt WeaponInfo = FWeaponUtil.Instance.GetWeaponDetail(PlayerInfo.iMainHandID);
                if (null != WeaponInfo)
                {
                    SetWeaponIcon(WeaponInfo.iResId, WeaponInfo.iSkinAvatarId, WeaponInfo.bQuality);
                }
            }
        }

        if (imageTitleIcon)
        {
            FTitleManager.Instance.SetUITitleInfo(FTitleManager.Instance.GetCurEquipTitle(), null, imageTitleIcon, imageTitleRibbon);
        }

        // Selected only here; the other paths set the flag to false.
        if (selectBtn != null)
        {
            selectBtn.selected = true;
        }
    }

    /// <summary>
    /// Fills a friend's row from FriendNewBaseInfo and tolerates each missing part separately.
    /// Without stMsdkFriendInfo the row gets the default icon and text 581. Without stRoleBaseInfo
    /// the name is empty, the ladder defaults to level 1 with score 1000, other modes show 0, there
    /// is no weapon and the game VIP badge is hidden. The row then gets its gift state, title and
    /// VIP badges.
    /// </summary>
    private void SetFriendRankInfo(ulong Gid, UIFriendRankType mode)
    {
        FriendNewBaseInfo friendInfo = FFriendSysManager.Instance.GetFriendById(Gid);
        // A missing friend record is logged and the method stops after writing fallback texts.
        // Everything else stays as the caller reset it, including the visible friend controls and
        // the gift icons from before.
        if (null == friendInfo)
        {
            FFileLogger.LogError("[FRankingItem]:SetFriendRankInfo GID=" + Gid + " FriendNewBaseInfo is null.");

            if (txtSnsName)
            {
                txtSnsName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(582) + "[-]";
            }

            if (txtName)
            {
                txtName.text = string.Empty;
            }
            return;
        }
        
        if (txtSnsName) {
            if (null == friendInfo.stMsdkFriendInfo)
            {
                txtSnsName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(581) + "[-]";
            }
            else
            {
                // Decodes the UTF-8 nickname bytes. Among this method's SNS branches, only this
                // one updates displaySNSName.
                displaySNSName = System.Text.Encoding.UTF8.GetString(friendInfo.stMsdkFriendInfo.szNickName);

                if (string.IsNullOrEmpty(displaySNSName))
                {
                    txtSnsName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(581) + "[-]";
                }
                else
                {
                    txtSnsName.text = "[43adff]" + displaySNSName +  "[-]";
                }
            }
                
        }

        if (txtName)
        {
            if (null == friendInfo.stRoleBaseInfo)
            {
                txtName.text = string.Empty;
            }
            else
            {
                // Decodes the role name from UTF-8. An empty result shows text 581, while
                // displayName stays empty for OnBtnPress.
                displayName = System.Text.Encoding.UTF8.GetString(friendInfo.stRoleBaseInfo.szName);

                if (string.IsNullOrEmpty(displayName))
                {
                    txtName.text = "[ffffff]" + FTableMgr.Instance.GetPopMsgStr(581) + "[-]";
                }
                else
                {
                    txtName.text = "[ffffff]" + displayName +  "[-]";
                }
            }
        }

        // The head icon is loaded by role id only when the MSDK record has an open id. m_openid is
        // taken from the same record.
        if (friendInfo.stMsdkFriendInfo != null && friendInfo.stMsdkFriendInfo.szOpenId != null)
        {
            string openId;
            openId = FTableMgr.BytesToString(ref friendInfo.stMsdkFriendInfo.szOpenId);
            m_openid = openId;

            if (FGlobalPlayerData.Instance != null)
            {
                FGlobalPlayerData.Instance.GetIconByRoleId(friendInfo.ullGID, playerIcon, string.Empty);
            }
        } else {
            playerIcon.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
        }

        //伤害或者PVP积分等
        if (mode == UIFriendRankType.Rank_PVP)
        {
            // Without role info the PVP modes show ladder level 1 and score 1000.
            if (null == friendInfo.stRoleBaseInfo)
            {
                SetCurFriendPVPScore(1, 1000, false);
            }
            else
            {
                SetCurFriendPVPScore(friendInfo.stRoleBaseInfo.iPVPLadderLevel, friendInfo.stRoleBaseInfo.iPVPLadderExp, false);
            }
        }
        else if (mode == UIFriendRankType.Rank_FreePVP)
        {
            if (null == friendInfo.stRoleBaseInfo)
            {
                SetCurFriendPVPScore(1, 1000, false);
            }
            else
            {
                SetCurFriendPVPScore(friendInfo.stRoleBaseInfo.iFreeMoveLadderLevel, friendInfo.stRoleBaseInfo.iFreeMoveLadderExp, false);
            }
        }
        else
        {
            // Normal and multi-player PVE use the same fallback as the own row: this week, then
            // last week with displayTypeName, then the long-ago score with caption 583.
            if (mode == UIFriendRankType.Rank_Normal)
            {
                if (null == friendInfo.stRoleBaseInfo)
                {
                    SetHistoryChlgeScore(0, false, displayTypeName);
                }
                else
                {
                    if (friendInfo.stRoleBaseInfo.iChlgCurWkScore <= 0)
                    {
                        if (friendInfo.stRoleBaseInfo.iChlgLastWkScore <= 0)
                        {
                            SetHistoryChlgeScore(friendInfo.stRoleBaseInfo.iChlgLongAgoScore, false, FTableMgr.Instance.GetPopMsgStr(583));
                        }
                        else
                        {
                            SetHistoryChlgeScore(friendInfo.stRoleBaseInfo.iChlgLastWkScore, false, displayTypeName);
                        }
                    }
                    else
                    {
                        SetCurrentChlgeScore(friendInfo.stRoleBaseInfo.iChlgCurWkScore, false);
                    }
                }
            }
            else if (mode == UIFriendRankType.Rank_MultPVE) //多人PVE
            {
                if (null == friendInfo.stRoleBaseInfo)
                {
                    SetHistoryChlgeScore(0, false, displayTypeName);
                }
                else
                {
                    if (friendInfo.stRoleBaseInfo.iMultPveCurWkScore <= 0)
                    {
                        if (friendInfo.stRoleBaseInfo.iMultPveLastWkScore <= 0)
                        {
                            SetHistoryChlgeScore(friendInfo.stRoleBaseInfo.iMultPveLongAgoScore, false, FTableMgr.Instance.GetPopMsgStr(583));
                        }
                        else
                        {
                            SetHistoryChlgeScore(friendInfo.stRoleBaseInfo.iMultPveLastWkScore, false, displayTypeName);
                        }
                    }
                    else
                    {
                        SetCurrentChlgeScore(friendInfo.stRoleBaseInfo.iMultPveCurWkScore, false);
                    }
                }
            }
        }

        // With no main-hand data it passes zeros, so SetWeaponIcon looks up item id 0.
        if (TextureWeaponIcon)
        {
            if (null == friendInfo.stRoleBaseInfo || null == friendInfo.stRoleBaseInfo.stMainHand)
                SetWeaponIcon(0, 0, 0);
            else
                SetWeaponIcon(friendInfo.stRoleBaseInfo.stMainHand.iResID, friendInfo.stRoleBaseInfo.stMainHand.iAvatarId, friendInfo.stRoleBaseInfo.bWeaponQuality);
        }

        // Gift-state precedence: a refuse flag of 1 gives state 2 whatever the timer says.
        // Otherwise a positive remaining time gives state 1 and starts the countdown, and any
        // other value gives state 0. For example, flag 0 and remaining time 30 gives state 1.
        int nLeaveTime = FFriendSysManager.Instance.GetFriendHealthLeaveTime(Gid);

        if (null != friendInfo.stRoleBaseInfo && friendInfo.stRoleBaseInfo.bRefuseBoxFlag == (uint)1)//拒绝赠送免费体力
        {
            SetHealthState(2);
        }
        else if (nLeaveTime > 0)
        {
            SetHealthState(1);
        }
        else if (nLeaveTime <= 0)
        {
            SetHealthState(0);
        }

        if (selectBtn != null)
        {
            selectBtn.selected = false;
        }

        if (addFriendObj != null)
        {
            addFriendObj.gameObject.SetActive(false);
        }

        //RoleHead
        if (VipLabel != null)
        {
            if (friendInfo.stRoleBaseInfo == null)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                if (friendInfo.stRoleBaseInfo.bGameVip <= 0)
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                    VipLabel.text = friendInfo.stRoleBaseInfo.bGameVip.ToString();
                }
            }  
        }

        //Platform VIP
        if (spPlatVip != null)
        {
            string strPlatVipSprite = string.Empty;
            // && stops GetPlatVipDesc from running without role info. bSucc then stays false and
            // the badge is hidden.
            bool bSucc = null != friendInfo.stRoleBaseInfo && FRoleManager.Instance.GetPlatVipDesc(friendInfo.stRoleBaseInfo.bPlatVip, friendInfo.stRoleBaseInfo.chPlatLogin, out strPlatVipSprite);

            if (FGlobalMiscData.Instance.IsShowPlatVip() && bSucc)
            {
                spPlatVip.spriteName = strPlatVipSprite;
                spPlatVip.gameObject.SetActive(true);
            }
            else
            {
                spPlatVip.gameObject.SetActive(false);
            }
        }

        if (imageTitleIcon)
        {
            FTitleManager.Instance.SetUITitleInfo(friendInfo.iTitleId, null, imageTitleIcon, imageTitleRibbon);
        }
    }

    /// <summary>
    /// Same layout as a friend row, with four differences. The missing-record and missing-MSDK
    /// texts use 584. The score fallback stops at last week, with no long-ago step. Gift widgets
    /// and weapon icon are left as reset, and rightobject is hidden. The add-friend buttons follow
    /// the stored recommend type.
    /// </summary>
    private void SetRecommendFriendRankInfo(ulong Gid, UIFriendRankType mode) {
        FriendNewBaseInfo friendInfo = FFriendSysManager.Instance.GetRecommendFriendById(Gid);
        if (null == friendInfo)
        {
            FFileLogger.LogError("[FRankingItem]:SetRecommendFriendRankInfo GID=" + Gid + " FriendNewBaseInfo is null.");

            if (txtSnsName)
            {
                txtSnsName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(584) + "[-]";
            }

            if (txtName)
            {
                txtName.text = string.Empty;
            }
            return;
        }
        
        if (txtSnsName) {
            if (null == friendInfo.stMsdkFriendInfo)
            {
                txtSnsName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(584) + "[-]";
            }
            else
            {
                displaySNSName = System.Text.Encoding.UTF8.GetString(friendInfo.stMsdkFriendInfo.szNickName);
                if (string.IsNullOrEmpty(displaySNSName))
                {
                    txtSnsName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(581) + "[-]";
                }
                else
                {
                    txtSnsName.text = "[43adff]" + displaySNSName +  "[-]";
                }
            } 
        }

        if (txtName)
        {
            if (null == friendInfo.stRoleBaseInfo)
            {
                displayName = string.Empty;
                txtName.text = string.Empty;
            }
            else
            {
                displayName = System.Text.Encoding.UTF8.GetString(friendInfo.stRoleBaseInfo.szName);
                if (string.IsNullOrEmpty(displayName))
                {
                    txtName.text = "[ffffff]" + FTableMgr.Instance.GetPopMsgStr(581) + "[-]";
                }
                else
                {
                    txtName.text = "[ffffff]" + displayName +  "[-]";
                }
            }
        }

        if (friendInfo.stMsdkFriendInfo != null && friendInfo.stMsdkFriendInfo.szOpenId != null) {            
            string openId;
            openId = FTableMgr.BytesToString(ref friendInfo.stMsdkFriendInfo.szOpenId);
            m_openid = openId;

            if (FGlobalPlayerData.Instance != null)
            {
                FGlobalPlayerData.Instance.GetIconByRoleId(friendInfo.ullGID, playerIcon, string.Empty);
            }
        } else {
            playerIcon.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
        }

        //伤害或者PVP积分等
        if(mode == UIFriendRankType.Rank_PVP)
        {
            if (null == friendInfo.stRoleBaseInfo)
            {
                SetCurFriendPVPScore(1, 1000, false);
            }
            else
            {
                SetCurFriendPVPScore(friendInfo.stRoleBaseInfo.iPVPLadderLevel, friendInfo.stRoleBaseInfo.iPVPLadderExp, false);
            }
        }
        else if (mode == UIFriendRankType.Rank_FreePVP)
        {
            if (null == friendInfo.stRoleBaseInfo)
            {
                SetCurFriendPVPScore(1, 1000, false);
            }
            else
            {
                SetCurFriendPVPScore(friendInfo.stRoleBaseInfo.iFreeMoveLadderLevel, friendInfo.stRoleBaseInfo.iFreeMoveLadderExp, false);
            }
        }
        else
        {
            if (mode == UIFriendRankType.Rank_Normal)
            {
                if (null == friendInfo.stRoleBaseInfo)
                {
                    SetHistoryChlgeScore(0, false, displayTypeName);
                }
                else
                {
                    // A recommended player with 0 this week shows last week's value under
                    // displayTypeName, even when that is also 0.
                    if (friendInfo.stRoleBaseInfo.iChlgCurWkScore <= 0)
                    {
                        SetHistoryChlgeScore(friendInfo.stRoleBaseInfo.iChlgLastWkScore, false, displayTypeName);
                    }
                    else
                    {
                        SetCurrentChlgeScore(friendInfo.stRoleBaseInfo.iChlgCurWkScore, false);
                    }
                }
            }
            else if (mode == UIFriendRankType.Rank_MultPVE) //多人PVE
            {
                if (null == friendInfo.stRoleBaseInfo)
                {
                    SetHistoryChlgeScore(0, false, displayTypeName);
                }
                else
                {
                    if (friendInfo.stRoleBaseInfo.iMultPveCurWkScore <= 0)
                    {
                        SetHistoryChlgeScore(friendInfo.stRoleBaseInfo.iMultPveLastWkScore, false, displayTypeName);
                    }
                    else
                    {
                        SetCurrentChlgeScore(friendInfo.stRoleBaseInfo.iMultPveCurWkScore, false);
                    }
                }    
            }
        }
        if (rightobject)
        {
            rightobject.gameObject.SetActive(false);
        }
        // notAddSend shows the begin button; any other type, including alreadySend set by
        // OnAddFriend, shows endAddFriendBtn instead.
        if (FFriendSysManager.Instance.GetRecommendFriendTypeById(friendInfo.ullGID) == RecommendFriendType.notAddSend)
        {
            beginAddFriendBtn.gameObject.SetActive(true);
            endAddFriendBtn.gameObject.SetActive(false);
        }
        else
        {
            beginAddFriendBtn.gameObject.SetActive(false);
            endAddFriendBtn.gameObject.SetActive(true);
        }

        if (selectBtn != null)
        {
            selectBtn.selected = false;
        }

        //RoleHead
        if (VipLabel != null)
        {
            if (friendInfo.stRoleBaseInfo == null)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                if (friendInfo.stRoleBaseInfo.bGameVip <= 0)
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                    VipLabel.text = friendInfo.stRoleBaseInfo.bGameVip.ToString();
                }
            }
        }

        //Platform VIP
        if (spPlatVip != null)
        {
            string strPlatVipSprite = string.Empty;
            bool bSucc = null != friendInfo.stRoleBaseInfo && FRoleManager.Instance.GetPlatVipDesc(friendInfo.stRoleBaseInfo.bPlatVip, friendInfo.stRoleBaseInfo.chPlatLogin, out strPlatVipSprite);

            if (FGlobalMiscData.Instance.IsShowPlatVip() && bSucc)
            {
                spPlatVip.spriteName = strPlatVipSprite;
                spPlatVip.gameObject.SetActive(true);
            }
            else
            {
                spPlatVip.gameObject.SetActive(false);
            }
        }

        if (imageTitleIcon)
        {
            FTitleManager.Instance.SetUITitleInfo(friendInfo.iTitleId, null, imageTitleIcon, imageTitleRibbon);
        }
    }

    /// <summary>
    /// Row for friend ids up to 10000. The SNS label and the name both come from
    /// stRoleBaseInfo.szName. The head is the default icon, the VIP badges and friend controls are
    /// hidden, and neither m_openid nor the gift state is set. Scores show this week's value with
    /// no history fallback, or 0 without role info.
    /// </summary>
    private void SetDefaultFriendRankInfo(ulong Gid, UIFriendRankType mode)
    {
        FriendNewBaseInfo friendInfo = FFriendSysManager.Instance.GetFriendById(Gid);
        if (null == friendInfo)
        {
            FFileLogger.LogError("[FRankingItem]:SetDefaultFriendRankInfo GID=" + Gid + " FriendNewBaseInfo is null.");

            if (txtSnsName)
            {
                txtSnsName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(584) + "[-]";
            }

            if (txtName)
            {
                txtName.text = string.Empty;
            }
            return;
        }

        if (txtSnsName)
        {
            if (null == friendInfo.stRoleBaseInfo)
            {
                txtSnsName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(584) + "[-]";
            }
            else
            {
                displaySNSName = System.Text.Encoding.UTF8.GetString(friendInfo.stRoleBaseInfo.szName);
                if (string.IsNullOrEmpty(displaySNSName))
                {
                    txtSnsName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(581) + "[-]";
                }
                else
                {
                    txtSnsName.text = "[43adff]" + displaySNSName + "[-]";
                }
            }
            
        }

        if (txtName)
        {
            if (null == friendInfo.stRoleBaseInfo)
            {
                txtName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(584) + "[-]";
            }
            else
            {
                displayName = System.Text.Encoding.UTF8.GetString(friendInfo.stRoleBaseInfo.szName);

                if (string.IsNullOrEmpty(displayName))
                {
                    txtName.text = "[ffffff]" + FTableMgr.Instance.GetPopMsgStr(581) + "[-]";
                }
                else
                {
                    txtName.text = "[ffffff]" + displayName + "[-]";
                }
            }
        }

        //伤害或者PVP积分等
        if (mode == UIFriendRankType.Rank_PVP)
        {
            if (null == friendInfo.stRoleBaseInfo)
            {
                // The ladder level is fixed at 6 in both PVP modes whatever the stored level.
                // Without role info the score is 20000.
                SetCurFriendPVPScore(6, 20000, false);
            }
            else
            {
                SetCurFriendPVPScore(6, friendInfo.stRoleBaseInfo.iPVPLadderExp, false);
            }
        }
        else if (mode == UIFriendRankType.Rank_FreePVP)
        {
            if (null == friendInfo.stRoleBaseInfo)
            {
                SetCurFriendPVPScore(6, 20000, false);
            }
            else
            {
                SetCurFriendPVPScore(6, friendInfo.stRoleBaseInfo.iFreeMoveLadderExp, false);
            }
        }
        else
        {
            if (mode == UIFriendRankType.Rank_Normal)
            {
                if (null == friendInfo.stRoleBaseInfo)
                {
                    SetCurrentChlgeScore(0, false);
                }
                else
                {
                    SetCurrentChlgeScore(friendInfo.stRoleBaseInfo.iChlgCurWkScore, false);
                }
            }
            else if (mode == UIFriendRankType.Rank_MultPVE) //多人PVE
            {
                if (null == friendInfo.stRoleBaseInfo)
                {
                    SetCurrentChlgeScore(0, false);
                }
                else
                {
                    SetCurrentChlgeScore(friendInfo.stRoleBaseInfo.iMultPveCurWkScore, false);
                }
            }
        }

        // These hides and the default icon run after the score step, so they apply whether or not
        // role info exists.
        FUICommon.SetDefaultHeadIcon(playerIcon);
        rightobject.SetActive(false);
        addFriendObj.SetActive(false);

        if (VipLabel)
        {
            VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
        }

        if (spPlatVip != null)
        {
            spPlatVip.gameObject.SetActive(false);
        }

        if (selectBtn != null)
        {
            selectBtn.selected = false;
        }

        if (TextureWeaponIcon)
        {
            if (null == friendInfo.stRoleBaseInfo || null == friendInfo.stRoleBaseInfo.stMainHand)
                SetWeaponIcon(0, 0, 0);
            else
                SetWeaponIcon(friendInfo.stRoleBaseInfo.stMainHand.iResID, friendInfo.stRoleBaseInfo.stMainHand.iAvatarId, friendInfo.stRoleBaseInfo.bWeaponQuality);
        }

        if(imageTitleIcon)
        {
            FTitleManager.Instance.SetUITitleInfo(friendInfo.iTitleId, null, imageTitleIcon, imageTitleRibbon);
        }
    }

    /// <summary>
    /// Walks the table records in order and stops at the first whose iScore is at or above nScore,
    /// taking iRank - 1. If none matches, a score at or above the last record's iScore gets that
    /// record's iRank. The result is at least 1. Example with records (rank 1, 1000) and (rank 2,
    /// 2000): 1500 gives 1, 2500 gives 2, and 500 gives 0, raised to 1.
    /// </summary>
    private int CalculatePVPRankLvL(uint nScore)
    {
        int iLevel = 0;
        bool bLvLAlways = true;
        for (int i = 0; i < FTableMgr.Instance.ResPvpRankCfgTable.Count; i++)
        {
            tdrStruct.ResPvpRankCfg record = FTableMgr.Instance.ResPvpRankCfgTable.GetRecord(i);
            if (record != null)
            {
                if (record.iScore >= nScore)
                {
                    iLevel = record.iRank - 1;
                    bLvLAlways = false;
                    break;
                }
            }
        }

        if (bLvLAlways)
        {
            int lastIndex = FTableMgr.Instance.ResPvpRankCfgTable.Count - 1;
            // Keeps the index at 0 when the table is empty; if that lookup returns null, the level
            // ends as 1.
            if (lastIndex < 0)
                lastIndex = 0;
            tdrStruct.ResPvpRankCfg lastRecord = FTableMgr.Instance.ResPvpRankCfgTable.GetRecord(lastIndex);
            if (lastRecord != null && nScore >= lastRecord.iScore)
            {
                iLevel = lastRecord.iRank;
            }
        }

        // Level 0 can come from a first record with iRank 1, or from no match at all; it is raised
        // to 1.
        if(iLevel <= 0)
        {
            iLevel = 1;
        }

        return iLevel;
    }

    /// <summary>
    /// Writes the score into txtDamage without activating it, relying on the caller's reset having
    /// done so. txtHistoryDamage is not touched either, for the same reason.
    /// </summary>
    private void SetCurrentChlgeScore(int nScore, bool isMainRole)
    {
        if (txtDamage)
        {
            if (isMainRole)
            {
                txtDamage.text = string.Format("[0b4c89]{0}[-]", nScore);
            }
            else
            {
                txtDamage.text = string.Format("[ffffff]{0}[-]", nScore);
            }
        }

        if (txtPvPDamage)
        {
            txtPvPDamage.gameObject.SetActive(false);
        }

        // The caption is hidden, yet its text and displayScoreType are still set to pop message
        // 1120, so the stored caption matches this score type.
        if (txtScoreType)
        {
            txtScoreType.gameObject.SetActive(false);

            if (isMainRole)
            {
                txtScoreType.text = "[0b4c89]" + FTableMgr.Instance.GetPopMsgStr(1120) + "[-]";
            }
            else
            {
                txtScoreType.text = "[ffffff]" + FTableMgr.Instance.GetPopMsgStr(1120) + "[-]";
            }
        }

        // These stored values feed OnBtnPress, which colours whichever score label is active.
        displayScore = nScore.ToString();
        displayScoreType = FTableMgr.Instance.GetPopMsgStr(1120);
    }

    /// <summary>
    /// Shows the ladder score in txtPvPDamage and the ladder name for nLevel as the caption, hiding
    /// txtDamage. The own row uses [0b4c89] and others use white.
    /// </summary>
    private void SetCurFriendPVPScore(int nLevel, int nScore, bool isMainRole)
    {
        if (txtDamage)
        {
            txtDamage.gameObject.SetActive(false);
        }

        if (txtPvPDamage)
        {
            txtPvPDamage.gameObject.SetActive(true);

            if (isMainRole)
            {
                txtPvPDamage.text = string.Format("[0b4c89]{0}[-]", nScore);
            }
            else
            {
                txtPvPDamage.text = string.Format("[ffffff]{0}[-]", nScore);
            }
        }

        // displayScoreType only changes when txtScoreType exists; without it, the previous caption
        // text is kept.
        if (txtScoreType)
        {
            txtScoreType.gameObject.SetActive(true);

            if (isMainRole)
            {
                txtScoreType.text = string.Format("[0b4c89]{0}[-]", FPVPResultManger.GetLadderString(nLevel));
                displayScoreType = FPVPResultManger.GetLadderString(nLevel);
            }
            else
            {
                txtScoreType.text = string.Format("[ffffff]{0}[-]", FPVPResultManger.GetLadderString(nLevel));
                displayScoreType = FPVPResultManger.GetLadderString(nLevel);
            }
        }

        displayScore = nScore.ToString();
    }

    /// <summary>
    /// Used when the current week has no score. It shows the older score in txtHistoryDamage and
    /// typeName as the caption, and hides the current and PVP labels. Other rows use grey [b4b4b4]
    /// instead of white.
    /// </summary>
    private void SetHistoryChlgeScore(int nScore, bool isMainRole, string typeName)
    {
        if (txtDamage)
        {
            txtDamage.gameObject.SetActive(false);
        }

        if (txtPvPDamage)
        {
            txtPvPDamage.gameObject.SetActive(false);
        }

        if (txtHistoryDamage)
        {
            txtHistoryDamage.gameObject.SetActive(true);

            if (isMainRole)
            {
                txtHistoryDamage.text = string.Format("[0b4c89]{0}[-]", nScore);
            }
            else
            {
                txtHistoryDamage.text = string.Format("[b4b4b4]{0}[-]", nScore);
            }
        }

        if (txtScoreType)
        {
            txtScoreType.gameObject.SetActive(true);

            if (isMainRole)
            {
                txtScoreType.text = "[0b4c89]" + typeName + "[-]";
            }
            else
            {
                txtScoreType.text = "[b4b4b4]" + typeName + "[-]";
            }
        }

        // OnBtnPress reads these to redraw the history label and caption in the same grey on
        // release.
        displayScore = nScore.ToString();
        displayScoreType = typeName;
    }

    /// <summary>
    /// Only when ApplyAddFriend returns true is the recommend type stored as alreadySend and the
    /// buttons swapped. A later SetRecommendFriendRankInfo then keeps showing the sent button.
    /// </summary>
    void OnAddFriend(GameObject btn) {
        if (FFriendSysManager.Instance.ApplyAddFriend(nowGid, false)) {
            FFriendSysManager.Instance.SetRecommendFriendType(nowGid, RecommendFriendType.alreadySend);
            beginAddFriendBtn.SetActive(false);
            endAddFriendBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Picks the item record for the icon, loads its small icon and sets the quality sprite. If no
    /// record is found, the quality sprite is hidden and TextureWeaponIcon keeps its current state.
    /// </summary>
    private void SetWeaponIcon(int nResID, int nWeaponAvatarResID, int nQuality)
    {
        if (TextureWeaponIcon == null)
            return;

        tdrStruct.ResItemInfo resItem = null;
        // A non-zero skin avatar id takes priority over the base resource id: avatar 0 with
        // resource 501 looks up 501.
        if (nWeaponAvatarResID != 0)
            resItem = FTableMgr.Instance.itemDescTable.FindRecord(nWeaponAvatarResID);
        else
            resItem = FTableMgr.Instance.itemDescTable.FindRecord(nResID);

        if (null != resItem)
        {
            TextureWeaponIcon.gameObject.SetActive(true);
            string IconPath = FTableMgr.BytesToString(ref resItem.szSmallIconPath);
            FUICommon.LoadUITexture(IconPath, TextureWeaponIcon);

            if (null != SpriteWeaponQuality)
            {
                SpriteWeaponQuality.gameObject.SetActive(true);
                string QualityInfo = string.Empty;
                // A quality level N above 0 selects sprite "T_Icon_pvppinzhi_0N", so level 3 gives
                // "T_Icon_pvppinzhi_03". A level of 0 or below hides the sprite again.
                int QualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(nQuality, out QualityInfo);
                if (QualityLevel > 0)
                {
                    SpriteWeaponQuality.spriteName = "T_Icon_pvppinzhi_0" + QualityLevel;
                }
                else
                {
                    SpriteWeaponQuality.gameObject.SetActive(false);
                }
            }
        }
        else if (null != SpriteWeaponQuality)
        {
            SpriteWeaponQuality.gameObject.SetActive(false);
        }
    }
}
