/*
 * Keeps the player's title (honorific) state in sync with the server and formats titles for the
 * UI. InstanceInit must run first: it publishes the singleton and fills the level color tables.
 * Start registers three network handlers. The list response rebuilds both the full title list and
 * the owned-title map, while single-title notifications patch the owned map. After either, the
 * equipped title and the aggregate "new" flag are recomputed and a refresh event is fired. The UI
 * helpers combine static table config with that server state; share flags live in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using tdrStruct;

//管理称号接口
public class FTitleManager : MonoBehaviour
{
    public const int PLAYERPREFS_TITLE_NONE = 0;
    public const int PLAYERPREFS_TITLE_NEW = 1;
    public const int PLAYERPREFS_TITLE_NEWEnd = 2;
    //等阶轮
    public const int TITLE_LEVEL_MAX = 5;
    /// <summary>
    /// Assigned only by InstanceInit and cleared in OnDestroy, so Instance is null outside that
    /// window.
    /// </summary>
    private static FTitleManager mInstance;
    /// <summary>
    /// The three ribbon-name arrays and the level color tables hold five entries each and are
    /// indexed by level minus one; out-of-range levels fall back to index 0.
    /// </summary>
    public string[] ribbonNameSmall = { "TitleRibbonSmall1", "TitleRibbonSmall2", "TitleRibbonSmall3", "TitleRibbonSmall4", "TitleRibbonSmall5" };
    /// <summary>
    /// Filled from default values in InstanceInit and prepended to title names as color markup.
    /// </summary>
    public string[] LevelColorStr;
    public Color[] LevelGradientColorUp;
    public Color[] LevelGradientColorDown;
    public string[] ribbonNameLarge = { "TitleRibbonLarge1", "TitleRibbonLarge2", "TitleRibbonLarge3", "TitleRibbonLarge4", "TitleRibbonLarge5" };
    public string[] chatLabelRibbonName = { "{r1}", "{r2}", "{r3}", "{r4}", "{r5}" };
    /// <summary>
    /// IDs of every title in the last list response, in server order, whether owned or not;
    /// single-title notifications do not change it.
    /// </summary>
    private List<int> mAllTitleList = new List<int>();
    /// <summary>
    /// Only titles whose state is owned or equipped, keyed by title ID; entries are the server's
    /// TitleInfo objects as received.
    /// </summary>
    private Dictionary<int, TitleInfo> mHaveTitleInfos = new Dictionary<int, TitleInfo>();
    /// <summary>
    /// Zero means no title is equipped; set only by CheckEquipTitleInfo.
    /// </summary>
    private int mCurrentEquipTitle;
    private bool mIsHaveNewTips;
    public static FTitleManager Instance
    {
        get
        {
            return mInstance;
        }
    }
    /// <summary>
    /// Forced to false while the title system is disabled, even if a stale flag from
    /// RefreshAllTitleNewState is still set.
    /// </summary>
    public bool IsHaveNewTips
    {
        get
        {
            if (!IsEnabelTitleSystem())
            {
                return false;
            }
            return mIsHaveNewTips;
        }
    }

    void Start()
    {
        // Handlers depend on the maps that InstanceInit clears, so InstanceInit is expected before
        // any response arrives.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_TITLE_GET_LIST_RSP, HandleGetTitleListRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_TITLE_EQUIP_RSP, HandleTitleEquipRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_TITLE_NOTIFY, HandleOneTitleNotifyRes);
    }

    void OnDestroy()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_TITLE_GET_LIST_RSP, HandleGetTitleListRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_TITLE_EQUIP_RSP, HandleTitleEquipRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_TITLE_NOTIFY, HandleOneTitleNotifyRes);
        // Unregistering first means no handler can run against a manager whose Instance has
        // already been cleared.
        mInstance = null;
    }

	
    /// <summary>
    /// Resets all server-derived state, then loads five color strings and ten gradient colors from
    /// default values, one per level.
    /// </summary>
    public void InstanceInit()
    {
        mInstance = this;
        mAllTitleList.Clear();
        mHaveTitleInfos.Clear();
        mCurrentEquipTitle = 0;
        mIsHaveNewTips = false;
        LevelColorStr = new string[TITLE_LEVEL_MAX];
        LevelColorStr[0] = FDefaultValues.Instance.GetString("TitleLevelColor1");
        LevelColorStr[1] = FDefaultValues.Instance.GetString("TitleLevelColor2");
        LevelColorStr[2] = FDefaultValues.Instance.GetString("TitleLevelColor3");
        LevelColorStr[3] = FDefaultValues.Instance.GetString("TitleLevelColor4");
        LevelColorStr[4] = FDefaultValues.Instance.GetString("TitleLevelColor5");
        LevelGradientColorUp = new Color[TITLE_LEVEL_MAX];
        LevelGradientColorUp[0] = GetColorByDefaultString(FDefaultValues.Instance.GetString("TitleGradientColorUp1"));
        LevelGradientColorUp[1] = GetColorByDefaultString(FDefaultValues.Instance.GetString("TitleGradientColorUp2"));
        LevelGradientColorUp[2] = GetColorByDefaultString(FDefaultValues.Instance.GetString("TitleGradientColorUp3"));
        LevelGradientColorUp[3] = GetColorByDefaultString(FDefaultValues.Instance.GetString("TitleGradientColorUp4"));
        LevelGradientColorUp[4] = GetColorByDefaultString(FDefaultValues.Instance.GetString("TitleGradientColorUp5"));
        LevelGradientColorDown = new Color[TITLE_LEVEL_MAX];
        LevelGradientColorDown[0] = GetColorByDefaultString(FDefaultValues.Instance.GetString("TitleGradientColorDN1"));
        LevelGradientColorDown[1] = GetColorByDefaultString(FDefaultValues.Instance.GetString("TitleGradientColorDN2"));
        LevelGradientColorDown[2] = GetColorByDefaultString(FDefaultValues.Instance.GetString("TitleGradientColorDN3"));
        LevelGradientColorDown[3] = GetColorByDefaultString(FDefaultValues.Instance.GetString("TitleGradientColorDN4"));
        LevelGradientColorDown[4] = GetColorByDefaultString(FDefaultValues.Instance.GetString("TitleGradientColorDN5"));
    }

	//是否开启
    public bool IsEnabelTitleSystem()
    {
        // The system counts as enabled only when feature 38 is neither locked nor forbidden.
        if (FGlobalMiscData.Instance.CheckFuncLock(38))
        {
            return false;
        }
        if (FGlobalMiscData.Instance.CheckFuncForbid(38))
        {
            return false;
        }
        return true;
    }
	
	//获取已有称号列表
    public void ReqGetHaveTitleList()
    {
        CSTitleGetListReq req = new CSTitleGetListReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_TITLE_GET_LIST_REQ, req);
    }

	//装备称号
    public void ReqEquipTitle(int titleGID)
    {
        CSTitleEquipReq req = new CSTitleEquipReq();
        req.iID = titleGID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_TITLE_EQUIP_REQ, req);
    }
	
	//通知称号已经查看过
    public void ReqSerTitleShowed(int titleId)
    {
        // Marks the title as seen on the server; local state is updated separately by
        // SetNewTipsTitleByID.
        CSTitleSetShowFlagReq req = new CSTitleSetShowFlagReq();
        req.iTitleId = titleId;
        req.chShowFlag = 1;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_TITLE_SET_SHOW_FLAG_REQ, req);
    }
    /// <summary>
    /// Returns the live list, not a copy, so callers see later rebuilds and must not modify it.
    /// </summary>
    public List<int> GetAllTitleList()
    {
        return mAllTitleList;
    }
    public int GetAllTitleCount()
    {
        return mAllTitleList.Count;
    }

    public int GetHaveTitleCount()
    {
        return mHaveTitleInfos.Count;
    }

    public ResTitleCfg GetTitleLocalCfg(int titleID)
    {
        // Returns null for IDs missing from the title table, which every UI helper treats as "hide
        // the widgets".
        if (FTableMgr.Instance.resTitleInfoCfg.ContainsKey(titleID))
            return FTableMgr.Instance.resTitleInfoCfg.FindRecord(titleID);

        return null;
    }

    public TitleInfo GetTitleNetInfo(int titleID)
    {
        if (mHaveTitleInfos.ContainsKey(titleID))
            return mHaveTitleInfos[titleID];
        return null;
    }

    public int GetCurEquipTitle()
    {
        return mCurrentEquipTitle;
    }

    /// <summary>
    /// Sets the UI title info.
    /// </summary>
    public void SetUITitleInfo(int titleID, UILabel name, UITexture icon, UITexture ribbon)
    {
        // When the system is disabled, every supplied widget is hidden and nothing is read from
        // config.
        if(!IsEnabelTitleSystem())
        {
            if(name)
                name.gameObject.SetActive(false);
            if(icon)
                icon.gameObject.SetActive(false);
            if(ribbon)
                ribbon.gameObject.SetActive(false);
            return;
        }
        ResTitleCfg titleCfg = GetTitleLocalCfg(titleID);
        if (titleCfg != null)
        {
            if (name)
            {
                name.gameObject.SetActive(true);
                name.text = "[" + FTableMgr.BytesToString(ref titleCfg.szTitleName) + "]";
                // A level inside 1..TITLE_LEVEL_MAX picks its own color, e.g. level 3 uses
                // LevelColorStr[2]; levels such as 0 or 7 use LevelColorStr[0].
                if(titleCfg.iLevel > TITLE_LEVEL_MAX || titleCfg.iLevel < 1)
                    name.text = Instance.LevelColorStr[0] + name.text;
                else
                    name.text = Instance.LevelColorStr[titleCfg.iLevel -1] + name.text;

                // The tint is reset to white so that only the color markup prefixed to the text
                // colors the label.
                name.color = Color.white;
            }  
            if (icon)
            {
                FUICommon.SetItemIconByPath(icon, FTableMgr.BytesToString(ref titleCfg.szSmallIcon));
                icon.gameObject.SetActive(true);
                FUITitleIcon titleItem = icon.gameObject.GetComponent<FUITitleIcon>();
                if(titleItem != null)
                    titleItem.SetData(titleID);
            }
            if(ribbon)
            {
                ribbon.gameObject.SetActive(true);
                // The ribbon level has its own 1..5 range, matching the five ribbon names;
                // anything outside it uses the first small ribbon.
                if(titleCfg.iRibbonLevel > 5 || titleCfg.iRibbonLevel < 1)
                    FUICommon.SetItemIconByPath(ribbon, FDefaultValues.Instance.GetString(Instance.ribbonNameSmall[0]));
                else
                    FUICommon.SetItemIconByPath(ribbon, FDefaultValues.Instance.GetString(Instance.ribbonNameSmall[titleCfg.iRibbonLevel - 1]));
            }
        }
        else
        {
            if (name)
                name.gameObject.SetActive(false);
            if (icon)
                icon.gameObject.SetActive(false);
            if (ribbon)
                ribbon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike SetUITitleInfo, this does not consult IsEnabelTitleSystem, and it uses the large icon
    /// and ribbon plus the requirement text.
    /// </summary>
    public void SetUITitleInfoLarge(int titleID, UILabel name, UILabel desc, UITexture icon, UITexture ribbon)
    {
        ResTitleCfg titleCfg = GetTitleLocalCfg(titleID);
        if (titleCfg != null)
        {
            if (name)
            {
                name.gameObject.SetActive(true);
                name.text = "[" + FTableMgr.BytesToString(ref titleCfg.szTitleName) + "]";
                if (titleCfg.iLevel > TITLE_LEVEL_MAX || titleCfg.iLevel < 1)
                    name.text = Instance.LevelColorStr[0] + name.text;
                else
                    name.text = Instance.LevelColorStr[titleCfg.iLevel - 1] + name.text;

            }
            if (desc)
                desc.text = FTableMgr.BytesToString(ref titleCfg.szRequirement);
            if (icon)
            {
                FUICommon.SetItemIconByPath(icon, FTableMgr.BytesToString(ref titleCfg.szIcon));
                icon.gameObject.SetActive(true);
                FUITitleIcon titleItem = icon.gameObject.GetComponent<FUITitleIcon>();
                if (titleItem != null)
                    titleItem.SetData(titleID);
            }
            if (ribbon)
            {
                ribbon.gameObject.SetActive(true);
                if (titleCfg.iRibbonLevel > 5 || titleCfg.iRibbonLevel < 1)
                    FUICommon.SetItemIconByPath(ribbon, FDefaultValues.Instance.GetString(Instance.ribbonNameLarge[0]));
                else
                    FUICommon.SetItemIconByPath(ribbon, FDefaultValues.Instance.GetString(Instance.ribbonNameLarge[titleCfg.iRibbonLevel - 1]));
            }
        }
        else
        {
            if (name)
                name.gameObject.SetActive(false);
            if (desc)
                desc.gameObject.SetActive(false);
            if (icon)
                icon.gameObject.SetActive(false);
            if (ribbon)
                ribbon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Produces markup strings for chat. If the title has no config, the ref arguments keep
    /// whatever values the caller passed in.
    /// </summary>
    public void GetTitleChatLabel(int titleID, ref string name, ref string icon, ref string ribbon)
    {
        if(!IsEnabelTitleSystem())
        {
            name = string.Empty;
            icon = string.Empty;
            ribbon = string.Empty;
            return;
        }

        ResTitleCfg titleCfg = GetTitleLocalCfg(titleID);
        if (titleCfg != null)
        {
            name = "[" + FTableMgr.BytesToString(ref titleCfg.szTitleName) + "]";
            if(titleCfg.iLevel > TITLE_LEVEL_MAX || titleCfg.iLevel < 1)
                name = Instance.LevelColorStr[0] + name + "[-]";
            else
                name = Instance.LevelColorStr[titleCfg.iLevel -1] + name + "[-]";

            icon = FTableMgr.BytesToString(ref titleCfg.szIconface);
            // The ribbon is returned as a short token from chatLabelRibbonName rather than as a
            // texture path.
            if(titleCfg.iRibbonLevel > 5 || titleCfg.iRibbonLevel < 1)
                ribbon = Instance.chatLabelRibbonName[0];
            else
                ribbon = Instance.chatLabelRibbonName[titleCfg.iRibbonLevel - 1];
        }
    }

    /// <summary>
    /// True only if the title was flagged as shared to both channels.
    /// </summary>
    public bool IsSharedTitleByID(int id)
    {
        if(IsSharedFriendByID(id) && IsSharedSpaceByID(id))
            return true;
        return false;
    }

    public bool IsSharedFriendByID(int id)
    {
        // The key is "Titlefri" followed by the player string and the ID, matching what
        // SetSharedXunZhangByID writes for num 0; a missing key reads as 0, meaning not shared.
        int intvalue = PlayerPrefs.GetInt("Titlefri" + FGlobalMiscData.gTutorialGIDStr + id.ToString());
        // Negative stored values count as not shared; only a positive value means shared.
        if(intvalue < 0)
            intvalue = 0;
        if(intvalue > 0)
            return true;
        return false;
    }

    public bool IsSharedSpaceByID(int id)
    {
        int intvalue = PlayerPrefs.GetInt("Titlespa" + FGlobalMiscData.gTutorialGIDStr + id.ToString());
        if(intvalue < 0)
            intvalue = 0;
        if(intvalue > 0)
            return true;
        return false;
    }

    //num = 0,for friend,num != 0,for space.
    public void SetSharedXunZhangByID(int id, int num, bool tag = true)
    {
        // Builds the same key the readers use, e.g. id 12 and num 0 give "Titlefri" + player
        // string + "12"; tag false writes 0 and clears the flag.
        string chanelName = string.Empty;
        if(num == 0)
            chanelName = "fri";
        else
            chanelName = "spa";

        if(tag)
            PlayerPrefs.SetInt("Title" + chanelName + FGlobalMiscData.gTutorialGIDStr + id.ToString(), 1);
        else
            PlayerPrefs.SetInt("Title" + chanelName + FGlobalMiscData.gTutorialGIDStr + id.ToString(), 0);
    }
	
	public bool IsNewTipsTitleByID(int id)
    {
        if(!IsEnabelTitleSystem())
        {
            return false;
        }
        // A title counts as new only if it is owned and its chHaveShow is 0; unowned or unknown
        // IDs are never new.
        if (mHaveTitleInfos.ContainsKey(id))
        {
            return mHaveTitleInfos[id].chHaveShow == 0;
        }
        return false;
    }
	
	public void SetNewTipsTitleByID(int id)
    {
        // The local flag is set immediately without waiting for a server reply; the caller must
        // then run RefreshAllTitleNewState to update IsHaveNewTips.
        ReqSerTitleShowed(id);
        if (mHaveTitleInfos.ContainsKey(id))
        {
            mHaveTitleInfos[id].chHaveShow = 1;
        }
    }

    public void RefreshAllTitleNewState()
    {
        mIsHaveNewTips = false;
        // Scans in list order and stops at the first owned, unseen title. A title that is only in
        // mHaveTitleInfos and not in mAllTitleList is not counted.
        for (int i = 0; i < mAllTitleList.Count; ++i)
        {
            if (mHaveTitleInfos.ContainsKey(mAllTitleList[i])
                && mHaveTitleInfos[mAllTitleList[i]].chHaveShow == 0)
            {
                mIsHaveNewTips = true;
                break;
            }
        }
    }

	//获取已有称号列表 回
    bool HandleGetTitleListRes(UInt16 msgID, ref protocol.CSMsgBody pkg)
    {
        CSTitleGetListRsp rsp = pkg.stTitleGetListRsp;
        if (rsp == null)
        {
            FFileLogger.Log("FPlayerTitleManager::HandleGetTitleListRes() res is null");
            return false;
        }
        // The response is a full snapshot, so both collections are rebuilt from scratch.
        mAllTitleList.Clear();
        mHaveTitleInfos.Clear();
        for (int i = 0; i < rsp.iTitleNum; ++i)
        {
            mAllTitleList.Add(rsp.astTitles[i].iID);
            // Every title enters mAllTitleList, but only owned or equipped ones enter the owned
            // map.
            if (rsp.astTitles[i].chState == (byte)TITLE_STATE.TITLE_STATE_TITLE_HAVE
                || rsp.astTitles[i].chState == (byte)TITLE_STATE.TITLE_STATE_TITLE_EQUIP)
            {
                // A duplicate ID overwrites the earlier entry, so the last occurrence in the
                // response wins.
                if (mHaveTitleInfos.ContainsKey(rsp.astTitles[i].iID))
                {
                    mHaveTitleInfos[rsp.astTitles[i].iID] = rsp.astTitles[i];
                }
                else
                {
                    mHaveTitleInfos.Add(rsp.astTitles[i].iID, rsp.astTitles[i]);
                }
            }
        }
        // The equipped ID is derived before the new state is recomputed, and both finish before
        // listeners get the refresh event.
        CheckEquipTitleInfo();
        RefreshAllTitleNewState();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Title_RefreshList, null, null);
        // Every path returns false, including success.
        return false;
    }
	
	//装备称号 回
   bool HandleTitleEquipRes(UInt16 msgID, ref protocol.CSMsgBody pkg)
   {
       CSTitleEquipRsp rsp = pkg.stTitleEquipRsp;
       if (rsp == null)
       {
           FFileLogger.Log("FPlayerTitleManager::HandleTitleEquipRes() res is null");
           return false;
       }
       // Any code other than success shows its pop-up message for 2 seconds; local state is left
       // untouched.
       if (rsp.iEno != (int)ERROR_TITLE_CODE.ERROR_TITLE_SUCCEED)
       {
           FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2.0f);
           return false;
       }
       // On success only a log line is written; neither this handler nor the others here set
       // mCurrentEquipTitle from the equip response.
       FFileLogger.Log("FPlayerTitleManager::HandleTitleEquipRes title=" + rsp.iID);
       return false;
   }
   
   //新称号发放通知
   bool HandleOneTitleNotifyRes(UInt16 msgID, ref protocol.CSMsgBody pkg)
   {
        CSTitleNotify rsp = pkg.stTitleNotify;
        if (rsp == null)
        {
            FFileLogger.Log("FPlayerTitleManager::HandleOneTitleNotifyRes() res is null");
            return false;
        }
        if (rsp.stTitle == null)
        {
            FFileLogger.Log("FPlayerTitleManager::HandleOneTitleNotifyRes() stTitle is null");
            return false;
        }
        bool needRefresh = false;
        // A newly owned title is stored or replaced under its ID and may be unseen, so the new
        // state is recomputed.
        if (rsp.stTitle.chState == (byte)TITLE_STATE.TITLE_STATE_TITLE_HAVE)
        {
            if (!mHaveTitleInfos.ContainsKey(rsp.stTitle.iID))
            {
                mHaveTitleInfos.Add(rsp.stTitle.iID, rsp.stTitle);
            }
            mHaveTitleInfos[rsp.stTitle.iID] = rsp.stTitle;
            needRefresh = true;
        }
        else if (rsp.stTitle.chState == (byte)TITLE_STATE.TITLE_STATE_TITLE_EQUIP)
        {
            // An equip notification also stores the entry but skips the new-state recompute;
            // CheckEquipTitleInfo below picks it up.
            if (!mHaveTitleInfos.ContainsKey(rsp.stTitle.iID))
            {
                mHaveTitleInfos.Add(rsp.stTitle.iID, rsp.stTitle);
            }
            mHaveTitleInfos[rsp.stTitle.iID] = rsp.stTitle;
        }
        else if (rsp.stTitle.chState == (byte)TITLE_STATE.TITLE_STATE_HAVE_EXPIRE)
        {
            // An expired title leaves the owned map but stays in mAllTitleList; other states
            // change nothing.
            if (mHaveTitleInfos.ContainsKey(rsp.stTitle.iID))
            {
                mHaveTitleInfos.Remove(rsp.stTitle.iID);
            }
            needRefresh = true;
        }
        // Runs after every valid notification, so an expired equipped title leaves
        // mCurrentEquipTitle at 0.
        CheckEquipTitleInfo();
        if (needRefresh)
        {
            RefreshAllTitleNewState();
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Title_RefreshList, null, null);
        return false;
   }
   
    //筛选出当前选中称号
    void CheckEquipTitleInfo()
    {
        // Takes the first equipped entry in the dictionary's enumeration order, or 0 if none is
        // equipped.
        mCurrentEquipTitle = 0;
        foreach (var curTitle in mHaveTitleInfos.Values)
        {
            if (curTitle != null && curTitle.chState == (byte)TITLE_STATE.TITLE_STATE_TITLE_EQUIP)
            {
                mCurrentEquipTitle = curTitle.iID;
                break;
            }
        }
    }

    private Color GetColorByDefaultString(string s)
    {
        // Strings that are null, empty or shorter than eight characters give white. Otherwise NGUI
        // parses the color starting at offset 1, skipping the first character.
        if(string.IsNullOrEmpty(s) || s.Length < 8)
            return Color.white;

        return NGUIText.ParseColor(s, 1);
    }
}
