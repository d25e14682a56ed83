/*
 * Drives the monthly sign-in panel: it asks the server for sign-in state, then draws one scroll
 * item per configured day, the month title and counters, the sign button and a row of extra
 * rewards unlocked by total sign count. ShowPanel registers three network handlers and sends a
 * request with chReserved 0. The first sign response builds the panel through InitSignPanel, and
 * later responses redraw it through RefreshSignPanel. The `_isFirstIn` flag, reset only by
 * ClosePanel, chooses between the two paths. Every handler first lets loginMgr store the server
 * data and then reads it back through ParseData, so loginMgr is the one shared source of state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using tdrStruct;

public class FUIMonthAwardPanel : MonoBehaviour
{
    /// <summary>
    /// Serialized references set on the prefab. Each use below is null-checked except
    /// ShowMonthAwardExPanel inside RefreshAwardEx and MonthAwardExlist inside ClosePanel.
    /// </summary>
    [Tooltip("月份标签")]
    public UILabel LabelMonthTitle;
    [Tooltip("月签到次数")]
    public UILabel LabelAwardCount;
    public UILabel LabelAwardCountText;
    [Tooltip("剩余补签次数")]
    public UILabel LabelRemedyCount;
    [Tooltip("补签耗费钻石数")]
    public UILabel LabelCostSignDamondCount;
    [Tooltip("签到奖品列表")]
    public FScrollView ItemContainer;
    public UIButton SignBtn;
    public UILabel SignBtnLabel;
    public GameObject signEffectGo;

    [Tooltip("主面板节点")]
    public Transform MainPanel;

    [Tooltip("额外奖励Item")]
    public List<FUIMonthAwardItem_EX> MonthAwardExlist;

    [Tooltip("额外奖励Panel")]
    public FUIShowMonthAwardExPanel ShowMonthAwardExPanel;

    [Tooltip("月签到福利宣传图")]
    public FNetImageView monthAwardImg;


    /// <summary>
    /// Every day item handed out by the scroll view's bind callback, kept so ClosePanel can stop
    /// their award animations and drop their listeners.
    /// </summary>
    private List<FUIMonthAwardItem> _itemsList = new List<FUIMonthAwardItem>();
    /// <summary>
    /// Day number of the next day to sign, equal to sign count plus one, for example 3 signs gives
    /// 4.
    /// </summary>
    private int mCurSelectDate;
    /// <summary>
    /// Set by the CurMonth setter and read by the redraw code, which skips items whose data is
    /// unchanged unless the month moved.
    /// </summary>
    private bool _isMonthChanged;
    /// <summary>
    /// True until the first sign response arrives, which chooses full initialisation over refresh;
    /// ClosePanel sets it back to true.
    /// </summary>
    private bool _isFirstIn = true;
    private int _curMonth;
    private int _curSignNum;
    private int _remedyTimes;

    /// <summary>
    /// Guards against registering the same handlers twice, since several entry points register on
    /// demand.
    /// </summary>
    private bool _isRegesterHandlers;
    private bool _isClickSign;

    /// <summary>
    /// Pop-message ids indexed directly by month 1 to 12; slot 0 pads the array so the month number
    /// needs no offset.
    /// </summary>
    private readonly int[] MonthTitleDefine = new int[]
    {
         0,
         414,
         415,
         416,
         417,
         418,
         419,
         420,
         421,
         422,
         423,
         424,
         425
    };

    /// <summary>
    /// Days per month indexed by month number, with slot 0 as padding; February is handled in code,
    /// so its entry is not read.
    /// </summary>
    private readonly int[] MonthDateDefine = new int[]
    {
         0,
         31,
         29,
         31,
         30,
         31,
         30,
         31,
         31,
         30,
         31,
         30,
         31,
    };


    /// <summary>
    /// The setter compares before storing, so _isMonthChanged is true only on the call that moves
    /// to a new month. On the first ParseData _curMonth is still 0, so any valid month counts as a
    /// change.
    /// </summary>
    private int CurMonth
    {
        get
        {
            return _curMonth;
        }
        set
        {
            _isMonthChanged = _curMonth != value;
            _curMonth = value;
        }
    }

    /// <summary>
    /// Redraws an already built panel after a sign or config response, reusing the item bindings
    /// made in InitSignPanel.
    /// </summary>
    private void RefreshSignPanel()
    {
        ParseData();
        ResreshText();

        //高亮当日的Item
        if (null != ItemContainer)
        {
            // The day just signed is the last counted one, so 3 signs highlights item index 2; a
            // count of 0 has no item and is only logged.
            int itemIndex = _curSignNum - 1;
            if (itemIndex < 0)
            {
                FFileLogger.LogError("[FUIMonthAwardPanel]:RefreshSignPanel _curSignNum - 1 < 0");
            }
            else
            {
                Transform item = ItemContainer.GetItemByItemIndex(itemIndex);
                if (item)
                {
                    var monthAwardItem = item.GetComponent<FUIMonthAwardItem>();
                    if (monthAwardItem)
                    {
                        monthAwardItem.GetAward();
                    }
                }
            }
                
        }
          
        // Updated before the day list, so the extra-reward slots match the new sign count in the
        // same pass.
        RefreshAwardEx();
        //刷新月签到面板内容
        if (null != ItemContainer)
        {
            // Cleared because RefreshCurrent runs the bind callback again for each visible item,
            // and each call appends to the list.
            _itemsList.Clear();
            int totalDay = FGameRoot.Instance.loginMgr.monthSignCfgInfo.stMonthSignCfg.iDayCount;
            ItemContainer.RefreshCurrent(totalDay);
        }

        if (null != SignBtn)
        {
            // A flag value of 1 means today is already signed: the button is disabled and
            // relabelled, and the sign effect below is hidden.
            if (FGameRoot.Instance.loginMgr.IsMonthSignToday == 1)
            {
                SignBtn.isEnabled = false;
                if (null != SignBtnLabel)
                {
                    SignBtnLabel.text = FTableMgr.Instance.GetPopMsgStr(893);//已签到
                }
            }
            else
            {
                SignBtn.isEnabled = true;
                if (null != SignBtnLabel)
                {
                    SignBtnLabel.text = FTableMgr.Instance.GetPopMsgStr(892);//签到
                }
            }
        }

        if (signEffectGo)
        {
            signEffectGo.SetActive(FGameRoot.Instance.loginMgr.IsMonthSignToday != 1);
        }

    }

    void OnGetAwardAnimEnd()
    {
    }

    /// <summary>
    /// Coroutine that delays ClosePanel until the end of the current frame.
    /// </summary>
    IEnumerator EndFrameClosePanel()
    {
        yield return new WaitForEndOfFrame();
        ClosePanel();
    }

    private void ResreshText()
    {
        // Only months 1 to 12 may index MonthTitleDefine; any other value is logged and the title
        // keeps its old text.
        if (CurMonth <= 0 || CurMonth > 12)
        {
            FDebug.LogError("[FUIMonthAwardPanel]:RefreshSignPanel nMonth = " + CurMonth);
        }
        else if (LabelMonthTitle)
        {
            if (CurMonth == 0)
            {
                LabelMonthTitle.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000023), "NA");
            }
            else
            {
                LabelMonthTitle.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000023), FTableMgr.Instance.GetPopMsgStr(MonthTitleDefine[CurMonth]));

            }
        }

        if (LabelAwardCount)
        {
            LabelAwardCount.text = _curSignNum.ToString();
            if (LabelAwardCountText)
            {
                // The count text may change width, so the anchors of the text label are
                // re-evaluated at once.
                LabelAwardCountText.UpdateAnchors();
            }
        }

        if (LabelRemedyCount)
        {
            LabelRemedyCount.text = _remedyTimes.ToString();
        }

        if (LabelCostSignDamondCount)
        {
            // The diamond cost shown comes from global config record 50017; if that record is
            // absent the label is left unchanged.
            ResGlobalCfg globalCfg = FTableMgr.Instance.globalCfg.FindRecord(50017);
            if (globalCfg != null)
            {
                LabelCostSignDamondCount.text = Convert.ToString(globalCfg.iValue);
            }
        }
    }

    /// <summary>
    /// Matches extra-reward configs to slots by index and computes each slot's claimed and
    /// claimable state from the server's claimed-id list.
    /// </summary>
    private void RefreshAwardEx()
    {
        if (MonthAwardExlist == null) return;

        //重置状态
        ShowMonthAwardExPanel.OnCloseBtnCilcked();

        RoleSigingInfo monthSignInfo = FGameRoot.Instance.loginMgr.monthSignInfo;
        MonthSignAwardExtraCfg[] cfgs = FGameRoot.Instance.loginMgr.monthSignCfgInfo.astMonthSignAwardExtraCfgs;

        int cfgsLen = cfgs.Length;
        int itemListLen = MonthAwardExlist.Count;
        // Pairs configs and slots only up to the shorter count; configs past the last slot are
        // never shown.
        int minLen = Math.Min(cfgsLen, itemListLen);
        int maxLen = Math.Max(cfgsLen, itemListLen);
        for (int i = 0; i < minLen; ++i)
        {
            MonthSignAwardExtraCfg cfg = cfgs[i];
            bool isAlreadyGet = Array.Exists(monthSignInfo.IDList, (uint n) =>
            {
                return n == cfg.iID;
            });
            // Claimable means not yet claimed and the required day count reached; for example
            // iAddDay 7 with 7 signs is claimable, and with 6 it is not.
            bool isCanGet = !isAlreadyGet && cfg.iAddDay <= _curSignNum;

            FUIMonthAwardItem_EX item = MonthAwardExlist[i];

            // The slot is rewritten only when the month changed or its id, claimed or claimable
            // state differs, which avoids resetting slots that already show the right state.
            if (!_isMonthChanged
                && cfg.iID == item.TableId
                && isAlreadyGet == item.IsAlreadyGet
                && isCanGet == item.IsSelect)
            {
            }
            else
            {
                MonthAwardExlist[i].SetAwardData(cfg.iID, cfg.iAddDay, isAlreadyGet, isCanGet);
                MonthAwardExlist[i].OnClickListener = ShowGetAwardExPanel;
            }
        }

        //如果填表量少于显示的item列表量，那么剩下的隐藏
        if (minLen != maxLen && MonthAwardExlist.Count == maxLen)
        {
            for (int i = minLen; i < maxLen; ++i)
            {
                MonthAwardExlist[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Click handler for an extra-reward slot, which opens the detail popup for the config whose
    /// iID equals tableId.
    /// </summary>
    private void ShowGetAwardExPanel(int tableId)
    {
        if (null == ShowMonthAwardExPanel || MonthAwardExlist == null) return;

        bool isCanGet = false;
        // Takes the claimable state from the first slot with this id, and stays false when no slot
        // matches, so the popup's claim button stays disabled.
        for (int i = 0, count = MonthAwardExlist.Count; i < count; ++i)
        {
            FUIMonthAwardItem_EX item = MonthAwardExlist[i];
            if (item.TableId == tableId)
            {
                isCanGet = item.IsSelect;
                break;
            }
        }

        MonthSignAwardExtraCfg findCfg = null;
        MonthSignAwardExtraCfg[] cfgs = FGameRoot.Instance.loginMgr.monthSignCfgInfo.astMonthSignAwardExtraCfgs;
        for (int i = 0, count = cfgs.Length; i < count; ++i)
        {
            MonthSignAwardExtraCfg cfg = cfgs[i];

            if (cfg.iID == tableId)
            {
                findCfg = cfg;
                break;
            }

        }

        if (findCfg == null)
        {
            FFileLogger.LogError("[FUIMonthAwardPanel]:ShowGetAwardExPanel findCfg == null");
            return;
        }

        ShowMonthAwardExPanel.ShowPanel(findCfg, isCanGet);

        // Registers handlers if needed so the claim response sent from the popup reaches
        // HandleGetAwardExRsp.
        if (!_isRegesterHandlers)
        {
            this.RegisterMsgHandlers();
        }
    }

    /// <summary>
    /// Copies the sign count, month and remedy count out of loginMgr; both build paths call it
    /// before reading these fields.
    /// </summary>
    private void ParseData()
    {
        _curSignNum = FGameRoot.Instance.loginMgr.monthSignInfo.chNum;
        CurMonth = FGameRoot.Instance.loginMgr.monthSignCfgInfo.iMonth;
        _remedyTimes = FGameRoot.Instance.loginMgr.monthSignInfo.wRemedyTimes;
        mCurSelectDate = _curSignNum + 1;
    }


    /// <summary>
    /// Entry point for opening the panel. Nothing is shown here; the panel appears when the sign
    /// response arrives and HandleMonthSignRsp runs InitSignPanel.
    /// </summary>
    public void ShowPanel()
    {
        if (!_isRegesterHandlers)
        {
            this.RegisterMsgHandlers();
        }

        //发送获取月签到次数消息 成功后再刷新签到界面
        CSRoleSigingReq msg = new CSRoleSigingReq();
        // A chReserved of 0 requests the current state; SendSignMsg sends 1 on the same message id
        // to perform a sign.
        msg.chReserved = 0;
        FNetMsgManager.Instance.SendMsgToServer((ushort)enMsgID_CS_ProtocolID.CS_PRO_ROLE_SIGING_REQ, msg);
    }


    /// <summary>
    /// Builds the panel on the first sign response. Without both loginMgr data blocks it shows a
    /// tip and leaves the panel hidden.
    /// </summary>
    void InitSignPanel()
    {
        if (null == FGameRoot.Instance.loginMgr)
        {
            FFileLogger.LogError("FUIMonthAwardPanel::ShowPanel null == FGameRoot.Instance.loginMgr");
            return;
        }

        if (FGameRoot.Instance.loginMgr.monthSignInfo == null || FGameRoot.Instance.loginMgr.monthSignCfgInfo == null)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(427), 2, 0, 0);
            FFileLogger.LogError("FUIMonthAwardPanel::ShowPanel null == FGameRoot.Instance.loginMgr.monthSignInfo");
            return;
        }

        // Clears the click flag, since the first response on open comes from ShowPanel's state
        // request and not from a sign button press.
        _isClickSign = false;
        //收集数据源并填充内容
        ParseData();

        this.gameObject.SetActive(true);
        if (MainPanel)
        {
            // Puts the main node back at the origin whenever the panel opens.
            MainPanel.localPosition = Vector3.zero;
        }

        ResreshText();

        if (ItemContainer != null)
        {
            _itemsList.Clear();
            int totalDay = FGameRoot.Instance.loginMgr.monthSignCfgInfo.stMonthSignCfg.iDayCount;
            // Binds the day count to the scroll view with OnCallbackUpdateItemByIndex as the
            // per-item callback, then scrolls to the next unsigned day: 3 signs gives
            // mCurSelectDate 4 and item index 3.
            ItemContainer.BindDataSource(totalDay, OnCallbackUpdateItemByIndex);
            ItemContainer.MoveToIndex(mCurSelectDate - 1);
        }

        if (null != SignBtn)
        {
            if (FGameRoot.Instance.loginMgr.IsMonthSignToday == 1)
            {
                SignBtn.isEnabled = false;
                if (null != SignBtnLabel)
                {
                    SignBtnLabel.text = FTableMgr.Instance.GetPopMsgStr(893);//已签到
                }
            }
            else
            {
                SignBtn.isEnabled = true;
                if (null != SignBtnLabel)
                {
                    SignBtnLabel.text = FTableMgr.Instance.GetPopMsgStr(892);//签到
                }
            }
        }

        if (signEffectGo)
        {
            signEffectGo.SetActive(FGameRoot.Instance.loginMgr.IsMonthSignToday != 1);
        }

        RefreshAwardEx();

        //展示宣传图
        if (monthAwardImg && monthAwardImg.Img)
        {
            monthAwardImg.SetData(GMSDK.Instance.cdnStrings.monthAwardImgURL);
            monthAwardImg.Img.depth = 22;
        }
    }

    /// <summary>
    /// Tears the panel down: it unregisters handlers, stops item animations, fires the close event
    /// and unloads the UI object. Because _isFirstIn is reset, the next ShowPanel builds the panel
    /// again from scratch.
    /// </summary>
    public void ClosePanel()
    {
        _isFirstIn = true;
        if (_isRegesterHandlers)
        {
            this.UnRegisterMsgHandlers();
        }

        // Sets the loginMgr flag IsShowMonthSign to true each time the panel closes.
        FGameRoot.Instance.loginMgr.IsShowMonthSign = true;

        for (int i = 0, count = _itemsList.Count; i < count; ++i)
        {
            FUIMonthAwardItem item = _itemsList[i];
            item.BreakGetAwardAnim();
            item.OnGetAwardAnimEndListener = null;

        }
        _itemsList.Clear();

        for (int i = 0, count = MonthAwardExlist.Count; i < count; ++i)
        {
            FUIMonthAwardItem_EX item = MonthAwardExlist[i];
            item.BreakGetAwardAnim();
        }

        // Fired before the unload so listeners still run while this panel object exists.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.UI_MONTH_SIGN_PANEL_CLOSE, null, null);

        //--不再缓存月签到界面了
        FFrontEndUILoader.Instance.OnUnloadUI(this.gameObject);

        //检测是否弹出其他prompts
        if (FGameRoot.Instance.rechargeMgr != null)
        {
            // After the unload, the recharge manager is asked to check for and show its next
            // prompt.
            FGameRoot.Instance.rechargeMgr.CheckAndShowSpecialMP();
        }
    }

    //点击签到按钮
    public void OnClickConfirm()
    {
        // Does nothing when today is already signed; the sign button is disabled in that state as
        // well.
        if (FGameRoot.Instance.loginMgr.IsMonthSignToday == 1)
            return;

        if (!_isRegesterHandlers)
        {
            RegisterMsgHandlers();
        }

        _isClickSign = true;
        SendSignMsg();//客户端发起签到协议
    }

    //点击补签签到
    public void OnClickCostSginConfirm()
    {
        // Remedy signing is refused with a tip while today is still unsigned, so today's normal
        // sign must come first; the request sent is the same one the normal sign uses.
        if (FGameRoot.Instance.loginMgr.IsMonthSignToday == 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(428), 2, 0, 0);
            return;
        }
        if (!_isRegesterHandlers)
        {
            RegisterMsgHandlers();
        }
        SendSignMsg();
    }

    private void SendSignMsg()
    {
        CSRoleSigingReq msg = new CSRoleSigingReq();
        msg.chReserved = Convert.ToSByte(1);
        FNetMsgManager.Instance.SendMsgToServer((ushort)enMsgID_CS_ProtocolID.CS_PRO_ROLE_SIGING_REQ, msg);
    }

    public void OnPanelClose()
    {
        this.ClosePanel();
    }

    /// <summary>
    /// Scroll-view callback that fills one day item from config. Indices above 31 or at or past the
    /// day table length are logged and skipped.
    /// </summary>
    void OnCallbackUpdateItemByIndex(Transform item, int dataIndex)
    {
        if ((dataIndex < 0) || (dataIndex > 31))
        {
            FDebug.LogError("[FUIMonthAwardPanel]:OnCallbackUpdateItemByIndex detaIndex=" + dataIndex);
            return;
        }
        if (item == null)
        {
            FDebug.LogError("[FUIMonthAwardPanel]:OnCallbackUpdateItemByIndex item = null.");
            return;
        }
        if (dataIndex >= FGameRoot.Instance.loginMgr.monthSignCfgInfo.stMonthSignCfg.astDaySignCfg.Length)
        {
            FDebug.LogError("[FUIMonthAwardPanel]:OnCallbackUpdateItemByIndex dataIndex >= FGameRoot.Instance.loginMgr.monthSignCfgInfo.astDaySignCfg.Length");
            return;
        }

        bool isMonthChanged = _isMonthChanged;

        FUIMonthAwardItem awardItem = item.GetComponent<FUIMonthAwardItem>();
        // Added before the unchanged check below returns early, so ClosePanel still reaches items
        // that kept their old data.
        _itemsList.Add(awardItem);

        if (awardItem != null)
        {

            DaySignSingleCfg cfg = FGameRoot.Instance.loginMgr.monthSignCfgInfo.stMonthSignCfg.astDaySignCfg[dataIndex];
            // Days before the next unsigned day get flags true,false, the next day gets false,true
            // and later days get false,false. With 3 signs, days 1 to 3 are past and day 4 is
            // current.
            if (cfg.iDay < mCurSelectDate)
            {
                // Returns without touching the item when the month is the same and IsChanged
                // reports no difference for this config and flag pair.
                if (!isMonthChanged
                    && !awardItem.IsChanged(
                    cfg.iAwardID,
                    cfg.iAwardNum,
                    cfg.iRevID,
                    cfg.bVipLevel,
                    cfg.iAwardTimes,
                    true,
                    false))
                {
                    return;
                }

                awardItem.SetAwardData(
                    cfg.iDay,
                    cfg.iAwardID,
                    cfg.iAwardNum,
                    cfg.iRevID,
                    cfg.bVipLevel,
                    cfg.iAwardTimes,
                    true,
                    false);
                awardItem.OnGetAwardAnimEndListener = OnGetAwardAnimEnd;
            }
            else if (cfg.iDay == mCurSelectDate)
            {
                if (!isMonthChanged
                    && !awardItem.IsChanged(
                    cfg.iAwardID,
                    cfg.iAwardNum,
                    cfg.iRevID,
                    cfg.bVipLevel,
                    cfg.iAwardTimes,
                    false,
                    true))
                {
                    return;
                }
                awardItem.SetAwardData(
                    cfg.iDay,
                    cfg.iAwardID,
                    cfg.iAwardNum,
                    cfg.iRevID,
                    cfg.bVipLevel,
                    cfg.iAwardTimes,
                    false,
                    true);
                awardItem.OnGetAwardAnimEndListener = OnGetAwardAnimEnd;
            }
            else
            {
                if (!isMonthChanged
                    && !awardItem.IsChanged(
                    cfg.iAwardID,
                    cfg.iAwardNum,
                    cfg.iRevID,
                    cfg.bVipLevel,
                    cfg.iAwardTimes,
                    false,
                    false))
                {
                    return;
                }
                awardItem.SetAwardData(
                    cfg.iDay,
                    cfg.iAwardID,
                    cfg.iAwardNum,
                    cfg.iRevID,
                    cfg.bVipLevel,
                    cfg.iAwardTimes,
                    false,
                    false);
                awardItem.OnGetAwardAnimEndListener = OnGetAwardAnimEnd;
            }
        }
    }

    /// <summary>
    /// Returns the days in a month using the Gregorian leap rule: 2024 gives 29, 1900 gives 28 and
    /// 2000 gives 29. nMonth must be 0 to 12 or the array index throws.
    /// </summary>
    private int CalculateMonthsDate(int nYear, int nMonth)
    {
        if (nMonth == 2)
        {
            if ((nYear % 4 == 0 && nYear % 100 != 0) || nYear % 400 == 0)
                return 29;
            else
            {
                return 28;
            }
        }
        return MonthDateDefine[nMonth];
    }

    //获取月签到表数据
    private bool HandleMonthSignCfgRsp(ushort msgId, ref CSMsgBody pkg)
    {
        CSUsrMonthSignCfgRsp msg = pkg.stMonthSignAwardCfgRsp;

        if (msg == null)
        {
            FFileLogger.LogError("[FLoginMgr]:HandleMonthSignCfgRsp CSRoleSigingRes is NULL.");
            return true;
        }

        // An error number of -1 is only logged; the config is still passed to loginMgr and the
        // panel is redrawn.
        if (msg.iErrNo == -1)
            FFileLogger.LogError("[FLoginMgr]:HandleMonthSignCfgRsp ErrNo = " + msg.iErrNo);


        // loginMgr stores the new config first, because RefreshSignPanel reads its data from
        // there.
        FGameRoot.Instance.loginMgr.HandleMonthSignCfgRsp(msgId, ref pkg);

        this.RefreshSignPanel();

        return true;
    }

    //签到
    private bool HandleMonthSignRsp(ushort msgId, ref CSMsgBody pkg)
    {
        CSRoleSigingRes msg = pkg.stRoleSigingRes;

        if (msg == null)
        {
            FDebug.LogError("CSRoleSigingRes is NUll");
            return true;
        }

        // On a nonzero error the matching tip is shown if that code has a message type, and no
        // state is updated.
        if (0 != msg.iEno)
        {
            if (FTableMgr.Instance.GetPopMsgType(msg.iEno) != POPMSG_TYPE.NONE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(msg.iEno), 2f, 0f, 0f);
            }
            return true;
        }



        // loginMgr applies the response before the panel reads from it, so both build paths see
        // the new sign count.
        FGameRoot.Instance.loginMgr.HandleMonthSignRsp(msgId, ref pkg);

        if (_isFirstIn)
        {
            _isFirstIn = false;
            InitSignPanel();
        }
        else
        {
            this.RefreshSignPanel();
        }

        return true;
    }

    //获取额外奖励
    private bool HandleGetAwardExRsp(ushort msgId, ref CSMsgBody pkg)
    {
        CSRoleAddMonthSigingAwardRes msg = pkg.stRoleAddMonthSigingAwardRes;

        if (msg == null)
        {
            FDebug.LogError("CSRoleAddMonthSigingAwardRes is NUll");
            return true;
        }

        if (0 != msg.iEno)
        {
            if (FTableMgr.Instance.GetPopMsgType(msg.iEno) != POPMSG_TYPE.NONE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(msg.iEno), 2f, 0f, 0f);
            }
            return true;
        }

        // Copies the updated claim count and claimed-id list into loginMgr, which RefreshAwardEx
        // reads to recompute each slot.
        FGameRoot.Instance.loginMgr.monthSignInfo.iCount = msg.iCount;
        FGameRoot.Instance.loginMgr.monthSignInfo.IDList = msg.IDList;

        if (ShowMonthAwardExPanel)
        {
            ShowMonthAwardExPanel.OnCloseBtnCilcked();
        }

        if (MonthAwardExlist != null)
        {
            for (int i = 0; i < MonthAwardExlist.Count; ++i)
            {
                var item = MonthAwardExlist[i];
                // Hidden surplus slots are skipped; only visible slots whose id equals chID play
                // the claimed effect.
                if (!item.gameObject.activeSelf)
                    continue;

                if (item.TableId == msg.chID)
                {
                    item.ShowGet();
                }

            }
        }
        this.RefreshAwardEx();
        return true;
    }

    /// <summary>
    /// Hooks the sign, config and extra-reward responses to this panel and sets the guard flag;
    /// UnRegisterMsgHandlers removes the same three.
    /// </summary>
    private void RegisterMsgHandlers()
    {
        FNetMsgManager.Instance.RegisterMsgHandler(
            (ushort)enMsgID_CS_ProtocolID.CS_PRO_ROLE_SIGING_RES,
            HandleMonthSignRsp);

        FNetMsgManager.Instance.RegisterMsgHandler(
            (ushort)enMsgID_CS_ProtocolID.CS_PRO_MONTH_SIGN_CFG_RSP,
            HandleMonthSignCfgRsp);

        FNetMsgManager.Instance.RegisterMsgHandler(
        (ushort)enMsgID_CS_ProtocolID.CS_PRO_ROLE_ADD_MONTH_SIGING_AWARD_RES,
            HandleGetAwardExRsp);

        _isRegesterHandlers = true;
    }

    void UnRegisterMsgHandlers()
    {

        FNetMsgManager.Instance.UnRegisterMsgHandler(
            (ushort)enMsgID_CS_ProtocolID.CS_PRO_ROLE_SIGING_RES,
            HandleMonthSignRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler(
            (ushort)enMsgID_CS_ProtocolID.CS_PRO_MONTH_SIGN_CFG_RSP,
            HandleMonthSignCfgRsp);

        FNetMsgManager.Instance.UnRegisterMsgHandler(
            (ushort)enMsgID_CS_ProtocolID.CS_PRO_ROLE_ADD_MONTH_SIGING_AWARD_RES,
            HandleGetAwardExRsp);
        _isRegesterHandlers = false;
    }

    /// <summary>
    /// Publishes this panel on the HUD, then hides it until a sign response builds it.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.uiMonthAwardPanel = this;
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // The HUD may already be destroyed during teardown, so it is null-checked before the
        // reference is cleared.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.uiMonthAwardPanel = null;
        }
    }


}
