/*
 * A floating badge that counts pending invitations from the PVP invite list and the team PVE
 * inviter list, and opens the received-invite panel when tapped. OnEnable starts UpdateUI, which
 * reschedules itself every second while there is something to show and turns the badge off
 * otherwise.
 */
using UnityEngine;


public class FUIPVPBeInviteTips : MonoBehaviour,IEventListener{

    public  GameObject beInviteObject;
    public  GameObject inviteObject;
    public UILabel beInviteNumLabel;

    void Awake()
    {
        FFrontEndHUD.Instance.PVPBeInviteTips = this;

        UIEventListener.Get(beInviteObject).onClick = OnClickBeInviteIcon;
        UIEventListener.Get(inviteObject).onClick = OnClickInviteIcon;
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.PVPBeInviteTips = null;
        }
    }

    void OnEnable() {

        AttachEvent();
        UpdateUI();
    }
    void OnDisable() { 
        DetachEvent();
    }

    public void OnClickBeInviteIcon(GameObject object1)
    {

        if(FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPbeInviteFriendPanel != null)
        {
            FFrontEndHUD.Instance.PVPbeInviteFriendPanel.Show();
        }


        // Hides the badge once the panel is open; IsShouldShow also returns false while that panel
        // is active.
        this.gameObject.SetActive(false);
    }

    public void OnClickInviteIcon(GameObject objec1)
    {
       

    }

    public void OnClickInviteIcon()
    {
      

    }

    public bool IsShouldShow()
    {
        // An open received-invite panel always suppresses the badge, even when invites are
        // pending.
        if(FFrontEndHUD.Instance.PVPbeInviteFriendPanel.gameObject.activeSelf == true)
        {
            return false;
        }


        if (FPVPManger.Instance.InviteMgr.ReceiveInviteList.Count > 0)
        {
            return true;
        }

        if (FTeamPVEMgr.Instance.inviterList.Count > 0)
        {
            return true;
        }


        return false;
    }

    private void UpdateUI()
    {
        if (IsShouldShow() == false)
        {
            this.gameObject.SetActive(false);
            return;
        }

        // Sum of both lists; for example, 2 PVP invites and 1 team invite show 3.
        int allNum = FPVPManger.Instance.InviteMgr.ReceiveInviteList.Count + FTeamPVEMgr.Instance.inviterList.Count;

        beInviteNumLabel.text = allNum.ToString();

        // Polls once a second. The early return above is the only path that ends the loop.
        Invoke("UpdateUI", 1);
    }

    private void UpdateInfo()
    {

    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
     

        return false;

    }

    public void Show()
    {
        // Activation only happens when there is something to show; otherwise the call does
        // nothing.
        if (IsShouldShow() == true)
        {
            this.gameObject.SetActive(true);
        }

    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        
      

    }

    public void DetachEvent()
    {
      

    }

}
