/*
 * Plays the animation in which the player's card climbs past friends on the weekly multiplayer PVE
 * ranking, one friend per OK press, and then calls ExitGameInner. Awake builds a pool of four row
 * cards from a template. Show uses the stored pre-match rank and score to decide whether any
 * friend was passed, lays out the first step and starts the headline tween, whose finish calls
 * ShowItemAction. Each step is a chain of NGUI position tweens that call the next stage by method
 * name: ActionExchange, then optionally ActionRoomIn and ActionByHit, and finally
 * ActionGroupCallBack, which rebinds item01, item02 and item03 and updates ranks. isOKBtnCD blocks
 * OK and share clicks from the start of a step until ActionGroupCallBack clears it, and OK exits
 * once CheckRankUp finds no further friend to pass.
 */
using UnityEngine;

public class FRankUpMultPVE : MonoBehaviour, IEventListener
{
    public enum ITEMGROUPACTION
    {
        TWO_CHANGE_DOWN_THREE,
        THREE_CHANGE_DOWN_THREE,
        THREE_CHANGE_TOP,
        TWO_CHANGE_UP_THREE,
        TWO_CHANGE,
        NULL
    }

    public GameObject btnOK;
    public GameObject btnShow;
    /// <summary>
    /// UIButton of the share button; it is disabled when the sharing-finished event reports all
    /// shares done on the PVE-up panel, and re-enabled at each new step.
    /// </summary>
    public UIButton btnShowFuc;
    /// <summary>
    /// Template card; Awake clones it four times under its parent and then hides it, so it never
    /// serves as a row itself.
    /// </summary>
    public FRankUpMultPVEItem rankItemTemp = null;
    public GameObject headLine;
    public GameObject shareAward; //分享奖励

    /// <summary>
    /// Pool of four clones. A card is taken when SetData marks it USING and is returned only by
    /// SetUnuse, so GetOneUnuseItem yields null once all four are held.
    /// </summary>
    private FRankUpMultPVEItem[] rankItems;

    /// <summary>
    /// 1-based rank of the friend being passed in the current step. -1 means not yet loaded.
    /// CheckRankUp loads the pre-match rank once and then decrements it on every call. Show does
    /// not reset it.
    /// </summary>
    private int rankNum = -1;
    /// <summary>
    /// Friend gids in sorted ranking order, with the player and recommended friends removed; index
    /// rankNum - 1 is the friend being passed.
    /// </summary>
    private System.Collections.Generic.List<ulong> rankList = new System.Collections.Generic.List<ulong>();
    /// <summary>
    /// Pre-match and current weekly scores; curChlgScore is compared with each friend's score to
    /// decide whether a step happens at all.
    /// </summary>
    private int beforeChlgScore;
    private int curChlgScore;
    /// <summary>
    /// Durations in seconds of the swap, the incoming card's slide and the push of the other cards;
    /// each chain stage waits for its tween, so these set the pace of a step.
    /// </summary>
    public float exchangeTime = 0.4f;
    public float roomInTime = 0.2f;
    public float hitMoveTime = 0.2f;

    /// <summary>
    /// At the start of a step, item01 holds the card above the player, item02 the player's card,
    /// item03 the card below them, and roomInItem the card sliding in. ActionGroupCallBack rebinds
    /// them afterwards.
    /// </summary>
    private FRankUpMultPVEItem item01, item02, item03, roomInItem;
    /// <summary>
    /// Which of the five layouts the current step uses; chosen in SetRankShowList and read by every
    /// chain stage.
    /// </summary>
    private ITEMGROUPACTION itemGroupAction = ITEMGROUPACTION.NULL;
    /// <summary>
    /// Y positions: three row slots at 80, -46 and -172 (126 apart), an entry point above at 700
    /// and one below at -560. Two-card layouts sit at the midpoints, for example (80 + -46) / 2 =
    /// 17 and (-46 + -172) / 2 = -109.
    /// </summary>
    private float[] posi = { 80f, -46f, -172f, 700f, -560f };
    /// <summary>
    /// True while a step is animating; OK and share clicks are ignored until ActionGroupCallBack
    /// sets it false.
    /// </summary>
    private bool isOKBtnCD = false;
    /// <summary>
    /// Friend passed in the latest step, handed to the share panel.
    /// </summary>
    private ulong beyondFriendUid = 0;

    /// <summary>
    /// Steps laid out since Show. At 0 the cards must still be created; later steps reuse the cards
    /// left by the previous one.
    /// </summary>
    private int upNum = 0;
    /// <summary>
    /// Chooses PlayAgain or EnterMode when SkipAllRankUp exits.
    /// </summary>
    private bool _ExitGamePlayAgain;

    private void Awake()
    {
        // Hidden from the start; Show activates it only when there is a rank-up to play.
        Hide();
        // Without a HUD the component registers nothing, wires no buttons and builds no pool.
        if (null == FPlayerController.Instance.myHUD)
        {
            return;
        }
        FPlayerController.Instance.myHUD.rankUpMultUp = this;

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
            // Four cards cover the three row slots plus one card sliding in before the bottom one
            // is released.
            rankItems = new FRankUpMultPVEItem[4];
            for (int i = 0; i < rankItems.Length; i++)
            {
                GameObject itemObj = GameObject.Instantiate(rankItemTemp.gameObject);
                rankItems[i] = itemObj.GetComponent<FRankUpMultPVEItem>();
                if (rankItems[i] != null)
                {
                    // Tweens are disabled so none plays on its own; OnTweenPos enables each one
                    // when its stage runs.
                    if (rankItems[i].twePosEnter)
                    {
                        rankItems[i].twePosEnter.enabled = false;
                    }
                    if (rankItems[i].twePosExchange)
                    {
                        rankItems[i].twePosExchange.enabled = false;
                    }
                    if (rankItems[i].twePosRoomIn)
                    {
                        rankItems[i].twePosRoomIn.enabled = false;
                    }
                    if (rankItems[i].twePosByHit)
                    {
                        rankItems[i].twePosByHit.enabled = false;
                    }
                    if (rankItems[i].tweSca)
                    {
                        rankItems[i].tweSca.enabled = false;
                    }
                }
                // Clones are placed under the template's parent, so they sit in the same
                // container.
                itemObj.transform.parent = rankItemTemp.transform.parent;
                itemObj.SetActive(false);
            }
            rankItemTemp.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        DetachEvent();

        if (null == FPlayerController.Instance.myHUD)
        {
            return;
        }
        // Clears the HUD's reference so it no longer points at this destroyed component.
        FPlayerController.Instance.myHUD.rankUpMultUp = null;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.SHARING_FINSHALL_EVENT);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SHARING_FINSHALL_EVENT);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.SHARING_FINSHALL_EVENT:
                // Reacts only when the PVE-up share panel is current and every share is done; the
                // method returns false in every case.
                if ((FShareManager.SHAREPANELSTATE.PVEUP == FShareManager.currentPanel) && FShareManager.Instance.IsShareAllDone())
                {
                    DisableShareBtn();
                }
                return false;
        }

        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public bool Show(bool isPlayAgain)
    {
        // Stored for SkipAllRankUp, which picks the exit type from it.
        _ExitGamePlayAgain = isPlayAgain;
        // Stops any tweens left from an earlier showing and hides every card's visible part.
        for (int i = 0; i < rankItems.Length; i++)
        {
            if (rankItems[i].twePosEnter)
            {
                rankItems[i].twePosEnter.enabled = false;
            }
            if (rankItems[i].twePosExchange)
            {
                rankItems[i].twePosExchange.enabled = false;
            }
            if (rankItems[i].twePosRoomIn)
            {
                rankItems[i].twePosRoomIn.enabled = false;
            }
            if (rankItems[i].twePosByHit)
            {
                rankItems[i].twePosByHit.enabled = false;
            }
            if (rankItems[i].tweSca)
            {
                rankItems[i].tweSca.enabled = false;
            }
            rankItems[i].item.SetActive(false);
        }
        // Step state is reset, but rankNum and rankList are kept, so CheckRankUp continues from
        // where it stood.
        upNum = 0;
        item01 = null;
        item02 = null;
        item03 = null;
        roomInItem = null;

        // OK stays blocked until the first step's chain finishes.
        isOKBtnCD = true;
        itemGroupAction = ITEMGROUPACTION.NULL;
        
        if(btnShowFuc)
        {
            btnShowFuc.isEnabled = true;
        }

        // If no friend was passed, the panel stays hidden and the caller gets false.
        if (false == CheckRankUp())
        {
            return false;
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

        return true;
    }

    private void RefreshShareAward()
    {
        if (shareAward)
        {
            // Shown when either share subtype is active, hidden otherwise.
            if (FShareManager.Instance.CheckActiveState(ShareData.ShareSubType.SHARE_ANSWER_MP) || FShareManager.Instance.CheckActiveState(ShareData.ShareSubType.SHARE_ANSWER_NONE))
                shareAward.SetActive(true);
            else
                shareAward.SetActive(false);
        }       
    }
    //检测排名变动
    private bool CheckRankUp()
    {
        // rankNum 1 means the top friend was already passed, so there is no further step; 0 is
        // logged as an error.
        if (1== rankNum)
        {
            return false;
        }
        else if (0== rankNum)
        {
            FFileLogger.LogError("FRankUpMultPVE get Old MultPVE rank wrong!");
            return false;
        }
        else if (rankNum < 0)
        {
            // First call only: load the pre-match rank. A rank of 1 or below has nobody to pass.
            rankNum = FShareManager.Instance.multPVEBeforeRankNum;
            if(rankNum <= 1)
            {
                return false;
            }
            beforeChlgScore = FShareManager.Instance.multPVEBeforeScore;
            curChlgScore = FGlobalPlayerData.Instance.MultPVEWeeklyScore;
            // No score gain means no friend can have been passed.
            if (beforeChlgScore >= curChlgScore)
            {
                return false;
            }
            FGameRoot.Instance.rankManager.SortFriendRankForMultPVE();
            System.Collections.Generic.List<ulong> friendList = FGameRoot.Instance.rankManager.FriendMultPVERankList;
            // The loop scans maxNum + 1 entries. For example, with a pre-match rank of 4 and 6
            // entries, maxNum is 4 and indices 0 to 4 are scanned; with exactly 4 entries, maxNum
            // is 3.
            int maxNum = friendList.Count > rankNum ? rankNum : rankNum - 1;
            rankList.Clear();
           FFileLogger.Log(rankList.Count.ToString());
            for (int i = 0; i <= maxNum; i++)
            {
                // The player and recommended friends are skipped, so rankList holds only friends,
                // in ranking order.
                if (friendList[i] != FGlobalPlayerData.Instance.PlayerGid && !FFriendSysManager.Instance.IsRecommendFriend(friendList[i]))
                {
                    ulong uid = friendList[i];
                    rankList.Add(uid);
                    FFileLogger.Log(rankList.Count.ToString());
                }
            }
        }

        // Steps down to the next friend above. With a pre-match rank of 4, the first step targets
        // rankList[2] at rank 3, and the next targets rankList[1] at rank 2.
        rankNum--;

        if (!SetRankShowList())
        {
            return false;
        }

        return true;
    }

    private void ActionShowTwoChangeAndDown()
    {
        item01 = GetOneUnuseItem();
        if (null != item01)
        {
            item01.item.SetActive(true);
            item01.SetData(1, 1, 1, FRankUpMultPVEItem.PLAYERROLE.OTHERS);
            item01.item.transform.localPosition = new Vector3(item01.item.transform.localPosition.x, (posi[0] + posi[1]) / 2, item01.item.transform.localPosition.z);
        }
        item02 = GetOneUnuseItem();
        if (null != item02)
        {
            item02.item.SetActive(true);
            item02.SetData(2, 2, 2, FRankUpMultPVEItem.PLAYERROLE.ME);
            item02.item.transform.localPosition = new Vector3(item02.item.transform.localPosition.x, (posi[1] + posi[2]) / 2, item02.item.transform.localPosition.z);
        }
        roomInItem = GetOneUnuseItem();
        if (null != roomInItem)
        {
            roomInItem.item.SetActive(true);
            roomInItem.SetData(3, 3, 3, FRankUpMultPVEItem.PLAYERROLE.OTHERS);
            roomInItem.item.transform.localPosition = new Vector3(roomInItem.item.transform.localPosition.x, posi[3], roomInItem.item.transform.localPosition.z);
        }

        itemGroupAction = ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE;

        ShowItemAction();
    }

    //设置显示item
    private bool SetRankShowList()
    {
        // Fails when no rank or no friend is left. It then fails unless the current score is
        // strictly above the target friend's weekly score.
        if (rankNum <= 0)
        {
            return false;
        }
        if (rankList.Count <= 0)
        {
            return false;
        }
        int friendScore = FFriendSysManager.Instance.GetFriendById(rankList[rankNum - 1], false).stRoleBaseInfo.iMultPveCurWkScore;
        if (curChlgScore <= friendScore)
        {
            return false;
        }
        // Saved for the share button.
        beyondFriendUid = rankList[rankNum - 1];

        // Passing the top friend. With only one friend, the two cards just swap (TWO_CHANGE).
        // Otherwise the friend at rank 3 slides in from below (TWO_CHANGE_UP_THREE). On later
        // steps the cards already sit in rows, so THREE_CHANGE_TOP only swaps the top two.
        if (1 == rankNum)
        {
            if (0 == upNum)
            {
                if (1 == rankList.Count)
                {
                    itemGroupAction = ITEMGROUPACTION.TWO_CHANGE;
                    item01 = GetOneUnuseItem();
                    if (null != item01)
                    {
                        item01.item.SetActive(true);
                        item01.SetData(rankList[rankNum - 1], rankNum, 0);
                        item01.item.transform.localPosition = new Vector3(item01.item.transform.localPosition.x, (posi[0] + posi[1]) / 2, item01.item.transform.localPosition.z);
                    }

                    item02 = GetOneUnuseItem();
                    if (null != item02)
                    {
                        item02.item.SetActive(true);
                        item02.SetData(FGlobalPlayerData.Instance.PlayerGid, rankNum + 1, 0, FRankUpMultPVEItem.PLAYERROLE.ME);
                        item02.item.transform.localPosition = new Vector3(item02.item.transform.localPosition.x, (posi[1] + posi[2]) / 2, item02.item.transform.localPosition.z);
                    }
                }
                else
                {
                    itemGroupAction = ITEMGROUPACTION.TWO_CHANGE_UP_THREE;
                    item01 = GetOneUnuseItem();
                    if (null != item01)
                    {
                        item01.item.SetActive(true);
                        item01.SetData(rankList[rankNum - 1], rankNum, 0);
                        item01.item.transform.localPosition = new Vector3(item01.item.transform.localPosition.x, (posi[0] + posi[1]) / 2, item01.item.transform.localPosition.z);
                    }

                    item02 = GetOneUnuseItem();
                    if (null != item02)
                    {
                        item02.item.SetActive(true);
                        item02.SetData(FGlobalPlayerData.Instance.PlayerGid, rankNum + 1, 0,FRankUpMultPVEItem.PLAYERROLE.ME);
                        item02.item.transform.localPosition = new Vector3(item02.item.transform.localPosition.x, (posi[1] + posi[2]) / 2, item02.item.transform.localPosition.z);
                    }

                    roomInItem = GetOneUnuseItem();
                    if (null != roomInItem)
                    {
                        // rankList[rankNum] is the friend one place below the one being passed; it
                        // is shown at rank rankNum + 2 and enters from posi[4].
                        roomInItem.SetData(rankList[rankNum], rankNum + 2, 0);
                        roomInItem.item.SetActive(true);
                        roomInItem.item.transform.localPosition = new Vector3(roomInItem.item.transform.localPosition.x, posi[4], roomInItem.item.transform.localPosition.z);
                    }
                }
            }
            else
            {
                itemGroupAction = ITEMGROUPACTION.THREE_CHANGE_TOP;
            }
        }
        else if (0 == upNum)
        {
            // First step below the top: friend and player start at the two-card midpoints, and the
            // friend above, at rank rankNum - 1, waits at posi[3] to slide in.
            itemGroupAction = ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE;
            item01 = GetOneUnuseItem();
            if (null != item01)
            {
                item01.item.SetActive(true);
                item01.SetData(rankList[rankNum - 1], rankNum, 0);
                item01.item.transform.localPosition = new Vector3(item01.item.transform.localPosition.x, (posi[0] + posi[1]) / 2, item01.item.transform.localPosition.z);
            }

            item02 = GetOneUnuseItem();
            if (null != item02)
            {
                item02.item.SetActive(true);
                item02.SetData(FGlobalPlayerData.Instance.PlayerGid, rankNum + 1, 0, FRankUpMultPVEItem.PLAYERROLE.ME);
                item02.item.transform.localPosition = new Vector3(item02.item.transform.localPosition.x, (posi[1] + posi[2]) / 2, item02.item.transform.localPosition.z);
            }

            roomInItem = GetOneUnuseItem();
            if (null != roomInItem)
            {
                roomInItem.item.SetActive(true);
                roomInItem.SetData(rankList[rankNum - 2], rankNum - 1, 0);
                roomInItem.item.transform.localPosition = new Vector3(roomInItem.item.transform.localPosition.x, posi[3], roomInItem.item.transform.localPosition.z);
            }
        }
        else
        {
            // Later steps reuse the three rows from the previous step; only the next friend above
            // is created to slide in.
            itemGroupAction = ITEMGROUPACTION.THREE_CHANGE_DOWN_THREE;
            roomInItem = GetOneUnuseItem();
            if (null != roomInItem)
            {
                roomInItem.item.SetActive(true);
                roomInItem.SetData(rankList[rankNum - 2], rankNum - 1, 0);
                roomInItem.item.transform.localPosition = new Vector3(roomInItem.item.transform.localPosition.x, posi[3], roomInItem.item.transform.localPosition.z);
            }
        }

        // Counts steps so the next call reuses the existing cards.
        upNum++;

        return true;
    }

    private void ActionHeadLine()
    {
        if (headLine)
        {
            TweenScale tweScale = headLine.GetComponent<TweenScale>();
            TweenPosition twePos = headLine.GetComponent<TweenPosition>();
            TweenAlpha tweAlpha = headLine.GetComponent<TweenAlpha>();

            if (tweScale != null)
            {
                tweScale.ResetToBeginning();
                tweScale.enabled = true;

                // The scale tween drives the chain: when it finishes, ShowItemAction is invoked by
                // name on this object. The position and alpha tweens only play alongside.
                tweScale.eventReceiver = gameObject;
                tweScale.callWhenFinished = "ShowItemAction";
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

    private void ShowItemAction()
    {
        // NULL means no step is laid out.
        if (ITEMGROUPACTION.NULL == itemGroupAction)
        {
            return;
        }
        if (ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE == itemGroupAction)
        {
            if (null != item01 || null != item02 || null != roomInItem)
            {
                ActionExchange();
            }
        }
        else if (ITEMGROUPACTION.THREE_CHANGE_DOWN_THREE == itemGroupAction)
        {
            if (null != item01 || null != item02 || null != item03 || null != roomInItem)
            {
                ActionExchange();
            }
        }
        else if (ITEMGROUPACTION.TWO_CHANGE_UP_THREE == itemGroupAction)
        {
            if (null != item01 || null != item02 || null != roomInItem)
            {
                ActionExchange();
            }
        }
        else if (ITEMGROUPACTION.THREE_CHANGE_TOP == itemGroupAction)
        {
            if (null != item01 || null != item02 || null != item03 || null != roomInItem)
            {
                ActionExchange();
            }
        }
        else if (ITEMGROUPACTION.TWO_CHANGE == itemGroupAction)
        {
            if (null != item01 || null != item02)
            {
                ActionExchange();
            }
        }
        // Keeps OK blocked until ActionGroupCallBack unlocks it.
        isOKBtnCD = true;
    }

    private void ActionGroupCallBack()
    {
        // Runs when a step's last tween finishes. It rebinds the card references to their new rows
        // and applies the rank changes: the player's card goes down one number, and the passed
        // friend goes up one.
        if (ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE == itemGroupAction)
        {
            // After the swap, room-in and push, the passed friend sits in the bottom row and the
            // new card in the top row, so they become item03 and item01.
            item03 = item01;
            item01 = roomInItem;

            roomInItem = null;

            item02.SetRankAdd(-1);
            item03.SetRankAdd(1);
        }
        else if (ITEMGROUPACTION.THREE_CHANGE_DOWN_THREE == itemGroupAction)
        {
            // The old bottom card was pushed to posi[4]; returning it to the pool frees a card for
            // the next step's room-in.
            item03.SetUnuse();
            item03 = item01;
            item01 = roomInItem;

            roomInItem = null;

            item02.SetRankAdd(-1);
            item03.SetRankAdd(1);
        }
        else if (ITEMGROUPACTION.TWO_CHANGE_UP_THREE == itemGroupAction)
        {
            // Here the player ends in the top row, so item01 and item02 trade places, and the card
            // that came up from below becomes item03.
            item03 = roomInItem;

            roomInItem = null;

            FRankUpMultPVEItem temp = item01;
            item01 = item02;
            item02 = temp;

            item01.SetRankAdd(-1);
            item02.SetRankAdd(1);
        }
        else if (ITEMGROUPACTION.THREE_CHANGE_TOP == itemGroupAction)
        {
            FRankUpMultPVEItem temp = item01;
            item01 = item02;
            item02 = temp;

            roomInItem = null;

            item01.SetRankAdd(-1);
            item02.SetRankAdd(1);
        }
        else if (ITEMGROUPACTION.TWO_CHANGE == itemGroupAction)
        {
            FRankUpMultPVEItem temp = item01;
            item01 = item02;
            item02 = temp;

            item03 = null;
            roomInItem = null;

            item01.SetRankAdd(-1);
            item02.SetRankAdd(1);
        }
        // Unlocks OK and share for the next step.
        isOKBtnCD = false;
    }

    private void ActionExchange()
    {
        if (ITEMGROUPACTION.NULL == itemGroupAction)
        {
            return;
        }

        // Layouts without an incoming card go straight to ActionGroupCallBack after the swap; the
        // others continue with ActionRoomIn.
        if (ITEMGROUPACTION.TWO_CHANGE == itemGroupAction || ITEMGROUPACTION.THREE_CHANGE_TOP == itemGroupAction)
        {
            ExchangeTwoItemPosi(item01, item02, exchangeTime, "ActionGroupCallBack");
        }
        else
        {
            ExchangeTwoItemPosi(item01, item02, exchangeTime, "ActionRoomIn");
        }
    }

    private void ActionRoomIn()
    {
        float fy = 0;
        float ty = 0;
        // The down layouts bring the new card from 700 to the top slot at 80; the up layout brings
        // it from -560 to the bottom slot at -172.
        if (ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE == itemGroupAction)
        {
            fy = posi[3];
            ty = posi[0];
        }
        else if (ITEMGROUPACTION.THREE_CHANGE_DOWN_THREE == itemGroupAction)
        {
            fy = posi[3];
            ty = posi[0];
        }
        else if (ITEMGROUPACTION.TWO_CHANGE_UP_THREE == itemGroupAction)
        {
            fy = posi[4];
            ty = posi[2];
        }
        else
        {
            return;
        }

        // The card is placed at the start point before tweening, so it does not slide from
        // wherever it was left.
        roomInItem.item.transform.localPosition = new Vector3(roomInItem.item.transform.localPosition.x, fy, roomInItem.item.transform.localPosition.z);
        OnTweenPos(roomInItem.twePosRoomIn, fy, ty, roomInTime, "ActionByHit");
    }

    private void ActionByHit()
    {
        // Pushes the swapped pair out of the incoming card's way. For TWO_CHANGE_DOWN_THREE, after
        // the swap the friend is at -109 and the player at 17. Both drop by (80 - -46) / 2 = 63,
        // to -172 and -46, below the new card at 80.
        if (ITEMGROUPACTION.TWO_CHANGE_DOWN_THREE == itemGroupAction)
        {
            OnTweenPos(item01.twePosByHit, item01.item.transform.localPosition.y, item01.item.transform.localPosition.y - (posi[0] - posi[1]) / 2, hitMoveTime, "ActionGroupCallBack");
            OnTweenPos(item02.twePosByHit, item02.item.transform.localPosition.y, item02.item.transform.localPosition.y - (posi[0] - posi[1]) / 2, hitMoveTime);
        }
        else if (ITEMGROUPACTION.THREE_CHANGE_DOWN_THREE == itemGroupAction)
        {
            // With three rows already filled, the pair drops a whole row (126), and the bottom
            // card item03 moves to posi[4]; that card's tween fires the group callback.
            OnTweenPos(item01.twePosByHit, item01.item.transform.localPosition.y, item01.item.transform.localPosition.y - (posi[0] - posi[1]), hitMoveTime);
            OnTweenPos(item02.twePosByHit, item02.item.transform.localPosition.y, item02.item.transform.localPosition.y - (posi[0] - posi[1]), hitMoveTime);

            OnTweenPos(item03.twePosRoomIn, item03.item.transform.localPosition.y, posi[4], hitMoveTime, "ActionGroupCallBack");
        }
        else if (ITEMGROUPACTION.TWO_CHANGE_UP_THREE == itemGroupAction)
        {
            // In the up layout the pair rises by 63: the player from 17 to 80 and the friend from
            // -109 to -46, above the card that came in at -172.
            OnTweenPos(item01.twePosByHit, item01.item.transform.localPosition.y, item01.item.transform.localPosition.y + (posi[0] - posi[1]) / 2, hitMoveTime, "ActionGroupCallBack");
            OnTweenPos(item02.twePosByHit, item02.item.transform.localPosition.y, item02.item.transform.localPosition.y + (posi[0] - posi[1]) / 2, hitMoveTime);
        }
    }

    private FRankUpMultPVEItem GetOneUnuseItem()
    {
        // Returns the first pool card whose useTag is NULL, or null when all four are in use;
        // callers check for null before using the card.
        for (int i = 0; i < rankItems.Length; i++)
        {
            if (FRankUpMultPVEItem.USETAG.NULL == rankItems[i].useTag)
            {
                return rankItems[i];
            }
        }
        return null;
    }

    private void ExchangeTwoItemPosi(FRankUpMultPVEItem item01, FRankUpMultPVEItem item02, float time, string call = null)
    {
        // Sound plays from the first card only and is restarted if already playing.
        if (FGlobalMiscData.IsPlaySound)
        {
            AudioSource audioSource = item01.gameObject.GetComponent<AudioSource>();
            if (audioSource != null)
            {
                audioSource.Stop();
                audioSource.Play();
            }
        }

        // Particle effects on the second card are replayed.
        UnpauseParticleSystem[] ups = item02.gameObject.GetComponentsInChildren<UnpauseParticleSystem>();
        if (ups != null)
        {
            for (int i = 0; i < ups.Length; i++)
            {
                ups[i].Replay();
            }
        }
        
        // Each card tweens to the other's current y. Only the first card's tween carries the
        // callback, and both use the same duration.
        float fItem01 = item01.item.transform.localPosition.y;
        float fItem02 = item02.item.transform.localPosition.y;

        OnTweenPos(item01.twePosExchange, fItem01, fItem02, time, call);

        OnTweenPos(item02.twePosExchange, fItem02, fItem01, time);
    }

    private void OnTweenPos(TweenPosition twe, float fy, float ty, float time, string call = null)
    {
        // The previous receiver and callback are cleared first, so a reused tween given no
        // callback does not trigger a stale stage.
        twe.eventReceiver = null;
        twe.callWhenFinished = null;
        // The stage method is named by string and invoked on this object, so renaming a stage
        // method breaks the chain.
        if (call != null)
        {
            twe.eventReceiver = this.gameObject;
            twe.callWhenFinished = call;
        }

        // Only y is set; x and z keep whatever the tween's from and to already hold.
        twe.from.y = fy;
        twe.to.y = ty;
        twe.duration = time;
        // Restarting from the beginning lets the same tween play again on every step.
        twe.ResetToBeginning();
        twe.enabled = true;
    }

    private void OnBtnOKClick(GameObject btn)
    {
        if (!isOKBtnCD)
        {
            // CheckRankUp moves to the next friend and lays out the step; when nobody is left to
            // pass, OK exits through SkipAllRankUp.
            if (!CheckRankUp())
            {
                SkipAllRankUp();
            }
            else
            {
                ShowItemAction();

                isOKBtnCD = true;

                if (null != FShareManager.Instance)
                {
                    // Share state and the share button are reset for the newly passed friend.
                    FShareManager.Instance.ResetState();
                }

                if(btnShowFuc)
                {
                    btnShowFuc.isEnabled = true;
                }
            }
        }
    }

    private void OnBtnShowClick(GameObject btn)
    {
        if (!isOKBtnCD)
        {
            // Opens the HUD's share panel for the friend passed in the latest step; clicks are
            // ignored while a step is animating.
            if (null != FPlayerController.Instance.myHUD && null != FPlayerController.Instance.myHUD.sharePVEUpFriend)
            {
                FPlayerController.Instance.myHUD.sharePVEUpFriend.Show(beyondFriendUid);
            }
        }
    }

    /// <summary>
    /// Hides the panel and resets share state; Awake calls it before anything else.
    /// </summary>
    private void Hide()
    {
        btnShowFuc.isEnabled = true;
        gameObject.SetActive(false);

        if (null != FShareManager.Instance)
        {
            FShareManager.Instance.ResetState();
        }
    }

    private void DisableShareBtn()
    {
        if (btnShowFuc)
        {
            btnShowFuc.isEnabled = false;
        }
    }

    /// <summary>
    /// Leaves through ExitGameInner, using PlayAgain when Show got isPlayAgain and EnterMode
    /// otherwise.
    /// </summary>
    public void SkipAllRankUp()
    {
        if (null != FShareManager.Instance)
        {
            FShareManager.Instance.ResetState();
        }
        if (_ExitGamePlayAgain)
        {
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.PlayAgain);

        }
        else
        {
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
        }
    }
}
