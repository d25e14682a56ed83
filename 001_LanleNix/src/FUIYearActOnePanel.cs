/*
 * Drives a UI panel where the player picks one cake button to make a wish, and shows the
 * activity's title, text, dates and which cake was awarded. Awake wires the buttons and subscribes
 * to YearFestivalDesc and YearFestivalWish. OnEnable asks FYearFestivalMgr for the first
 * description set, and the two events refresh the labels and the cake state when they fire. Show
 * sets up first-visit hints from counters kept in FGlobalMiscData, then reads the current award
 * from the activity state. A wish click plays effects and uses Invoke timers to send the request
 * after a delay and to reset the effects later; OnDisable cancels those timers.
 */
using UnityEngine;
using protocol;
using System;

public class FUIYearActOnePanel : MonoBehaviour, IEventListener
{
    public UILabel titleLabel;
    public UILabel contentLabel;
    public UILabel descLabel;
    public UILabel remarkLabel;
    public UILabel timeLabel;

    public GameObject[] btnWish;
    public UISprite[] btnWishSprite;
    public GameObject[] cakeLiang;
    public GameObject[] cakeAn;

    public GameObject btnReturn;
    public GameObject inviteMailGo;
    public GameObject btnInviteMail;

    public GameObject fingerWishGo;
    public GameObject fingerReturnGo;

    public GameObject mailOpenEffect;
    public GameObject wishEffectExplosionGo;
    public GameObject wishEffectExplosionGo2;
    public GameObject wishEffectGo;
    public TweenAlpha wishEffectTweenAlpha;
    public UIWidget effectWidget;

    /// <summary>
    /// Number of the cake already awarded, counted from 1; 0 means none yet. UpdateCakeStae sets
    /// it, and OnWishClick checks it to refuse a second wish.
    /// </summary>
    private int getAwardCakeID = 0;
    /// <summary>
    /// Number of the clicked wish button, counted from 1. It is kept in a field because a
    /// string-based Invoke cannot pass arguments to WishDelay.
    /// </summary>
    private int wishID = 0;
    /// <summary>
    /// Added to the explosion effect's local position after the effect is moved onto the clicked
    /// button.
    /// </summary>
    private Vector3 ExplosionEffectPosOffset = new Vector3(101.24f, 282f, 0);
    /// <summary>
    /// Finger hints show only while YearFestivalWishTimes is below this value, so with 1 they
    /// appear only before the first wish.
    /// </summary>
    public const int Finger_Show_Max_Times = 1;

    void Awake()
    {
        // Registers the panel on the HUD. The listeners attached below stay attached until
        // OnDestroy, even while the panel is hidden.
        FFrontEndHUD.Instance.YearActOnePanel = this;
        UIEventListener.Get(btnReturn).onClick = OnReturnClick;
        for (int i = 0; i < btnWish.Length; i++)
        {
            // Every wish button shares one handler, which finds the pressed index by comparing
            // GameObjects.
            UIEventListener.Get(btnWish[i]).onClick = OnWishClick;
        }
        UIEventListener.Get(btnInviteMail).onClick = OnInviteMailClick;
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.YearFestivalDesc);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.YearFestivalWish);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.YearFestivalDesc);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.YearFestivalWish);
    }

    public bool OnFireEvent(uint key,object param1,object param2)
    {
        switch(key)
        {
            case FEventDefine.YearFestivalDesc:
                UpdateDescInfo();
                break;
            case FEventDefine.YearFestivalWish:
                if (fingerWishGo)
                {
                    fingerWishGo.SetActive(false);
                }
                if (fingerReturnGo)
                {
                    // This check runs before the increment below. On the first wish the count is
                    // 0, so the return hint shows; from the second wish on the count is at least 1
                    // and the hint stays hidden.
                    fingerReturnGo.SetActive(FGlobalMiscData.YearFestivalWishTimes < Finger_Show_Max_Times);
                }
                FGlobalMiscData.YearFestivalWishTimes += 1;
                // param1 is unboxed as an int cake number; a null or non-int value throws here.
                UpdateCakeStae((int)param1);
                break;
        }
        return false;
    }

    void OnEnable()
    {
        // Requests the first description set. UpdateDescInfo shows this data when YearFestivalDesc
        // reaches OnFireEvent.
        FYearFestivalMgr.Instance.HandleGetYearDescReq(CSAnniversaryOp.ANNIVERSARYACT_C_GET_DESC1);
    }

    void OnDisable()
    {
        // Cancels the pending wish request and the effect reset. If the panel is disabled within
        // the 1 s or 3 s delay, no request is sent and the effects are not reset.
        CancelInvoke("StopEffectDelay");
        CancelInvoke("WishDelay");
    }

    public void Show()
    {
        if (inviteMailGo)
        {
            // The invite mail shows only if the panel has never been opened. The flag is set to
            // true further down, so this check must come first.
            inviteMailGo.SetActive(!FGlobalMiscData.IsYearFestivalOneOpened);
        }
        if (fingerWishGo)
        {
            fingerWishGo.SetActive(FGlobalMiscData.YearFestivalWishTimes < Finger_Show_Max_Times);
        }
        if (fingerReturnGo)
        {
            fingerReturnGo.SetActive(false);
        }
        if (wishEffectExplosionGo)
        {
            wishEffectExplosionGo.SetActive(false);
        }
        FGlobalMiscData.IsYearFestivalOneOpened = true;
        UpdateDescInfo();
        ActivityCfg actCfg = FGameRoot.Instance.idipActiveMgr.GetActCfg(WFActivityType.WF_ANNIVERSARY_ONE);
        // Without a config, neither the dates nor the cake state are refreshed, and getAwardCakeID
        // keeps its earlier value.
        if(actCfg != null)
        {
            SetTime(actCfg);
            FIDIPActiveState actState = FGameRoot.Instance.idipActiveMgr.GetIdipActivityState(actCfg.iActivityID);
            // A missing activity state counts as no award (0), which lets the wish buttons be
            // used.
            UpdateCakeStae(null == actState? 0 : actState.iMiscData);
        }
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void UpdateDescInfo()
    {
        CSAnniversaryDesc[] descArr = FYearFestivalMgr.Instance.GetActDesc(CSAnniversaryOp.ANNIVERSARYACT_C_GET_DESC1);
        // Only the first entry is used; a null or empty array leaves the labels as they were.
        if (descArr == null || descArr.Length < 1)
        {
            return;
        }
        if (titleLabel)
        {
            titleLabel.text = FTableMgr.BytesToString(ref descArr[0].szTitle);
        }
        if (contentLabel)
        {
            contentLabel.text = FTableMgr.BytesToString(ref descArr[0].szContext1);
        }
        if (descLabel)
        {
            descLabel.text = FTableMgr.BytesToString(ref descArr[0].szContext2);
        }
        if (remarkLabel)
        {
            remarkLabel.text = FTableMgr.BytesToString(ref descArr[0].szTipsText);
        }
    }

    void UpdateCakeStae(int cakeId)
    {
        getAwardCakeID = cakeId;
        // The loop stops at the shortest of the four arrays. Example: cakeId 2 grays every wish
        // sprite, activates cakeLiang[1], hides cakeAn[1] and shows every other cakeAn; cakeId 0
        // keeps the sprites white, hides all cakeLiang and shows all cakeAn.
        for (int i = 0; i < btnWish.Length && i < cakeLiang.Length && i < btnWishSprite.Length && i < cakeAn.Length; i++)
        {
            if (btnWishSprite[i])
            {
                btnWishSprite[i].color = cakeId == 0 ? Color.white : Color.gray;
            }
            if (cakeLiang[i])
            {
                cakeLiang[i].SetActive((i + 1) == cakeId);
            }
            if (cakeAn[i])
            {
                cakeAn[i].SetActive((i + 1) != cakeId);
            }
        }
    }
 
    void SetTime(ActivityCfg actCfg)
    {
        if (null == actCfg)
        {
            return;
        }
     
        if (timeLabel)
        {
            // Adds the seconds since the Unix epoch to the epoch converted to local time. The
            // label then joins month and day format strings for the start and the end around a
            // dash.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(actCfg.dwBeginTimeStamp);
            DateTime endTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(actCfg.dwEndTimeStamp);
            timeLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Month_Tips_ID), startTime.Month)
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID), startTime.Day)
                + "-"
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Month_Tips_ID), endTime.Month)
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID), endTime.Day);
        }
    }

    public void OnReturnClick(GameObject go)
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BackToDeskTop,null, null);
        Hide();
    }

    public void OnInviteMailClick(GameObject go)
    {
        if (mailOpenEffect)
        {
            mailOpenEffect.SetActive(true);
        }
        // After 0.5 s, OpenInviteDelay hides the open effect and the mail.
        Invoke("OpenInviteDelay", 0.5f);
    }

    public void OpenInviteDelay()
    {
        if (mailOpenEffect)
        {
            mailOpenEffect.SetActive(false);
        }
        if (inviteMailGo)
        {
            inviteMailGo.SetActive(false);
        }
    }

    public void OnWishClick(GameObject go)
    {
        // Once a cake is awarded, further clicks only show a tip and send nothing.
        if (getAwardCakeID > 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Wish_Only_Can_Get_One_Tips_ID), 2, 0, 0);
            return;
        }
        for (int i = 0; i < btnWish.Length; i++)
        {
            if (go == btnWish[i])
            {
                if (wishEffectExplosionGo2)
                {
                    // Places the effect on the button in world space, then shifts it by the offset
                    // in its parent's local space.
                    wishEffectExplosionGo2.transform.position = go.transform.position;
                    wishEffectExplosionGo2.transform.localPosition = wishEffectExplosionGo2.transform.localPosition + ExplosionEffectPosOffset;
                    wishEffectExplosionGo2.SetActive(true);
                }     
                // With both effects present, the request waits 1 s while the animation plays and
                // the effects reset at 3 s. Otherwise the request is sent at once with no
                // animation.
                if (wishEffectExplosionGo && wishEffectGo)
                {
                    wishEffectExplosionGo.SetActive(true);
                    wishEffectGo.SetActive(true);
                    if (wishEffectTweenAlpha)
                    {
                        wishEffectTweenAlpha.PlayForward();
                    }
                    wishID = i + 1;
                    Invoke("WishDelay", 1.0f);
                    Invoke("StopEffectDelay", 3.0f);
                }
                else
                {
                    FYearFestivalMgr.Instance.HandleGetYearWishReq((int)WFActivityType.WF_ANNIVERSARY_ONE, i + 1);
                }
                break;
            }
        }
    }

    public void WishDelay()
    {
        FYearFestivalMgr.Instance.HandleGetYearWishReq((int)WFActivityType.WF_ANNIVERSARY_ONE, wishID);
    }

    public void StopEffectDelay()
    {
        if (wishEffectExplosionGo && wishEffectGo)
        {
            wishEffectExplosionGo.SetActive(false);
            wishEffectGo.SetActive(false);
        }
        if (wishEffectTweenAlpha)
        {
            // Rewinds the alpha tween and sets the widget alpha back to 1, so the next wish starts
            // from the beginning.
            wishEffectTweenAlpha.ResetToBeginning();
        }
        if (effectWidget)
        {
            effectWidget.alpha = 1;
        }
        if (wishEffectExplosionGo2)
        {
            wishEffectExplosionGo2.SetActive(false);
        }
    }
}
