/*
 * Shows a scrolling list of friends who can be summoned, a row of award slots and the activity's
 * date range. Show activates the panel and resets the scroll view's size. It then takes the
 * haul-back manager's friend list, asks the manager to sort it, and binds the scroll view to the
 * list's count. The view's row callback, UpdateItemByIndex, hands each entry to
 * FUISummonFriendItem.SetData. That method enables the row's summon button only after the entry's
 * next invite time has passed the server time. A click sends the entry's role id to the manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FUISummonFriendItem : MonoBehaviour
{
    public UILabel platName;
    public UILabel gameName;
    public UILabel lv;
    public UITexture icon;
    public UIButton btnSummon;

    /// <summary>
    /// Stays null until SetData receives a non-null entry, so a click before that sends nothing.
    /// </summary>
    SavePlayerInfo info;

    public void SetData(SavePlayerInfo info)
    {
        if (info == null)
        {
            return;
        }
        this.info = info;
        // If no friend record with base info is found, the labels and icon keep what an earlier
        // entry showed, but the button state below is still set.
        FriendNewBaseInfo friend = FFriendSysManager.Instance.GetFriendById(info.ullRoleId, false);
        if (friend != null && friend.stRoleBaseInfo != null)
        {
            if (friend.stMsdkFriendInfo != null)
            {
                platName.text = FTableMgr.BytesToString(ref friend.stMsdkFriendInfo.szNickName);
            }
            else
            {
                platName.text = string.Empty;
            }
            gameName.text = FTableMgr.BytesToString(ref friend.stRoleBaseInfo.szName);
            lv.text = "Lv" + friend.stRoleBaseInfo.iLevel;
            MSDKUserMgr.Instance.GetUserIcon(info.ullRoleId.ToString(), ref icon);
        }
        // The comparison is strict. With a next invite time of 100 and a server time of 100 the
        // button stays gray and unclickable, and at 101 it is enabled.
        if (info.dwNextInviteTime < FGlobalPlayerData.Instance.NowServerTime)
        {
            btnSummon.defaultColor = Color.white;
            btnSummon.collider.enabled = true;
        }
        else
        {
            btnSummon.defaultColor = Color.gray;
            btnSummon.collider.enabled = false;
        }
        // Needed so the changed default color is painted right away.
        btnSummon.UpdateColor(true, true);
    }

    public void OnBtnSummonClick()
    {
        if (info != null)
        {
            FGameRoot.Instance.haulBackMgr.HandleSavePlayerSetInviteTimeReq(info.ullRoleId);
        }
    }
}

public class FUISummonFriends : MonoBehaviour
{
    public UILabel time;
    public UILabel curSummonNum;

    public FUISummonAward[] awards;
    public FMultiTierScrollView svFriends;
    public FUISummonAwardDetail awardDetail;
    public GameObject tips;

    List<SavePlayerInfo> listSummonFriends;
    bool isExpandSize;

    /// <summary>
    /// These are captured in Awake after the first expansion. AdjustSize restores them before each
    /// optional resize, so offsets don't build up over repeated Show calls.
    /// </summary>
    Vector3 svFriendsPos;
    Vector4 svFriendsSize;

    void Awake()
    {
        FFrontEndHUD.Instance.SummonFriends = this;
        FLayoutConst.ExpandSize(svFriends.panel, 0, FLayoutConst.offsetH);
        FLayoutConst.Translate(svFriends.transform, 0, -FLayoutConst.offsetH * 0.5f);
        svFriendsPos = svFriends.transform.localPosition;
        svFriendsSize = svFriends.panel.baseClipRegion;
    }

    void AdjustSize()
    {
        svFriends.Reset();
        svFriends.panel.baseClipRegion = svFriendsSize;
        svFriends.transform.localPosition = svFriendsPos;
        // With no current toggle, or with its parent inactive, the view grows by 80 and shifts
        // down by 40. This is half the growth, the same pattern Awake uses.
        if (FFrontEndHUD.Instance._haulbackSys == null
            || FFrontEndHUD.Instance._haulbackSys.curTogGo == null
            || (!FFrontEndHUD.Instance._haulbackSys.curTogGo.transform.parent.gameObject.activeSelf))
        {
            FLayoutConst.ExpandSize(svFriends.panel, 0, 80f);
            FLayoutConst.Translate(svFriends.transform, 0, -40f);
        }
        svFriends.RefreshSizeInfo();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        awardDetail.Hide();
        AdjustSize();
        curSummonNum.text = FGameRoot.Instance.haulBackMgr.beSummonedNum.ToString();
        // Assigning the reference shares the manager's list object. Its sorting and later changes
        // are therefore seen here and by RefreshFriendsList.
        listSummonFriends = FGameRoot.Instance.haulBackMgr.listSummonFriends;
        RefreshAwards();
        FGameRoot.Instance.haulBackMgr.SortSummonFriendList();
        // Logs the case where the count says friends were summoned but the list is empty.
        if (FGameRoot.Instance.haulBackMgr.beSummonedNum > 0 && listSummonFriends.Count <= 0)
        {
            FFileLogger.Log("listSummonFriends.Count is 0");
        }
        tips.SetActive(listSummonFriends.Count <= 0);

        svFriends.BindDataSource(listSummonFriends.Count, UpdateItemByIndex, UpdateItemKeyByIndex);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void SetTime()
    {
        FIDIPActiveBase activeSave = FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.WF_ACT_SAVE);
        if (activeSave != null && activeSave.listAct.Count > 0)
        {
            if (activeSave.listAct[0].cfg != null)
            {
                ActivityCfg cfg = activeSave.listAct[0].cfg;
                // Both stored strings are parsed with Convert.ToDateTime and shown as
                // year/month/day, joined by a dash.
                time.text = Convert.ToDateTime(FTableMgr.BytesToString(ref cfg.szBeginTime)).ToString("yyyy/MM/dd") + " - " + Convert.ToDateTime(FTableMgr.BytesToString(ref cfg.szEndTime)).ToString("yyyy/MM/dd");
            }
        }
    }

    public void RefreshAwards()
    {
        // Only slots that have a matching record are filled. For example, 5 slots and 3 records
        // fill slots 0–2 and hide slots 3–4.
        int num = Mathf.Min(awards.Length, FTableMgr.Instance.savePlayerAwardCfg.Count);
        for (int i = 0; i < num; i++)
        {
            awards[i].SetData(FTableMgr.Instance.savePlayerAwardCfg.GetRecord(i));
        }
        for (int j = num; j < awards.Length; j++)
        {
            awards[j].gameObject.SetActive(false);
        }
        SetTime();
    }

    public void RefreshFriendsList()
    {
        if (listSummonFriends == null)
        {
            return;
        }
        tips.SetActive(listSummonFriends.Count <= 0);
        svFriends.RefreshCurrent(listSummonFriends.Count);
    }

    void UpdateItemByIndex(Transform trans, int index)
    {
        FUISummonFriendItem item = trans.GetComponent<FUISummonFriendItem>();
        // Skips indexes past the end of the list, which can occur if the list shrank before the
        // view was refreshed.
        if (item != null && index < listSummonFriends.Count)
        {
            item.SetData(listSummonFriends[index]);
        }
    }

    int UpdateItemKeyByIndex(int index)
    {
        return 1;
    }
}
