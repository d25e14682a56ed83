/*
 * Drives the front-end entrance panel for the casual PVP modes. Show decides which mode entries
 * are visible from the function lock and forbid flags, sets the new-mode badges, anchors the
 * background between the first and last visible entry, and resets the selection highlights. Each
 * click handler checks the player's main weapon and writes the room type, match subtype and team
 * flag into FPVPManger; it then moves to the fight prepare state, joins a match, or sends a
 * create-team request. Awake and OnDestroy register the panel with FFrontEndHUD and clear it
 * again.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FHappyPVPEntrancePanel : MonoBehaviour
{
	/// <summary>
	/// normalList, selectList and dragList are parallel arrays with the same indices; dragList
	/// entries are the click targets, and the other two arrays must be at least as long.
	/// </summary>
	public GameObject[] normalList;
	public GameObject[] selectList;
	public GameObject[] dragList;
    public GameObject Yongbing1v1ModeGameObject;
    public GameObject BigHeadModeGameObject;
    public GameObject GetResModeGameObject;
    public GameObject Yongbing4V4ModeGameObject;

    public GameObject BigHeadModeNew;
    public GameObject GetResModeNew;
    public GameObject Yongbing4V4ModeNew;
    
    /// <summary>
    /// Mode entries in left-to-right order, used to find the outermost visible ones for the
    /// background anchors; every entry must be non-null.
    /// </summary>
    public List<GameObject> ModeGameObjectList;

    public UIWidget BgLayout;

    public FUIItemsCenterOnUI UiItemsCenterOnUi;

	void Awake ()
	{
		FFrontEndHUD.Instance.HappyPvpEntrancePanel = this;
		for(int i = 0; i < dragList.Length; i++)
		{
			// Each drag entry toggles its own highlight through SelectMiddindex, which receives
			// the clicked object.
			UIEventListener.Get(dragList[i]).onClick = SelectMiddindex;
		}
	}

	public void Show()
	{
        // A mode is shown only when it is neither forbidden nor locked; the 1v1 entry is not
        // touched here and keeps its inspector state.
        BigHeadModeGameObject.SetActive(!CheckIsLocked((int)EFuncType.EWF_BigHeadPK));
        GetResModeGameObject.SetActive(!CheckIsLocked((int)EFuncType.EWF_GetResources));
        Yongbing4V4ModeGameObject.SetActive(!CheckIsLocked((int)EFuncType.EWF_KingOfFighters4v4));

        if (null != BigHeadModeNew)
        {
            BigHeadModeNew.SetActive(FGlobalMiscData.Instance.IsBigHeadNew);
        }

        if (null != GetResModeNew)
        {
            GetResModeNew.SetActive(FGlobalMiscData.Instance.IsGetResNew);
        }

        if (null != Yongbing4V4ModeNew)
        {
            Yongbing4V4ModeNew.SetActive(FGlobalMiscData.Instance.IsYongBing4V4New);
        }

        // If no entry in ModeGameObjectList is active, Show returns here without activating the
        // panel.
        GameObject left = GetLeftGameObject();
        GameObject right = GetRightGameObject();
        if (null == left || null == right)
        {
            return;
        }

        // With a single visible entry, left and right are the same object, so the anchor offsets
        // are pushed out to -70 and 70 to give the background some width; otherwise the existing
        // offsets stay.
        if (left == right)
        {
            BgLayout.leftAnchor.absolute = left == right ? -70 : -20;
            BgLayout.rightAnchor.absolute = left == right ? 70 : 20;
        }

        BgLayout.leftAnchor.target = left.transform;
        BgLayout.rightAnchor.target = right.transform;

        // Null matches no drag entry, so every entry goes back to the normal look.
        SelectMiddindex(null);

        UiItemsCenterOnUi.RePlace();
		this.gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

    /// <summary>
    /// Returns the first entry in list order whose own active flag is set, or null; activeSelf
    /// ignores parents, so the check works while the panel itself is still hidden.
    /// </summary>
    private GameObject GetLeftGameObject()
    {
        for (int i = 0, n = ModeGameObjectList.Count; i < n; i++)
        {
            if (ModeGameObjectList[i].activeSelf)
            {
                return ModeGameObjectList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Same search as GetLeftGameObject, from the end of the list.
    /// </summary>
    private GameObject GetRightGameObject()
    {
        for (int i = ModeGameObjectList.Count-1; i > -1; i--)
        {
            if (ModeGameObjectList[i].activeSelf)
            {
                return ModeGameObjectList[i];
            }
        }

        return null;
    }

	void OnDestroy()
	{
		if(FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.HappyPvpEntrancePanel = null;
		}
	}
	
	/// <summary>
	/// True only while the front-end state machine is in the PVP entrance state; the solo handlers
	/// check it, so their clicks do nothing in any other state.
	/// </summary>
	public bool IsInEnsteae()
	{
		return FFEStateManager.Instance.GetCurrentState() is FFEPVPEntranceState;
	}
	
	/// <summary>
	/// For the clicked entry, the select look first takes the normal look's old active value and
	/// then the normal look flips, so the order of the two steps matters; e.g. normal on, select
	/// off becomes normal off, select on, and a second click reverses it. Every other entry is
	/// reset to normal.
	/// </summary>
	public void SelectMiddindex(GameObject clickObject)
	{
		for(int i = 0; i < dragList.Length; i++)
		{
			if(dragList[i] == clickObject)
			{
				if(null != selectList[i])
				{
					selectList[i].SetActive(normalList[i].activeSelf);
				}
				if(null != normalList[i])
				{
					normalList[i].SetActive(!normalList[i].activeSelf);
				}
			}
			else
			{
				if(null != normalList[i])
				{
					normalList[i].SetActive(true);
				}
				if(null != selectList[i])
				{
					selectList[i].SetActive(false);
				}
			}
		}
	}

	private bool CheckIsLocked(int funcId)
	{
        // Forbidden and locked both count as locked.
        return FGlobalMiscData.Instance.CheckFuncForbid(funcId) || FGlobalMiscData.Instance.CheckFuncLock(funcId);
	}

    public void OnClickKOF_1V1()
    {
        if (!IsInEnsteae())
        {
            return;
        }

		if(!FUIActorUtil.Instance.CheckPlayerMainWeaponValid ())
		{
			return ;
		}

		// Solo 1v1 uses the normal room type and goes to the fight prepare state instead of
		// joining directly, and hides this panel.
		FPVPManger.Instance.IsTeamPVP = false;
		FPVPManger.Instance.roomType = RoomType.RoomType_Normal;
		FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_New_Pvp_King_Of_Fighters;
		FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState),null,null);
		Hide();
	}

	/// <summary>
	/// Unlike the solo entry, team creation does not check the front-end state; it marks the game
	/// as team PVP with the standing first room type and asks the team manager to create a team
	/// with the same room type and subtype.
	/// </summary>
	public void OnClickCreateKOFTeam_1V1()
	{
		if(!FUIActorUtil.Instance.CheckPlayerMainWeaponValid ())
		{
			return ;
		}

		FPVPManger.Instance.IsTeamPVP = true;
		FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
		FPVPManger.Instance.roomType = RoomType.RoomType_Normal;
		FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_New_Pvp_King_Of_Fighters;

        FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0,0, RoomType.RoomType_Normal, PVPMatchSubType.MatchSubType_New_Pvp_King_Of_Fighters);
	}

    public void OnClickBigHead()
    {
        // While the new badge is visible, the click only clears the badge and its global flag and
        // registers this handler as the big-head tutorial panel's close callback, then returns
        // without entering the mode.
        if (null != BigHeadModeNew && BigHeadModeNew.activeSelf)
        {
            FGlobalMiscData.Instance.IsBigHeadNew = false;
            BigHeadModeNew.SetActive(false);

            if (null != FFrontEndHUD.Instance.ToturialClickClosePanelBigHead)
            {
                FFrontEndHUD.Instance.ToturialClickClosePanelBigHead.ClickCloseCallBack = OnClickBigHead;
            }

            return;
        }

        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        FPVPManger.Instance.IsTeamPVP = false;
        FPVPManger.Instance.roomType = RoomType.RoomType_Laser;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_New_Pvp_Big_Head;   

        // The returned value is not used, and unlike the 1v1 handler this one does not hide the
        // panel.
        if (FPVPManger.Instance.JoinPVPGameWrapper(0))
        {
        }
    }

    public void OnClickBigHeadTeam()
    {
        // Same badge-first behaviour as OnClickBigHead, registering the team handler as the
        // callback instead.
        if (null != BigHeadModeNew && BigHeadModeNew.activeSelf)
        {
            FGlobalMiscData.Instance.IsBigHeadNew = false;
            BigHeadModeNew.SetActive(false);

            if (null != FFrontEndHUD.Instance.ToturialClickClosePanelBigHead)
            {
                FFrontEndHUD.Instance.ToturialClickClosePanelBigHead.ClickCloseCallBack = OnClickBigHeadTeam;
            }

            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        // Same team creation flow as OnClickCreateKOFTeam_1V1, with the laser room type and the
        // big-head subtype.
        FPVPManger.Instance.IsTeamPVP = true;
        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
        FPVPManger.Instance.roomType = RoomType.RoomType_Laser;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_New_Pvp_Big_Head;

        FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0, 0, RoomType.RoomType_Laser, PVPMatchSubType.MatchSubType_New_Pvp_Big_Head);
    }

    public void OnClickGetRes()
    {
        // Same badge-first behaviour as OnClickBigHead, using the resources tutorial panel.
        if (null != GetResModeNew && GetResModeNew.activeSelf)
        {
            FGlobalMiscData.Instance.IsGetResNew = false;
            GetResModeNew.SetActive(false);

            if (null != FFrontEndHUD.Instance.ToturialClickClosePanelGetRes)
            {
                FFrontEndHUD.Instance.ToturialClickClosePanelGetRes.ClickCloseCallBack = OnClickGetRes;
            }

            return;
        }

        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        FPVPManger.Instance.IsTeamPVP = false;
        FPVPManger.Instance.roomType = RoomType.RoomType_Laser;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_New_Pvp_Get_Res;

        if (FPVPManger.Instance.JoinPVPGameWrapper(0))
        {
        }
    }

    public void OnClickGetResTeam()
    {
        // Badge-first behaviour for the team resources entry, which then follows the team creation
        // flow.
        if (null != GetResModeNew && GetResModeNew.activeSelf)
        {
            FGlobalMiscData.Instance.IsGetResNew = false;
            GetResModeNew.SetActive(false);
            if (null != FFrontEndHUD.Instance.ToturialClickClosePanelGetRes)
            {
                FFrontEndHUD.Instance.ToturialClickClosePanelGetRes.ClickCloseCallBack = OnClickGetResTeam;
            }
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        FPVPManger.Instance.IsTeamPVP = true;
        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
        FPVPManger.Instance.roomType = RoomType.RoomType_Laser;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_New_Pvp_Get_Res;

        FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0, 0, RoomType.RoomType_Laser, PVPMatchSubType.MatchSubType_New_Pvp_Get_Res);
    }

    public void OnClickKOF_4V4()
    {
        // Unlike the big-head and resources handlers, clearing the 4v4 badge does not end the
        // click; it continues into the usual checks.
        if(null != Yongbing4V4ModeNew && Yongbing4V4ModeNew.activeSelf)
        {
            FGlobalMiscData.Instance.IsYongBing4V4New = false;
            Yongbing4V4ModeNew.SetActive(false);
        }


        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        // Solo 4v4 uses the laser room type with the 4v4 subtype and, like 1v1, goes through the
        // fight prepare state.
        FPVPManger.Instance.IsTeamPVP = false;
        FPVPManger.Instance.roomType = RoomType.RoomType_Laser;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_New_Pvp_King_Of_Fighters_4v4;
        FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState), null, null);
        Hide();
    }

    public void OnClickCreateKOFTeam_4V4()
    {
        // Clears the badge as OnClickKOF_4V4 does, then follows the team creation flow with the
        // 4v4 subtype.
        if (null != Yongbing4V4ModeNew && Yongbing4V4ModeNew.activeSelf)
        {
            FGlobalMiscData.Instance.IsYongBing4V4New = false;
            Yongbing4V4ModeNew.SetActive(false);
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        FPVPManger.Instance.IsTeamPVP = true;
        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
        FPVPManger.Instance.roomType = RoomType.RoomType_Laser;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_New_Pvp_King_Of_Fighters_4v4;

        FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0, 0, RoomType.RoomType_Laser,
                                                          PVPMatchSubType.MatchSubType_New_Pvp_King_Of_Fighters_4v4
            );
    }
}
