/*
 * Drives the festival battle selection screen, which has three parallel difficulty tabs:
 * curHardStyle 1 for normal, 2 for hard and 3 for horrible. Each tab has its own scroll list of
 * festival sections, level map and right-hand info panel, and the hard and horrible tabs also have
 * a lock overlay. Show pulls the section list and festival item from FFestivalManager, then
 * ShowData binds the scroll views, re-applies the current tab through OnTogHardLevel and selects
 * the remembered section with SetSelect. SetSelect caches curDetailItem and curSubLevel and
 * refreshes the info panel and the attempts label. The difficulty is stored in FFestivalManager
 * and so outlives this panel, while a separate selected index is kept per difficulty.
 * OnBtnStartClick checks the cached selection, the festival state, the player level and the
 * attempts left before it writes progress info and starts the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using protocol;

public class FFestivalBattleNewPanel: MonoBehaviour {
    public FScrollView normalScroll;
    public FScrollView hardScroll;
    public FScrollView horribleScroll;

    public GameObject normalLevelObject;
    public GameObject hardLevelObject;
    public GameObject horribleLevelObject;

    public GameObject normalLevelMapObject;
    public GameObject hardLevelMapObject;
    public GameObject horribleLevelMapObject;

    public FFestivalBattleLevelInfo normalLevelInfo;
    public FFestivalBattleLevelInfo hardLevelInfo;
    public FFestivalBattleLevelInfo horribleLevelInfo;

    public GameObject hardLockObject;
    public GameObject horribleLockObject;

    public GameObject exchangeStoreBtn;
    public GameObject imgExchangeStorePoint;
    /// <summary>
    /// Lowest requiredLevel per difficulty across all sections, filled by CheckLockTog; hardLockLv
    /// and horribleLockLv drive the lock overlays and the number shown in the lock tip.
    /// </summary>
    private int normalLockLv = 0;
    private int hardLockLv = 0;
    private int horribleLockLv = 0;

    public GameObject chestDot;

    public UILabel battleTimesDown;

    FFestivalItem festivalItem;
    public FSubLevel curSubLevel = null;
    public FFestivalDetailItem curDetailItem = null;

    
    /// <summary>
    /// Difficulty value 1, 2 or 3, read from and written straight to FFestivalManager, so the
    /// choice is shared with the manager and survives this panel being destroyed and rebuilt.
    /// </summary>
    int curHardStyle
    {
        get
        {
            return FFestivalManager.Instance.curHardStyle;
        }
        set
        {
            FFestivalManager.Instance.curHardStyle = value;
        }
    }
    int indexNormal;
    int indexHard;
    int indexHell;
    /// <summary>
    /// Selected section index for the current difficulty: the getter and setter pick one of three
    /// stored indices from curHardStyle, so each tab remembers its own selection. Any value other
    /// than 2 or 3 falls through to indexNormal.
    /// </summary>
    int curIndex
    {
        get
        {
            if (curHardStyle == 3)
            {
                return indexHell;
            }
            if (curHardStyle == 2)
            {
                return indexHard;
            }
            return indexNormal;
        }
        set
        {
            if (curHardStyle == 3)
            {
                indexHell = value;
            } else if (curHardStyle == 2) {
                indexHard = value;
            }
            else
            {
                indexNormal = value;
            }
        }
    }
    List<FFestivalDetailItem> festivalItemList = new List<FFestivalDetailItem>();
    GameObject _curLevelObject;
    /// <summary>
    /// Tab button of the current difficulty, resolved lazily from curHardStyle on the first read
    /// and then cached until OnTogHardLevel assigns a new one; stays null while curHardStyle is
    /// outside 1 to 3.
    /// </summary>
    GameObject curLevelObject
    {
        get
        {
            if (_curLevelObject == null)
            {
                if (curHardStyle == 1)
                {
                    _curLevelObject = normalLevelObject;
                }
                else if (curHardStyle == 2)
                {
                    _curLevelObject = hardLevelObject;
                }
                else if (curHardStyle == 3)
                {
                    _curLevelObject = horribleLevelObject;
                }
            }
            return _curLevelObject;
        }
        set
        {
            _curLevelObject = value;
        }
    }

    /// <summary>
    /// Registers the panel with the HUD and hooks the tab and lock clicks only for objects that are
    /// assigned in the inspector.
    /// </summary>
    void Awake()
    {
       
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.festivalBattleNewPanel = this;
        }
        if (normalLevelObject)
        {
            UIEventListener.Get(normalLevelObject).onClick = OnTogHardLevel;
        }
        if (hardLevelObject)
        {
            UIEventListener.Get(hardLevelObject).onClick = OnTogHardLevel;
        }
        if (horribleLevelObject)
        {
            UIEventListener.Get(horribleLevelObject).onClick = OnTogHardLevel;
        }
        if(hardLockObject){
            UIEventListener.Get(hardLockObject).onClick = OnClickBottomLock;
        }
        if(horribleLockObject){
            UIEventListener.Get(horribleLockObject).onClick = OnClickBottomLock;
        }

        // The panel starts hidden and only becomes visible through Show.
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Sets the global game mode to festival each time the panel becomes active; OnReturn sets
        // it back to None.
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Festival;    
    }

    /// <summary>
    /// Handles a tab click, and is also called directly with curLevelObject to re-apply the current
    /// tab. It hides all three maps, shows the clicked tab's map, records the tab and its
    /// difficulty, forces the tab's UIToggle on and reselects that difficulty's remembered section.
    /// An object that matches no tab, null included, leaves every map hidden and curHardStyle
    /// unchanged.
    /// </summary>
    void OnTogHardLevel(GameObject clickObject){

        //隐藏所有的level背景图
        if (normalLevelMapObject)
        {
            this.normalLevelMapObject.SetActive(false);
        }
        if (hardLevelMapObject)
        {
            this.hardLevelMapObject.SetActive(false);
        }
        if (horribleLevelMapObject)
        {
            this.horribleLevelMapObject.SetActive(false);
        }

        //显示选中的按钮对应的level背景图
        if (clickObject == normalLevelObject)
        {
            if (this.normalLevelMapObject)
            {
                this.normalLevelMapObject.SetActive(true);
            }
            curLevelObject = clickObject;
             
            curHardStyle = 1;
        }
        else if (clickObject == hardLevelObject)
        {
            if (this.hardLevelMapObject)
            {
                this.hardLevelMapObject.SetActive(true);
            }
            curLevelObject = clickObject;
             
            curHardStyle = 2;
        }
        else if (clickObject == horribleLevelObject)
        {
            if (this.horribleLevelMapObject)
            {
                this.horribleLevelMapObject.SetActive(true);
            }
            curLevelObject = clickObject;
             
            curHardStyle = 3;
        }
        if (clickObject != null)
        {
            UIToggle tog = clickObject.GetComponent<UIToggle>();
            if (tog != null)
            {
                tog.value = true;
            }
        }

        // curIndex is read after curHardStyle has changed, so this restores the index remembered
        // for the newly chosen difficulty. For example, switching from normal with index 2 to hard
        // with index 0 selects section 0.
        SetSelect(curIndex,curHardStyle);
    }
    /// <summary>
    /// Does nothing if the manager or its festival item is missing; otherwise it activates the
    /// panel and builds every part of the view.
    /// </summary>
    public void Show()
    {
        if (FFestivalManager.Instance == null)
        {
            return;
        }
        // The exchange store button is hidden when the previous front-end state was the exchange
        // screen.
        bool isShow = FFEStateManager.Instance.GetPrevState() != typeof(FFEExchangeState);
        if (exchangeStoreBtn != null)
        {
            exchangeStoreBtn.SetActive(isShow);
        }
        festivalItemList = FFestivalManager.Instance.festivalItemList;
        festivalItem = FFestivalManager.Instance.festivalItem;
        if (festivalItem == null)
        {
            return;
        }
        gameObject.SetActive(true);
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            // The top-left bar gets OnReturn as its back action and the festival name, which is
            // converted from bytes and then translated.
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.TryGetTranslation(FTableMgr.BytesToString(ref festivalItem.szFestivalName)), null);
        }
        ShowData();
        RefreshChestDot();

        ShowExchangeRedPoint();
    }

    /// <summary>
    /// 获取当前小节数据
    /// </summary>
    /// <returns></returns>
    FSubLevel GetCurSubLevel()
    {
        // Returns the sub-level of the current section whose levelDiffulty equals curHardStyle. It
        // returns null when the index is out of range, the section is null or it has no
        // sub-levels. Example: with curIndex 1, curHardStyle 2 and section 1 holding sub-levels of
        // difficulty 1, 2 and 3, the second one is returned; if several share a difficulty, the
        // first wins.
        if (festivalItemList == null || festivalItemList.Count < (curIndex + 1))
        {
            return null;
        }
        if (festivalItemList[curIndex] == null)
        {
            return null;
        }
        if (festivalItemList[curIndex].fSection.subLevels == null
            || festivalItemList[curIndex].fSection.subLevels.Length <= 0)
        {
            return null;
        }
        for (int i = 0; i < festivalItemList[curIndex].fSection.subLevels.Length; i++)
        {
            if ((int)festivalItemList[curIndex].fSection.subLevels[i].levelDiffulty == curHardStyle)
            {
                return festivalItemList[curIndex].fSection.subLevels[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// 开始战斗
    /// </summary>
    public void OnBtnStartClick()
    {

        //活动数据检查
        if (curSubLevel == null)
        {
            FFileLogger.Log("FFestivalBattleNewPanel OnBtnStartClick subLevel is null");
            return;
        }
        if (curDetailItem == null)
        {
            FFileLogger.Log("FFestivalBattleNewPanel OnBtnStartClick curDetailItem is null");
            return;
        }
        
        // A disabled festival and an ended festival both show tip 332.
        if (FGlobalMiscData.Instance.IsDisableFestival)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(332), 2, 0, 0);
            return;
        }

        if (FFestivalManager.Instance.CheckIsFestivalOver())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(332), 2, 0, 0);
            return;
        }

        // 解锁等级不足
        if (!CheckLevelUnLock(curSubLevel)){
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(333), 2, 0, 0);
            return;
        }
        // 次数不足
        if (!CheckIsTimesUnlock(curDetailItem)){
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(334), 2, 0, 0);
            return;
        }

        // Progress info is written only after every check has passed, and before StartGame is
        // called.
        FGlobalMiscData.ProgressInfo.CurLevelID = curSubLevel.subLevelId;
        FGlobalMiscData.ProgressInfo.CurChapterIndex = FSectionMgr.Instance.GetSectionIndex(curSubLevel.chapterId);
        FGlobalMiscData.ProgressInfo.CurChapterID = curSubLevel.chapterId;
        if (FFestivalManager.Instance != null)
        {
            FFestivalManager.Instance.StartGame(FFestivalManager.EStartGameState.SelectLevel, 0);
        }
    }

    /// <summary>
    /// 节日时间刷新显示
    /// </summary>
    public void RefreshShow(){

        // Re-reads the section list and updates the existing scroll items in place instead of
        // rebinding them, then re-applies tab, selection and lock state. Items beyond the list
        // count keep their previous content.
        festivalItemList = FFestivalManager.Instance.festivalItemList;
        if (festivalItemList == null)
        {
            return;
        }

        RefreshScrollView(normalScroll);
        RefreshScrollView(hardScroll);
        RefreshScrollView(horribleScroll);

        OnTogHardLevel(curLevelObject);
        SetSelect(curIndex, curHardStyle);
        CheckLockTog();
    }

    /// <summary>
    /// 根据数据显示活动界面
    /// </summary>
    public void ShowData(){
        // Rebinds all three scroll views to the current section count and freezes any list that
        // holds a single item before applying tab, selection and lock state.
        festivalItemList = FFestivalManager.Instance.festivalItemList;
        if (festivalItemList == null || festivalItemList.Count < 0)
        {
            return;
        }
        BuildScrollView(normalScroll);
        BuildScrollView(hardScroll);
        BuildScrollView(horribleScroll);

        StopScrollItemOne(normalScroll);
        StopScrollItemOne(hardScroll);
        StopScrollItemOne(horribleScroll);

        
        OnTogHardLevel(curLevelObject);
        SetSelect(curIndex, curHardStyle);
        CheckLockTog();

    }

    /// <summary>
    /// Derives each difficulty's lock level as the lowest requiredLevel among its sub-levels across
    /// all sections, seeded from section 0. Example: hard sub-levels requiring 20, 15 and 30 in
    /// sections 0, 1 and 2 give hardLockLv 15.
    /// </summary>
    void CheckLockTog()
    {
        if (festivalItemList == null)
        {
            return;
        }
        for (int i = 0; i < festivalItemList.Count; i++)
        {
            for (int j = 0; j < this.festivalItemList[i].fSection.subLevels.Length; j++)
            {
                int diffculty = (int)this.festivalItemList[i].fSection.subLevels[j].levelDiffulty;
                int lv = this.festivalItemList[i].fSection.subLevels[j].requiredLevel;

                if (diffculty == 1)
                {
                    if (i == 0)
                    {
                        normalLockLv = lv;
                    }
                    else
                    {
                        if (lv < normalLockLv)
                        {
                            normalLockLv = lv;
                        }
                    }
                }
                else if (diffculty == 2)
                {
                    if (i == 0)
                    {
                        hardLockLv = lv;
                    }
                    else
                    {
                        if (lv < hardLockLv)
                        {
                            hardLockLv = lv;
                        }
                    }
                }
                else if (diffculty == 3)
                {
                    if (i == 0)
                    {
                        horribleLockLv = lv;
                    }
                    else
                    {
                        if (lv < horribleLockLv)
                        {
                            horribleLockLv = lv;
                        }
                    }
                }
            }
        }

        // A tab is locked while the player's level is below its lock level, and an equal level
        // unlocks it. With hardLockLv 15, level 14 shows the lock and level 15 hides it.
        int playLv = FRoleManager.Instance.curLvInfo.lv;
        if (hardLockObject)
        {
            if (playLv < hardLockLv)
            {
                hardLockObject.SetActive (true);
            }else{
                hardLockObject.SetActive (false);
            }
        }

        if (horribleLockObject)
        {
            if (playLv < horribleLockLv)
            {
                horribleLockObject.SetActive (true);                
            }else{
                horribleLockObject.SetActive (false);
            }
        }

    }

    //刷新item
    void RefreshScrollView(FScrollView scroll){
        // Row position in the scroll's item list is used as the section index; rows without a
        // battle item component are skipped.
        if (scroll != null)
        {
            List<Transform> itemList = scroll.GetItemList();
            if (itemList != null)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    FFestivalBattleItemNew item = itemList[i].GetComponent<FFestivalBattleItemNew>();
                    if (item == null)
                    {
                        continue;
                    }
                    if (i < festivalItemList.Count)
                    {
                        item.RefreshShow(festivalItemList[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 构建item列表
    /// </summary>
    /// <param name="scroll"></param>
    void BuildScrollView(FScrollView scroll)
    {
        // All three scrolls get the same section count but their own callback, which fixes the
        // difficulty passed to the items; a scroll matching none of the three fields is left
        // unbound.
        int nItemCount = festivalItemList == null ? 0 : festivalItemList.Count;
        if (scroll == null)
        {
            return;
        }
        if (scroll == normalScroll)
        {
            scroll.BindDataSource(nItemCount, UpdateNormalItemByIndex);
        }
        if (scroll == hardScroll)
        {
            scroll.BindDataSource(nItemCount, UpdateHardItemByIndex);
        }
        if (scroll == horribleScroll)
        {
            scroll.BindDataSource(nItemCount, UpdateHorribleItemByIndex);
        }
    }

    /// <summary>
    /// Scroll callback that fills the row at dataIndex with that section and difficulty 1; indices
    /// past the list are skipped, and the hard and horrible callbacks below do the same with 2 and
    /// 3.
    /// </summary>
    void UpdateNormalItemByIndex(Transform item, int dataIndex)
    {
        if (festivalItemList != null && dataIndex < festivalItemList.Count)
        {
            FFestivalBattleItemNew fItem = item.GetComponent<FFestivalBattleItemNew>();
            fItem.SetData(festivalItemList[dataIndex], dataIndex, 1, this);
        }
    }
    void UpdateHardItemByIndex(Transform item, int dataIndex)
    {
        if (festivalItemList != null && dataIndex < festivalItemList.Count)
        {
            FFestivalBattleItemNew fItem = item.GetComponent<FFestivalBattleItemNew>();
            fItem.SetData(festivalItemList[dataIndex], dataIndex, 2, this);
        }
    }
    void UpdateHorribleItemByIndex(Transform item, int dataIndex)
    {
        if (festivalItemList != null && dataIndex < festivalItemList.Count)
        {
            FFestivalBattleItemNew fItem = item.GetComponent<FFestivalBattleItemNew>();
            fItem.SetData(festivalItemList[dataIndex], dataIndex, 3, this);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 选择节
    /// </summary>
    /// <param name="index"></param>
    public void SetSelect(int index, int hardStyle){
        // An index beyond the list returns without changing anything. Otherwise it stores the
        // difficulty and index, highlights the row in that difficulty's scroll, caches the section
        // and its matching sub-level here and in the manager, and refreshes the right panel and
        // attempts label.
        if (festivalItemList == null)
        {
            return;
        }
        if (index > (festivalItemList.Count - 1))
        {
            return;
        }

        curHardStyle = hardStyle;
        // curHardStyle has to be set first, because the curIndex setter picks its storage slot
        // from it.
        curIndex = index;

        //选择
        if (curHardStyle == 1)
        {
            SetScrollItemSelectRefresh(normalScroll, curIndex);
        }
        else if (curHardStyle == 2)
        {
            SetScrollItemSelectRefresh(hardScroll, curIndex);
        }
        else if (curHardStyle == 3)
        {
            SetScrollItemSelectRefresh(horribleScroll, curIndex);
        }
        curDetailItem = festivalItemList[curIndex];
        // curSubLevel can be null when the section has no sub-level of this difficulty;
        // OnBtnStartClick then refuses to start.
        curSubLevel = GetCurSubLevel();
        FFestivalManager.Instance.curFestivalDetailItem = curDetailItem;
        RefreshRightPanel();
        RefreshBattleTimes();

    }

    void RefreshBattleTimes()
    {
        if (battleTimesDown)
        {
            // Shows remaining attempts over the maximum; for example, a maximum of 5 with 2 used
            // displays "3/5".
            battleTimesDown.text = (curDetailItem.festivalIndexItem.iChlgMaxTimes - curDetailItem.festivalIndexItem.iCurrChlgTimes).ToString() + "/" + curDetailItem.festivalIndexItem.iChlgMaxTimes;
        }
    }

    /// <summary>
    /// Only the info panel of the current difficulty is updated; the panels of the other tabs keep
    /// their earlier data.
    /// </summary>
    void RefreshRightPanel()
    {
        //刷新右侧数据
        if (curHardStyle == 1)
        {
            if (normalLevelInfo)
            {
                normalLevelInfo.SetData(curSubLevel, curDetailItem);
            }

        }
        else if (curHardStyle == 2)
        {
            if (hardLevelInfo)
            {
                hardLevelInfo.SetData(curSubLevel, curDetailItem);
            }
        } 
        else if (curHardStyle == 3)
        {
            if (horribleLevelInfo)
            {
                horribleLevelInfo.SetData(curSubLevel, curDetailItem);
            }
        }
    }
    /// <summary>
    /// The row whose list position equals nowIndex gets state 1 and every other row gets state 0.
    /// </summary>
    void SetScrollItemSelectRefresh(FScrollView scroll, int nowIndex)
    {
        if (scroll != null)
        {
            List<Transform> list = scroll.GetItemList();
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    FFestivalBattleItemNew item = list[i].GetComponent<FFestivalBattleItemNew>();
                    if (item == null)
                    {
                        continue;
                    }
                    if (i != nowIndex)
                    {
                        item.SetState(0);
                    }
                    else
                    {
                        item.SetState(1);
                    }
                }
            }
        }
    }

	void Start () {
	    
	}

    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.festivalBattleNewPanel = null;
        }
    }

    /// <summary>
    /// Unlocked when the required level is at or below the player's level; a null sub-level counts
    /// as locked.
    /// </summary>
    public bool CheckLevelUnLock(FSubLevel fsublv){
        if (fsublv == null){
            return false;
        }
        int playLv = FRoleManager.Instance.curLvInfo.lv;
        if (fsublv.requiredLevel <= playLv){
            return true;
        }
        return false;

    }

    /// <summary>
    /// True only while the used attempts are below the maximum; a missing item or index entry
    /// counts as locked, and 5 of 5 used returns false.
    /// </summary>
    public bool CheckIsTimesUnlock(FFestivalDetailItem info){
        if (info == null){
            return false;
        }
        if (info.festivalIndexItem == null)
        {
            return false;
        }
        if (info.festivalIndexItem.iCurrChlgTimes >= info.festivalIndexItem.iChlgMaxTimes){
            return false;
        }
        return true;
    }

    /// <summary>
    /// 点击下面的小锁，弹框提示
    /// </summary>
    /// <param name="clickObject"></param>
    void OnClickBottomLock(GameObject clickObject){
        // Tip 700185 is formatted with the lock level that CheckLockTog computed for the clicked
        // tab.
        if(clickObject == hardLockObject){
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(700185), hardLockLv), 2, 0, 0);
        }else if(clickObject == horribleLockObject){
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(700185), horribleLockLv), 2, 0, 0);
        }
    }

    /// <summary>
    /// Turns off dragging on a list that holds exactly one item; lists with any other count are not
    /// touched here.
    /// </summary>
    void StopScrollItemOne(FScrollView itemSVList)
    {
        if (itemSVList == null)
        {
            return;
        }
        List<Transform> list = itemSVList.GetItemList();
        if (list == null || list.Count != 1)
        {
            return;
        }
        UIScrollView scrollView = itemSVList.gameObject.GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.enabled = false;
        }
    }

    /// <summary>
    /// 点击宝箱按钮
    /// </summary>
    public void OnClickChestOn()
    {
        // The chest screen replaces the current front-end state unless the festival is disabled.
        if (FGlobalMiscData.Instance.IsDisableFestival)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(332), 2, 0, 0);
            return;
        }
        FFEStateManager.Instance.ReplaceState(typeof(FFEFestivalChestState));
    }

    /// <summary>
    /// 刷新是否有免费次数
    /// </summary>
    public void RefreshChestDot()
    {
        if (chestDot)
        {
            // The dot is shown while the manager reports that a chest can be opened for free.
            if (FFestivalManager.Instance.CheckCanFreeOpenChest())
            {
                chestDot.SetActive(true);
            }
            else
            {
                chestDot.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 点击兑换小店按钮
    /// </summary>
    public void OnClickExchangeStore()
    {
        // Fresh exchange store data is requested only when the business manager allows an update;
        // the store then opens on the activity item type.
        if (FBusinessMgr.Instance.IsCanUpdateExchangeStoreData())
        {
            FBusinessMgr.Instance.UpdateExchangeStoreData(true);
        }
        FFEStateManager.Instance.ReplaceState(typeof(FFEExchangeState), UIExchangeStorePanel.ExChangeItemType.ExChangeItemType_Activity);
    }
    void OnReturn()
    {
        // Back action handed to the top-left bar: it clears the game mode, leaves the current
        // front-end state and clears the festival flag.
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.None;
        FFEStateManager.Instance.ExitState();
        FFestivalManager.IsFestivaling = false;
    }

    /// <summary>
    /// 显示兑换红点
    /// </summary>
    private void ShowExchangeRedPoint()
    {
        if (imgExchangeStorePoint != null)
        {
            // The dot starts hidden and turns on at the first listed exchange entry with tag 3;
            // entries whose info cannot be found are skipped.
            imgExchangeStorePoint.SetActive(false);
            List<int> redTagList = FBusinessMgr.Instance.OnTipUserToOtherExchange();
            if (redTagList != null)
            {
                int redTagListCounts = redTagList.Count;
                CSRawMatExchange info = null;
                for (int i = 0; i < redTagListCounts; i++)
                {
                    info = FBusinessMgr.Instance.GetExchangeMatInfo(redTagList[i]);
                    if (info == null)
                    {
                        continue;
                    }
                    //活动兑换红点
                    if (info.iTagID == 3)
                    {
                        imgExchangeStorePoint.SetActive(true);
                        return;
                    }
                }
            }
        }
    }
}
