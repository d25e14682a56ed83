/*
 * Shows a friend's team: a bottom bar of member slots, weapon and info groups for the selected
 * slot, a poster or 3D character, and an LM grade badge. Awake registers the panel on FFrontEndHUD
 * and hides it. Show fills each slot's type and id from FFriendSysManager data, picks a slot, then
 * updateinfo pushes that slot to the weapon and info groups and redraws the poster.
 * SelectSlotBySlot repeats only the last step when the user picks another slot.
 * mCurSelectMemberSlot is the shared state that updateinfo and UpdatePlayerPoster read, so it must
 * be set first. Show sets it.
 */
using UnityEngine;
using protocol;
using tsf4g_tdr_csharp;
using tdrStruct;

public class FUIFriendInfoPanel : MonoBehaviour
{
    public FUITeamWeaponGroup UIWeaponGroup = null;
    public FUITeamInfoGroup UITeamInfoGroup = null;
    public FUITeamBottomSelect UITeamBottomSelect = null;
    public UITexture UIPlayerPoster = null;

    public GameObject achieveGo;

    public GameObject lmGradeObj;
    public UITexture lmGradeIcon;
    public UILabel LmGradeNameLabel;

    public GameObject btnRoleDetail;

    /// <summary>
    /// Null until the first Show. It is kept between calls so that Show(false) can reselect the
    /// same slot by its TeamIndex.
    /// </summary>
    [HideInInspector]
    public FUITeamBottomSlot mCurSelectMemberSlot = null;
	void Awake()
	{	
        FFrontEndHUD FrontendHUD = FFrontEndHUD.Instance;
        if (FrontendHUD)
        {
            FrontendHUD.FriendPanel = this;
        }
        if (btnRoleDetail)
        {
            // The role-detail button opens the achievement state with show type 2 through
            // OnRoleDetail.
            UIEventListener.Get(btnRoleDetail).onClick = new UIEventListener.VoidDelegate(OnRoleDetail);
            
        }
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.FriendPanel = null;
        }
    }

    void OnEnable()
    {
        // Runs every time Show activates the panel, so the top-left bar's back action and title
        // are reset on each opening.
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBackToLastMenu, FTableMgr.Instance.GetPopMsgStr(465));
           
        }
    }

    /// <summary>
    /// Reads mCurSelectMemberSlot without a null check, so callers must have selected a slot first.
    /// Both groups get the same slot type and teammate GID.
    /// </summary>
    public void updateinfo()
    {
        if (UIWeaponGroup)
        {
            UIWeaponGroup.ShowFriendWeaponGroupInfo(mCurSelectMemberSlot.SlotType,mCurSelectMemberSlot.TeammateGID);
        }
	
        if (UITeamInfoGroup)
        {
            UITeamInfoGroup.ShowFriendTeamGroupInfo(mCurSelectMemberSlot.SlotType, mCurSelectMemberSlot.TeammateGID);
        }

        UpdatePlayerPoster();
    }

    public void Show(bool isReset)
    {
        this.gameObject.SetActive(true);

        if (null != achieveGo)
        {
            // The achievement entry shows only for nowViewFriendId above 10000. With 10000 it is
            // hidden, and with 10001 it is shown.
            achieveGo.SetActive(FFriendSysManager.Instance.nowViewFriendId > 10000);
        }

        // Slot types, ids and TeamIndex values are written before the bottom list refreshes and a
        // slot is selected, and before updateinfo reads the selected slot.
        UpdateTeamSlotInfo();

        UpdateLMGradeShow();

        //刷新底部的成员列表,选择位置0的槽位成员
        if (UITeamBottomSelect)
        {
            UITeamBottomSelect.UpdateFriendList();
            // On reset or on the first show, slot 0, the main-role slot, is selected and assigned
            // directly from ItemList[0]. Otherwise the stored slot is reselected by its TeamIndex.
            if (isReset || mCurSelectMemberSlot == null)
            {
                UITeamBottomSelect.SelectIndex(0);
                mCurSelectMemberSlot = UITeamBottomSelect.ItemList[0];
            }
            else
            {
                UITeamBottomSelect.SelectIndex(mCurSelectMemberSlot.TeamIndex);     
            }
        }

        updateinfo();
    }

    public void Hide()
    {
        // The 3D character belongs to the shared HUD controller, so it is hidden before the panel
        // goes inactive.
        if (FFrontEndHUD.Instance.uiShowCharacterCtrl)
        {
            FFrontEndHUD.Instance.uiShowCharacterCtrl.HideCharacter();
        }


        this.gameObject.SetActive(false);
    }

    public void UpdateLMGradeShow()
    {
        // The badge is hidden first, so every early return below leaves it hidden.
        if (lmGradeObj)
        {
            lmGradeObj.SetActive(false);
        }

        FriendDetailRes res = FFriendSysManager.Instance.GetNowShowFriendData();
        if (res == null)
        {
            FDebug.LogError("[FUIFriendInfoPanel]:UpdateLMGradeShow GetFriendDetailRes Is NULL ");
            return;
        }
        int lmId = res.iLmId;
        int lmGrade = res.iLmGrade;
        // The badge appears only for a nonzero LM id that matches FCompetitionMgr's current one
        // and a grade above 0. For example, friend id 3, current id 3 and grade 2 shows the name
        // and icon of level record 2, while grade 0 or a different id keeps it hidden.
        if(lmId == 0 || lmId != FCompetitionMgr.Instance.GetLMID() || lmGrade <= 0)
        {
            return;
        }
        if (LmGradeNameLabel != null)
        {
            LmGradeNameLabel.text = getRankName(lmGrade);
        }

        if (lmGradeIcon != null)
        {
            FUICommon.SetItemIconByPath(lmGradeIcon, FCompetitionMgr.Instance.DefaultIconPath(getRankIconName(lmGrade)));
        }

        if (lmGradeObj)
        {
            lmGradeObj.SetActive(true);
        }
    }
    //得到等级图标名 
    private string getRankIconName(int rank)
    {
        // The grade is used directly as the key into the LM level table. A missing record yields
        // an empty icon name.
        ResLmLevelConfig tLmLevel = FTableMgr.Instance.resLMLevelCfg.FindRecord(rank);
        if (tLmLevel!=null)
        {
            return FTableMgr.BytesToString(ref tLmLevel.szGradeIcon);
        }
        return string.Empty;
    }

    //得到等级名 
    private string getRankName(int rank)
    {
        //设置段位名字
        ResLmLevelConfig myRank = FTableMgr.Instance.resLMLevelCfg.FindRecord(rank);
        if (myRank != null)
        {
            // A missing level record yields an empty label text.
            return FTableMgr.BytesToString(ref myRank.szName);
        }
        return string.Empty;

    }

    public void UpdateTeamSlotInfo()
    {
        if (null == UITeamBottomSelect)
        {
            return;
        }

        // Slots 0 and 4 are addressed directly below, so at least five slots are required.
        if (UITeamBottomSelect.ItemList.Length < 5)
        {
            FDebug.LogError("[FUIFriendInfoPanel]:UpdateTeamSlotInfo TeammatSlot.Length < 5");
            return;
        }

        FriendDetailRes res = FFriendSysManager.Instance.GetNowShowFriendData();
        if (res == null)
        {
            FDebug.LogError("[FUIFriendInfoPanel]:UpdateTeamSlotInfo GetFriendDetailRes Is NULL ");
            return;
        }
        
        // Every slot is first reset to NONE with GID 0. If no play list exists, the method returns
        // here and the slots stay cleared, though their TeamIndex values are untouched.
        for (int i = 0; i < UITeamBottomSelect.ItemList.Length;i++)
        {
            if (UITeamBottomSelect.ItemList[i])
            {
                UITeamBottomSelect.ItemList[i].SlotType = FUITeamBottomSlot.EUITeamSlotType.EUITST_NONE;
                UITeamBottomSelect.ItemList[i].TeammateGID = 0;
            }
        }
        PlayListDetail[] playListDetails = FFriendSysManager.Instance.GetNowAllPlayListDetail();
        if (playListDetails == null)
        {
            return;
        }
        //////判断主角是否上阵
        if (UITeamBottomSelect.ItemList[0] && playListDetails.Length > 0)
       {
            // Slot 0 holds the main role, and its GID is the role id from the first play-list
            // entry, not a lansquenet detail id.
            UITeamBottomSelect.ItemList[0].SlotType = FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN;
            UITeamBottomSelect.ItemList[0].TeammateGID = playListDetails[0].iRoleID;
            UITeamBottomSelect.ItemList[0].TeamIndex = 0;
        }
        // Play-list index i maps straight to slot i, so entry 2 fills slot 2.
        for (int i = 1; i < playListDetails.Length; i++)
        {
            if (playListDetails[i] != null)
            {
                LansquenetDetail detail = null;
                ResLansquenetBase tableData = null;
                if (i < playListDetails.Length)
                {
                    detail = FFriendSysManager.Instance.GetNowLansquenentDetail(playListDetails[i].iRoleID);                    
                }
               
                if (detail!=null)
                {
                    tableData = FTableMgr.Instance.lansquenetBaseTable.FindRecord(detail.iResId);
                }

                UITeamBottomSelect.ItemList[i].SlotType = FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET;
                UITeamBottomSelect.ItemList[i].TeamIndex = i;
                // The slot stays typed as a lansquenet even when its detail or table row is
                // missing, but its GID is then 0.
                if (detail == null || tableData == null)
                {
                    UITeamBottomSelect.ItemList[i].TeammateGID = 0;
                }
                else
                {                    
                    UITeamBottomSelect.ItemList[i].TeammateGID =detail.iId;
                }
            }
            else
            {                
                UITeamBottomSelect.ItemList[i].SlotType = FUITeamBottomSlot.EUITeamSlotType.EUITST_NONE;
                UITeamBottomSelect.ItemList[i].TeammateGID = 0;
                UITeamBottomSelect.ItemList[i].TeamIndex = i;
            }
        }
        // Slot 4 is retyped as the vehicle after the loop. A fifth play-list entry's lansquenet
        // type is replaced, but the GID the loop wrote is kept.
        if (UITeamBottomSelect.ItemList[4])
        {
            UITeamBottomSelect.ItemList[4].SlotType = FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE;
            UITeamBottomSelect.ItemList[4].TeamIndex = 4;
        }
    }

    /// <summary>
    /// Called when the user picks a slot in the bottom bar. It swaps the shared selection and
    /// refreshes the groups and the poster.
    /// </summary>
    public void SelectSlotBySlot(FUITeamBottomSlot slot)
    {
        mCurSelectMemberSlot = slot;
        updateinfo();
    }

    /// <summary>
    /// Passed to the top-left bar in OnEnable as the back action.
    /// </summary>
    private void OnBackToLastMenu()
    {
        if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
        {
            FFrontEndHUD.Instance.uiShowCharacterCtrl.HideCharacter();
        }

        FFEStateManager.Instance.ExitState();
    }

    void UpdatePlayerPoster()
    {
        if (UIPlayerPoster)
        {
            // The poster and any 3D character are cleared first, so each branch below shows only
            // what it needs.
            UIPlayerPoster.gameObject.SetActive(false);
            if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
            {
                FFrontEndHUD.Instance.uiShowCharacterCtrl.HideCharacter();
            }

            // The main slot shows the 3D character instead of the poster, which stays inactive.
            // Missing play-list or weapon records only log and leave weapon and skin at 0.
            if ((int)mCurSelectMemberSlot.SlotType == (int)FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN)
            {
                TeamMemberDetail member= FFriendSysManager.Instance.GetNowMainRoleInfo();
                if (member != null)
                {

                    if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
                    {
                        int weaponId = 0;
                        int skinId = 0;
                        PlayListDetail playListDetail = FFriendSysManager.Instance.GetNowPlayListDetail(member.iId);
                        if (playListDetail != null)
                        {
                            WeaponDetail_TssSdt temp = FFriendSysManager.Instance.GetNowFriendWepondetail(playListDetail.iMainHandID);
                            if (temp != null)
                            {
                                weaponId = temp.iResId;
                                skinId = temp.iSkinAvatarId;
                            }
                            else
                            {
                                FDebug.LogError("WeaponDetail is null.");
                            }
                           
                        }
                        else
                        {
                            FDebug.LogError("PlayListDetail is null.");
                        }
                        FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowFriendCharacter(0, weaponId,skinId, FShowCharacterController.MoveType.Right);  
                    }
                }
                else
                {
                    // With no main-role info the icon is set, but the poster remains inactive from
                    // above.
                    FUICommon.SetMainRoleIcon(0,this.UIPlayerPoster);
                }

            }
            else if ((int)mCurSelectMemberSlot.SlotType == (int)FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET)
            {
                UIPlayerPoster.gameObject.SetActive(true);
                // Uses the slot's TeammateGID, which UpdateTeamSlotInfo set to the detail id or to
                // 0. A missing detail falls back to icon 0.
                LansquenetDetail detail = FFriendSysManager.Instance.GetNowLansquenentDetail(mCurSelectMemberSlot.TeammateGID);
                if ( detail!=null)
                {
                  FUICommon.SetMainRoleIcon(detail.iResId,this.UIPlayerPoster);
                }
                else
                {
                  FUICommon.SetMainRoleIcon(0,this.UIPlayerPoster);
                } 
            }
            else if (mCurSelectMemberSlot.SlotType == 0)
            {
                UIPlayerPoster.gameObject.SetActive(true);
                FUICommon.SetMainRoleIcon(0,this.UIPlayerPoster);
            }
            else if ((int)mCurSelectMemberSlot.SlotType == (int)FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE)
            {
                 UIPlayerPoster.gameObject.SetActive(true);
                 FUICommon.SetVehicleIcon(0,this.UIPlayerPoster);
             }
        }        
    }

    public void  FriendAchieveOnClick()
    {
        // Show type 1 opens the achievement view on the friend's achievements. It needs both the
        // curtain and the achievement panel.
        if (FFrontEndHUD.Instance.uiStageCurtain != null && FFrontEndHUD.Instance.achievementPanel !=null)
        {
            FFrontEndHUD.Instance.achievementPanel.curShowType = 1;
            //////个人页面
            FFrontEndHUD.Instance.achievementPanel.isFriend = true;
            FFEStateManager.Instance.ReplaceState(typeof(FFEAchievementState), null);
        }
    }

    /// <summary>
    /// Wired to btnRoleDetail in Awake. It checks only the curtain before using achievementPanel,
    /// and it opens the same state with show type 2.
    /// </summary>
    public void OnRoleDetail(GameObject go)
    {
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.achievementPanel.curShowType = 2;
            //////个人页面
            FFrontEndHUD.Instance.achievementPanel.isFriend = true;
            FFEStateManager.Instance.ReplaceState(typeof(FFEAchievementState), null);
        }
    }
}
