/*
 * Drives the expedition screen: a horizontal map of level nodes with reward boxes, five team
 * slots, and reset, rule and start buttons. Show caches the expedition manager and re-centres the
 * map. RefreshListLevelExpedition rebuilds the level list from the manager's level IDs, fills the
 * node and role widgets, then re-centres again. Progress rests on two manager indices:
 * curExpeditionIdx, the first level not yet passed, and curAwardIdx, the first box not yet
 * claimed. While the first is ahead of the second, starting is refused and the start button is
 * greyed; otherwise starting sets the global current level ID and switches to fight preparation.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class FLevelExpedition : MonoBehaviour
{
    public GameObject btnStartGame; 
    public GameObject btnReset;
    public GameObject btnRule;
    public UILabel todayResetTime;
    public FLevelExpeditionRoleItem[] roleItems;
    public FLevelExpeditionItem[] levelItems;
    public UIScrollView svLevels;
    public UIWidget btmWidget;
    public UIWidget dragWidget;
    public Transform levelsWidgetTrans;

    public Transform awardFlag;

    public GameObject awardDetailGo;
    public UILabel awardTips;
    public GameObject awardBg; 
    public GameObject awardClose;
    public FUIItem[] awards;                            //怪物组对应掉落
    public GameObject awardUnKnow;

    /// <summary>
    /// Cached in Show, not Awake; the refresh, map positioning, start and award handlers all read
    /// it, so Show must run before any of them.
    /// </summary>
    private FExpeditionMgr expeditionMgr;

    /// <summary>
    /// Sub-levels resolved in order from the manager's level IDs; IDs that do not resolve are
    /// dropped, so positions here can drift from the manager's indices when any are missing.
    /// </summary>
    private List<FSubLevel> listLevelExpeditions = new List<FSubLevel>();

    /// <summary>
    /// Local copies of the manager's two indices, refreshed on every list rebuild and map
    /// adjustment.
    /// </summary>
    private int curLevIdx = 0;
    private int curAwardIdx = 0;
    private FLevelItem curSelectItem = null;
    /// <summary>
    /// Cached in Awake; Update copies its position onto the level container each frame so the nodes
    /// follow the scroll view's drag.
    /// </summary>
    private Transform dragWidgetTrans = null;
    private UIButton uiBtnStart = null;

    void Awake()
    {
        FFrontEndHUD.Instance.levelExpedition = this;

        UIEventListener.Get(btnStartGame).onClick = OnBtnStartClick;
        UIEventListener.Get(btnReset).onClick = OnBtnReset;
        UIEventListener.Get(awardBg).onClick = OnAwardCloseClick;
        UIEventListener.Get(awardClose).onClick = OnAwardCloseClick;
        UIEventListener.Get(btnRule).onClick = OnBtnRuleClick;
        UIEventListener.Get(awardFlag.gameObject).onClick = OnFocusClick;

        // Stretches the bottom bar by twice FLayoutConst.offsetW and moves its parent down by
        // offsetH.
        FLayoutConst.ExpandSize(btmWidget, FLayoutConst.offsetW * 2, 0);
        FLayoutConst.Translate(btmWidget.transform.parent, 0, -FLayoutConst.offsetH);    

        // The bottom bar and level container stay hidden until RefreshListLevelExpedition has data
        // to fill them.
        btmWidget.gameObject.SetActive(false);
        levelsWidgetTrans.gameObject.SetActive(false);

        dragWidgetTrans = dragWidget.transform;
        uiBtnStart = btnStartGame.GetComponent<UIButton>();
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.levelExpedition = null;
        }
    }

    /// <summary>
    /// Each enable re-registers this screen's return callback and title on the shared top-left
    /// panel.
    /// </summary>
    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(716));
        }
    }

    void Update()
    {
        if (dragWidgetTrans != null)
        {
            levelsWidgetTrans.position = dragWidgetTrans.position;
        }
    }

    /// <summary>
    /// Hides this screen before leaving the current front-end state.
    /// </summary>
    void OnReturn()
    {
        Hide();
        FFEStateManager.Instance.ExitState();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        expeditionMgr = FGameRoot.Instance.expeditionMgr;

        this.gameObject.SetActive(true);
        AdjustMapPosition();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 重置
    /// </summary>
    /// <param name="go"></param>
    private void OnBtnReset(GameObject go)
    {
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700648), POPMSG_TYPE.OK_NO, string.Empty, OnResetConfirm);
    }

    /// <summary>
    /// 重置确认函数
    /// </summary>
    /// <param name="isTrue"></param>
    private void OnResetConfirm(bool isTrue)
    {
        if (isTrue)
        {
            FGameRoot.Instance.expeditionMgr.HandleCrusadeResetReq();
        }
    }

    /// <summary>
    /// 开始远征
    /// </summary>
    /// <param name="go"></param>
    private void OnBtnStartClick(GameObject go)
    {
        // Checks run in order: all levels done shows a tip; an earned but unclaimed box shows
        // another tip; otherwise the level starts. Example: curExpeditionIdx 3 and curAwardIdx 2
        // means box 2 is unclaimed, so starting is refused.
        int curExpeditionIdx = expeditionMgr.curExpeditionIdx;
        if (curExpeditionIdx >= listLevelExpeditions.Count)
        {
            //挑战成功
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700627), 2f);
            return;
        }

        // This local shadows the field and reads the manager's live value.
        int curAwardIdx = expeditionMgr.curAwardIdx;

        if (curExpeditionIdx > curAwardIdx)
        {
            //请先领取远征奖励
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700628), 2f);
            return;
        }

        curLevIdx = curExpeditionIdx;

        // A negative manager index falls through here and does nothing.
        if (curLevIdx >= 0 && curLevIdx < listLevelExpeditions.Count)
        {
            FGlobalMiscData.ProgressInfo.CurLevelID = listLevelExpeditions[curLevIdx].subLevelId;
            // A non-positive sub-level ID only logs and leaves the state unchanged.
            if (FGlobalMiscData.ProgressInfo.CurLevelID > 0)
            {
                //开始备战关卡
                FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));

                // With a hired friend, the prep state is entered and that friend's details are
                // requested with operation 7 and RoleDetailReqType 1.
                if (expeditionMgr.hireFriend.gid > 0)
                {
                    FFriendSysManager.Instance.RoleDetailReqType = 1;
                    FFriendSysManager.Instance.nowViewFriendId = expeditionMgr.hireFriend.gid;
                    FFriendSysManager.Instance.ReqFriendOperation(string.Empty, (FFriendSysManager.Instance.nowViewFriendId), 7);
                }
            }
            else
            {
                FFileLogger.Log("FGlobalMiscData.ProgressInfo.CurLevelID <= 0");
            }
        }
    }

    /// <summary>
    /// 刷新列表数据
    /// </summary>
    public void RefreshListLevelExpedition()
    {
        levelsWidgetTrans.gameObject.SetActive(true);

        FSubLevel subLevel = null;
        listLevelExpeditions.Clear();
        // Reads the first bLevelCnt entries of the manager's Levels array.
        for (int i = 0; i < expeditionMgr.levelsInfo.bLevelCnt; i++)
        {
            int level = expeditionMgr.levelsInfo.Levels[i];
            subLevel = FSectionMgr.Instance.GetSublevel(level);
            if (subLevel != null) { listLevelExpeditions.Add(subLevel); }
        }

        this.curLevIdx = expeditionMgr.curExpeditionIdx;
        this.curAwardIdx = expeditionMgr.curAwardIdx;

        todayResetTime.text = FTableMgr.Instance.GetPopMsgStr(489);
        // The remaining count is clamped at zero and appended to the table string as "left/total".
        // Example: total 3 and used 5 gives "0/3".
        int leftCount = expeditionMgr.expeditionState.iTodayTotalCnt - expeditionMgr.expeditionState.iTodayUsedCnt;
        leftCount = leftCount < 0 ? 0 : leftCount;
        todayResetTime.text += leftCount + "/" + expeditionMgr.expeditionState.iTodayTotalCnt;

        // Only as many nodes are filled as both the list and the widget array allow; the remaining
        // widgets and their boxes are hidden below.
        int levelItemsNum = Mathf.Min(listLevelExpeditions.Count, levelItems.Length);

        for (int i = 0; i < levelItemsNum; i++)
        {
            //level
            FSubLevel tmplev = listLevelExpeditions[i];
            levelItems[i].SetData(tmplev, i, curLevIdx, curAwardIdx);
        }

        for (int i = levelItemsNum; i < levelItems.Length; i++)
        {
            levelItems[i].box.gameObject.SetActive(false);
            levelItems[i].gameObject.SetActive(false);
        }

        // Every role widget is refreshed with its array position, which selects its slot case.
        for (int i = 0; i < roleItems.Length; i++)
        {
            // role
            roleItems[i].SetData(i);
        }

        // The last visible box is scaled up 1.5 times, but only when there are fewer levels than
        // node widgets.
        if (levelItemsNum > 0 && levelItemsNum < levelItems.Length)
        {
            levelItems[levelItemsNum - 1].box.boxIcon.transform.localScale = new Vector3(1.5f, 1.5f);
        }

        btmWidget.gameObject.SetActive(true);
        AdjustMapPosition();
    }

    /// <summary>
    /// 调整位置
    /// </summary>
    private void AdjustMapPosition()
    {
        svLevels.enabled = false;
        svLevels.enabled = true;
        svLevels.Press(true);

        this.curLevIdx = expeditionMgr.curExpeditionIdx;
        this.curAwardIdx = expeditionMgr.curAwardIdx;

        int levelItemsNum = Mathf.Min(listLevelExpeditions.Count, levelItems.Length);
        // Positioning needs at least two nodes (with one, offsetX would be zero) and fewer levels
        // than widgets; otherwise the scroll, flag and start button colour stay as they were.
        if (levelItemsNum > 1 && levelItemsNum < levelItems.Length)
        {
            // The drag area reaches the last box's x position plus a fixed margin of 82.
            dragWidget.width = (int)(levelItems[levelItemsNum - 1].box.transform.localPosition.x + 82);
            float minX = levelItems[0].transform.localPosition.x;
            // offsetX is the span from the first node to the last box; the drag amount is a
            // target's distance from the first node over this span. Example: first at 0, last box
            // at 800, target at 200 gives 0.25.
            float offsetX = (levelItems[levelItemsNum - 1].box.transform.localPosition.x) - minX;

            // Differing indices mean a box is pending: the map scrolls to that box, the flag sits
            // on it with its collider off, and the start button turns grey. Otherwise the map
            // scrolls to the current node, the flag there can be tapped to start, and the button
            // is white.
            if (curLevIdx != this.curAwardIdx)
            {
                Vector3 localPosition = levelItems[this.curAwardIdx].box.transform.localPosition;
                float toX = localPosition.x - minX;
                svLevels.SetDragAmount(toX / offsetX, 0, false);
                awardFlag.localPosition = localPosition;
                awardFlag.collider.enabled = false;
                if (uiBtnStart)
                {
                    uiBtnStart.defaultColor = Color.gray;
                    uiBtnStart.UpdateColor(true, true);
                }
            }
            else
            {
                Vector3 localPosition = levelItems[curLevIdx].transform.localPosition;
                float toX = localPosition.x - minX;
                svLevels.SetDragAmount(toX / offsetX, 0, false);
                awardFlag.localPosition = localPosition;
                awardFlag.collider.enabled = true;
                if (uiBtnStart)
                {
                    uiBtnStart.defaultColor = Color.white;
                    uiBtnStart.UpdateColor(true, true);
                }
            }

            // When both indices are past the end of the list every level and box is done, and the
            // flag is moved far off to y 10000.
            if ((this.curAwardIdx >= listLevelExpeditions.Count) && (curLevIdx >= listLevelExpeditions.Count))
            {
                awardFlag.localPosition = new Vector3(0, 10000);
            }

        }
    }

    /// <summary>
    /// 通过索引更新
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="index"></param>
    private void UpdateItemByIndex(Transform trans, int index)
    {
        // Fills an FLevelItem from the list with a NORMAL line and marks the one at curLevIdx as
        // selected, keeping it in curSelectItem; indices past the list are ignored.
        FLevelItem item = trans.GetComponent<FLevelItem>();

        if (item != null && index < listLevelExpeditions.Count)
        {
            item.SetData(listLevelExpeditions[index], index, LINE_TYPE.NORMAL);
            if (index == curLevIdx)
            {
                item.SetSelect(true);
                curSelectItem = item;
            }
            else
            {
                item.SetSelect(false);
            }
        }
    }

    /// <summary>
    /// Clicking the current level's item does nothing; any other item is deselected.
    /// </summary>
    public void OnItemClick(FLevelItem item)
    {
        if (item == null || curLevIdx == item.index)
        {
            return;
        }
        item.SetSelect(false);
    }

    public void ShowAwardDetail(int awardIndex)
    {
        // Box indices at or past bLevelCnt are ignored, as is a null drop entry.
        if (awardIndex < expeditionMgr.levelsInfo.bLevelCnt)
        {

            protocol.CrusadeDropUnit dropInfo = expeditionMgr.levelsInfo.astDropUnit[awardIndex];
            if (dropInfo != null)
            {
                // Boxes not yet claimed show the unknown placeholder and hide every item slot.
                // Example: with curAwardIdx 2, boxes 0 and 1 show their contents and box 2 onward
                // show the placeholder.
                if (awardIndex >= this.curAwardIdx)
                {
                    awardUnKnow.SetActive(true);
                    for (int i = 0; i < awards.Length; i++)
                    {
                        awards[i].gameObject.SetActive(false);
                    }
                    awardTips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700634), awardIndex + 1);
                }
                else
                {
                    awardUnKnow.SetActive(false);
                    // Shows at most wCnt drops, limited by the number of slots; leftover slots are
                    // hidden. Tip texts use the 1-based box number.
                    int showCount = Mathf.Min(dropInfo.wCnt, awards.Length);
                    for (int i = 0; i < showCount; i++)
                    {
                        awards[i].SetData(dropInfo.astItem[i].wResID, 0, dropInfo.astItem[i].wNum, dropInfo.szQuality[i], -1);
                    }
                    for (int i = showCount; i < awards.Length; i++)
                    {
                        awards[i].gameObject.SetActive(false);
                    }
                    awardTips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1003001), awardIndex + 1);
                }
                awardDetailGo.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 关闭奖励界面
    /// </summary>
    /// <param name="go"></param>
    private void OnAwardCloseClick(GameObject go)
    {
        awardDetailGo.SetActive(false);
    }

    /// <summary>
    /// 规则点击
    /// </summary>
    /// <param name="go"></param>
    private void OnBtnRuleClick(GameObject go)
    {
        FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.Expedition);
    }

    /// <summary>
    /// 发起挑战点击
    /// </summary>
    /// <param name="go"></param>
    private void OnFocusClick(GameObject go)
    {
        // The flag on the map acts as a second start button.
        OnBtnStartClick(go);
    }
}
