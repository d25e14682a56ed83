/*
 * Drives the team PVE entrance screen: a scroll list holding one level id per section, difficulty
 * tabs for the current section, and create-team and single-match actions. The level list and
 * current section index live on FTeamPVEMgr; RefreshInfo fills the list from the level config when
 * it is empty, UpdateMapInfo makes a level current and updates cost, tabs, locks and the activity
 * list, and a difficulty click swaps the section's slot for that difficulty's level. Show resets
 * tweens, refreshes, activates, then plays the tween-in three frames later; OnReturn and single
 * match play the tweens out before changing state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tdrStruct;
using protocol;
using Random=UnityEngine.Random;

//manager the data && logic
public class FPVETeamEntrancePanel : MonoBehaviour, IEventListener
{
	/// <summary>
	/// When set, Awake switches the scroll view to a taller cell and the older item prefab, and
	/// RefreshInfo fills only the first section.
	/// </summary>
	public static bool SIX_VERSION = false;
	//+++++UI+++++
	public FScrollView scrollView;
	public GameObject nowHardObject;
	[System.Serializable]
	public class FDiffcultTab
	{
		public GameObject togGo;
		public GameObject down;
		public GameObject up;
		public GameObject lockGo;
		public UILabel todayPveCnt;
	}
	/// <summary>
	/// Tab index 0..3 matches difficulty 1..4 in nowHardType; Awake wires four entries by index, so
	/// the array needs at least four.
	/// </summary>
	public FDiffcultTab[] tabDifficults;

	public GameObject btnMatch;
	public FPVETeamLevelInfo levelInfo;
	public UILabel powerBtnValue;
	public FUIPVPNetInfo uinetinfo;
	public FListView listRewardAct;
	public FListView listScoreAct;
	public GameObject btnRule;
	public UIWidget bottomWidget;
    public UITweener[] tweens;
	public Transform scollViewItemOld; // use for 6.0
	//+++++UI+++++

	//+++++Data+++++
	[HideInInspector]
	public int nowHardType = 1;
	/// <summary>
	/// Level currently shown; UpdateMapInfo returns early for this same id, and RefreshIDIPData
	/// treats 0 as no level selected.
	/// </summary>
	[HideInInspector]
	public int curLevelID = 0;
	/// <summary>
	/// Holds the same list object as FTeamPVEMgr.nowShowLevelIDList, so adding to or overwriting
	/// slots here changes the manager's list.
	/// </summary>
	private List<int> nowShowLevelIDList;
	//+++++Data+++++
	private GameObject pveRulePanel;
	/// <summary>
	/// Activity types for the current level; type 2 is mapped to double score by
	/// UpdateScoreItemKeyByIndex.
	/// </summary>
	private List<int> actScores = new List<int>();

    private void Awake()
    {
		FFrontEndHUD.Instance.PVETeamEntrancePanel = this;
		nowHardObject = tabDifficults[0].togGo;
		UIEventListener.Get(tabDifficults[0].togGo).onClick = OnTogDifficultClick;
		UIEventListener.Get(tabDifficults[1].togGo).onClick = OnTogDifficultClick;
		UIEventListener.Get(tabDifficults[2].togGo).onClick = OnTogDifficultClick;
		UIEventListener.Get(tabDifficults[3].togGo).onClick = OnTogDifficultClick;
		UIEventListener.Get(btnRule).onClick = OnRuleClick;
		// Starts on easy difficulty, replacing the field initializer's value.
		nowHardType = (int)(ELevelDIF.LEVEL_DIF_EASY);
        gameObject.SetActive(false);

		// Widens the bottom widget by GetAjustWidth minus manualWidth, so a negative difference
		// narrows it, then moves its parent down by offsetH.
		bottomWidget.width += (int)(UIRoot.GetAjustWidth() - UIRoot.manualWidth);
		FLayoutConst.Translate(bottomWidget.transform.parent, 0, -FLayoutConst.offsetH);

		if (SIX_VERSION && scrollView != null) {
			scrollView.cellHeight = 440;
			scrollView.itemPrefab = scollViewItemOld;
		}

    }

	void OnDestroy()
	{
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.PVETeamEntrancePanel = null;
		}
	}

	void Start() {
		FNetMsgManager.Instance.ForceRershNetDelay();
	}

    /// <summary>
    /// Plays tweens out before leaving, using the curtain's fade when one exists and otherwise
    /// exiting the state directly.
    /// </summary>
    public void OnReturn()
	{
        OnTweenOut();
		if (FFrontEndHUD.Instance.uiStageCurtain != null) {
            FFrontEndHUD.Instance.uiStageCurtain.ExitStageFade(null, null);
        } else {
            FFEStateManager.Instance.ExitState(null, null);
        }
	}

	void OnEnable () {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.leftTopPanel != null)
        {
            // Each enable rebinds the shared top-left panel's return callback to OnReturn.
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(552));
        }
        AttachEvent();
	}

    public void Show(int levelId = 0)
    {
		if (pveRulePanel != null) {
			pveRulePanel.SetActive(false);
		}
		RefreshInfo(levelId);
		OnResetTweenToStart();
        gameObject.SetActive(true);
        // Tween-in is deferred three frames through FrameInvote, after the reset to start and the
        // activation above.
        FLayoutConst.FrameInvote(3, new FLayoutConst.EventHandler(OnTweenDelay));
    }

	public void Hide() {
		if (pveRulePanel != null) {
			pveRulePanel.SetActive(false);
		}
        gameObject.SetActive(false);
    }

    private void OnTweenDelay() {
        OnTweenIn();
    }

	void OnDisable()
    {
		DetachEvent();
	}

	/// <summary>
	/// Polls the network delay every frame to refresh the net indicator.
	/// </summary>
	void Update () {
		int delay = FPVPManger.Instance.GetNetDelay();
		if (uinetinfo != null) {
			uinetinfo.RefreshState(delay);
		}
	}

	private void OnRuleClick(GameObject go) {
		if (pveRulePanel == null) {
			// The rule panel is created on the first click and reused; Show and Hide deactivate
			// it.
			pveRulePanel = FFrontEndUILoader.Instance.CreatePanelFromPrefab("FUIPVERulePanel", true);
		}
		if (pveRulePanel != null) {
			pveRulePanel.SetActive(true);
		}
	}

    /// <summary>
    /// Maps the clicked tab to difficulty 1..4 by object identity; any object not matching the
    /// first three counts as 4. Only the easy tab fires its tutorial event, and it fires even when
    /// CheckLock then rejects the click.
    /// </summary>
    private void OnTogDifficultClick(GameObject clickObject)
    {
		int difficult = 0;
        if (clickObject == tabDifficults[0].togGo)
        {
			difficult = 1;
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CLICK_PVETEAM_EASY, null, null);
        }
		else if (clickObject == tabDifficults[1].togGo)
        {
			difficult = 2;
        }
		else if (clickObject == tabDifficults[2].togGo)
        {
			difficult = 3;
        }
        else
        {
			difficult = 4;
        }

		// CheckLock takes the zero-based tab index; a locked tab leaves difficulty and selection
		// unchanged.
		if (CheckLock(difficult - 1)) {
			return;
		}

        nowHardType = difficult;
		nowHardObject = clickObject;
		// Order matters: UpdateDifficultList writes the new difficulty's level into the section's
		// slot, and RefreshInfo with no level id then shows nowShowLevelIDList[curSectionIdx],
		// which is that new level.
		UpdateDifficultList();
		RefreshInfo();
    }

	/// <summary>
	/// Returns true, meaning blocked, when the index is negative (no tip), when the config marks
	/// that difficulty's level forbidden, when the index is past the tabs, or when the tab's lock
	/// object is active. A tab with no lockGo counts as unlocked. Example: index 1 with an active
	/// lockGo shows the lock tip and returns true.
	/// </summary>
	bool CheckLock(int difficult) {
		if (difficult < 0) {
			return true;
		}
		ResPVETeamLevelCfg info = FTableMgr.Instance.pveTeamLevelCfg.GetRecord(FTeamPVEMgr.Instance.curSectionIdx);
		if (info != null && difficult < info.astDifficults.Length) {
			if (FGameRoot.Instance.levelMgr.CheckLevelForbid(info.astDifficults[difficult].iLevelId)) {
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232), 2f);
				return true;
			}
		}

		if (difficult < tabDifficults.Length) {
			FDiffcultTab dt = tabDifficults[difficult];
			if (dt.lockGo == null || !dt.lockGo.activeSelf) {
				return false;
			}
		}
		FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(553), 2f);
		return true;
	}

	/// <summary>
	/// Scroll view row callback; it sets fatherPanel so item clicks route back here, and skips
	/// indices past the list.
	/// </summary>
	public void UpdateItemInfo(Transform tran,int index)
    {
        FPVETeamEntrancePanelItem item = tran.gameObject.GetComponent<FPVETeamEntrancePanelItem>();
		if(item != null && index < nowShowLevelIDList.Count)
        {
            item.fatherPanel = this;
			item.SetData(nowShowLevelIDList[index]);
		}
    }

	/// <summary>
	/// Tab i+1 is unlocked only when the level of difficulty i has a score record, so each tab
	/// needs the previous difficulty cleared; tab 0 is always unlocked. Example: three difficulties
	/// with a record only on easy leaves tab 1 unlocked and tab 2 locked.
	/// </summary>
	public void UpdateDifficultTabsState() {
		ResPVETeamLevelCfg info = FTableMgr.Instance.pveTeamLevelCfg.GetRecord(FTeamPVEMgr.Instance.curSectionIdx);
		//把普通的锁给去掉
		tabDifficults[0].lockGo.SetActive(false);
		int diffCount = Mathf.Min(info.iDifficultCnt, tabDifficults.Length);

		for (int i = 0; i < diffCount - 1; i++) {
			if (i + 1 < tabDifficults.Length && tabDifficults[i + 1].lockGo != null) {
				if (FGameRoot.Instance.levelMgr.HasScoreRecord(info.astDifficults[i].iLevelId)) {
					tabDifficults[i + 1].lockGo.SetActive(false);
				}
				else {
					tabDifficults[i + 1].lockGo.SetActive(true);
				}
			}
		}

		for (int i = 0; i < diffCount; i++) {
			tabDifficults[i].togGo.SetActive(true);
			tabDifficults[i].up.SetActive(false);
			tabDifficults[i].down.SetActive(true);
			tabDifficults[i].todayPveCnt.text = FGameRoot.Instance.levelMgr.GetTeamPveTodayCntDesc(info.astDifficults[i].iLevelId);
		}
		// Tabs beyond the configured difficulty count are hidden.
		for (int i = info.iDifficultCnt; i < tabDifficults.Length; i++) {
			tabDifficults[i].togGo.SetActive(false);
		}
		// The current difficulty's tab is shown raised only when it is in range and unlocked;
		// every other shown tab stays lowered.
		if(nowHardType > 0 && nowHardType <= tabDifficults.Length)
        {
			if (tabDifficults[nowHardType - 1].lockGo == null || tabDifficults[nowHardType - 1].lockGo.activeSelf == false) {
				tabDifficults[nowHardType - 1].up.SetActive(true);
				tabDifficults[nowHardType - 1].down.SetActive(false);
            }
		}
	}

	/// <summary>
	/// With an empty list, fills it with each section's first-difficulty level and resets the
	/// section index to 0. With a level id, finds the section holding it; otherwise shows the
	/// current section's slot.
	/// </summary>
	private void RefreshInfo(int levelId = 0)
	{
        nowShowLevelIDList = FTeamPVEMgr.Instance.nowShowLevelIDList;
		if (nowShowLevelIDList == null) {
			return;
		}
		if(nowShowLevelIDList.Count <= 0)
        {
			ResPVETeamLevelCfg info = null;
			int count = FTableMgr.Instance.pveTeamLevelCfg.Count;
			for (int i = 0; i < count; i++) {
				info = FTableMgr.Instance.pveTeamLevelCfg.GetRecord(i);
            	nowShowLevelIDList.Add(info.astDifficults[0].iLevelId);

				if (SIX_VERSION && nowShowLevelIDList.Count > 0) {
					break;
				}
            }
			FTeamPVEMgr.Instance.curSectionIdx = 0;
        }
		if (nowShowLevelIDList.Count <= 0) {
			return;
		}
        
		if (levelId != 0) {
			ResPVETeamLevelCfg info = null;
			int count = FTableMgr.Instance.pveTeamLevelCfg.Count;
			// The search continues through later sections after a match, so when an id appears in
			// several sections the last one wins.
			for (int i = 0; i < count; i++) {
				info = FTableMgr.Instance.pveTeamLevelCfg.GetRecord(i);
				for (int j = 0; j < info.iDifficultCnt; j++) {
					if (info.astDifficults[j].iLevelId == levelId) {
						FTeamPVEMgr.Instance.curSectionIdx = i;
						break;
					}
				}
			}
			UpdateMapInfo(levelId);
			UpdateDifficultList();
		}
		else {
			UpdateMapInfo(nowShowLevelIDList[FTeamPVEMgr.Instance.curSectionIdx]);
		}

		scrollView.BindDataSource(nowShowLevelIDList.Count, UpdateItemInfo);
		scrollView.gameObject.SetActive(false);
		scrollView.gameObject.SetActive(true);
	}

    /// <summary>
    /// The early return means clicking the already current level does not refresh tabs or locks.
    /// The section index becomes the last slot holding levelId, and nowHardType comes from the
    /// level's iMode, so choosing a level decides the raised tab.
    /// </summary>
    public void UpdateMapInfo(int levelId)
	{
		if (curLevelID == levelId) {
			return;
		}
		curLevelID = levelId;

		ResSubLevelDesc info = FTableMgr.Instance.subLevelDescTable.FindRecord (levelId);
		if(info == null) {
			FDebug.LogError("ResSubLevelDesc is null in UpdateMapInfo FPVETeamEntrancepanel MapID is " + levelId);
			return;
		}
		// Unity's object bool test is false for a missing or destroyed label.
		if (powerBtnValue) {
			powerBtnValue.text = string.Format(FTableMgr.Instance.GetPopMsgStr(307), info.iCost.ToString());
		}
		if (nowShowLevelIDList != null) {
			for (int i = 0; i < nowShowLevelIDList.Count; i++) {
				if (nowShowLevelIDList[i] == levelId) {
					FTeamPVEMgr.Instance.curSectionIdx = i;
				}
			}
		}
		levelInfo.SetData(levelId);
		nowHardType = info.iMode;
		UpdateDifficultTabsState();
		OnGlobalSwitch();

		RefreshIDIPData();
	}

	/// <summary>
	/// nowHardType is 1-based, hence the minus one. Example: difficulty 3 in section 2 writes
	/// astDifficults[2].iLevelId into slot 2; it is skipped when the section is past the list or
	/// the difficulty past the config count.
	/// </summary>
	private void UpdateDifficultList()
    {
        if(FTeamPVEMgr.Instance.curSectionIdx < nowShowLevelIDList.Count)
        {
            ResPVETeamLevelCfg info = FTableMgr.Instance.pveTeamLevelCfg.GetRecord(FTeamPVEMgr.Instance.curSectionIdx);
			if (info != null) {
				if (nowHardType <= info.iDifficultCnt) {
					nowShowLevelIDList[FTeamPVEMgr.Instance.curSectionIdx] = info.astDifficults[nowHardType - 1].iLevelId;
				}
			}
        }
	}

	/// <summary>
	/// Runs after UpdateDifficultTabsState and only adds locks, so a forbidden level stays locked
	/// even when a score record unlocked its tab.
	/// </summary>
	private void OnGlobalSwitch() {
		ResPVETeamLevelCfg info = FTableMgr.Instance.pveTeamLevelCfg.GetRecord(FTeamPVEMgr.Instance.curSectionIdx);
		int diffCount = Mathf.Min(info.iDifficultCnt, tabDifficults.Length);

		for (int i = 0; i < diffCount; i++) {
			if (FGameRoot.Instance.levelMgr.CheckLevelForbid(info.astDifficults[i].iLevelId)) {
				tabDifficults[i].lockGo.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Clears the highlight on every created row; an item calls this before highlighting itself.
	/// </summary>
	public void unSelectAllItem()
    {
        List<Transform> transList = scrollView.GetItemList();
		if (transList == null) {
			FDebug.LogError("transList is null in unselectAllItem FPVETeamEntrancePanel");
			return;
		}
        for(int i = 0; i < transList.Count; i++)
        {
            GameObject selectObject = transList[i].gameObject;
            FPVETeamEntrancePanelItem script = selectObject.GetComponent<FPVETeamEntrancePanelItem>();
            if(script != null)
            {
                script.SetSelect(false);
            }
        }
	}

	/// <summary>
	/// A closed multi-PVE activity shows a tip and sends nothing; otherwise the current level and
	/// difficulty go into the create request.
	/// </summary>
	public void OnClickCreateTeam()
    {
		if (FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState()) {
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(282), 2f);
			return;
		}
        if (FTeamPVEMgr.Instance.IsCanEnterLevel(curLevelID))
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(curLevelID, nowHardType, RoomType.ROOM_MULTIPVE, PVPMatchSubType.EMPS_MULTIPVE);
        }
	}

	/// <summary>
	/// Stores level and difficulty on the manager for the fight prepare state; the tutorial event
	/// reports WRONG when closed and NORMAL after the transition starts.
	/// </summary>
	public void OnClickSingleMatch()
	{
		if (FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState()) {
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(282), 2f);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TUTORIAL_SKIP_PVE, TutorialDoingState.WRONG, null);
			return;
		}
		FTeamPVEMgr.Instance.curMapID = curLevelID;
		FTeamPVEMgr.Instance.curHardType = nowHardType;
        OnTweenOut();
		if (FFrontEndHUD.Instance.uiStageCurtain != null) {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEFightPrepareState));
        } else {
            FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));
        }

		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TUTORIAL_SKIP_PVE, TutorialDoingState.NORMAL, null);
	}

    public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
			// A time correction can change which activities are active, so the activity list is
			// rebuilt.
			case FEventDefine.CORRECTTIME:
            {
				RefreshIDIPData();
                break;
            }
        }
		return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.SHOW_PVE_LIST);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CORRECTTIME);
	}

    public void DetachEvent()
    {
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SHOW_PVE_LIST);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CORRECTTIME);
    }

    /// <summary>
    /// Only active rows have their tweens reset; inactive rows keep their tween state.
    /// </summary>
    private void OnResetTweenToStart()
    {
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; ++i)
                tweens[i].OnResetToStart();
        }

        List<Transform> transList = scrollView.GetItemList();
        for (int i = 0; i < transList.Count; i++)
        {
            FPVETeamEntrancePanelItem script = transList[i].GetComponent<FPVETeamEntrancePanelItem>();
            if (script != null && script.gameObject.activeSelf == true)
            {
                script.OnResetTweenToStart();
            }
        }
    }

    private void OnTweenIn()
    {
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; ++i)
                tweens[i].PlayForward();
        }

        List<Transform> transList = scrollView.GetItemList();
        for (int i = 0; i < transList.Count; i++)
        {
            FPVETeamEntrancePanelItem script = transList[i].GetComponent<FPVETeamEntrancePanelItem>();
            if (script != null && script.gameObject.activeSelf == true)
            {
                script.OnTweenIn();
            }
        }
    }

    private void OnTweenOut()
    {
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; ++i)
                tweens[i].PlayReverse();
        }

        List<Transform> transList = scrollView.GetItemList();
        for (int i = 0; i < transList.Count; i++)
        {
            FPVETeamEntrancePanelItem script = transList[i].GetComponent<FPVETeamEntrancePanelItem>();
            if (script != null && script.gameObject.activeSelf == true)
            {
                script.OnTweenOut();
            }
        }
    }

	/// <summary>
	/// Rebuilds from scratch: empty when no level is current, otherwise type 2 is added when
	/// special drop 2 is active; the list is then rebound with that count, zero when nothing
	/// applies.
	/// </summary>
	private void RefreshIDIPData() {
		actScores.Clear();
		if (curLevelID == 0) {
			return;
		}
		if (FGameRoot.Instance.idipActiveMgr.CheckSpecialDropState(2)) {
			//现阶段只有双倍积分一个活动活动
			actScores.Add(2);
		}
		listScoreAct.BindDataSource(actScores.Count, UpdateScoreItemByIndex, UpdateScoreItemKeyByIndex);
    }

	void UpdateScoreItemByIndex(Transform trans, int index)
    {
		if (index >= actScores.Count) {
			return;
		}
    }

    /// <summary>
    /// Indices past the end and unknown types map to IDIP; type 2 maps to SCORE_DOUBLE.
    /// </summary>
    int UpdateScoreItemKeyByIndex(int index)
    {
		if (index >= actScores.Count) {
			return (int)(ESpecilDropType.IDIP);
		}
		int scoreType = actScores[index];
		if (scoreType == 2) {
			return (int)(ESpecilDropType.SCORE_DOUBLE);
		}
		return (int)(ESpecilDropType.IDIP);
	}
}
