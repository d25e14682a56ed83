/*
 * Shows an animated ranking panel in which the player overtakes friends on the challenge board,
 * one friend per step, when the challenge score has risen since the rank FShareManager recorded.
 * Show resets state and calls CheckRankUp, which builds the friend list and lowers rankNum;
 * SetRankShowList then places pooled rows and picks an ITEMGROUPACTION. The headline tween starts
 * ShowItemAction, and each step runs a chain of NGUI tweens whose finish callbacks are named by
 * string. ActionExchange swaps two rows, ActionRoomIn slides a row in, ActionByHit pushes rows
 * aside, and ActionGroupCallBack reassigns the row slots and updates the ranks. isOKBtnCD keeps
 * both buttons inert until that chain ends, and the OK button then runs the next step or hides the
 * panel.
 */
using UnityEngine;
using protocol;
using System.Collections.Generic;

[System.Serializable]
public class FRankUpChlg : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Layout of one step, chosen by SetRankShowList. TWO_CHANGE_DOWN_THREE is a first step below
    /// the top, with a row entering from above. THREE_CHANGE_DOWN_THREE is a later such step that
    /// also pushes the bottom row off. TWO_CHANGE_UP_THREE and TWO_CHANGE are first steps reaching
    /// rank 1, with or without a row entering from below. THREE_CHANGE_TOP is a later step reaching
    /// rank 1. NULL means no step is set up.
    /// </summary>
    public enum ITEMGROUPACTION
    {
        TWO_CHANGE_DOWN_THREE,
        THREE_CHANGE_DOWN_THREE,
        THREE_CHANGE_TOP,
        TWO_CHANGE_UP_THREE,
        TWO_CHANGE,
        NULL
    };

    public GameObject btnOK;
    public GameObject btnShow;
    public UIButton btnShowFuc;
    public FRankUpChlgItem rankItemTemp;
    public GameObject headLine;
    public GameObject shareAward;
    /// <summary>
    /// Pool of four rows made in Awake: three on-screen slots plus one row sliding in. Rows are
    /// taken by their useTag through GetOneUnuseItem.
    /// </summary>
    private FRankUpChlgItem[] rankItems;
    /// <summary>
    /// Row y positions. Indices 0 to 2 are the top, middle and bottom slots, 126 apart; 3 is
    /// off-screen above, for rows entering from the top, and 4 is off-screen below. A first step
    /// starts with two rows at the midpoints, (80 + -46) / 2 = 17 and (-46 + -172) / 2 = -109.
    /// </summary>
    private float[] posi = { 80, -46, -172, 700, -560 };

    [HideInInspector]
    private int rankNum = -1;
    /// <summary>
    /// Friend ids in challenge order, with the player and recommended friends left out; index
    /// rankNum - 1 is the friend directly above rank rankNum.
    /// </summary>
    private List<ulong> rankList = new List<ulong>();
    /// <summary>
    /// Score recorded with the stored rank, against the current total; the panel only runs when the
    /// current one is higher.
    /// </summary>
    private int beforeChlgScore;
    private int curChlgScore;
    private ITEMGROUPACTION itemGroupAction = ITEMGROUPACTION.NULL;
    /// <summary>
    /// Row slots: item01 is the top row, item02 the middle row (or the lower of two), item03 the
    /// bottom row and roomInItem the row now entering. ActionGroupCallBack reassigns them after
    /// each step so the next step finds rows by slot.
    /// </summary>
    private FRankUpChlgItem item01;
    private FRankUpChlgItem item02;
    private FRankUpChlgItem item03;
    private FRankUpChlgItem roomInItem;

    public float exchangeTime = 0.4f;
    public float roomInTime = 0.2f;
    public float hitMoveTime = 0.2f;

    /// <summary>
    /// True while a step animates or before the first step starts. It blocks the OK and share
    /// buttons until ActionGroupCallBack clears it.
    /// </summary>
    private bool isOKBtnCD = false;
    /// <summary>
    /// Friend passed in the latest step, handed to the share panel by OnBtnShowClick.
    /// </summary>
    private ulong beyondFriendUid = 0;
    /// <summary>
    /// Steps set up since Show. Zero selects the layouts that create rows; later steps reuse the
    /// rows left on screen.
    /// </summary>
    private int upNum;

    /// <summary>
    /// Hides the panel first, so it starts hidden even when no HUD exists. Without a HUD it returns
    /// before registering, listening or wiring buttons. The template is cloned four times under its
    /// own parent, the five tween fields on each clone are disabled so none plays on activation,
    /// and the template is then hidden.
    /// </summary>
    void Awake()
    {
        Hide();
        if (FPlayerController.Instance.myHUD == null)
        {
            return;
        }
        FPlayerController.Instance.myHUD.rankUpChlg = this;

        AttachEvent();
        if (btnOK)
        {
            UIEventListener.Get(btnOK).onClick = OnBtnOKClick;
        }
        if (btnShow)
        {
            UIEventListener.Get(btnShow).onClick = OnBtnShowClick;
        }
        if (rankItemTemp != null)
        {
            rankItems = new FRankUpChlgItem[4];
            for (int i = 0; i < rankItems.Length; ++i)
            {
                GameObject _obj = UnityEngine.Object.Instantiate(rankItemTemp.gameObject);
                rankItems[i] = _obj.GetComponent<FRankUpChlgItem>();
                if (rankItems[i] != null)
                {
                    if (rankItems[i].twePosEnter)
                        rankItems[i].twePosEnter.enabled = false;
                    if (rankItems[i].twePosExchange)
                        rankItems[i].twePosExchange.enabled = false;
                    if (rankItems[i].twePosRoomIn)
                        rankItems[i].twePosRoomIn.enabled = false;
                    if (rankItems[i].twePosByHit)
                        rankItems[i].twePosByHit.enabled = false;
                    if (rankItems[i].tweSca)
                        rankItems[i].tweSca.enabled = false;
                }
                _obj.transform.parent = rankItemTemp.transform.parent;
                _obj.SetActive(false);
            }
            rankItemTemp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stops listening, and clears the HUD's reference only when a HUD is present.
    /// </summary>
    void OnDestroy()
    {
        DetachEvent();
        if (FPlayerController.Instance.myHUD == null)
        {
            return;
        }
        FPlayerController.Instance.myHUD.rankUpChlg = null;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_SHARED_SUCCESS);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_SHARED_SUCCESS);
    }

    /// <summary>
    /// On a share success while the share panel is in its CHLGUP state, disables the share button
    /// once FShareManager reports that all shares are done. Returns false for every key.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.EVENT_SHARED_SUCCESS:
                {
                    if (FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.CHLGUP)
                    {
                        if (FShareManager.Instance.IsShareAllDone())
                        {
                            DisableShareBtn();
                        }
                    }
                }
                break;
        }

        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void Show()
    {
        // Stops every pooled row's tweens and deactivates its visual, so rows from an earlier
        // showing don't linger.
        for (int i = 0; i < rankItems.Length; ++i)//隐藏
        {
            if (rankItems[i].twePosEnter)
                rankItems[i].twePosEnter.enabled = false;
            if (rankItems[i].twePosExchange)
                rankItems[i].twePosExchange.enabled = false;
            if (rankItems[i].twePosRoomIn)
                rankItems[i].twePosRoomIn.enabled = false;
            if (rankItems[i].twePosByHit)
                rankItems[i].twePosByHit.enabled = false;
            if (rankItems[i].tweSca)
                rankItems[i].tweSca.enabled = false;
            rankItems[i].item.SetActive(false);
        }

        //一些状态初始化
        rankNum = -1;
        rankList.Clear();
        upNum = 0;
        item01 = null;
        item02 = null;
        item03 = null;
        roomInItem = null;
        // Buttons stay blocked until the first step's animation ends.
        isOKBtnCD = true;
        itemGroupAction = ITEMGROUPACTION.NULL;
        if (btnShowFuc)
        {
            btnShowFuc.isEnabled = true;
        }

        // With no rank gain the method returns here and the panel is not activated.
        if (!CheckRankUp())
        {
            return;
        }

        if (FShareManager.Instance != null)
        {
            FShareManager.Instance.ResetState();
        }

        gameObject.SetActive(true);
        // The headline's scale tween calls ShowItemAction when it finishes, and that starts the
        // first step.
        ActionHeadLine();
        RefreshShareAward();
    }

    /// <summary>
    /// Shows the award marker when FShareManager reports an active state for the rank challenge
    /// identifier or for DEC_FUN_NULL, and hides it otherwise.
    /// </summary>
    private void RefreshShareAward()
    {
        if (shareAward)
        {
            if (FShareManager.Instance.CheckActiveState(FShareDataWrap.DEC_FUN_IDENTIFICATION.DEC_FUN_RANK_CHLG) || FShareManager.Instance.CheckActiveState(FShareDataWrap.DEC_FUN_IDENTIFICATION.DEC_FUN_NULL))
            {
                shareAward.SetActive(true);
            }
            else
            {
                shareAward.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Prepares the next step and returns whether there is one. On the first call after Show
    /// (rankNum -1) it loads the recorded rank and rebuilds rankList; later calls go straight to
    /// the decrement. A rank of 1 means the player is already on top, so there is no further step.
    /// </summary>
    private bool CheckRankUp()
    {
        if (rankNum == 1)
        {
            return false;
        }
        else if (rankNum == 0)
        {
            FDebug.LogError("FRankUpChlg get Old Chlg rank wrong!");
            return false;
        }
        else if (rankNum < 0)
        {
            // Rank recorded before the challenge; 1 or below leaves nobody to pass.
            rankNum = FShareManager.Instance.chlgBeforeRankNum;

            if (rankNum <= 1)
            {
                return false;
            }

            beforeChlgScore = FShareManager.Instance.chlgBeforeScore;//分享时记录的
            curChlgScore = FGlobalPlayerData.Instance.ChlgTotalScore;//目前真实的

            //玩家分数有没有变
            if (beforeChlgScore >= curChlgScore)
            {
                return false;
            }
            else
            {
                //SortFriendRankForChalg以后FriendChgleRankList可能改变，所以重新取一次
                FGameRoot.Instance.rankManager.SortFriendRankForChalg();
                List<ulong> ranktList = FGameRoot.Instance.rankManager.FriendChgleRankList;

                // Reads indices 0 to rankNum, or the whole list if it is shorter. For example,
                // rankNum 5 with 10 entries gives len 5, so six entries are read; with 3 entries
                // len is 2. An empty list gives -1 and the loop reads nothing.
                int len = (ranktList.Count > rankNum) ? rankNum : (ranktList.Count - 1);
                rankList.Clear();
                FDebug.Log(rankList.Count.ToString());
                for (int i = 0; i <= len; ++i)
                {

                    if (ranktList[i] != FGlobalPlayerData.Instance.PlayerGid && !FFriendSysManager.Instance.IsRecommendFriend(ranktList[i]))
                    {
                        ulong id = ranktList[i];
                        rankList.Add(id);
                        FDebug.Log(rankList.Count.ToString());
                    }
                }
                // A list shorter than the recorded rank puts the player just below its last friend.
                if (rankNum > rankList.Count + 1)
                {
                    rankNum = rankList.Count + 1;
                }
            }
        }
        // Targets the rank one above the one shown. For example, a recorded rank of 5 becomes 4,
        // and SetRankShowList compares against rankList[3], the friend directly above.
        rankNum--;
        if (!SetRankShowList())
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 处理一开始只有2个玩家在列表中，会出现两种情况
    /// </summary>
    private void ActionShowTwoChangeAndDown()
    {
        item01 = GetOneUnuseItem();
        if (item01 != null)
        {
            item01.item.SetActive(true);
            item01.SetData(1, 1, 1, FRankUpChlgItem.PLAYERROLE.OTHERS);
            item01.item.transform.localPosition = new Vector3(item01.item.transform.localPosition.x, (posi[0] + posi[1]) / 2, item01.item.transform.localPosition.z);
        }
        item02 = GetOneUnuseItem();
        if (item02 != null)
        {
            item02.item.SetActive(true);
            item02.SetData(2, 2, 2, FRankUpChlgItem.PLAYERROLE.ME);
            item02.item.transform.localPosition = new Vector3(item02.item.transform.localPosition.x, (posi[1] + posi[2]) / 2, item02.item.transform.localPosition.z);
        }
        roomInItem = GetOneUnuseItem();
        if (roomInItem != null)
        {
            roomInItem.item.SetActive(true);
            roomInItem.SetData(3, 3, 3, FRankUpChlgItem.PLAYERROLE.OTHERS);
            roomInItem.item.transform.localPosition = new Vector3(roomInItem.item.transform.localPosition.x, posi[3], roomInItem.item.transform.localPosition.z);
        }

        itemGroupAction = ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE;
        ShowItemAction();
    }
    /// <summary>
    /// Checks whether the player's score beats the friend at rankList[rankNum - 1]. If so, it
    /// records that friend, lays out rows for the chosen layout and counts the step. It returns
    /// false, setting nothing, when rankNum is 0 or less, the list is empty, or the friend's score
    /// is not lower.
    /// </summary>
    private bool SetRankShowList()
    {
        //列表为空返回
        if (rankNum <= 0)
        {
            return false;
        }

        if (rankList.Count <= 0)
        {
            return false;
        }

        // The friend's weekly challenge score; a tie does not count as passing.
        int score = FFriendSysManager.Instance.GetFriendById(rankList[rankNum - 1], false).stRoleBaseInfo.iChlgCurWkScore;

        if (curChlgScore <= score)
        {
            return false;
        }

        beyondFriendUid = rankList[rankNum - 1];

        //第一位且未操作过（第一位只会是3->2，2->1，没有3的存在）
        if (rankNum == 1)
        {
            if (upNum == 0)
            {
                if (rankList.Count == 1)
                {
                    itemGroupAction = ITEMGROUPACTION.TWO_CHANGE;
                    item01 = GetOneUnuseItem();
                    if (item01 != null)
                    {
                        item01.item.SetActive(true);
                        item01.SetData(rankList[rankNum - 1], rankNum, 0, FRankUpChlgItem.PLAYERROLE.OTHERS);
                        item01.item.transform.localPosition = new Vector3(item01.item.transform.localPosition.x, (posi[0] + posi[1]) / 2, item01.item.transform.localPosition.z);
                    }
                    item02 = GetOneUnuseItem();
                    if (item02 != null)
                    {
                        item02.item.SetActive(true);
                        item02.SetData(FGlobalPlayerData.Instance.PlayerGid, rankNum + 1, 0, FRankUpChlgItem.PLAYERROLE.ME);
                        item02.item.transform.localPosition = new Vector3(item02.item.transform.localPosition.x, (posi[1] + posi[2]) / 2, item02.item.transform.localPosition.z);
                    }
                }
                else
                {
                    itemGroupAction = ITEMGROUPACTION.TWO_CHANGE_UP_THREE;
                    item01 = GetOneUnuseItem();
                    if (item01 != null)
                    {
                        item01.item.SetActive(true);
                        item01.SetData(rankList[rankNum - 1], rankNum, 0, FRankUpChlgItem.PLAYERROLE.OTHERS);
                        item01.item.transform.localPosition = new Vector3(item01.item.transform.localPosition.x, (posi[0] + posi[1]) / 2, item01.item.transform.localPosition.z);
                    }
                    item02 = GetOneUnuseItem();
                    if (item02 != null)
                    {
                        item02.item.SetActive(true);
                        item02.SetData(FGlobalPlayerData.Instance.PlayerGid, rankNum + 1, 0, FRankUpChlgItem.PLAYERROLE.ME);
                        item02.item.transform.localPosition = new Vector3(item02.item.transform.localPosition.x, (posi[1] + posi[2]) / 2, item02.item.transform.localPosition.z);
                    }
                    roomInItem = GetOneUnuseItem();
                    if (roomInItem != null)
                    {
                        // The entry after the passed friend enters from below with rank rankNum +
                        // 2, which is 3.
                        roomInItem.SetData(rankList[rankNum], rankNum + 2, 0, FRankUpChlgItem.PLAYERROLE.OTHERS);
                        roomInItem.item.SetActive(true);
                        roomInItem.item.transform.localPosition = new Vector3(roomInItem.item.transform.localPosition.x, posi[4], roomInItem.item.transform.localPosition.z);
                    }
                }
            }
            else
            {
                // Rows from the previous step are still on screen, so only the top two swap.
                itemGroupAction = ITEMGROUPACTION.THREE_CHANGE_TOP;
            }
        }
        //普通且未操作过
        else if (upNum == 0)
        {
            itemGroupAction = ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE;
            item01 = GetOneUnuseItem();
            if (item01 != null)
            {
                item01.item.SetActive(true);
                // The friend is shown at the target rank and the player one below, e.g. 4 and 5;
                // the exchange and SetRankAdd later swap these numbers.
                item01.SetData(rankList[rankNum - 1], rankNum, 0, FRankUpChlgItem.PLAYERROLE.OTHERS);
                item01.item.transform.localPosition = new Vector3(item01.item.transform.localPosition.x, (posi[0] + posi[1]) / 2, item01.item.transform.localPosition.z);
            }
            item02 = GetOneUnuseItem();
            if (item02 != null)
            {
                item02.item.SetActive(true);
                item02.SetData(FGlobalPlayerData.Instance.PlayerGid, rankNum + 1, 0, FRankUpChlgItem.PLAYERROLE.ME);
                item02.item.transform.localPosition = new Vector3(item02.item.transform.localPosition.x, (posi[1] + posi[2]) / 2, item02.item.transform.localPosition.z);
            }
            roomInItem = GetOneUnuseItem();
            if (roomInItem != null)
            {
                roomInItem.item.SetActive(true);
                // The next friend up, at rank rankNum - 1, waits off-screen above to slide into
                // the top slot.
                roomInItem.SetData(rankList[rankNum - 2], rankNum - 1, 0, FRankUpChlgItem.PLAYERROLE.OTHERS);
                roomInItem.item.transform.localPosition = new Vector3(roomInItem.item.transform.localPosition.x, posi[3], roomInItem.item.transform.localPosition.z);
            }
        }
        //普通且操作过
        else
        {
            // Reuses the rows on screen; only the entering row is new.
            itemGroupAction = ITEMGROUPACTION.THREE_CHANGE_DOWN_THREE;
            roomInItem = GetOneUnuseItem();
            if (roomInItem != null)
            {
                roomInItem.item.SetActive(true);
                roomInItem.SetData(rankList[rankNum - 2], rankNum - 1, 0, FRankUpChlgItem.PLAYERROLE.OTHERS);
                roomInItem.item.transform.localPosition = new Vector3(roomInItem.item.transform.localPosition.x, posi[3], roomInItem.item.transform.localPosition.z);
            }
        }

        // Counted only on success, so a failed check leaves the layout choice unchanged.
        ++upNum;
        return true;
    }

    /// <summary>
    /// Restarts the headline's scale, position and alpha tweens from their start. The scale tween's
    /// finish message is what calls ShowItemAction, so without a TweenScale on headLine no step
    /// starts from Show.
    /// </summary>
    private void ActionHeadLine()
    {
        if (headLine)
        {
            TweenScale tweSca = headLine.GetComponent<TweenScale>();
            TweenPosition twePos = headLine.GetComponent<TweenPosition>();
            TweenAlpha tweAlpha = headLine.GetComponent<TweenAlpha>();

            if (tweSca != null)
            {
                tweSca.ResetToBeginning();
                tweSca.enabled = true;
                // The tween sends callWhenFinished by method name to eventReceiver, so renaming
                // ShowItemAction breaks the link without a compile error.
                tweSca.eventReceiver = gameObject;
                tweSca.callWhenFinished = "ShowItemAction";
            }
            if (twePos != null)
            {
                twePos.ResetToBeginning();
                twePos.enabled = true;
            }

            if (tweAlpha != null)
            {
                tweAlpha.ResetToBeginning();
                tweAlpha.enabled = true;
            }
        }
    }

    /// <summary>
    /// Starts the current step's animation when its layout has at least one slot set. Unless the
    /// layout is NULL, it ends by blocking the buttons even when nothing starts.
    /// </summary>
    private void ShowItemAction()
    {
        if (itemGroupAction == ITEMGROUPACTION.NULL)
        {
            return;
        }
        else if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE)
        {
            if (item01 != null || item02 != null || roomInItem != null)
            {
                ActionExchange();
            }
        }
        else if (itemGroupAction == ITEMGROUPACTION.THREE_CHANGE_DOWN_THREE)
        {
            if (item01 != null || item02 != null || item03 != null || roomInItem != null)
            {
                ActionExchange();
            }
        }
        else if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE_UP_THREE)
        {
            if (item01 != null || item02 != null || roomInItem != null)
            {
                ActionExchange();
            }
        }
        else if (itemGroupAction == ITEMGROUPACTION.THREE_CHANGE_TOP)
        {
            if (item01 != null || item02 != null || item03 != null || roomInItem != null)
            {
                ActionExchange();
            }
        }
        else if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE)
        {
            if (item01 != null || item02 != null)
            {
                ActionExchange();
            }
        }

        isOKBtnCD = true;
    }
    /// <summary>
    /// Runs when the last tween of a step ends. It renames the slot fields to match where the rows
    /// now sit, moves the rank numbers one step and unblocks the buttons for the next OK click.
    /// </summary>
    private void ActionGroupCallBack()
    {
        if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE)
        {
            // The old top row now sits at the bottom and the entered row at the top. The player in
            // item02 goes up one rank and the passed friend down one, e.g. 5 to 4 and 4 to 5.
            item03 = item01;
            item01 = roomInItem;
            roomInItem = null;
            item02.SetRankAdd(-1);
            item03.SetRankAdd(1);
        }
        else if (itemGroupAction == ITEMGROUPACTION.THREE_CHANGE_DOWN_THREE)
        {
            // The row pushed off the bottom returns to the pool before its slot is reused.
            item03.SetUnuse();
            item03 = item01;
            item01 = roomInItem;
            roomInItem = null;
            item02.SetRankAdd(-1);
            item03.SetRankAdd(1);
        }
        else if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE_UP_THREE)
        {
            // The row that entered from below becomes the bottom slot. After the swap, item01 is
            // the player at rank 1 and item02 the passed friend at rank 2.
            item03 = roomInItem;
            roomInItem = null;

            FRankUpChlgItem tempItem = item01;
            item01 = item02;
            item02 = tempItem;

            item01.SetRankAdd(-1);
            item02.SetRankAdd(1);
        }
        else if (itemGroupAction == ITEMGROUPACTION.THREE_CHANGE_TOP)
        {
            FRankUpChlgItem tempItem = item01;
            item01 = item02;
            item02 = tempItem;
            roomInItem = null;
            item01.SetRankAdd(-1);
            item02.SetRankAdd(1);
        }
        else if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE)
        {
            FRankUpChlgItem tempItem = item01;
            item01 = item02;
            item02 = tempItem;
            item03 = null;
            roomInItem = null;
            item01.SetRankAdd(-1);
            item02.SetRankAdd(1);
        }

        isOKBtnCD = false;
    }

    /// <summary>
    /// Swaps the top two rows. Layouts without an entering row go straight to ActionGroupCallBack;
    /// the others continue to ActionRoomIn.
    /// </summary>
    private void ActionExchange()
    {
        if (itemGroupAction == ITEMGROUPACTION.NULL)
        {
            return;
        }
        if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE || itemGroupAction == ITEMGROUPACTION.THREE_CHANGE_TOP)
        {
            ExchangeTwoItemPosi(item01, item02, exchangeTime, "ActionGroupCallBack");
        }
        else
        {
            ExchangeTwoItemPosi(item01, item02, exchangeTime, "ActionRoomIn");
        }
    }

    /// <summary>
    /// Slides the entering row in from off-screen. For the downward layouts it moves from above
    /// into the top slot; for TWO_CHANGE_UP_THREE it moves from below into the bottom slot. Any
    /// other layout returns here.
    /// </summary>
    private void ActionRoomIn()
    {
        float fy = 0.0f;
        float ty = 0.0f;
        if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE)
        {
            fy = posi[3];
            ty = posi[0];
        }
        else if (itemGroupAction == ITEMGROUPACTION.THREE_CHANGE_DOWN_THREE)
        {
            fy = posi[3];
            ty = posi[0];
        }
        else if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE_UP_THREE)
        {
            fy = posi[4];
            ty = posi[2];
        }
        else
        {
            return;
        }

        roomInItem.item.transform.localPosition = new Vector3(roomInItem.item.transform.localPosition.x, fy, roomInItem.item.transform.localPosition.z);
        OnTweenPos(roomInItem.twePosRoomIn, fy, ty, roomInTime, "ActionByHit");
    }

    /// <summary>
    /// Pushes the swapped rows to make room for the entered row; only one tween carries the
    /// ActionGroupCallBack call, so it runs once. For TWO_CHANGE_DOWN_THREE the friend starts at
    /// -109 and the player at 17 after the swap. Both drop (80 - -46) / 2 = 63, to -172 and -46,
    /// under the row at 80.
    /// </summary>
    private void ActionByHit()
    {
        if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE)
        {
            OnTweenPos(item01.twePosByHit, item01.item.transform.localPosition.y, item01.item.transform.localPosition.y - (posi[0] - posi[1]) / 2, hitMoveTime, "ActionGroupCallBack");
            OnTweenPos(item02.twePosByHit, item02.item.transform.localPosition.y, item02.item.transform.localPosition.y - (posi[0] - posi[1]) / 2, hitMoveTime);
        }
        else if (itemGroupAction == ITEMGROUPACTION.THREE_CHANGE_DOWN_THREE)
        {
            // With three rows each moves a full slot of 126. The bottom row leaves to posi[4], and
            // ActionGroupCallBack then releases it.
            OnTweenPos(item01.twePosByHit, item01.item.transform.localPosition.y, item01.item.transform.localPosition.y - (posi[0] - posi[1]), hitMoveTime);
            OnTweenPos(item02.twePosByHit, item02.item.transform.localPosition.y, item02.item.transform.localPosition.y - (posi[0] - posi[1]), hitMoveTime);
            OnTweenPos(item03.twePosRoomIn, item03.item.transform.localPosition.y, posi[4], hitMoveTime, "ActionGroupCallBack");
        }
        else if (itemGroupAction == ITEMGROUPACTION.TWO_CHANGE_UP_THREE)
        {
            // Rows move up by 63 instead, leaving the bottom slot to the row that came from below.
            OnTweenPos(item01.twePosByHit, item01.item.transform.localPosition.y, item01.item.transform.localPosition.y + (posi[0] - posi[1]) / 2, hitMoveTime, "ActionGroupCallBack");
            OnTweenPos(item02.twePosByHit, item02.item.transform.localPosition.y, item02.item.transform.localPosition.y + (posi[0] - posi[1]) / 2, hitMoveTime);
        }
    }

    /// <summary>
    /// Returns the first pooled row whose useTag is NULL, or null when all four are in use. SetData
    /// marks a row used and SetUnuse frees it.
    /// </summary>
    private FRankUpChlgItem GetOneUnuseItem()
    {
        for (int i = 0; i < rankItems.Length; ++i)
        {
            if (rankItems[i].useTag == FRankUpChlgItem.USETAG.NULL)
            {
                return rankItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 交换，目前在头上
    /// </summary>
    private void ExchangeTwoItemPosi(FRankUpChlgItem item01, FRankUpChlgItem item02, float time, string call = null)
    {
        if (FGlobalMiscData.IsPlaySound)
        {
            AudioSource audio = item01.gameObject.GetComponent<AudioSource>();
            if (audio != null)
            {
                audio.Stop();
                audio.Play();
            }
        }
        UnpauseParticleSystem[] partSys = item02.gameObject.GetComponentsInChildren<UnpauseParticleSystem>();
        if (partSys != null)
        {
            for (int i = 0; i < partSys.Length; ++i)
            {
                partSys[i].Replay();
            }
        }
        float fy = item01.item.transform.localPosition.y;
        float ty = item02.item.transform.localPosition.y;
        OnTweenPos(item01.twePosExchange, fy, ty, time, call);
        OnTweenPos(item02.twePosExchange, ty, fy, time);
    }

    /// <summary>
    /// Tween components are reused from step to step, so the receiver and callback are cleared
    /// first; otherwise an earlier step's callback would fire again. Only y of from and to changes,
    /// and x and z keep the tween's set values.
    /// </summary>
    private void OnTweenPos(TweenPosition twe, float fy, float ty, float time, string call = null)
    {
        twe.eventReceiver = null;
        twe.callWhenFinished = null;
        if (call != null)
        {
            twe.eventReceiver = gameObject;
            twe.callWhenFinished = call;
        }
        twe.from.y = fy;
        twe.to.y = ty;
        twe.duration = time;
        twe.ResetToBeginning();
        twe.enabled = true;
    }

    /// <summary>
    /// Does nothing while blocked. Otherwise it prepares the next step and plays it directly,
    /// without the headline. It hides the panel when no further friend is passed, including once
    /// the player has reached rank 1.
    /// </summary>
    private void OnBtnOKClick(GameObject btn)
    {
        if (isOKBtnCD)
        {
            return;
        }
        else
        {
            if (!CheckRankUp())
            {
                Hide();
            }
            else
            {
                ShowItemAction();
                isOKBtnCD = true;
                if (FShareManager.Instance != null)
                {
                    FShareManager.Instance.ResetState();
                }
                if (btnShowFuc)
                {
                    btnShowFuc.isEnabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Once the animation has ended, opens the HUD's share panel for the friend passed in the
    /// latest step.
    /// </summary>
    private void OnBtnShowClick(GameObject btn)
    {
        if (isOKBtnCD)
        {
            return;
        }
        if (FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.shareChlgUpFriend != null)
        {
            FPlayerController.Instance.myHUD.shareChlgUpFriend.Show(beyondFriendUid);
        }
    }

    /// <summary>
    /// Also re-enables the share button and resets FShareManager's state, so the next showing
    /// starts fresh.
    /// </summary>
    public void Hide()
    {
        btnShowFuc.isEnabled = true;
        gameObject.SetActive(false);
        if (FShareManager.Instance != null)
        {
            FShareManager.Instance.ResetState();
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Called once every share is done, so the button can't start another.
    /// </summary>
    private void DisableShareBtn()
    {
        if (btnShowFuc)
        {
            btnShowFuc.isEnabled = false;
        }
    }
}
