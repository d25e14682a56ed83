/*
 * Routes a selection on a team bottom slot to the matching detail panel. Each show method first
 * hides the main-player, teammate, vehicle and recruit panels, then opens at most one of them
 * based on the slot type and id. ShowTeamGroupInfo serves the player's own team and passes the
 * selected slot's TeamIndex to the recruit panel. ShowFriendTeamGroupInfo does the same for a
 * viewed friend's team, using the friend variants of each panel. RefreshWeaponPower only forwards
 * a refresh and changes no visibility. A type missing from a switch, such as EUITST_LOCKVEHICLE,
 * leaves every panel hidden.
 */
using UnityEngine;


public class FUITeamInfoGroup : MonoBehaviour
{

    //Show teammate detail info,use when player select a teammate slot.
    public FUITeammateInfo UITeammateInfo;
	/// <summary>
	/// Shares the FUITeammateInfo type with UITeammateInfo, but only the main slot uses this one;
	/// lansquenet slots use UITeammateInfo.
	/// </summary>
	public FUITeammateInfo UIMainPlayerInfo;

	//Show vechicle info;
	public FUIVehicleInfo UIVechicleInfo;

	//Show recruit info
	public FUITeamRecruitInfo UIRecruitInfo;

	/// <summary>
	/// Its mCurSelectMemberSlot gives the TeamIndex that tells the recruit panel which slot to
	/// unlock; when the panel or slot is absent, index 0 is passed instead.
	/// </summary>
	public FUITeamInfoPanel UITeamPanel;

	/// <summary>
	/// Only MAIN goes to UIMainPlayerInfo and only LANSQUENET goes to UITeammateInfo; any other
	/// type does nothing, and an unassigned panel is skipped.
	/// </summary>
	public void RefreshWeaponPower(FUITeamBottomSlot.EUITeamSlotType type,int id)
	{
		switch (type)
		{
		case FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN:
			{
				if(UIMainPlayerInfo)
				{
					UIMainPlayerInfo.RefreshWeaponPower(type,id);
				}
			}
			break;
		case FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET:
			{	
				if(UITeammateInfo)
				{
					UITeammateInfo.RefreshWeaponPower(type,id);
				}
			}
			break;
		}
		
	}
	
	
    public void ShowTeamGroupInfo(FUITeamBottomSlot.EUITeamSlotType type, int id)
    {
        //close all
        if (UIMainPlayerInfo)
        {
            UIMainPlayerInfo.gameObject.SetActive(false);
        }

        if (UITeammateInfo)
        {
            UITeammateInfo.gameObject.SetActive(false);
        }

        if (UIVechicleInfo)
        {
            UIVechicleInfo.gameObject.SetActive(false);
        }

        if (UIRecruitInfo)
        {
            UIRecruitInfo.Hide();
        }

        // Because everything was hidden above, each case only needs to switch on one panel, and a
        // case that shows nothing leaves the area empty.
        switch (type)
        {
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_NONE:
                {
                    if (UIRecruitInfo)
                    {						
						//根据Type显示不同的解锁界面
						if(UITeamPanel && UITeamPanel.mCurSelectMemberSlot)
						{
                        	UIRecruitInfo.Show(FUITeamRecruitInfo.Type.Lock, UITeamPanel.mCurSelectMemberSlot.TeamIndex);
						}
						else
						{
							UIRecruitInfo.Show(FUITeamRecruitInfo.Type.Lock, 0);
						}
                    }

                    break;
                }


            case FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN:
                {
                    if (UIMainPlayerInfo)
                    {
                        UIMainPlayerInfo.gameObject.SetActive(true);
                        UIMainPlayerInfo.SetTeammateInfo(type, id);
                    }
                    break;
                }
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET:
                {
                    if (UITeammateInfo)
                    {
                        // An id of 0 marks an empty lansquenet slot, so the recruit panel opens in
                        // Empty mode instead of teammate details. For example, an empty slot with
                        // TeamIndex 2 shows Empty with index 2.
                        if (id != 0)
                        {
                            UITeammateInfo.gameObject.SetActive(true);
                            UITeammateInfo.SetTeammateInfo(type, id);
                        }
                        else if (UIRecruitInfo)
                        {
							//根据Type显示不同的解锁界面
							if(UITeamPanel && UITeamPanel.mCurSelectMemberSlot)
							{
                            	UIRecruitInfo.Show(FUITeamRecruitInfo.Type.Empty, UITeamPanel.mCurSelectMemberSlot.TeamIndex);
							}
							else
							{
								UIRecruitInfo.Show(FUITeamRecruitInfo.Type.Empty,0);
							}
                        }
                    }
                    break;
                }
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE:
                {
					// A missing vehicle only pops a message and does not end the method, so the
					// unlock check below still runs and may open the vehicle panel as well.
					var data = FVehicleManager.Instance.GetVehicleData();
					if(data == null)
					{
						FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700049), POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(102), null);
					}

                    // Compares the highest passed level with vehicleUnlockLevel; for example, with
                    // 9 passed and an unlock level of 10 the recruit panel shows Lock with the
                    // fixed vehicle index 4 instead of the vehicle panel.
                    if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID < FGlobalMiscData.Instance.vehicleUnlockLevel)
                    {
                        if (UIRecruitInfo)
                        {
                            UIRecruitInfo.Show(FUITeamRecruitInfo.Type.Lock, 4);
                         }
                    }
                    else
                    {
                        if (UIVechicleInfo)
                        {
                            UIVechicleInfo.gameObject.SetActive(true);
                            
                        }
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Unlike the own-team path, both branches of the slot test pass index 0. The vehicle case runs
    /// no unlock-level or missing-data check and fills the panel through RefreshAttributeFriend.
    /// </summary>
    public void ShowFriendTeamGroupInfo(FUITeamBottomSlot.EUITeamSlotType type, int id)
    {
        //close all
        if (UIMainPlayerInfo)
        {
            UIMainPlayerInfo.gameObject.SetActive(false);
        }

        if (UITeammateInfo)
        {
            UITeammateInfo.gameObject.SetActive(false);
        }

        if (UIVechicleInfo)
        {
            UIVechicleInfo.gameObject.SetActive(false);
        }

        if (UIRecruitInfo)
        {
            UIRecruitInfo.Hide();
        }

        switch (type)
        {
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_NONE:
                {
                    if (UIRecruitInfo)
                    {
                        //根据Type显示不同的解锁界面
                        if (UITeamPanel && UITeamPanel.mCurSelectMemberSlot)
                        {
                            UIRecruitInfo.Show(FUITeamRecruitInfo.Type.FriendLock, 0);
                        }
                        else
                        {
                            UIRecruitInfo.Show(FUITeamRecruitInfo.Type.FriendLock, 0);
                        }
                    }

                    break;
                }


            case FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN:
                {
                    if (UIMainPlayerInfo)
                    {
                        UIMainPlayerInfo.gameObject.SetActive(true);
                        UIMainPlayerInfo.SetFriendTeammateInfo(type, id);
                    }
                    break;
                }
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET:
                {
                    if (UITeammateInfo)
                    {
                        if (id != 0)
                        {
                            UITeammateInfo.gameObject.SetActive(true);
                            UITeammateInfo.SetFriendTeammateInfo(type, id);
                        }
                        else if (UIRecruitInfo)
                        {
                            //根据Type显示不同的解锁界面
                            if (UITeamPanel && UITeamPanel.mCurSelectMemberSlot)
                            {
                                UIRecruitInfo.Show(FUITeamRecruitInfo.Type.FriendEmpty, 0);
                            }
                            else
                            {
                                UIRecruitInfo.Show(FUITeamRecruitInfo.Type.FriendEmpty, 0);
                            }
                        }
                    }
                    break;
                }
            case FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE:
                {
                        if (UIVechicleInfo)
                        {
                            UIVechicleInfo.gameObject.SetActive(true);
                            UIVechicleInfo.RefreshAttributeFriend();
                        }

                    break;
                }
        }
    }

}
