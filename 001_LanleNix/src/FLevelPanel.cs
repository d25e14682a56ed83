/*
 * Drives a chapter-and-level selection screen: it shows one chapter at a time, fills a recycled
 * scroll list with that chapter's levels, and lets the player switch chapter or difficulty.
 * ChangeChapIndex is the hub. It checks the chapter range and the difficulty cap, fills the
 * chapter labels, rebuilds the list through RefreshLevShowList, and then stores progress unless
 * CheckLockAndDownLoad reports a lock. The prev and next buttons change curChapIndex first and
 * slide the chapter out. When that tween ends, OnTeewnEnd loads the new chapter and slides it back
 * in. A tutorial finger object is kept in _mTutorialHelp and re-parented onto a level item, the
 * start button or an arrow button as the selection changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class FLevelPanel : MonoBehaviour, IEventListener {
    public GameObject btnPrev;
    public GameObject btnNext;
    public GameObject[] btnDifficult;
    public UILabel labChapNum;
    public UILabel labChapName;
    public UILabel labChapStar;
    public UILabel TotalStarNumLabel;
    public UIWidget TotalStarImg;
    public UIWidget TotalStarTxt;
    public FScrollView svLevels;
    public FLevelInfo levelInfo;

    public UISprite bgRight;
    public UISprite bgLeft;
    public UITexture uiTexBg;

    public Transform chapterRoot;

    public UIWidget svLevelRoot;

    public GameObject btnRule;

    /// <summary>
    /// twnPosChap is found on chapterRoot in Init and moves the chapter horizontally; twnPosBtm is
    /// added to the bottom bar in InitPos and slides it vertically.
    /// </summary>
    TweenPosition twnPosChap;
    TweenPosition twnPosBtm;

	/// <summary>
	/// The difficulty toggle selected last; SetUIButtonSelect clears it before selecting another,
	/// and OnBtnDifficultClick ignores a click on it.
	/// </summary>
	UIToggle btnLastDiff;
    [HideInInspector]
    public FLevelItem curLevelItem;

    int curChapIndex = 0;
    /// <summary>
    /// The levels in display order, with each elite level placed right after the normal level it
    /// requires; the scroll list indexes into it.
    /// </summary>
    List<FSubLevel> levShowList = new List<FSubLevel>();
    /// <summary>
    /// Maps a sub-level id to its index in levShowList so the list can open scrolled to the focused
    /// level.
    /// </summary>
    Dictionary<int, int> leveId2Index = new Dictionary<int, int>();
    [HideInInspector]
    public int curLevID = 0;
    /// <summary>
    /// Set when the chapter's level with id firstLevelId already has a score; only then does
    /// OnItemClick record clicks through SetLevelClick.
    /// </summary>
    bool curChapLevelAllFinish;
    /// <summary>
    /// Difficulty in use: 1, 2 or 3, matching btnDifficult[0..2] and the normal, hard and nightmare
    /// section ids.
    /// </summary>
    int curDifficult = 1;
    /// <summary>
    /// Tells OnTeewnEnd whether the tween that just ended was the slide-out of a chapter change.
    /// </summary>
    bool isChangeChap;
    /// <summary>
    /// Blocks further prev and next clicks until OnClickEnd runs 0.7 seconds later.
    /// </summary>
    bool isClick;
    /// <summary>
    /// The background texture as first set up, put back on every chapter change after
    /// FUITextureCtrl.ReleaseTextures.
    /// </summary>
    Texture textureBg;

    #region UITutorial

    private GameObject _mTutorialHelp;
    private int _mTutorialLevelID;
    private int _mTutorialLevelChapIndex;
    private bool _mTutorialTipsLevel;

    #endregion

    void Awake() {
        // The panel registers itself with the HUD before the component check, so the HUD can reach
        // it even when setup fails; in that case Init is skipped and the panel is not deactivated.
        FFrontEndHUD.Instance.levelPanel = this;
        if (!CheckCompoent()) {
            return;
        }
        Init();
        textureBg = uiTexBg.mainTexture;
        gameObject.SetActive(false);
    }

    void Start() {
        InitPos();
    }

    void OnDestroy() {
        // Clears the HUD's reference only while the HUD still exists, since it may be destroyed
        // first during teardown.
        textureBg = null;

        DestroyTutorialTips();

        if(FFrontEndHUD.Instance != null) {
            FFrontEndHUD.Instance.levelPanel = null;
        }
    }

    void OnEnable() {
        if(FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.leftTopPanel != null) {
            // Hands the shared top-left panel this screen's return callback and title text each
            // time the panel becomes visible.
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(310));
            FFrontEndHUD.Instance.leftTopPanel.ShowTaskButton();
        }

        // Listeners are attached here and detached in OnDisable, so they are registered only while
        // the panel is active.
        AttachEvent();
    }

    void OnDisable() {
        DetachEvent();
    }

    void OnReturn() {
        if (FFrontEndHUD.Instance.uiStageCurtain != null) {
            // With a stage curtain present, the panel plays its fade-out tweens alongside the
            // curtain's exit; otherwise it leaves the state at once.
            OnFadeOut();
            FFrontEndHUD.Instance.uiStageCurtain.ExitStageFade();
        } else {
            FFEStateManager.Instance.ExitState();
        }
    }

    bool CheckCompoent() {
        if (btnPrev == null) {
            FDebug.LogError("btnPrev is null");
            return false;
        }
        if (btnNext == null) {
            FDebug.LogError("btnNext is null");
            return false;
        }
        // Init and SetEnableDifficult index btnDifficult[0] to [2], so fewer than three entries
        // fails the check.
        if (btnDifficult == null || btnDifficult.Length < 3) {
            FDebug.LogError("btnDifficult is null");
            return false;
        }
        if (labChapNum == null) {
            FDebug.LogError("labChapNum is null");
            return false;
        }
        if (labChapName == null) {
            FDebug.LogError("labChapName is null");
            return false;
        }
        if (svLevels == null) {
            FDebug.LogError("svLevels is null");
            return false;
        }
        if (levelInfo == null) {
            FDebug.LogError("levelInfo is null");
            return false;
        }

        // Clears the normal-difficulty toggle and makes it btnLastDiff, so the first selection
        // made later has a previous toggle to reset.
        SetUIButtonSelect(false,btnDifficult[0]);
        return true;
    }

    void Init() {
        UIEventListener.Get(btnPrev).onClick = OnBtnPrevClick;
        UIEventListener.Get(btnNext).onClick = OnBtnNextClick;
        UIEventListener.Get(btnDifficult[0]).onClick = OnBtnDifficultClick;
        UIEventListener.Get(btnDifficult[1]).onClick = OnBtnDifficultClick;
        UIEventListener.Get(btnDifficult[2]).onClick = OnBtnDifficultClick;
        UIEventListener.Get(btnRule).onClick = OnBtnRuleClick;

        // The list root grows by offsetH and moves down by half of it, so the extra height splits
        // evenly above and below.
        FLayoutConst.ExpandSize(svLevelRoot, 0, FLayoutConst.offsetH);
        FLayoutConst.Translate(svLevelRoot.transform, 0, -FLayoutConst.offsetH*0.5f);

        twnPosChap = chapterRoot.GetComponent<TweenPosition>();
        if (twnPosChap != null) {
            // The tween calls its end handler by name, so this string must match the OnTeewnEnd
            // method below exactly.
            twnPosChap.callWhenFinished = "OnTeewnEnd";
            twnPosChap.eventReceiver = gameObject;
        }

        // Initial binding with a placeholder count and a no-op updater; RefreshLevShowList rebinds
        // it with the real count and UpdateItemByIndex.
        svLevels.BindDataSource(10, UpdateItem);

        if(FFrontEndHUD.Instance._levelFriends) {
            FFrontEndHUD.Instance._levelFriends.Hide();
        }
        if (FFrontEndHUD.Instance._levelDownload) {
            FFrontEndHUD.Instance._levelDownload.Hide();
        }
    }

    public void Show(int difficult = 1) {
        // The tweens are set back to their start positions before the panel is activated, so it
        // does not show for a frame at its final layout.
        OnResetToStart();
        gameObject.SetActive(true);
        // The difficulty buttons stay hidden until ChangeChapIndex shows them again and
        // SetEnableDifficult picks which ones stay visible.
        ShowBtnDifficult(false);
        if (FFrontEndHUD.Instance._levelDownload) {
            FFrontEndHUD.Instance._levelDownload.Hide();
        }
        if (difficult == 1) {
            // The default of 1 is replaced by the stored chapter id modulo 1000; for example, a
            // stored id of 2002 gives difficulty 2, and ChangeChapIndex then caps it.
            difficult = FGlobalMiscData.ProgressInfo.CurChapterID % 1000;
        }

        curChapIndex = FGlobalMiscData.ProgressInfo.CurChapterIndex;
        ChangeChapIndex(curChapIndex, difficult);

        _mTutorialLevelID = FGlobalMiscData.Instance.ShowUITutorialLevelID;
        // Finds the chapter index that holds the tutorial level, so RefreshUITutorialTips can
        // point the finger at prev or next when another chapter is shown.
        _mTutorialLevelChapIndex = FSectionMgr.Instance.GetSectionIndex(FSection.GetSectionIDFromSublevelID(_mTutorialLevelID));
        RefreshUITutorialTips();

        // The slide-in is deferred through FrameInvote with a count of 3 rather than started in
        // the same frame as SetActive.
        FLayoutConst.FrameInvote(3, OnFadeIn);
    }

    public void Hide() {
        if(FGameRoot.Instance == null || FGameRoot.Instance.levelMgr == null) {
            gameObject.SetActive(false);
            return;
        }

        // The chosen level is saved as progress unless the game exited to replay a level; a
        // curLevID of 0 means nothing was chosen and leaves progress unchanged.
        if(curLevID != 0 && FGlobalMiscData.Instance.exitGameType != EExitGameType.PlayLevelAgain) {
            FGlobalMiscData.ProgressInfo.CurLevelID = curLevID;
        }

        levelInfo.Hide();

        if (FFrontEndHUD.Instance._levelDownload) {
            FFrontEndHUD.Instance._levelDownload.Hide();
        }
        gameObject.SetActive(false);
    }

    #region Click Callback

    void OnBtnPrevClick(GameObject btn) {
        if (!isClick && btnPrev.gameObject.activeSelf) {
			// Releases the current chapter's textures, then restores the saved background and
			// toggles its object off and on so the widget redraws with it.
			FUITextureCtrl.ReleaseTextures(gameObject);
            isClick = true;
            // Debounces by name: OnClickEnd resets isClick after 0.7 seconds, and until then
            // further clicks are ignored.
            Invoke("OnClickEnd", 0.7f);
            // The index changes now, but the chapter is loaded in OnTeewnEnd once the slide-out to
            // x 1000 finishes.
            curChapIndex--;
            PlayTweenPos(chapterRoot.transform.localPosition.x, 1000, true);
            uiTexBg.mainTexture = textureBg;
            uiTexBg.gameObject.SetActive(false);
            uiTexBg.gameObject.SetActive(true);
        }
    }

    void OnBtnNextClick(GameObject btn) {

        if (!isClick && btnNext.gameObject.activeSelf) {
			FUITextureCtrl.ReleaseTextures(gameObject);
            isClick = true;
            Invoke("OnClickEnd", 0.7f);
            curChapIndex++;
            // Mirror of the prev case: slides out toward x -1000, and OnTeewnEnd later slides the
            // new chapter in from x 1000.
            PlayTweenPos(chapterRoot.transform.localPosition.x, -1000, true);
            uiTexBg.mainTexture = textureBg;
            uiTexBg.gameObject.SetActive(false);
            uiTexBg.gameObject.SetActive(true);
        }
    }

    void OnClickEnd() {
        isClick = false;
    }

    void OnBtnDifficultClick(GameObject btn) {

        if (btn == btnLastDiff.gameObject) {
            return;
        }

        if (btn == btnDifficult[0]) {
            ChangeChapIndex(curChapIndex, 1);
        } else if (btn == btnDifficult[1]) {
            ChangeChapIndex(curChapIndex, 2);
            // Only selecting hard difficulty fires the tutorial event, and it does so after the
            // chapter has been rebuilt.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_LevelPanel_SelectHardMode, null, null);
        } else {
            ChangeChapIndex(curChapIndex, 3);
        }
    }

    void OnBtnRuleClick(GameObject btn) {
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel) {
            FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.PASS);
        }
    }
    #endregion

    /// <summary>
    /// Sets one difficulty toggle and makes it btnLastDiff, first clearing the previous toggle if
    /// it is a different one; a button without a UIToggle is left alone.
    /// </summary>
    void SetUIButtonSelect(bool select,GameObject btn) {
        if (btn == null) {
            return;
        }
		UIToggle uiSelect = btn.GetComponent<UIToggle>();
		if(uiSelect != null) {
			if(btnLastDiff != null && btnLastDiff != uiSelect){
				btnLastDiff.value = false;
			}
			uiSelect.value = select;
			btnLastDiff = uiSelect;
		}
    }

    /// <summary>
    /// Steps must run in this order. The range check also sets the arrow buttons, and the
    /// difficulty cap must come before the section lookup. RefreshLevShowList needs curChapIndex
    /// and curDifficult already set, and progress is saved only after the lock check passes.
    /// </summary>
    public void ChangeChapIndex(int chapIndex, int difficult = 1) {
        ShowBtnDifficult(true);
        if (!CheckChapIndexRange(chapIndex)) {
            return;
        }

        // A request above the unlocked cap falls back to 1, not to the cap; for example, asking
        // for 3 when only 2 is unlocked shows normal.
        if (difficult > CheckChapDifficult(chapIndex)) {
            difficult = 1;
        }

        curDifficult = difficult;
        FSection chap = GetChapByDifficult(chapIndex, curDifficult);
        if (chap == null) {
            FDebug.LogError("Failed to Change Chapter: null");
            return;
        }

        labChapNum.text = string.Format(FTableMgr.Instance.GetPopMsgStr(302), chapIndex.ToString());
        labChapName.text = chap.name;
        int gainStar = FGameRoot.Instance.levelMgr.GetStarNumInChapter(chap.sectionId);
        // Three stars per sub-level; for example, 17 stars gained in a 10-level chapter shows
        // "17/30".
        labChapStar.text = gainStar + "/" + (3 * chap.subLevelCount);
        TotalStarNumLabel.text = string.Format("{0}", FGameRoot.Instance.levelMgr.TotalStar);
        if(TotalStarImg) {
            TotalStarImg.UpdateAnchors();
        }
        if(TotalStarTxt) {
            TotalStarTxt.UpdateAnchors();
        }

        curChapIndex = chapIndex;
        RefreshLevShowList(chap.subLevels, chap.sectionId);
        // A locked chapter is still displayed, but returning here leaves CurChapterIndex and
        // CurChapterID pointing at the last unlocked chapter.
        if (CheckLockAndDownLoad()) {
            return;
        }

        FGlobalMiscData.ProgressInfo.CurChapterIndex = chapIndex;
        FGlobalMiscData.ProgressInfo.CurChapterID = chap.sectionId;
    }

    /// <summary>
    /// Picks the level to focus, builds the display order and the id-to-index map, then rebinds the
    /// scroll list opened at the focused level.
    /// </summary>
    void RefreshLevShowList(FSubLevel[] levels, int curChapId) {
        if (levels == null) {
            FDebug.LogError("levels is null");
            return;
        }
        List<FSubLevel> levEList = new List<FSubLevel>();
        levEList.Clear();
        int levelLockFocus = 0;
        int firstLevelId = 0;

        // calc level Normal and level Elite
        for (int i = 0; i < levels.Length; i++) {
            if (levels[i].isElite) {
                levEList.Add(levels[i]);
            } else {
                // After this loop, firstLevelId holds the id of the last non-elite level.
                // levelLockFocus holds the last non-elite level that is unlocked, and the level at
                // index 0 counts even when it is locked. For example, with A and B unlocked and C
                // locked, levelLockFocus is B.
                firstLevelId = levels[i].subLevelId;
                if (i == 0 || !FGameRoot.Instance.levelMgr.GetLevelLock(levels[i])) {
                    levelLockFocus = levels[i].subLevelId;
                }
            }
        }

        // calc curLevId
        curChapLevelAllFinish = false;
        int levelFocusId = FGameRoot.Instance.levelMgr.GetChapLevelFocus(curChapId);
        // The stored focus is read and then reset to 0, so it is used once; it falls back to
        // levelLockFocus when its level is missing or locked.
        FGameRoot.Instance.levelMgr.SetChapLevelFocus(curChapId, 0);
        FSubLevel focusLevel = FSectionMgr.Instance.GetSublevel(levelFocusId);
        if (focusLevel == null || FGameRoot.Instance.levelMgr.GetLevelLock(focusLevel)) {
            curLevID = levelLockFocus;
        } else {
            curLevID = levelFocusId;
        }

        // Precedence of the focus rules: a go-to request keeps the focus found above. Otherwise,
        // the tutorial on normal difficulty or an unscored firstLevelId uses the furthest unlocked
        // level. If neither applies, the chapter counts as finished and a non-zero finished focus
        // wins.
        if(FGameRoot.Instance.levelMgr.isGoTo) {
            //Load Last Level
        } else if (FGlobalMiscData.Instance.IsShowUITutorialTips && curDifficult == 1) {
            curLevID = levelLockFocus;
        } else if (!FGameRoot.Instance.levelMgr.HasScoreRecord(firstLevelId)) {
            curLevID = levelLockFocus;
        } else {
            curChapLevelAllFinish = true;
            int levelFinishedFocus =FGameRoot.Instance.levelMgr.GetLevelFinishedFocus(curChapId);
            if (levelFinishedFocus != 0) {
                curLevID = levelFinishedFocus;
            }
        }

        // combine normal level and level Elite
        levShowList.Clear();
        leveId2Index.Clear();
        // Each normal level is followed by at most one elite level whose requiredSubLevelID is
        // that level's id. The matched elite is removed so it is placed once, and an elite
        // matching no normal level is not shown. For example, normals 101 and 102 with elite 901
        // requiring 101 give 101, 901, 102. A duplicate sub-level id makes Dictionary.Add throw.
        for (int i = 0; i < levels.Length; i++) {
            if (!levels[i].isElite) {
                levShowList.Add(levels[i]);
                leveId2Index.Add(levels[i].subLevelId, levShowList.Count - 1);
                for (int m = 0; m < levEList.Count; m++) {
                    if (levels[i].subLevelId == levEList[m].requiredSubLevelID) {
                        levShowList.Add(levEList[m]);
                        leveId2Index.Add(levEList[m].subLevelId, levShowList.Count - 1);
                        levEList.RemoveAt(m);
                        break;
                    }
                }
            }
        }

        int pos = 0;
        if (leveId2Index.ContainsKey(curLevID)) {
            pos = leveId2Index[curLevID];
        }

        svLevels.BindDataSource(levShowList.Count, UpdateItemByIndex, pos);
        // When the focused level is past the first three rows, the view is nudged by 30 units.
        if (pos > 2) {
            MoveScrollViewV(30f);
        }

        // Toggling the list off and on makes it rebuild with the new binding.
        svLevels.gameObject.SetActive(false);
        svLevels.gameObject.SetActive(true);
        if (curLevelItem != null) {
            levelInfo.Show(curLevelItem.info, curLevelItem.index, curLevelItem.title.text);
        }
        RefreshUITutorialTips();
    }
    
    void MoveScrollViewV(float offset) {
        // The clip offset and the scroll view's position move by the same amount in opposite
        // directions, so the content scrolls while the clipped window stays in place.
        Vector2 clipOffset = svLevels.panel.clipOffset;
        clipOffset.y -= offset;
        Vector3 pos = svLevels.scrollView.transform.localPosition;
        pos.y += offset;
        svLevels.panel.clipOffset = clipOffset;
        svLevels.scrollView.transform.localPosition = pos;
    }

    /// <summary>
    /// Called for each recycled row. It fills the row from levShowList and applies the selection
    /// for curLevID. In list mode, it attaches the tutorial finger to the row holding the tutorial
    /// level, or hides the finger if it is still parented to a row that now shows another level.
    /// </summary>
    void UpdateItemByIndex(Transform item, int index) {
        FLevelItem levelItem = item.GetComponent<FLevelItem>();
        if (levelItem != null) {
            levelItem.SetData(levShowList[index], index, curDifficult);
            levelItem.CheckSelect(curLevID);

            if (_mTutorialTipsLevel) {
                if (_mTutorialLevelID == levelItem.info.subLevelId) {
                    ShowTutorialTips(item.gameObject);
                } else if (CheckTutorialTipsItem(item)) {
                    HideTutorialTips();
                }
            }
        }
    }

    void UpdateItem(Transform item, int index) {
        
    }

    public void OnItemClick(FLevelItem item) {
        if (item == null) {
            return;
        }
        curLevID = item.info.subLevelId;
        // Only one item stays highlighted: the previous item is deselected before the clicked one
        // becomes current.
        if (curLevelItem != null && curLevelItem != item) {
            curLevelItem.SetSelect(false);
        }
        curLevelItem = item;
        //处理记住进度关卡
        if (curChapLevelAllFinish) {
            FGameRoot.Instance.levelMgr.SetLevelClick(item.info.chapterId, curLevID);
        }

        if (FGlobalMiscData.Instance.IsShowUITutorialTips) {
            // Clicking the tutorial level moves the finger to the start button at offset (50, -5).
            // Any other click switches back to list mode so the finger returns to the tutorial
            // level's row.
            if (curLevID == _mTutorialLevelID) {
                _mTutorialTipsLevel = false;
                ShowTutorialTips(levelInfo.btnStart.gameObject, 50, -5);
            } else {
                _mTutorialTipsLevel = true;
                UpdateTutorialTipsLevel();
            }
        }
    }
    
    /// <summary>
    /// Valid chapter indexes run from 1 to GetMaxSectionIndex(). For example, with a max of 5,
    /// index 1 hides prev and index 5 hides next, while 0 or 6 return false and leave the buttons
    /// as they were.
    /// </summary>
    bool CheckChapIndexRange(int index) {
        if (index - 1 < 0) {
            return false;
        }
        if (index - 1 >= FGameRoot.Instance.sectionMgr.GetMaxSectionIndex()) {
            return false;
        }

        btnPrev.SetActive(true);
        btnNext.SetActive(true);
        if (index <= 1) {
            btnPrev.SetActive(false);
        }
        if (index >= FGameRoot.Instance.sectionMgr.GetMaxSectionIndex()) {
            btnNext.SetActive(false);
        }
        return true;
    }

    /// <summary>
    /// Maps difficulty 1, 2 or 3 to the normal, hard or nightmare id of the chapter; any other
    /// value returns null before any toggle is changed.
    /// </summary>
    FSection GetChapByDifficult(int chapIndex, int difficult) {
        int mixintChapId = 0;
        FSection chap = null;
        switch (difficult) {
            case 1:
                mixintChapId = FSectionMgr.Instance.sectionIndexs[chapIndex].normal;
                break;
            case 2:
                mixintChapId = FSectionMgr.Instance.sectionIndexs[chapIndex].hard;
                break;
            case 3:
                mixintChapId = FSectionMgr.Instance.sectionIndexs[chapIndex].nightmare;
                break;
            default:
                return null;
        }
       
        //设置难度切换按钮
        SetUIButtonSelect(true, btnDifficult[difficult - 1]);
        chap = FSectionMgr.Instance.GetSection(mixintChapId);

        return chap;
    }
    /// <summary>
    /// Returns the highest difficulty allowed and updates the buttons to match. Hard counts as
    /// unlocked when the sub-level required by the first level of hard section index 1 has a score,
    /// and nightmare is checked the same way. When LoginControl.NET_TOGGLE is off, the result is
    /// forced to 3.
    /// </summary>
    int CheckChapDifficult(int chapIndex) {
        int mixintChapId = 0;
        int difficult = 1;
        FSection chap = null;

        mixintChapId = FSectionMgr.Instance.sectionIndexs[1].hard;
        chap = FSectionMgr.Instance.GetSection(mixintChapId);

        if (chap != null &&
            chap.subLevels != null &&
            chap.subLevels.Length > 0 &&
            FGameRoot.Instance.levelMgr.GetLevelScore(chap.subLevels[0].requiredSubLevelID) != null) {
            difficult = 2;
            mixintChapId = FSectionMgr.Instance.sectionIndexs[1].nightmare;
            chap = FSectionMgr.Instance.GetSection(mixintChapId);
            if (chap != null && chap.subLevels != null && chap.subLevels.Length > 0 &&
                FGameRoot.Instance.levelMgr.GetLevelScore(chap.subLevels[0].requiredSubLevelID) != null) {
                difficult = 3;
            }
        }

        if (!LoginControl.NET_TOGGLE) {
            difficult = 3;
        }

        SetEnableDifficult(difficult);

        return difficult;
    }

    void SetEnableDifficult(int maxEnable) {
        // A hard lock or forbid caps the result at 1 before nightmare is considered. For example,
        // 3 with only nightmare locked becomes 2, so hard shows and nightmare is hidden.
        if(FGlobalMiscData.Instance.CheckFuncLock(FFuncId.Hard) || FGlobalMiscData.Instance.CheckFuncForbid(FFuncId.Hard)) {
            maxEnable = Mathf.Min(1, maxEnable);
        } else if(FGlobalMiscData.Instance.CheckFuncLock(FFuncId.Nightmare) || FGlobalMiscData.Instance.CheckFuncForbid(FFuncId.Nightmare)) {
            maxEnable = Mathf.Min(2, maxEnable);
        }
        switch (maxEnable) {
            case 1:
                btnDifficult[0].GetComponent<UIToggle>().value = true;
                btnDifficult[1].SetActive(false);
                btnDifficult[2].SetActive(false);
                break;
            case 2:
                btnDifficult[0].GetComponent<UIToggle>().value = true;
                btnDifficult[1].SetActive(true);
                btnDifficult[2].SetActive(false);
                break;
            case 3:
                // At a cap of 3, the third button stays hidden while this flag on FGlobalMiscData
                // is set. Unlike the lower caps, this case leaves the normal toggle's value
                // unchanged.
                if(FGlobalMiscData.Instance.isAppleReview) {
                    btnDifficult[1].SetActive(true);
                    btnDifficult[2].SetActive(false);
                } else {
                    btnDifficult[1].SetActive(true);
                    btnDifficult[2].SetActive(true);
                }
                break;
        }
    }
    
    void PlayTweenPos(float fX, float tX, bool changeChap) {
        // Releases any drag in progress and disables scrolling for the duration of the tween;
        // OnTeewnEnd turns it back on after a tween started with changeChap false.
        svLevels.scrollView.Press(true);
        svLevels.scrollView.enabled = false;
        isChangeChap = changeChap;

        twnPosChap.from.x = fX;
        twnPosChap.to.x = tX;
        // Restarts from the new from value even if a tween is still running.
        twnPosChap.OnResetToStart();
        twnPosChap.PlayForward();
    }
    
    void OnTeewnEnd() {
        if (isChangeChap) {

            // Two phases: the slide-out has ended, so the new chapter is built and then slid in
            // from the opposite side. For example, a next click goes out to -1000 and then comes
            // in from 1000 to 0. That second tween passes false, so its end re-enables scrolling.
            ChangeChapIndex(curChapIndex, curDifficult);
            svLevels.gameObject.SetActive(false);        
            PlayTweenPos( -twnPosChap.to.x, 0, false);
  
            svLevels.gameObject.SetActive(true);
        } else {
            svLevels.gameObject.SetActive(false);        
            svLevels.gameObject.SetActive(true);

            svLevels.scrollView.enabled = true;
        }
    }

    #region DownLoad

    /// <summary>
    /// Re-applies the arrow visibility, then checks whether the normal chapter is locked: it is
    /// locked when its first level requires a sub-level that has no score. A locked chapter is
    /// handed to the download panel, otherwise that panel is hidden. A true result stops
    /// ChangeChapIndex from saving progress.
    /// </summary>
    public bool CheckLockAndDownLoad() {
        CheckChapIndexRange(curChapIndex);
        bool isNeedLock = false;
        int versionFileNum = 0;
        uint totalSize = 0;
        {
            int mixindNormalChapId = FSectionMgr.Instance.sectionIndexs[curChapIndex].normal;
            FSection normalChap = FSectionMgr.Instance.GetSection(mixindNormalChapId);
            if (normalChap != null && normalChap.subLevelCount > 0) {
                FSubLevel firstLevel = normalChap.subLevels[0];
                if (firstLevel != null
                    && ((firstLevel.requiredSubLevelID != 0
                    && !FGameRoot.Instance.levelMgr.HasScoreRecord(firstLevel.requiredSubLevelID)))) {
                    isNeedLock = true;
                }
            }
        }

        totalSize = 0;

        if (versionFileNum > 0 || isNeedLock || totalSize > 0) {
            if (FFrontEndHUD.Instance.LevelDownload) {
                FFrontEndHUD.Instance.LevelDownload.SetData(curChapIndex, totalSize==0, isNeedLock, totalSize, versionFileNum);
            }
        } else {
            if (FFrontEndHUD.Instance._levelDownload) {
                FFrontEndHUD.Instance._levelDownload.Hide();
            }
        }

        return (isNeedLock || versionFileNum > 0);
    }

    public void OnDownLoad() {
        // The arrows stay hidden while the download panel is in use; OnDownLoadCancel restores
        // them through the range check.
        btnPrev.SetActive(false);
        btnNext.SetActive(false);
    }

    public void OnDownLoadCancel() {
        CheckChapIndexRange(curChapIndex);
    }
    #endregion

    void InitPos() {
        float offsetW = FLayoutConst.offsetW;
        float offsetSpriteW = FLayoutConst.offsetSpriteW;
        float offsetW1 = offsetW*0.5f;

        // Widens both side backgrounds by offsetSpriteW and moves each side's arrow and background
        // outward by half of offsetW, so the extra width splits evenly.
        bgLeft.width += (int)offsetSpriteW;
        bgRight.width += (int)offsetSpriteW;

		FLayoutConst.Translate(btnNext.transform, offsetW1, 0);
		FLayoutConst.Translate(btnPrev.transform, -offsetW1, 0);
        FLayoutConst.Translate(bgRight.transform, offsetW1, 0);
        FLayoutConst.Translate(bgLeft.transform, -offsetW1, 0);

		FLayoutConst.Translate(bgRight.transform.parent, 0, -FLayoutConst.offsetH);

        // The bottom bar gets a 0.3-second tween from 100 units below its laid-out position up to
        // that position. It is reset to its start and left to OnFadeIn and OnFadeOut rather than
        // autoplaying.
        twnPosBtm = bgRight.transform.parent.gameObject.AddComponent<TweenPosition>();
        if (twnPosBtm != null) {
            twnPosBtm.autoPlay = false;
            twnPosBtm.enabled = false;
			
            twnPosBtm.duration = 0.3f;

            Vector3 p = bgRight.transform.parent.localPosition;
            twnPosBtm.to = p;
            p.y -= 100;
            twnPosBtm.from = p;
            twnPosBtm.ResetToBeginning();
			
            twnPosBtm.enabled = true;
        }
    }

    void ShowBtnDifficult(bool isShow) {
        for (int i =0; i < btnDifficult.Length; i++) {
            btnDifficult[i].gameObject.SetActive(isShow);
        }
    }
	
	#region RefreshFriendList
	
	/// <summary>
	/// Calls ShowIDIP on every level item the scroll list currently holds; it does nothing while
	/// the panel is inactive.
	/// </summary>
	public void RefreshLevelIDIP() {
		if (!gameObject.activeSelf) {
			return;
		}
		FLevelItem levelItem = null;
        List<Transform> items = svLevels.GetItemList();
        if(items != null) {
            for (int i = 0; i < items.Count; i++) {
                levelItem = items[i].GetComponent<FLevelItem>();
                if (levelItem != null) {
                    levelItem.ShowIDIP();
                }
            }
        }
	}
	
	#endregion

    #region AdLogic
    public void RefreshData() {
        if (svLevels != null) {
            // Redraws the visible items with the current list length, keeping the scroll position.
            svLevels.RefreshCurrent(levShowList.Count);
        }
    }
    #endregion

    #region  UI Tutorial

    /// <summary>
    /// A finger that already exists is re-parented and reset under the new parent instead of being
    /// loaded again. The first time, the prefab path comes from the defaults table, it is loaded,
    /// added as a child and given UI depth 200. A missing path or asset leaves no finger.
    /// </summary>
    void ShowTutorialTips(GameObject parent, int posX = 0, int posY = 0, int posZ = 0) {
        if(!FGlobalMiscData.Instance.IsShowUITutorialTips) {
            return;
        }
        if(parent == null) {
            return;
        }
        if(_mTutorialHelp != null) {
            _mTutorialHelp.SetActive(true);
            _mTutorialHelp.transform.parent = parent.transform;
            _mTutorialHelp.transform.localPosition = new Vector3(posX, posY, posZ);
            _mTutorialHelp.transform.localRotation = Quaternion.identity;
            _mTutorialHelp.transform.localScale = Vector3.one;
            return;
        }
        string sPath = FDefaultValues.Instance.GetString("UITutorialFingerClick");
        if(string.IsNullOrEmpty(sPath)) {
            return;
        }
        FLoadReq loadReq = FResourceMgr.CreateLoadReq(sPath, ELoadResType.UI_InGame);
        FResourceMgr.Instance.Load(loadReq);
        if(loadReq == null || loadReq.asset == null) {
            return;
        }
        _mTutorialHelp = NGUITools.AddChild(parent, loadReq.asset as GameObject);
        if(_mTutorialHelp) {
            FTutorialUIArrow uiArrow = _mTutorialHelp.GetComponent<FTutorialUIArrow>();
            if(uiArrow) {
                uiArrow.SetUIDepth(200);
            }
            _mTutorialHelp.transform.localPosition = new Vector3(posX, posY, posZ);
        }
    }

    void HideTutorialTips() {
        if(_mTutorialHelp) {
            _mTutorialHelp.SetActive(false);
        }
    }

    void UpdateTutorialTipsLevel() {
        if(svLevels == null) {
            return;
        }
        // Scans the items the list currently holds for the tutorial level and attaches the finger
        // to the first match; if no match is found, the finger stays where it was.
        for(int i = 0; i < svLevels.GetItemList().Count; i++) {
            Transform trans = svLevels.GetItemByItemIndex(i);
            if(trans == null) {
                continue;
            }
            FLevelItem item = trans.GetComponent<FLevelItem>();
            if(item.info != null && item.info.subLevelId == _mTutorialLevelID) {
                ShowTutorialTips(item.gameObject);
                return;
            }
        }
    }

    bool CheckTutorialTipsItem(Transform parent) {
        if(_mTutorialHelp == null) {
            return false;
        }
        // Compares the finger's parent with the given item, so UpdateItemByIndex only hides a
        // finger sitting on a row that was just reused.
        if(_mTutorialHelp.transform.parent == parent) {
            return true;
        }
        return false;
    }

    void DestroyTutorialTips() {
        if(_mTutorialHelp) {
            DestroyObject(_mTutorialHelp.gameObject);
            _mTutorialHelp = null;
        }
    }

    /// <summary>
    /// The finger points at the start button when the tutorial level is selected. When another
    /// chapter is shown, it points at prev if that chapter is past the tutorial's chapter,
    /// otherwise at next. Failing both, it points at the level's row. Once tips are off, the finger
    /// is destroyed and the tutorial id is cleared.
    /// </summary>
    void RefreshUITutorialTips() {
        if(FGlobalMiscData.Instance.IsShowUITutorialTips) {
            _mTutorialTipsLevel = false;
            if(curLevID == _mTutorialLevelID) {
                ShowTutorialTips(levelInfo.btnStart.gameObject, 50, -5);
            } else if(_mTutorialLevelChapIndex > 0 && curChapIndex != _mTutorialLevelChapIndex) {
                if(curChapIndex > _mTutorialLevelChapIndex) {
                    ShowTutorialTips(btnPrev);
                } else {
                    ShowTutorialTips(btnNext);
                }
            } else {
                _mTutorialTipsLevel = true;
                UpdateTutorialTipsLevel();
            }
        } else {
            DestroyTutorialTips();
            _mTutorialTipsLevel = false;
            _mTutorialLevelID = 0;
        }
    }

    #endregion

    #region Event
    /// <summary>
    /// Registers as a listener but handles no event: every key returns false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2) {
        return false;
    }

    public int GetListenerPriority(uint eventKey) {
        return -1;
    }

    public void AttachEvent() {
        // The four keys attached here must match the four detached in DetachEvent, or a listener
        // stays registered after the panel is disabled.
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, PvpEventDefs.REFRESH_ROOMSEVERLIST);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, PvpEventDefs.REFRESH_ROOMLIST);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, PvpEventDefs.CREATE_PVPROOM_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, PvpEventDefs.PVPSERVER_LOGIN_SUCCESS);
    }

    public void DetachEvent() {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, PvpEventDefs.REFRESH_ROOMSEVERLIST);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, PvpEventDefs.REFRESH_ROOMLIST);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, PvpEventDefs.CREATE_PVPROOM_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, PvpEventDefs.PVPSERVER_LOGIN_SUCCESS);
    }

    #endregion

    #region Anim
    /// <summary>
    /// Puts the chapter back at its slide-in start of x 1000 and the bottom bar at its start,
    /// without playing; Show calls this before activating.
    /// </summary>
    void OnResetToStart() {
        if (twnPosChap != null) {
            twnPosChap.from = new Vector3(1000, 0);
            twnPosChap.to = Vector3.zero;
            twnPosChap.OnResetToStart();
        }
        if (twnPosBtm != null) {
            twnPosBtm.OnResetToStart();
        }
    }

    void OnFadeIn() {
        if (twnPosChap != null) {
            // The slide-in passes false, so its end re-enables scrolling rather than changing the
            // chapter.
            PlayTweenPos(1000, 0, false);
        }
        if (twnPosBtm != null) {
            twnPosBtm.PlayForward();
        }
    }

    public void OnFadeOut() {
        if (twnPosChap != null) {
            PlayTweenPos(0, 1000, false);
        }
        if (twnPosBtm != null) {
            // Plays the bottom tween in reverse, dropping the bar back to its start, while the
            // chapter slides out to x 1000.
            twnPosBtm.PlayReverse();
        }
    }
    #endregion
}
