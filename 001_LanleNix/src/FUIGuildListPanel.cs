/*
 * Drives the guild browser: a scroll list of recommended guilds filtered by level type, a refresh
 * button with a ten-second countdown, a search box with a silent 1.5-second cooldown, and a create
 * dialog. Show resets the controls and requests the apply and recommended lists. RefreshData then
 * rebuilds mGuildList from FGuildManager.mRecommendGuild and binds it to the scroll view, whose
 * rows are filled through UpdateListItemByIndex. LateUpdate ticks both cooldowns while the panel
 * is active. The type buttons share one path: set the type, collapse the dropdown, relabel and
 * rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FUIGuildListPanel : MonoBehaviour
{
    public FScrollView ListScrollView;
    public UIButton ButtonRefresh;
    public UILabel ButtonRefreshText;
    public UIButton ButtonCreate;
    public UIButton ButtonSearch;
    public UIInput InputBar;
    public GameObject ObjectExpandPanel;
    public UILabel LabelCurrentType;
    public UISprite SpriteCurrentTypeIcon;
    public FUIGuildDialogCreate CreateDialog;

    private bool mRefreshCD = false;
    private float mRefreshCDTime = 0;
    /// <summary>
    /// Button caption saved before the countdown suffix is appended; it is restored when the
    /// countdown ends.
    /// </summary>
    private string mRefrshText;

    private bool isSearchCD = false;
    private float interSearchAddTime = 0;
    /// <summary>
    /// Seconds that a sent search blocks the next one.
    /// </summary>
    private float searchCDTime = 1.5f;

    private List<ulong> mGuildList = new List<ulong>();
    private int mCurrentSelectType = 7;         // 默认选择全部

    void Awake()
    {
        FFrontEndHUD.Instance.GuildListPanel = this;
    }

    void OnDestroy()
    {
        if (InputBar)
            InputBar.onChange.Clear();
    }

    void LateUpdate()
    {
        // Both cooldowns pause while the panel is hidden; Show resets the search cooldown but not
        // the refresh one.
        if (!gameObject.activeSelf)
            return;

        if (mRefreshCD)
        {
            mRefreshCDTime -= Time.deltaTime;
            // Counts down by frame time and shows the rounded seconds, so 9.6 seconds left reads
            // as the caption followed by "(10)".
            ButtonRefreshText.text = mRefrshText + "(" + Mathf.RoundToInt(mRefreshCDTime) + ")";
            if (mRefreshCDTime <= 0)
            {
                mRefreshCD = false;
                mRefreshCDTime = 0;
                if (ButtonRefresh != null)
                {
                    ButtonRefresh.isEnabled = true;
                    ButtonRefreshText.text = mRefrshText;
                }
            }
        }

        if (isSearchCD)
        {
            interSearchAddTime += Time.deltaTime;
            if (interSearchAddTime >= searchCDTime)
            {
                isSearchCD = false;
                interSearchAddTime = 0;
            }
        }
    }

    private void UpdateListItemByIndex(Transform tran, int index)
    {
        // Scroll-view callback that maps a row index into mGuildList; rows without the item
        // component are left untouched.
        FUIGuildListItem item = tran.GetComponent<FUIGuildListItem>();
        if (item != null)
        {
            item.SetData(mGuildList[index]);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);

        interSearchAddTime = 0;
        isSearchCD = false;
        if (CreateDialog != null)
            CreateDialog.gameObject.SetActive(false);
        if (InputBar)
            InputBar.value = string.Empty;
        if (InputBar && InputBar.label)
        {
            InputBar.defaultText = FTableMgr.Instance.GetPopMsgStr(685);
            InputBar.label.color = new Color(0.47f, 0.47f, 0.47f);
        }

        ListScrollView.RefreshCurrent(0);
        if (ObjectExpandPanel)
            ObjectExpandPanel.SetActive(false);
        if (SpriteCurrentTypeIcon)
            SpriteCurrentTypeIcon.transform.localRotation = Quaternion.Euler(0, 0, 180);
        mCurrentSelectType = (int)EGuildLevelType.All;
        if (LabelCurrentType)
            LabelCurrentType.text = string.Format(FTableMgr.Instance.GetPopMsgStr(684), FGuildManager.getGuildLevelTypeName(mCurrentSelectType));
        
        FGuildManager.Instance.HandleApplyGuildListReq();

        // The recommended list is requested here only if FGuildManager has not fetched it yet;
        // later updates come from the refresh and search buttons.
        if (!FGuildManager.Instance.isGetRecommendGuild)
        {
            FGuildManager.Instance.HandleRecommendGuildReq();
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void RefreshData()
    {
        mGuildList.Clear();
        // All takes every key; any other type keeps only guilds whose nLevel equals the selected
        // type value.
        if (mCurrentSelectType == (int)EGuildLevelType.All)
        {
            mGuildList.AddRange(FGuildManager.Instance.mRecommendGuild.Keys);
        }
        else
        {
            // The keys are copied into a list so they can be indexed, and each entry is checked
            // for null before its level is read.
            List<ulong> recommendGuilds = new List<ulong>(FGuildManager.Instance.mRecommendGuild.Keys);
            if (recommendGuilds != null && recommendGuilds.Count > 0)
            {
                for (int i = 0; i < recommendGuilds.Count; i++)
                {
                    if (FGuildManager.Instance.mRecommendGuild.ContainsKey(recommendGuilds[i]) &&
                        FGuildManager.Instance.mRecommendGuild[recommendGuilds[i]] != null &&
                        FGuildManager.Instance.mRecommendGuild[recommendGuilds[i]].nLevel == mCurrentSelectType)
                    {
                        mGuildList.Add(recommendGuilds[i]);
                    }
                }
            }
        }
        // The scroll view receives only the count and the row callback, so rows read mGuildList by
        // index until the next bind.
        ListScrollView.BindDataSource(mGuildList.Count, UpdateListItemByIndex);
    }

    public void RefreshItemOneByGID(ulong guild)
    {
        // Only rows the scroll view currently holds are searched; a guild not on any row is
        // skipped, and only the first matching row is refreshed.
        List<Transform> itemList = ListScrollView.GetItemList();
        if (itemList == null || itemList.Count == 0)
            return;
        for (int i = 0; i < itemList.Count; i++)
        {
            FUIGuildListItem uiItem = itemList[i].GetComponent<FUIGuildListItem>();
            if (null != uiItem && uiItem.mCurGuildGID == guild)
            {
                uiItem.SetData(guild);
                return;
            }
        }
    }

    public void RefreshBtnClick()
    {
        // Disables the button for 10 seconds; LateUpdate re-enables it and restores the caption.
        ButtonRefresh.isEnabled = false;
        mRefreshCD = true;
        mRefreshCDTime = 10.0f;        
        mRefrshText = ButtonRefreshText.text;
        ButtonRefreshText.text = mRefrshText + "(" + Mathf.RoundToInt(mRefreshCDTime) + ")";

        FGuildManager.Instance.HandleRecommendGuildReq();
    }
    public void CreateBtnClick()
    {
        if (CreateDialog != null)
            CreateDialog.gameObject.SetActive(true);
    }
    public void SearchBtnClick()
    {
        // Checks run in order: cooldown, missing input, empty text, then more than nine
        // characters; only a query that passes all of them sets isSearchCD and is sent.
        if (isSearchCD)
            return;
        if (InputBar == null)
        {
            FFileLogger.LogError("[FUIGuildListPanel]:SearchBtnClick InputBar is null.");
            return;
        }
        if (string.IsNullOrEmpty(InputBar.value))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(644), 2.0f);
            return;
        }
        if (InputBar.value.Length > 9)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FGuildManager.Guild_Search_Length_Out_Tips_Id), 2.0f);
            return;
        }
        isSearchCD = true;
        FGuildManager.Instance.HandleRecommendGuildReq(InputBar.value);
    }

    public void OnExpandTypeBtnClick()
    {
        if (ObjectExpandPanel)
            ObjectExpandPanel.SetActive(true);

        // Each call flips the arrow by 180 degrees from its current angle, so expand and shrink
        // must alternate to keep the arrow matching the panel; the type buttons reuse
        // OnShrinkTypeBtnClick, which also flips it.
        if (SpriteCurrentTypeIcon)
            SpriteCurrentTypeIcon.transform.Rotate(0, 0, 180);
    }
    public void OnShrinkTypeBtnClick()
    {
        if (ObjectExpandPanel)
            ObjectExpandPanel.SetActive(false);

        if (SpriteCurrentTypeIcon)
            SpriteCurrentTypeIcon.transform.Rotate(0, 0, 180);
    }
    public void OnTypeAllBtnClick()
    {
        mCurrentSelectType = (int)EGuildLevelType.All;
        OnShrinkTypeBtnClick();
        UpdateSelectType();
    }
    public void OnTypeQTBtnClick()
    {
        mCurrentSelectType = (int)EGuildLevelType.QianTang;
        OnShrinkTypeBtnClick();
        UpdateSelectType();
    }
    public void OnTypeBYBtnClick()
    {
        mCurrentSelectType = (int)EGuildLevelType.BaoYun;
        OnShrinkTypeBtnClick();
        UpdateSelectType();
    }
    public void OnTypeHJBtnClick()
    {
        mCurrentSelectType = (int)EGuildLevelType.HuaJin;
        OnShrinkTypeBtnClick();
        UpdateSelectType();
    }
    public void OnTypeBJBtnClick()
    {
        mCurrentSelectType = (int)EGuildLevelType.BaoJin;
        OnShrinkTypeBtnClick();
        UpdateSelectType();
    }
    public void OnTypeZSBtnClick()
    {
        mCurrentSelectType = (int)EGuildLevelType.ZuanShi;
        OnShrinkTypeBtnClick();
        UpdateSelectType();
    }
    public void OnTypeJZBtnClick()
    {
        mCurrentSelectType = (int)EGuildLevelType.JunZhu;
        OnShrinkTypeBtnClick();
        UpdateSelectType();
    }
    /// <summary>
    /// Relabels the selector and rebuilds the list from the recommendations already fetched; no new
    /// request is sent.
    /// </summary>
    private void UpdateSelectType()
    {
        if (LabelCurrentType)
            LabelCurrentType.text = string.Format(FTableMgr.Instance.GetPopMsgStr(684), FGuildManager.getGuildLevelTypeName(mCurrentSelectType));
        RefreshData();
    }
}
