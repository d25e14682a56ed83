/*
 * Shows the attribute-point refine panel: the points left, a countdown to the next refill, and one
 * row per attribute with its level, cost and description. UpdateInfo runs on every OnEnable and
 * again whenever the root dispatcher delivers a player-data sync or a protocol 14001 event. The
 * listener is attached in Start and detached only in OnDestroy, so hiding the panel does not stop
 * those refreshes. UpdateAttr is a separate entry point that fills the rows from an attribute
 * array supplied by the caller.
 */
using UnityEngine;

public class FUIActorRefine : MonoBehaviour , IEventListener
{
    public FUIActorPropertyUpNode[] NodeList;

    public UILabel LeaveNumber, TimeLabel;

    public FCountTime timeCount;

    public FUIActorRefine()
    {
    }

    void Start()
    {
        AttachEvent();
    }

    public void UpdateInfo()
    {
        int time = GetLeaveTime();
        // The countdown shows only while time remains and the point count is below 10. For
        // example, 45 seconds left with 3 points starts the timer, while 0 seconds or 10 points
        // hides the label.
        if (time > 0 && FGlobalPlayerData.Instance.AttrPoint < 10)
        {
            TimeLabel.gameObject.SetActive(true);
            timeCount.SetTime(TimeLabel, time);
        }
        else
        {
            TimeLabel.gameObject.SetActive(false);
        }

        LeaveNumber.text = FGlobalPlayerData.Instance.AttrPoint.ToString();

        if (StorageModule.Instance.IsMainRole(FUIActorUtil.Instance.NowShowGid))
        {
            FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(FUIActorUtil.Instance.NowShowGid);
            if (roleData == null)
            {
                return;
            }
        }
        else
        {
            FTempLansquenetData SoldierData = FLansquenetManager.Instance.FindLansquenetData(FUIActorUtil.Instance.NowShowGid);
            if (SoldierData == null)
            {
                return;
            }
        }
    }

    public void UpdateAttr(int[] attr)
    {
        // Row descriptions come from the pop-message table at a base id plus the attribute index,
        // and the main role uses a different base.
        int POPMSGID = 500000;
        if (FUIActorUtil.Instance.IsMainRole())
        {
            POPMSGID = 500005;
        }
        // Element 0 of attr is skipped: attribute i fills node i-1, so an array of length 4 fills
        // nodes 0 to 2. The loop stops early once NodeList runs out.
        for (int i = 1; i < attr.Length; i++)
        {
            if (NodeList.Length <= (i - 1))
            {
                return;
            }
            FUIActorPropertyUpNode node = NodeList[i - 1];
            node.PropertyType = i;
            node.LevelLabel.text = attr[i].ToString();
            node.MoneyLabel.text = FUIActorUtil.Instance.GetUpNeedMoney(i, attr[i]).ToString();
            node.ContentLabel.text = FTableMgr.Instance.GetPopMsgStr(POPMSGID + i);
        }
    }

    public int GetLeaveTime()
    {
        int now = (int)(ApplicationEX.GetCurrnSystemMillisecond() / 1000);
        // This is the number of seconds since the point timer started. Subtracting it from the
        // dead time gives the seconds remaining: start 1000, now 1030 and dead time 60 give 30. A
        // negative result means the period is over.
        int LeaveTime = now - FGlobalPlayerData.Instance.AttrPointStartTime;
        int deadTime = FGlobalPlayerData.Instance.AttrPointDeadTime;
        int startTickCount = deadTime - LeaveTime;
        return startTickCount;
    }

    public void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
        FFrontEndHUD.Instance.actorPanel.UpdateInfo();
    }

    void OnEnable()
    {
        UpdateInfo();
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.Event_SynchroPlayerData);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.Event_ReceiveProtocol_14001);

    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.Event_SynchroPlayerData);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.Event_ReceiveProtocol_14001);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.Event_SynchroPlayerData:
                UpdateInfo();
                break;
            case FEventDefine.Event_ReceiveProtocol_14001:
                UpdateInfo();
                break;
        }
        return false;
    }

    public int GetListenerPriority(uint key)
    {
        return 1;
    }
}
