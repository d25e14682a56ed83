/*
 * Runs a two-step card pick on a shoot reward panel. Awake looks up the child cards, hides the fee
 * row and registers the panel with the player's HUD. curStatus enforces the order: free card, then
 * fee card, then pick. Picking one of four free cards reveals it, shows the fee row and the
 * get-award button, and locks the free row. Picking a fee card reveals it and locks its row,
 * either at once or when the server's random-draw reply comes back. Show runs OnLevelLoading,
 * which updates the global tutorial state and then exits the game with EnterMode.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FShootAward : MonoBehaviour
{
    //二级面板：拾取物品
    public GameObject btnGetAward;

    public GameObject TutorialUIArrowPrefab;
    /// <summary>
    /// When true and mTutorialUIArrow is set, a free pick moves the arrow onto btnGetAward.
    /// </summary>
    [HideInInspector]
    public bool IsTutorialUIArrow = false;
    private GameObject mTutorialUIArrow = null;

    private enum Status
    {
        SHOOT_FREE_AWARD_ITEM,
        SHOOT_FEE_AWARD_ITEM,
        PICK_AWARD,
    }

    /// <summary>
    /// Starts at SHOOT_FREE_AWARD_ITEM, because that is the enum's first member and so the default.
    /// Each click handler checks this value before acting and then advances it, so repeated or
    /// out-of-order clicks do nothing.
    /// </summary>
    private Status curStatus;

    private Transform feePanel;

    private TweenRotation feePanelRotate;//左右晃动的效果


    private FShootAwardItem freeAwardItem1;
    private FShootAwardItem freeAwardItem2;
    private FShootAwardItem freeAwardItem3;
    private FShootAwardItem freeAwardItem4;

    private FShootAwardItem feeAwardItem1;
    private FShootAwardItem feeAwardItem2;
    private FShootAwardItem feeAwardItem3;
    private FShootAwardItem feeAwardItem4;


    /// <summary>
    /// Set only when every required lookup in CheckUI succeeds. Until then, another CheckUI call
    /// repeats the lookups.
    /// </summary>
    private bool uiIsReady = false;

    #region freeAwards

    /// <summary>
    /// Becomes true once FreshSelectedFreeItem has used or rejected the cached game-end response,
    /// so later calls return early.
    /// </summary>
    private bool selectedFreeItemFreshed = false;

    #endregion

    #region selected item
    private FShootAwardItem selectedFreeItem;

    #endregion

    /// <summary>
    /// Allows OnBtnAwardClicked to clear tasks only once until Show resets it.
    /// </summary>
    private bool btnAwardIsClicked = false;

    void Awake()
    {
        CheckUI();

        // Must run after CheckUI, because feePanel is only assigned there. At start only the free
        // row is visible.
        HideFeeAwardItems();

        UIEventListener.Get(btnGetAward).onClick = OnBtnAwardClicked;

        IsTutorialUIArrow = false;
        mTutorialUIArrow = null;

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
            FPlayerController.Instance.myHUD.shootAward = this;

        this.gameObject.SetActive(false);
        this.btnGetAward.SetActive(false);
    }

    private void CheckUI()
    {
        if (uiIsReady)
        {
            return;
        }

        feePanel = transform.FindChild("ScaleLayer/FeeAward/Panel/Items");
        feePanelRotate = GetUI<TweenRotation>("ScaleLayer/FeeAward/Panel/Items");

        freeAwardItem1 = GetUI<FShootAwardItem>("ScaleLayer/FreeAward/Panel/Items/FreeItem1");
        freeAwardItem2 = GetUI<FShootAwardItem>("ScaleLayer/FreeAward/Panel/Items/FreeItem2");
        freeAwardItem3 = GetUI<FShootAwardItem>("ScaleLayer/FreeAward/Panel/Items/FreeItem3");
        freeAwardItem4 = GetUI<FShootAwardItem>("ScaleLayer/FreeAward/Panel/Items/FreeItem4");

        feeAwardItem1 = GetUI<FShootAwardItem>("ScaleLayer/FeeAward/Panel/Items/FeeItem1");
        feeAwardItem2 = GetUI<FShootAwardItem>("ScaleLayer/FeeAward/Panel/Items/FeeItem2");
        feeAwardItem3 = GetUI<FShootAwardItem>("ScaleLayer/FeeAward/Panel/Items/FeeItem3");
        feeAwardItem4 = GetUI<FShootAwardItem>("ScaleLayer/FeeAward/Panel/Items/FeeItem4");

        if (freeAwardItem1 == null
            || freeAwardItem2 == null
            || freeAwardItem3 == null
            || freeAwardItem4 == null

            || feeAwardItem2 == null
            || feeAwardItem3 == null
            || feeAwardItem4 == null

            || feePanelRotate == null
            || btnGetAward == null)
        {
            return;
        }

        uiIsReady = true;
    }

    /// <summary>
    /// Returns null when the path has no child or the child lacks the component, so every field
    /// filled from it can be null.
    /// </summary>
    private T GetUI<T>(string uiPath) where T : MonoBehaviour
    {
        Transform t = transform.FindChild(uiPath);
        if (t == null)
        {
            return null;
        }

        return t.GetComponent<T>();
    }

    /// <summary>
    /// Runs only with networking on, a free card selected and no earlier run. On a missing cache
    /// entry, a wrong type or an error code, it logs and marks itself done. A null rspData returns
    /// without setting the flag, so a later call tries again. The cache entry is removed only when
    /// iEno is zero.
    /// </summary>
    private void FreshSelectedFreeItem()
    {
        if (!LoginControl.NET_TOGGLE)
        {
            return;
        }

        if (selectedFreeItem == null)
        {
            return;
        }

        if (selectedFreeItemFreshed)
        {
            return;
        }

        FTempItem ti = FTempCache.GeItemtOf(FTempItemKey.GAME_END_RSP_DATA);
        if (ti == null)
        {
            FDebug.LogError("GAME_END_RSP_DATA is cleard or not set");
            selectedFreeItemFreshed = true;
            return;
        }

        FTempCacheGameEnd tcge = ti as FTempCacheGameEnd;
        if (tcge == null)
        {
            FDebug.LogError("GAME_END_RSP_DATA type error");
            selectedFreeItemFreshed = true;
            return;
        }

        if (tcge.rspData == null)
        {
            return;
        }

        if (tcge.rspData.iEno != 0)
        {
            FDebug.LogError("GAME_END_RSP_DATA rsp error: " + tcge.rspData.iEno.ToString());
            selectedFreeItemFreshed = true;
            return;
        }
        else
        {
            selectedFreeItemFreshed = true;
        }

        FTempCache.Remove(ti);
    }

    #region free awards item
    /// <summary>
    /// The selected card is recorded and the state advanced before anything visible changes.
    /// Disabling the free row's colliders then blocks a second free pick.
    /// </summary>
    private void OnFreeItemClicked(FShootAwardItem item)
    {
        if (curStatus != Status.SHOOT_FREE_AWARD_ITEM)
        {
            return;
        }
        selectedFreeItem = item;
        curStatus = Status.SHOOT_FEE_AWARD_ITEM;

        item.OnFreeClicked();

        ShowFeeAwardItems();
        btnGetAward.SetActive(true);

        DisableItemRow1();

        if (IsTutorialUIArrow && mTutorialUIArrow)
        {
            if (btnGetAward != null)
            {
                // The arrow is reparented under the button with a zeroed local position, rotation
                // and scale, so it sits exactly on the button.
                mTutorialUIArrow.transform.parent = btnGetAward.transform;
                mTutorialUIArrow.transform.localPosition = Vector3.zero;
                mTutorialUIArrow.transform.localRotation = Quaternion.identity;
                mTutorialUIArrow.transform.localScale = Vector3.one;
            }
            else
            {
                mTutorialUIArrow.gameObject.SetActive(false);
            }
        }
    }

    private void OnFeeItemClicked(FShootAwardItem item)
    {
        if (curStatus != Status.SHOOT_FEE_AWARD_ITEM)
        {
            return;
        }
        // The state advances before any network request, so further fee clicks are ignored while
        // the reply is pending.
        curStatus = Status.PICK_AWARD;

        if (LoginControl.NET_TOGGLE && FGlobalMiscData.TutorialDisabled)
        {
            // The cached FTempCacheGameRand holds both callbacks, so the card is revealed and the
            // fee row locked only when the server reply arrives.
            FTempCacheGameRand tcgr = new FTempCacheGameRand();
            tcgr.onRsp += item.OnFeeClicked;
            tcgr.onRsp += DisableItemRow2;
            FTempCache.Add(tcgr, -1f);

            CSGameEndRandReq req = new CSGameEndRandReq();
            req.iLevelId = (FGlobalMiscData.ProgressInfo.CurLevelID);

            // The handler is removed before being added, so this delegate is not registered twice
            // for the reply ID. The request goes out on the _REQ protocol ID and the reply comes
            // back on the base ID.
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CS_PROTOCOLID.CS_PROTOCOLID_GAME_END_RAND, tcgr.Rsp_S2C);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)CS_PROTOCOLID.CS_PROTOCOLID_GAME_END_RAND, tcgr.Rsp_S2C);
            FNetMsgManager.Instance.SendMsgToServer((ushort)CS_PROTOCOLID.CS_PROTOCOLID_GAME_END_RAND_REQ, req, null, false, false, false);
        }
        else
        {
            // With networking off, or while the tutorial is active, the card is revealed and the
            // row locked at once, with no request.
            item.OnFeeClicked();
            DisableItemRow2();
        }
    }

    /// <summary>
    /// Each public entry point passes its own fixed field to the shared handler. Card N maps to
    /// freeAwardItemN.
    /// </summary>
    public void OnFreeItem1_Clicked()
    {
        OnFreeItemClicked(freeAwardItem1);
    }

    public void OnFreeItem2_Clicked()
    {
        OnFreeItemClicked(freeAwardItem2);
    }

    public void OnFreeItem3_Clicked()
    {
        OnFreeItemClicked(freeAwardItem3);
    }

    public void OnFreeItem4_Clicked()
    {
        OnFreeItemClicked(freeAwardItem4);
    }
    #endregion


    #region fee awards item
    public void OnFeeItem1_Clicked()
    {
        OnFeeItemClicked(feeAwardItem1);
    }

    public void OnFeeItem2_Clicked()
    {
        OnFeeItemClicked(feeAwardItem2);
    }

    public void OnFeeItem3_Clicked()
    {
        OnFeeItemClicked(feeAwardItem3);
    }

    public void OnFeeItem4_Clicked()
    {
        OnFeeItemClicked(feeAwardItem4);
    }
    #endregion

    /// <summary>
    /// The guard flag makes ClearTasks run at most once per Show. A null FTaskManager still leaves
    /// the flag set.
    /// </summary>
    private void OnBtnAwardClicked(GameObject btn)
    {
        if (btnAwardIsClicked)
        {
            return;
        }
        btnAwardIsClicked = true;

        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
        {
            return;
        }
        tm.ClearTasks();
    }

    /// <summary>
    /// Checks three tutorial cases in order. During the UIGETDIAMOND_USAGE phase the panel is
    /// hidden. When the current level and the highest passed level both equal 1001004 or 1001005,
    /// and the matching wait phase is active, the tutorial is re-enabled and moved to its next
    /// phase. Every path then calls ExitGameInner with EnterMode.
    /// </summary>
    private void OnLevelLoading()
    {
        if (!FGlobalMiscData.TutorialDisabled
            && FGlobalMiscData.TutorialStatus == TutorialStatus.PROCESSING
            && FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETDIAMOND_USAGE
            )
        {
            this.gameObject.SetActive(false);
        }
        else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001004
            && FGlobalMiscData.ProgressInfo.MaxPassedLevelID == 1001004
            && FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WAITGETSNIPER
            )
        {
            FGlobalMiscData.TutorialDisabled = false;
            FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
            FGlobalMiscData.TutorialPhase = TutorialPhase.UIGETSNIPER_USAGE;
        }
        else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001005
            && FGlobalMiscData.ProgressInfo.MaxPassedLevelID == 1001005
            && FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_TASKSYSWAIT
            )
        {
            FGlobalMiscData.TutorialDisabled = false;
            FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_TASKSYS;
        }
        FDebug.Log("OnLevelLoading:" + FGlobalMiscData.TutorialStatus.ToString());
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }

    public void Show()
    {
        transform.localPosition = Vector3.zero;

        // Setting the flag around OnLevelLoading makes OnBtnAwardClicked ignore clicks while it
        // runs. The flag is cleared afterwards.
        btnAwardIsClicked = true;
        OnLevelLoading();
        btnAwardIsClicked = false;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turning off each card's collider stops the free row from receiving further clicks.
    /// </summary>
    private void DisableItemRow1()
    {
        freeAwardItem1.collider.enabled = false;
        freeAwardItem2.collider.enabled = false;
        freeAwardItem3.collider.enabled = false;
        freeAwardItem4.collider.enabled = false;
    }

    /// <summary>
    /// Also used as an onRsp callback, so on the network path the fee row stays clickable until the
    /// reply arrives.
    /// </summary>
    private void DisableItemRow2()
    {
        feeAwardItem1.collider.enabled = false;
        feeAwardItem2.collider.enabled = false;
        feeAwardItem3.collider.enabled = false;
        feeAwardItem4.collider.enabled = false;
    }

    private void HideFeeAwardItems()
    {
        if (feePanel == null)
        {
            return;
        }
        feePanel.gameObject.SetActive(false);
    }

    public void ShowFeeAwardItems()
    {
        if (feePanel == null || feePanelRotate == null)
        {
            return;
        }
        feePanel.gameObject.SetActive(true);
        // ResetToBeginning restarts the sway tween from its first frame each time the row is
        // shown.
        feePanelRotate.ResetToBeginning();
        feePanelRotate.enabled = true;
    }
}
