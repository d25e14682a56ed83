/*
 * Renders one guild member row from the member record looked up by role id, and routes clicks on
 * that row. SetData first clears mCurMemberGID, then fetches the record and fills the labels, the
 * admin button, the title icon and, through SetPosition, the rank marker. The id it stores is what
 * ClickItem and OnAdminBtnClick act on later. A row whose lookup fails is hidden and keeps id 0,
 * so clicks on it do nothing. Clicking your own row opens the team state; clicking another
 * member's row asks the friend system for that member's details.
 */
using UnityEngine;

public class FUIGuildMemberNewItem : MonoBehaviour
{
    public UILabel LabelGameName;
    public UILabel levelLabel;
    public UILabel jobLabel;
    public UILabel weekActivity;
    public UILabel historyActivity;
    public GameObject ButtonAdmin;
    public GameObject ObjectLeader;
    public GameObject ObjectAdmin;
    public GameObject ObjectNormal;
    [HideInInspector]
    public ulong mCurMemberGID = 0;

    public UITexture sysTitleIcon;
    public UITexture sysTitleRibbon;
    
    void Awake()
    {
        // The whole row object is the click target, so a click anywhere on the row reaches
        // ClickItem.
        UIEventListener.Get(gameObject).onClick = ClickItem;
    }
    
    private void ClickItem(GameObject btn)
    {
        // Id 0 means SetData never ran or its lookup failed.
        if (mCurMemberGID == 0)
        {
            return;
        }
        
        if(mCurMemberGID == FGlobalPlayerData.Instance.PlayerGid)
        {
            // The team panel index is reset to 0 before the stage switches to the team state.
            FFrontEndHUD.Instance.teamPanel.ResetIndex = 0;
         
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETeamState), null);
            if (FFrontEndHUD.Instance.leftBottomPanel)
            {
                FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
            }
        }
        else
        {
            FFriendSysManager.Instance.nowViewFriendId = mCurMemberGID;
            FFriendSysManager.Instance.ReqFriendOperation(string.Empty, mCurMemberGID, (int)FriendData.EOperationType.FRIEND_OPT_LOOKFOR_DETAILINFO);
        }
    }
    
    public void SetData(ulong ullRoleID)
    {
        // Cleared first so that a failed lookup below leaves the row with id 0, which ClickItem
        // ignores.
        mCurMemberGID = 0;

        FGuildMemberInfo data = FGuildManager.Instance.GetGuildMemberInfo(ullRoleID);
        if (data == null)
        {
            FFileLogger.LogError("[FUIGuildMemberItem]:SetData ROLE=" + ullRoleID + " is not exist");
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        if (sysTitleIcon)
        {
            // The title icon starts hidden; SetUITitleInfo further down may turn it back on.
            sysTitleIcon.gameObject.SetActive(false);
        }

        mCurMemberGID = ullRoleID;
        // The viewer's own row takes its name from the global player data instead of the guild
        // member record.
        if (ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (LabelGameName)
            {
                LabelGameName.text = FGlobalPlayerData.Instance.PlayerName;
            }
        }
        else
        {
            if (LabelGameName)
            {
                LabelGameName.text = data.strName;
            }
        }

        if (levelLabel)
        {
            levelLabel.text = data.nLevel.ToString();
        }
    
        if (jobLabel)
        {
            jobLabel.text = FGuildManager.getGuildJodString(data.nTitle);
        }

        if (weekActivity)
        {
            weekActivity.text = data.iWeekActivity.ToString();
        }

        if (historyActivity)
        {
            historyActivity.text = data.nActivity.ToString();
        }
    
        // The admin button shows only when the viewer's guild job is not NORMAL and the row is
        // someone else; for example, an ADMIN viewer sees it on other rows but never on their own.
        bool showAdmin = (FGuildManager.Instance.SelfGuildJob != (int)FGuildManager.GUILD_LEVEL.NORMAL) && 
                                (FGlobalPlayerData.Instance.PlayerGid != this.mCurMemberGID);
       

        if (this.ButtonAdmin)
        {
            if (showAdmin)
            {
                this.ButtonAdmin.SetActive(true);
            }
            else
            {
                this.ButtonAdmin.SetActive(false);
            }
        }

        if (this.sysTitleIcon != null)
        {
            FTitleManager.Instance.SetUITitleInfo(data.sysTitleID, null, sysTitleIcon, sysTitleRibbon);
            // The scale follows whatever active state SetUITitleInfo left: an active icon gets
            // scale one, an inactive one gets scale zero.
            if (this.sysTitleIcon.gameObject.activeSelf)
            {
                this.sysTitleIcon.transform.localScale = Vector3.one;
            }
            else
            {
                this.sysTitleIcon.transform.localScale = Vector3.zero;
            }
        }

        this.SetPosition(data.nTitle);
    }

    void SetPosition(int title)
    {
        // All three markers are turned off first so that exactly one ends up on; any title other
        // than LEADER or ADMIN shows the normal marker.
        if (this.ObjectLeader)
        {
            this.ObjectLeader.SetActive(false);
        }
        if (this.ObjectAdmin)
        {
            this.ObjectAdmin.SetActive(false);
        }
        if (this.ObjectNormal)
        {
            this.ObjectNormal.SetActive(false);
        }

        switch (title)
        {
        case (int)FGuildManager.GUILD_LEVEL.LEADER:
            if (this.ObjectLeader)
            {
                this.ObjectLeader.SetActive(true);
            }
            break;
        
        case (int)FGuildManager.GUILD_LEVEL.ADMIN:
            if (this.ObjectAdmin)
            {
                this.ObjectAdmin.SetActive(true);
            }
            break;
    
        default:
            if (this.ObjectNormal)
            {
                this.ObjectNormal.SetActive(true);
            }
            break;
        }
    }
    
    public void OnAdminBtnClick()
    {
        // The selected member is stored on the guild manager before the state switches to the
        // admin dialog.
        FGuildManager.Instance.mCurSelectMember = mCurMemberGID;
        FFEStateManager.Instance.ReplaceState(typeof(FFEGuildDialogState), FFEGuildDialogState.DialogDefine.Admin, true);
             
    }
}
