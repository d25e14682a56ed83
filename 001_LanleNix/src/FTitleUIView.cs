/*
 * Displays a scrolling list of title IDs for either the local player or a viewed friend, plus a
 * tips panel for one title with equip, unequip and share buttons. Show picks the mode, rebuilds
 * the ID lists from FTitleManager or the friend data, sorts them with SortAllTitleList and binds
 * the scroll view to a per-item callback that indexes those lists. ShowTitleTips records the open
 * title in mCurrentOpenTitle, which the equip, share and refresh handlers read, and closing the
 * panel resets it to 0. Lobby events received between Show and OnDisable rebuild the list or the
 * share button, but only in the player's own mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using tdrStruct;

public class FTitleUIView : MonoBehaviour, IEventListener
{
    public FScrollView TitleListScrollView;
    public UILabel LabelTitleCount;
    public GameObject buttonOnlyShowHave;
    public GameObject onlyShowTrue;

    public GameObject titleTipsInfo;
    public GameObject buttonEquip;
    public GameObject buttonUnEquip;
    public GameObject buttonShare;
    public GameObject buttonTipsClose;
    public UITexture titleTipsIcon;
    public UITexture titleTipsRibbon;
    public UILabel titleTipsName;
    public UILabel titleTipsDesc;
    public UILabel titleTipsTime;

    /// <summary>
    /// Every title ID from the local config list; filled only in the player's own mode and left
    /// empty for a friend.
    /// </summary>
    private List<Int32> mAllTitleList = new List<Int32>();
    /// <summary>
    /// In own mode, the IDs the manager holds a server-side TitleInfo for; in friend mode, the
    /// friend's title IDs. Both lists are kept in SortAllTitleList order.
    /// </summary>
    private List<Int32> mHaveTitleList = new List<Int32>();
    /// <summary>
    /// Chooses which list the scroll view is bound to; toggled by the owned-only button and kept
    /// across Show calls.
    /// </summary>
    private bool mIsOnlyHaveList = false;

    /// <summary>
    /// Set by Show; when true the event handler ignores events and the tips panel shows no action
    /// buttons.
    /// </summary>
    bool isFriend = false;
    /// <summary>
    /// ID of the title whose tips panel is open, or 0 when closed; equip and share act on it.
    /// </summary>
    int mCurrentOpenTitle = 0;
    /// <summary>
    /// World x of the equip buttons while the share button is visible, captured in Awake; if both
    /// buttons exist, the unequip button's x is the one kept.
    /// </summary>
    private float mEquipStartPos;

    /// <summary>
    /// Wires click handlers once; every reference is null-checked, so a prefab may omit any of
    /// them.
    /// </summary>
    void Awake()
    {
        if (buttonTipsClose)
        {
            UIEventListener.Get(buttonTipsClose).onClick = OnClickTipsClose;
        }
        if (buttonEquip)
        {
            UIEventListener.Get(buttonEquip).onClick = OnClickTipsEquip;
            mEquipStartPos = buttonEquip.transform.position.x;
        }
        if (buttonUnEquip)
        {
            UIEventListener.Get(buttonUnEquip).onClick = OnClickTipsUnEquip;
            mEquipStartPos = buttonUnEquip.transform.position.x;
        }
        if (buttonShare)
        {
            UIEventListener.Get(buttonShare).onClick = OnClickTipsShare;
        }
        if (buttonOnlyShowHave)
        {
            UIEventListener.Get(buttonOnlyShowHave).onClick = OnClickOnlyShowHave;
        }

    }

    public void Show(bool isFriendShow)
    {
        // Listening starts here and stops in OnDisable, so events only arrive while the view is
        // shown.
        AttachEvent();

        // Closing first clears mCurrentOpenTitle, so a tip left open earlier is neither refreshed
        // nor acted on.
        OnClickTipsClose(null); //默认关闭
        isFriend = isFriendShow;
        if (isFriendShow)
        {
            if (buttonOnlyShowHave)
            {
                buttonOnlyShowHave.SetActive(false);
            }
            UpdateFriendTitleList();

            if (LabelTitleCount)
            {
                // Friend mode shows the friend's title count over the size of the whole local
                // title list, e.g. 3/40.
                LabelTitleCount.text = mHaveTitleList.Count +"/"+ FTitleManager.Instance.GetAllTitleList().Count;
            }

        }
        else
        {
            if (buttonOnlyShowHave)
            {
                buttonOnlyShowHave.SetActive(true);
            }
            UpdateTitleList();

            // Own mode counts owned titles through the manager rather than from mHaveTitleList.
            int haveCount = FTitleManager.Instance.GetHaveTitleCount();
            int allCount = mAllTitleList.Count;
            if (LabelTitleCount)
            {
                LabelTitleCount.text = haveCount +"/"+ allCount;
            }
            if (onlyShowTrue)
            {
                onlyShowTrue.SetActive(mIsOnlyHaveList);
            }
        }
    }

    private void OnDisable()
    {
        DetachEvent();
    }

    /// <summary>
    /// Opens the tips panel for one title. All three buttons start hidden and come back only for
    /// the player's own unexpired title: equip for state TS_HOLD, unequip for TS_EQUIP, and share
    /// as RefreshShowTitleShareBtn decides. Text and images come from the local config and are
    /// blanked when it has no entry.
    /// </summary>
    public void ShowTitleTips(Int32 titleID)
    {
        if (buttonEquip)
        {
            buttonEquip.SetActive(false);
        }
        if (buttonUnEquip)
        {
            buttonUnEquip.SetActive(false);
        }
        if (buttonShare)
        {
            buttonShare.SetActive(false);
        }
        if (titleTipsInfo)
        {
            titleTipsInfo.SetActive(true);
        }
        // Stored before RefreshShowTitleShareBtn runs, because that method reads it.
        this.mCurrentOpenTitle = titleID;
        TitleInfo netInfo = FTitleManager.Instance.GetTitleNetInfo(titleID);
        if (!isFriend && netInfo != null)
        {
            UInt32 currentTime = FGlobalPlayerData.Instance.NowServerTime;
            // A title whose expiry time is at or before the server time keeps all buttons hidden.
            if (netInfo.dwExpireTime > currentTime)
            {
                this.RefreshShowTitleShareBtn();
                if (netInfo.chState == (byte)ENUM_TITLE_STATE.TS_EQUIP)
                {
                    if (buttonUnEquip)
                    {
                        buttonUnEquip.SetActive(true);
                    }
                }
                else if  (netInfo.chState == (byte)ENUM_TITLE_STATE.TS_HOLD)
                {
                    if (buttonEquip)
                    {
                        buttonEquip.SetActive(true);
                    }
                }
            }
        }

        ResTitleCfg localInfo = FTitleManager.Instance.GetTitleLocalCfg(titleID);
        if (localInfo != null)
        {
            if (titleTipsName)
            {
                titleTipsName.text = FTableMgr.BytesToString(ref localInfo.szTitleName);
                // Levels 1 to 5 select colour prefixes 0 to 4; any other level falls back to
                // prefix 0.
                if (localInfo.iLevel > 5 || localInfo.iLevel < 1) //数据配置错误
                {
                    titleTipsName.text = FTitleManager.Instance.LevelColorStr[0] + titleTipsName.text;
                }
                else
                {
                    titleTipsName.text = FTitleManager.Instance.LevelColorStr[localInfo.iLevel-1] + titleTipsName.text;
                }
            }
            if (titleTipsDesc)
            {
                titleTipsDesc.text = FTableMgr.BytesToString(ref localInfo.szRequirement);
            }
            if (titleTipsTime)
            {
                // Zero means a fixed message from 700580; otherwise the largest whole unit is shown
                // with that unit's message, e.g. 90000/86400 = 1 day, 7200/3600 = 2 hours.
                if (localInfo.iInterval == 0)
                {
                    titleTipsTime.text = FTableMgr.Instance.GetPopMsgStr(700580);
                }
                else if (localInfo.iInterval > 86400)
                {
                    titleTipsTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1004005),localInfo.iInterval/86400);
                }
                else if (localInfo.iInterval > 3600)
                {
                    // Because the tests are strict, an interval of exactly 86400 lands here and
                    // shows 24 hours; likewise exactly 3600 shows 60 minutes and exactly 60 shows
                    // 60 seconds.
                    titleTipsTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1004006),localInfo.iInterval/3600);
                }
                else if (localInfo.iInterval > 60)
                {
                    titleTipsTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1004007), localInfo.iInterval / 60);
                }
                else
                {
                    titleTipsTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1004008), localInfo.iInterval);
                }
            }
            if (titleTipsIcon)
            {
                FUICommon.SetItemIconByPath(titleTipsIcon, FTableMgr.BytesToString(ref localInfo.szIcon));
            }
            if (titleTipsRibbon)
            {
                // Ribbon levels map like the name colour: 1 to 5 pick large-ribbon entries 0 to 4,
                // anything else entry 0, and the entry is resolved to a path through
                // FDefaultValues.
                if (localInfo.iRibbonLevel > 5 || localInfo.iRibbonLevel < 1) //数据配置错误
                {
                    FUICommon.SetItemIconByPath(titleTipsRibbon, FDefaultValues.Instance.GetString(FTitleManager.Instance.ribbonNameLarge[0]));
                }
                else
                {
                    FUICommon.SetItemIconByPath(titleTipsRibbon, FDefaultValues.Instance.GetString(FTitleManager.Instance.ribbonNameLarge[localInfo.iRibbonLevel -1]));
                }
            }
        }
        else
        {
            // Without a config entry the panel stays open but every field is cleared.
            if (titleTipsName)
            {
                titleTipsName.text = string.Empty;
            }
            if (titleTipsDesc)
            {
                titleTipsDesc.text = string.Empty;
            }
            if (titleTipsTime)
            {
                titleTipsTime.text = string.Empty;
            }
            if (titleTipsIcon)
            {
                titleTipsIcon.mainTexture = null;
            }
            if (titleTipsRibbon)
            {
                titleTipsRibbon.mainTexture = null;
            }
        }
    }

    /// <summary>
    /// Each configured ID goes into mAllTitleList, and also into mHaveTitleList when the manager
    /// has server info for it; both lists are then sorted and the scroll view is rebound to
    /// whichever one the toggle selects.
    /// </summary>
    public void UpdateTitleList()
    {
        this.mAllTitleList.Clear();
        this.mHaveTitleList.Clear();
        List<Int32> localTitleIdList = FTitleManager.Instance.GetAllTitleList();
        for (Int32 i = 0; i < localTitleIdList.Count; i++)
        {
            this.mAllTitleList.Add(localTitleIdList[i]);
            TitleInfo netInfo = FTitleManager.Instance.GetTitleNetInfo(localTitleIdList[i]);
            if (netInfo != null)
            {
                this.mHaveTitleList.Add(localTitleIdList[i]);
            }
        }

        this.mAllTitleList.Sort(SortAllTitleList);
        this.mHaveTitleList.Sort(SortAllTitleList);

        this.SwitchTitleList();
    }

    /// <summary>
    /// Friend mode fills only mHaveTitleList and binds the scroll view directly, bypassing
    /// SwitchTitleList and the owned-only toggle.
    /// </summary>
    public void UpdateFriendTitleList()
    {
        mAllTitleList.Clear();
        this.mHaveTitleList.Clear();
        Int32 allCount = FFriendSysManager.Instance.GetNowShowFriendData().iTitleNum;
        TitleInfo[] titles = FFriendSysManager.Instance.GetNowShowFriendData().astTitles; 
        // Bounded by both the reported count and the array length, so a count larger than the
        // array cannot index past its end.
        for (Int32 i = 0; i < allCount && i < titles.Length; i++)
        {
            this.mHaveTitleList.Add(titles[i].iID);
        }

        // The comparer looks titles up in FTitleManager's net info by ID, not in the friend's
        // TitleInfo entries.
        this.mHaveTitleList.Sort(SortAllTitleList);

        this.TitleListScrollView.BindDataSource(mHaveTitleList.Count, UpdateFriendTitleItem, 0);
    }

    /// <summary>
    /// Rebinds from index 0 with the chosen list's count; UpdateMyTitleItem checks the same flag to
    /// index the matching list.
    /// </summary>
    void SwitchTitleList()
    {
        if (mIsOnlyHaveList)
        {
            this.TitleListScrollView.BindDataSource(this.mHaveTitleList.Count, UpdateMyTitleItem, 0);
        }
        else
        {
            this.TitleListScrollView.BindDataSource(this.mAllTitleList.Count, UpdateMyTitleItem, 0);
        }
    }

    /// <summary>
    /// Comparer for List.Sort: titles with server info come before those without, two owned titles
    /// go to SortHaveTitleList and two unowned ones to SortUnHaveTitleList. Equal IDs return 0
    /// before any lookup.
    /// </summary>
    public static Int32 SortAllTitleList(Int32 a, Int32 b)
    {
        if (a == b)
        {
            return 0;
        }

        TitleInfo aServer = FTitleManager.Instance.GetTitleNetInfo(a);
        TitleInfo bServer = FTitleManager.Instance.GetTitleNetInfo(b);
        if (aServer == null && bServer == null)
        {
            return SortUnHaveTitleList(a, b);
        }
        else if (aServer != null && bServer == null)
        {
            return -1;
        }
        else if (aServer == null && bServer != null)
        {
            return 1;
        }
        else if (aServer != null && bServer != null)
        {
            return SortHaveTitleList(aServer, bServer);
        }
        return 0;
    }

    /// <summary>
    /// An equipped title sorts first, with a checked before b; otherwise owned titles go by
    /// ascending ID, e.g. 12 before 30.
    /// </summary>
    public static Int32 SortHaveTitleList(TitleInfo aInfo, TitleInfo bInfo)
    {
        if (aInfo.chState == (byte)ENUM_TITLE_STATE.TS_EQUIP)
        {
            return -1;
        }
        if (bInfo.chState == (byte)ENUM_TITLE_STATE.TS_EQUIP)
        {
            return 1;
        }
        if (aInfo.iID < bInfo.iID)
        {
            return -1;
        }
        else if (aInfo.iID > bInfo.iID)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Unowned titles sort by ascending config ID, IDs without a config entry go after those with
    /// one, and two missing configs compare equal.
    /// </summary>
    public static Int32 SortUnHaveTitleList(Int32 a, Int32 b)
    {
        ResTitleCfg aCfg = FTitleManager.Instance.GetTitleLocalCfg(a);
        ResTitleCfg bCfg = FTitleManager.Instance.GetTitleLocalCfg(b);
        if (aCfg != null && bCfg != null)
        {
            if (aCfg.iTitleID < bCfg.iTitleID)
            {
                return -1;
            }
            else if (aCfg.iTitleID > bCfg.iTitleID)
            {
                return 1;
            }
            return 0;
        }
        else if (aCfg != null && bCfg == null)
        {
            return -1;
        }
        else if (aCfg == null && bCfg != null)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Own-mode scroll callback; an index past the end of the active list leaves the item
    /// untouched, and false marks the item as the player's own.
    /// </summary>
    void UpdateMyTitleItem(Transform item, Int32 dataIndex)
    {
        if (this.mIsOnlyHaveList)
        {
            if (dataIndex < this.mHaveTitleList.Count)
            {
                FTitleUIItem itemScript = item.GetComponent<FTitleUIItem>();
                itemScript.SetData(this.mHaveTitleList[dataIndex], false);
            }
        }
        else
        {
            if (dataIndex < this.mAllTitleList.Count)
            {
                FTitleUIItem itemScript = item.GetComponent<FTitleUIItem>();
                itemScript.SetData(this.mAllTitleList[dataIndex], false);
            }
        }
    }

    /// <summary>
    /// Friend-mode callback; passes true so the item knows it shows a friend's title.
    /// </summary>
    void UpdateFriendTitleItem(Transform item, Int32 dataIndex)
    {
        if (dataIndex < this.mHaveTitleList.Count)
        {
            FTitleUIItem itemScript = item.GetComponent<FTitleUIItem>();
            itemScript.SetData(this.mHaveTitleList[dataIndex],true);
        }
    }

    #region FGameEventHandler

    /* IEventListener implementation */
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Title_RefreshList);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Title_Share_Changed);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, LobbyUIEventDefs.Lobby_Title_RefreshList);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, LobbyUIEventDefs.Lobby_Title_Share_Changed);
    }

    /// <summary>
    /// The same priority, -1, for every event key.
    /// </summary>
    public Int32 GetListenerPriority(UInt32 eventKey)
    {
        return -1;
    }

    /// <summary>
    /// Returns false on every path, including when the event is ignored in friend mode.
    /// </summary>
    public bool OnFireEvent(UInt32 key, System.Object param1, System.Object param2)
    {
        if (isFriend) return false;

        switch (key)
        {
            case LobbyUIEventDefs.Lobby_Title_RefreshList:
                // After the rebuild, an open tips panel is redrawn so its buttons follow the new
                // equip state; this count label uses mHaveTitleList.Count over the config list
                // size.
                this.UpdateTitleList();

                if (mCurrentOpenTitle != 0)
                {
                    this.ShowTitleTips(mCurrentOpenTitle);
                }
                if (LabelTitleCount)
                {
                    LabelTitleCount.text = mHaveTitleList.Count + "/" + FTitleManager.Instance.GetAllTitleList().Count;
                }

                break;
            case LobbyUIEventDefs.Lobby_Title_Share_Changed:
                this.RefreshShowTitleShareBtn();
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Hides share for a title already shared, or when the global review or guest flag is set, and
    /// then moves both equip buttons to world x 0; otherwise share is shown and they return to
    /// mEquipStartPos. Nothing changes while no title is open, and friend mode only hides share.
    /// </summary>
    private void RefreshShowTitleShareBtn()
    {
        if (isFriend)
        {
            if (buttonShare)
            {
                buttonShare.gameObject.SetActive(false);
            }
            return;
        }
        if (mCurrentOpenTitle > 0)
        {
            if (FTitleManager.Instance.IsSharedTitleByID(mCurrentOpenTitle) || FGlobalMiscData.Instance.isAppleReview || FGlobalMiscData.Instance.IsGuestLogin)
            {
                if (buttonShare)
                {
                    buttonShare.gameObject.SetActive(false);
                }
                if (buttonEquip)
                {
                    Vector3 pos = buttonEquip.transform.position;
                    pos.x = 0;
                    buttonEquip.transform.position = pos;
                }
                if (buttonUnEquip)
                {
                    Vector3 pos = buttonUnEquip.transform.position;
                    pos.x = 0;
                    buttonUnEquip.transform.position = pos;
                }
            }
            else
            {
                if (buttonShare)
                {
                    buttonShare.gameObject.SetActive(true);
                }
                if (buttonEquip)
                {
                    Vector3 pos = buttonEquip.transform.position;
                    pos.x = mEquipStartPos;
                    buttonEquip.transform.position = pos;
                }
                if (buttonUnEquip)
                {
                    Vector3 pos = buttonUnEquip.transform.position;
                    pos.x = mEquipStartPos;
                    buttonUnEquip.transform.position = pos;
                }
            }
            
        }
    }

    #endregion //FGameEventHandler

    #region UI EventHandler

    /// <summary>
    /// Flips the owned-only filter, updates its check mark and rebinds the list.
    /// </summary>
    private void OnClickOnlyShowHave(GameObject go)
    {
        mIsOnlyHaveList = !mIsOnlyHaveList;
        if (onlyShowTrue)
        {
            onlyShowTrue.SetActive(mIsOnlyHaveList);
        }
        SwitchTitleList();
    }

    /// <summary>
    /// Also called with null from Show to reset the panel.
    /// </summary>
    private void OnClickTipsClose(GameObject go)
    {
        if (titleTipsInfo)
        {
            titleTipsInfo.SetActive(false);
        }
        mCurrentOpenTitle = 0;
    }

    /// <summary>
    /// Re-checks expiry at click time: an expired title shows pop message 700572 for 2 seconds
    /// instead of sending the request, and nothing happens when the manager has no server info for
    /// the title.
    /// </summary>
    private void OnClickTipsEquip(GameObject go)
    {
        TitleInfo netInfo = FTitleManager.Instance.GetTitleNetInfo(mCurrentOpenTitle);
        if (netInfo != null)
        {
            UInt32 currentTime = FGlobalPlayerData.Instance.NowServerTime;
            if (netInfo.dwExpireTime < currentTime)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700572), 2f, 0, 0);
                return;
            }
            FTitleManager.Instance.ReqEquipTitle(mCurrentOpenTitle);
        }
    }

    private void OnClickTipsUnEquip(GameObject go)
    {
        // Unequipping is sent as an equip request for ID 0.
        FTitleManager.Instance.ReqEquipTitle(0);
    }

    /// <summary>
    /// Share state is reset before the channels this title was already shared to are disabled, so
    /// flags from a previous title do not carry over; the share panel then opens for the open
    /// title.
    /// </summary>
    private void OnClickTipsShare(GameObject go)
    {
        if (FShareManager.Instance)
        {
            FShareManager.Instance.ResetState();
            if (FTitleManager.Instance)
            {
                if (FTitleManager.Instance.IsSharedFriendByID(this.mCurrentOpenTitle))
                {
                    FShareManager.Instance.isDisabledFriend = true;
                }
                if (FTitleManager.Instance.IsSharedSpaceByID(this.mCurrentOpenTitle))
                {
                    FShareManager.Instance.isDisabledSpace = true;
                }
            }
        }
        if (FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.shareTitlePanel.Show(this.mCurrentOpenTitle);
        }
    }

    #endregion //UI EventHandler
}
