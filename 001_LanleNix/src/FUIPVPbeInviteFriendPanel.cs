/*
 * Shows received invitations in two tabs: PVP invites from the PVP invite manager and PVE team
 * invites from the team PVE manager, each in a scroll view bound to that manager's list. Show
 * picks the tab, and a red point marks the other tab when it has unseen invites. Each manager's
 * new-invite flag is cleared once its tab is shown or its list is empty. While enabled, the panel
 * listens for invite events and refreshes the matching list in place. Awake registers the panel
 * with the front-end HUD, and OnDestroy removes it.
 */
using System;
using System.Linq;
using UnityEngine;
using tdrStruct;
using protocol;

/// <summary>
/// Receive pvp invite friend list UI
/// </summary>
public class FUIPVPbeInviteFriendPanel : MonoBehaviour, IEventListener
{
    public FScrollView pvpscrollView;
    public FScrollView pveTeamScrollView;
    public GameObject pvpTogObject;
    public GameObject pveTogObject;

    public GameObject pvpRedPoint;
    public GameObject pveRedPoint;

    /// <summary>
    /// The tab shown by Show; Awake sets it to the PVE tab, and Show changes it only when a manager
    /// reports new invites.
    /// </summary>
    public GameObject curTogject;

    void Awake()
    {
        FFrontEndHUD.Instance.PVPbeInviteFriendPanel = this;
        this.gameObject.SetActive(false);
        UIEventListener.Get(this.pvpTogObject).onClick = OnTogInviteType;
        UIEventListener.Get(this.pveTogObject).onClick = OnTogInviteType;
        curTogject = this.pveTogObject;

        UIToggle toggle = this.pvpTogObject.GetComponent<UIToggle>();
        if (toggle != null)
        {
            // Lets both toggles be off together, since OnTogInviteType turns on only the chosen
            // one.
            toggle.optionCanBeNone = true;
        }
        toggle = this.pveTogObject.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.optionCanBeNone = true;
        }
        
    }

    void Start()
    {
        
    }

    void OnEnable()
    {
        AttachEvent();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Red points start hidden, so the OnTogInviteType call below clears no flags; the red
        // points are decided after it.
        this.pvpRedPoint.SetActive(false);
        this.pveRedPoint.SetActive(false);

        if (FTeamPVEMgr.Instance.isHasNewInviter)
        {
            curTogject = this.pveTogObject;
        }
        // Because this check comes second, new PVP invites win when both kinds are new; with
        // neither, the tab from the last Show is reused.
        if (FPVPManger.Instance.InviteMgr.IsHasNewInviter)
        {
            curTogject = this.pvpTogObject;
        }
        this.OnTogInviteType(curTogject);
        // The tab not shown gets a red point if it has new invites; otherwise that manager's flag
        // is cleared, even if it was already false.
        if (FTeamPVEMgr.Instance.isHasNewInviter && this.curTogject != this.pveTogObject)
        {
            this.pveRedPoint.SetActive(true);
        }
        else
        {
            FTeamPVEMgr.Instance.isHasNewInviter = false;
        }

        if (FPVPManger.Instance.InviteMgr.IsHasNewInviter && this.curTogject != this.pvpTogObject)
        {
            this.pvpRedPoint.SetActive(true);
        }
        else
        {
            FPVPManger.Instance.InviteMgr.IsHasNewInviter = false;
        }

    }

    void OnDisable()
    {
        DetachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
        // The HUD may already be gone when this object is destroyed, so the reference is cleared
        // only if the HUD exists.
        if(FFrontEndHUD.Instance != null)
            FFrontEndHUD.Instance.PVPbeInviteFriendPanel = null;
    }

    public void UpdatePvpItemInfo(Transform tran, int index)
    {
        FUIPVPBeInviteBarItem item = tran.GetComponent<FUIPVPBeInviteBarItem>();
        if (item != null)
        {
            // Indexes at or past the invite count leave the item unchanged.
            if (index >= FPVPManger.Instance.InviteMgr.ReceiveInviteList.Count)
            {
                return;
            }
            FReceiveInviteData receiveInfo = FPVPManger.Instance.InviteMgr.ReceiveInviteList[index];
            item.SetItemInfo(receiveInfo);
        }
        
    }

    public void UpdatePvpList()
    {
        this.UpdatePvpRedPoint();
        int count = FPVPManger.Instance.InviteMgr.ReceiveInviteList.Count;
        // Rebinds the scroll view to the current count after the red point check.
        pvpscrollView.BindDataSource(count, UpdatePvpItemInfo);
    }

    public void UpdatePvEItemInfo(Transform tran, int index)
    {
        FUIPVEBeInviteBarItem item = tran.GetComponent<FUIPVEBeInviteBarItem>();
        if (item != null)
        {
            if (index < FTeamPVEMgr.Instance.inviterList.Count)
            {
                FTeamPVEInviter pveInfo = FTeamPVEMgr.Instance.inviterList[index];
                item.SetItemInfo(pveInfo);
            }
        }
    }

    public void UpdatePveList()
    {
        this.UpdatePveRedPoint();
        int count = FTeamPVEMgr.Instance.inviterList.Count;
        pveTeamScrollView.BindDataSource(count, UpdatePvEItemInfo);
    }

    public void OnTogInviteType(GameObject object1)
    {
        this.pvpscrollView.gameObject.SetActive(false);
        this.pveTeamScrollView.gameObject.SetActive(false);
        // Both views are hidden first so that only the chosen one stays visible; any other object
        // leaves both hidden.
        if (object1 == this.pvpTogObject)
        {
            this.pvpscrollView.gameObject.SetActive(true);
            UpdatePvpList();
            // Opening a tab with a visible red point hides the point and marks its invites as
            // seen.
            if(pvpRedPoint.activeSelf)
            {
                pvpRedPoint.SetActive(false);
                FPVPManger.Instance.InviteMgr.IsHasNewInviter = false;
            }
        }
        else if (object1 == this.pveTogObject)
        {
            this.pveTeamScrollView.gameObject.SetActive(true);
            UpdatePveList();
            if(pveRedPoint.activeSelf)
            {
                pveRedPoint.SetActive(false);
                FTeamPVEMgr.Instance.isHasNewInviter = false;
            }
        }

        // Turns on the toggle of the passed object, so a switch made from Show looks the same as a
        // click.
        UIToggle toggle = object1.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.value = true;
        }
    }

    public void OnClickClose()
    {
        this.gameObject.SetActive(false);
        // Closing shows the invite tips panel in its place.
        FFrontEndHUD.Instance.PVPBeInviteTips.Show();
    }

    public void UpdatePveRedPoint()
    {
        int count = FTeamPVEMgr.Instance.inviterList.Count;
        // These checks clear the red point and flag only when the list is empty; they never turn a
        // red point on.
        if (count <= 0)
        {
            this.pveRedPoint.SetActive(false);
            FTeamPVEMgr.Instance.isHasNewInviter = false;
        }
    }

    public void UpdatePvpRedPoint()
    {
        int count = FPVPManger.Instance.InviteMgr.ReceiveInviteList.Count;
        if (count <= 0)
        {
            this.pvpRedPoint.SetActive(false);
            FPVPManger.Instance.InviteMgr.IsHasNewInviter = false;
        }
    }
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == FEventDefine.FGC_ON_DEALWITH_ON_ECHO_INVITE)
        {
            UpdatePvpRedPoint();
            // RefreshCurrent is given the new count, instead of the full rebind done in
            // UpdatePvpList.
            pvpscrollView.RefreshCurrent(FPVPManger.Instance.InviteMgr.ReceiveInviteList.Count);
        }
        if (key == FEventDefine.FGC_PVE_TEAM_EVENT_TOGGLE_INVITE_ADD)
        {
            UpdatePveRedPoint();
            int count = FTeamPVEMgr.Instance.inviterList.Count;
            pveTeamScrollView.RefreshCurrent(count);
        }
       
        // Returns false for every key, even after handling one.
        return false;
    }
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FGC_ON_DEALWITH_ON_ECHO_INVITE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FGC_PVE_TEAM_EVENT_TOGGLE_INVITE_ADD);
    }
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FGC_ON_DEALWITH_ON_ECHO_INVITE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FGC_PVE_TEAM_EVENT_TOGGLE_INVITE_ADD);
    }
}
