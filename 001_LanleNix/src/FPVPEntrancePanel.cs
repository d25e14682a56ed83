using System;
using System.Text;
using UnityEngine;
using protocol;
using tdrStruct;
using System.Collections.Generic;

public class FPVPEntrancePanel : MonoBehaviour, IEventListener
{
    private const string SUB_UI_PVPEntrancePanelInfoTips = "FPVPEntrancePanelInfoTips";
    private const string SUB_UI_UIPVPRulePanel = "FUIPVPRulePanel";
    private const string SUB_UI_PVPMatchRecordPanel = "FPVPMatchRecordPanel";
    public bool ENABLE_FREE_MOVE_OPEN_CHECK = false;
    private const int TWEEN_POS_Y = 400;
    //地图滑动 前端动效时间和button 响应时间保持一致
    private const float TWEEN_DUR = 0.2f;

    public UISprite rankImage;
    public UILabel rankText;
    public GameObject roomLockObj;
    public GameObject pvp4v4LockObj;
    public GameObject pvpKofLockObj;
    public UILabel rankExpText;
    public UILabel ladderText;
    public UILabel totalScoreText;
    public UILabel netStateText;
    public UITexture playerIcon;
    public UILabel VipLabel;
    public GameObject[] normalList;
    public GameObject[] selectList;
    public GameObject[] dragList;
    public GameObject leftNormal;
    public GameObject leftSelected;
    public GameObject rightNormal;
    public GameObject rightSelected;
    public GameObject PVP1V1BtnNormal;
    public GameObject PVP1V1BtnSinglePVP;
    public GameObject PVP2V2BtnNormal;
    public GameObject PVP1V1BtnLock;
    public GameObject PVP2V2BtnLock;
    public GameObject PVP4V4BtnLock;
    public GameObject PVPFreeMoveBtnLock;
    public GameObject PVPCreateFreemoveRoomLock;
    public GameObject PVPFreeMoveMatchLock;
    public GameObject PVPFreeMoveMatchLock2v2;
    public GameObject PVPFreeMoveAiLock;
    public GameObject PVPFreeMove5V5Lock;
    public GameObject PVPExplose5V5Lock;
    public UIButton Explose5V5Btn;
    public GameObject TestPVPPart;
    public UILabel eloLabel;
    public UILabel freeEloLabel;
    public UILabel TogglePVPMapText;
    public UILabel EscapeRateLabel;
    public UILabel FreeMoveEscapeRateLabel;
    public UILabel eloLbaelKOF;
    public UILabel matchNetDelay;
    public UIButton invitebtn1v1;
    public UIButton invitebtn2v2;
    public UIButton freemove5V5Btn;
    public GameObject leftbottomClickObject;
    public FUIPVPNetInfo uinetinfo;
    private float lastRefreshNetStateTime;
    public bool isJoiningOfflinePvp = false;
    public float offlinepvpOutTime = 0.0f;
    public UILabel shangxianLadderExp;
    public UILabel ziyouShangxianLadderExp;
    public UILabel shangxianMilitaryExp;

    [Tooltip("PVP商城入口New")]
    public GameObject newPoint;

    [Tooltip("PVP商城入口Hot")]
    public GameObject hotPoint;

    private enum EPVPSelectMap
    {
        PVP_MAP_RANDOM = 0,
        PVP_MAP_01,
        PVP_MAP_02,
        PVP_MAP_03,
        PVP_MAP_04,
        PVP_MAP_05,
        PVP_MAP_06,
        PVP_MAP_07,
        PVP_MAP_08,
        PVP_MAP_09,
        PVP_MAP_10,
        PVP_MAP_11,
        PVP_MAP_12,
        PVP_MAP_13,
        PVP_MAP_14,
        PVP_MAP_15,
        PVP_MAP_16,
        PVP_MAP_17,
        PVP_MAP_18,
        PVP_MAP_19,
        PVP_MAP_20,
        PVP_MAP_21,
        PVP_MAP_22,
        PVP_MAP_23,
        PVP_MAP_MAX,
    }
    public GameObject freeMoveAiPanel;

    private EPVPSelectMap curPVPMap = EPVPSelectMap.PVP_MAP_RANDOM;


    public TweenPosition pvp1v1TweenPos;

    public TweenPosition pvp2v2TweenPos;

    public TweenPosition pvpFreeMoveTweenPos;

    public GameObject freematchObject;

    public GameObject roomModeObject;

    public GameObject kofModeObject;

    [Tooltip("自由移动锁相关")]
    public GameObject[] freeMoveLocks;

    public UIPanel scrollViewPanel;

    void Awake()
    {
        FFrontEndHUD.Instance.pvpEntrancePanel = this;
        UIEventListener.Get(leftbottomClickObject).onClick = showInfotips;

        for (int i = 0; i < dragList.Length; i++)
        {
            UIEventListener.Get(dragList[i]).onClick = SelectMiddindex;
        }

        if(null != roomLockObj)
        {
            UIEventListener.Get(roomLockObj).onClick = OnClickRoomLock;
        }
        if (null != pvp4v4LockObj)
        {
            UIEventListener.Get(pvp4v4LockObj).onClick = OnClick4v4Lock;
        }
        if (null != pvpKofLockObj)
        {
            UIEventListener.Get(pvpKofLockObj).onClick = OnClick4v4Lock;

        }

        ScrollViewAutoAdapt(scrollViewPanel);

        for (int i = 0; i < freeMoveLocks.Length; i++)
        {
            freeMoveLocks[i].SetActive(false);
            UIEventListener.Get(freeMoveLocks[i]).onClick = OnClickFreeMoveLock;

        }

        gameObject.SetActive(false);
        ArmorBtn.SetActive(FGlobalMiscData.Instance.IsServerAllowArmor());
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.pvpEntrancePanel = null;
        }
    }

    void Start()
    {
        if (null != leftSelected)
        {
            leftSelected.SetActive(false);
        }
        if (null != leftNormal)
        {
            leftNormal.SetActive(true);
        }
        if (null != rightSelected)
        {
            rightSelected.SetActive(false);
        }
        if (null != rightNormal)
        {
            rightNormal.SetActive(true);
        }
		#if UNITY_EDITOR
		TestPVPPart.SetActive (true);
		#else
		if (FTestCasePanel.EnableGM)
		{	
			TestPVPPart.SetActive(true);
		}
		else
		{
			TestPVPPart.SetActive(false);
		}
		#endif
        if (FPVPManger.Instance.isReEnterMatch)
        {
            ReEnterMatch();
        }
    }


    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_IDIPActive_Refresh);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, PvpEventDefs.PVP_RESULT_NOTIFY);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_IDIPActive_Refresh);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, PvpEventDefs.PVP_RESULT_NOTIFY);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case LobbyUIEventDefs.Lobby_IDIPActive_Refresh:
                RefreshIDIP();
                break;
            case PvpEventDefs.PVP_RESULT_NOTIFY:
                OnPVPResultChanged();
                break;
        }
        return false;
    }

    void DelaySendHeartBeat()
    {
        FNetMsgManager.Instance.SendHeartBeat(true);
    }

    void OnEnable()
    {
        AttachEvent();
        FGlobalMiscData.Instance.IsCreateTutorialRoom = false;
        FFriendSysManager.Instance.nowViewFriendId = 0;

        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBackToLastMenu, FTableMgr.Instance.GetPopMsgStr(556));
        }

        OnPVPResultChanged();
        if (infoTipsObject != null)
        {
            infoTipsObject.SetActive(false);

            FPVPEntrancePanelInfoTips info = infoTipsObject.GetComponent <FPVPEntrancePanelInfoTips >();
            info.Updateinfo();
        }
        if (pvpRulePanel != null)
        {
            pvpRulePanel.SetActive(false);
        }
        if (matchRecordPanel != null)
        {
            matchRecordPanel.gameObject.SetActive(false);
        }

        if (null != PVP1V1BtnLock)
        {
            PVP1V1BtnLock.gameObject.SetActive(false);
        }
        if (null != PVP2V2BtnLock)
        {
            PVP2V2BtnLock.gameObject.SetActive(false);
        }
        RefreshFreeMoveMatchLock();

        infoTipsUpArrow.SetActive(true);
        infoTipsDownArrow.SetActive(false);

        if (null != freematchObject)
        {
            freematchObject.SetActive(false);
        }
        if (null != roomModeObject)
        {
            roomModeObject.SetActive(false);
        }
        isJoiningOfflinePvp = false;
        if (null != uinetinfo)
        {
            uinetinfo.gameObject.SetActive(false);
        }
        if (eloLabel != null)
        {
            eloLabel.text = "Elo:" + FPVPManger.Instance.ResultMgr.BaseData.iEloValue.ToString();
        }
        if (freeEloLabel != null)
        {
            freeEloLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(158), FPVPManger.Instance.ResultMgr.BaseData.iFreeModeEloValue.ToString());
        }


        #if true || UNITY_EDITOR
        if(FTestCasePanel.EnableGM)
        {
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)CS_CMD_ID.CS_CMD_PVP_DATA_RES, HandlePvpDataReq);
            CSPvpDataReq req = new CSPvpDataReq();
            req.construct();
            FNetMsgManager.Instance.SendMsgToServer((ushort)CS_CMD_ID.CS_CMD_PVP_DATA_REQ, req);
        }
        #endif

        if (FPVPManger.Instance.IsDisableKOF)
        {
            kofModeObject.SetActive(false);
        }
        else
        {
            kofModeObject.SetActive(true);
        }
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;
        SetPVPShopTips();
        SelectMiddindex(null);
        Invoke("DelaySendHeartBeat", 3);

        if(FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Freemove_Match) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            for (int i = 0; i < freeMoveLocks.Length; i++)
            {
                freeMoveLocks[i].SetActive(true);

            }
        }


        RefreshIDIP();

        if (null != HappyModeNew)
        {
            HappyModeNew.SetActive(FPVPManger.Instance.isUpFirstClass() && FGlobalMiscData.Instance.IsHappyModeNew);
        }

        if (btnNext)
        {
            btnNext.SetActive(!FPVPManger.Instance.IsDisableKOF);
        }
        if (BtnPre)
        {
            BtnPre.SetActive(!FPVPManger.Instance.IsDisableKOF);
        }
        
        FChallengeManager.IsChlging = false;
        FFestivalManager.IsFestivaling = false;
        
    }

    void ShowPVPTweenPos(bool isEnable)
    {
        if (pvp1v1TweenPos)
        {
            //切回动画之前强制强制结束到初始状态
            ShowTweenPos(pvp1v1TweenPos, new Vector3(pvp1v1TweenPos.from.x, -TWEEN_POS_Y, 0),
            new Vector3(pvp1v1TweenPos.to.x, -18, 0), TWEEN_DUR, !isEnable);
        }
        if (pvp2v2TweenPos)
        {
            ShowTweenPos(pvp2v2TweenPos, new Vector3(pvp2v2TweenPos.from.x, TWEEN_POS_Y, 0),
                new Vector3(pvp2v2TweenPos.to.x, -18, 0), TWEEN_DUR, !isEnable);
        }
        if (pvpFreeMoveTweenPos)
        {
            ShowTweenPos(pvpFreeMoveTweenPos, new Vector3(pvpFreeMoveTweenPos.from.x, -TWEEN_POS_Y, 0),
                new Vector3(pvpFreeMoveTweenPos.to.x, -18, 0), TWEEN_DUR, !isEnable);
        }
    }

    void ShowTweenPos(TweenPosition tweenPos, Vector3 fromPos, Vector3 toPos, float durTime, bool isReverse)
    {
        tweenPos.enabled = false;
        if (isReverse)
        {
            tweenPos.to = fromPos;
            tweenPos.from = toPos;
        }
        else
        {
            tweenPos.from = fromPos;
            tweenPos.to = toPos;
        }

        tweenPos.duration = durTime;
        tweenPos.ResetToBeginning();
        tweenPos.enabled = true;
    }

    void OnDisable()
    {
        DetachEvent();
        CancelInvoke("BackToLastMenu");
        if (infoTipsObject != null)
        {
            infoTipsObject.SetActive(false);
        }
        if (pvpRulePanel != null)
        {
            pvpRulePanel.SetActive(false);
        }
        if (matchRecordPanel != null)
        {
            matchRecordPanel.gameObject.SetActive(false);
        }
#if true || UNITY_EDITOR
        if(FTestCasePanel.EnableGM)
        {
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CS_CMD_ID.CS_CMD_PVP_DATA_RES, HandlePvpDataReq);
        }
#endif

    }

    void OnBackToLastMenu()
    {
        Invoke("BackToLastMenu", TWEEN_DUR);
    }

    void BackToLastMenu()
    {
        CancelInvoke("BackToLastMenu");
        FFEStateManager.Instance.ExitState(null, null);
    }

    void Update()
    {
#if true || UNITY_EDITOR
        if (FTestCasePanel.EnableGM)
        {
            if (Time.time > lastRefreshNetStateTime + 1.0f)
            {
                lastRefreshNetStateTime = Time.time;
                if (matchNetDelay != null)
                {
                    matchNetDelay.text = "匹配延迟:" + FPVPManger.Instance.GetSendMatchNetDelay().ToString();
                }

            }
        }
#endif
        if( isJoiningOfflinePvp && offlinepvpOutTime < Time.time)
        {
            isJoiningOfflinePvp = false;
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
        }
        if(!FPVPManger.Instance.IsDisableKOF)
        {
            if(scrollViewPanel != null &&BtnPre != null && btnNext !=null)
            {
                if (scrollViewPanel.gameObject.transform.localPosition.x >-202)
                {
                    BtnPre.SetActive(false);
                    btnNext.SetActive(true);
                }
                else
                {
                    BtnPre.SetActive(true);
                    btnNext.SetActive(false);
                }
            }
        }
    }

    public void OnClickFreeMove1v1HardAI()
    {
        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        FPVPManger.Instance.IsTeamPVP = false;
        FGlobalMiscData.Instance.isFreeMoveMode = true;
        FPVPManger.Instance.roomType = RoomType.RoomType_FreeMove1V1;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_HardAI;
        if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {
        }

    }
    //简单AI
    public void OnClickFreeMove1v1EasyAI()
    {
        if (!IsInEnsteae())
        {
            return;
        }

        if(!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        FPVPManger.Instance.IsTeamPVP = false;
        FGlobalMiscData.Instance.isFreeMoveMode = true;
        FPVPManger.Instance.roomType = RoomType.RoomType_FreeMove1V1;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_EasyAI;
        if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {
        }

    }
    public void OnClickFreeMove1v1NormalAI()
    {
        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        FPVPManger.Instance.IsTeamPVP = false;
        FGlobalMiscData.Instance.isFreeMoveMode = true;
        FPVPManger.Instance.roomType = RoomType.RoomType_FreeMove1V1;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_NormalAI;
        if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {
        }

    }

    //显示自由移动ai面板
    public void OnClickShowFreeMoveAI()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_FREE))
        {
            GMSDKLocalization.showEmulatorForbidden();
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

        if (ENABLE_FREE_MOVE_OPEN_CHECK)
        {
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Freemove_Match) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,FTableMgr.Instance.GetPopMsgStr(400046), 2.0f);  //功能暂未开放
                return;
            }
        }
        PlayerPrefs.SetInt("IsFreeMoveAIState", 1);
        if (null != freeMoveAiPanel)
        {
            freeMoveAiPanel.SetActive(true);

        }

    }

    public void OnClickHideFreeMoveAI()
    {
        if (null != freeMoveAiPanel)
        {
            freeMoveAiPanel.SetActive(false);

        }

    }


    public void OnClickFreeMove1v1()
    {
        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        if (ENABLE_FREE_MOVE_OPEN_CHECK)
        {
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Freemove_Match) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,FTableMgr.Instance.GetPopMsgStr(400046), 2.0f);  //功能暂未开放
                return;
            }

            if (FGameRoot.Instance.idipActiveMgr.CheckFreeMovePVPCloseState())
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,FTableMgr.Instance.GetPopMsgStr(FPopMsgID.IDIP_FREEMOVE_PVP_LOCK), 2.0f);
                return;
            }
        }


        FPVPManger.Instance.IsTeamPVP = false;
        FGlobalMiscData.Instance.isFreeMoveMode = true;
        FPVPManger.Instance.roomType = RoomType.RoomType_FreeMove1V1;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;
        if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {
        }
    }

    public void OnClickFreeMove3v3()
    {
        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        FPVPManger.Instance.IsTeamPVP = false;
        FGlobalMiscData.Instance.isFreeMoveMode = true;
        FPVPManger.Instance.roomType = RoomType.RoomType_3V3;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;


        if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {
        }
    }

    public void OnClickFreeMove5v5()
    {
        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        FPVPManger.Instance.IsTeamPVP = false;
        FGlobalMiscData.Instance.isFreeMoveMode = true;
        FPVPManger.Instance.roomType = RoomType.RoomType_5V5;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;


        if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {
        }
    }

    public void OnClickFreeMoveBaopo()
    {
        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        FPVPManger.Instance.IsTeamPVP = false;
        FGlobalMiscData.Instance.isFreeMoveMode = true;
        FPVPManger.Instance.roomType = RoomType.RoomType_5V5;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_Burst;


        if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {
        }
    }


    public void OnClickFreeMove2v2()
    {
        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }

        if (ENABLE_FREE_MOVE_OPEN_CHECK)
        {
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Freemove_Match) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,FTableMgr.Instance.GetPopMsgStr(400046), 2.0f);  //功能暂未开放
                return;
            }

            if (FGameRoot.Instance.idipActiveMgr.CheckFreeMovePVPCloseState())
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,FTableMgr.Instance.GetPopMsgStr(FPopMsgID.IDIP_FREEMOVE_PVP_LOCK), 2.0f);
                return;
            }
        }

        FPVPManger.Instance.IsTeamPVP = false;
        FGlobalMiscData.Instance.isFreeMoveMode = true;
        FPVPManger.Instance.roomType = RoomType.RoomType_FreeMove2V2;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;


        if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {
        }
    }

    public void ClickFreeMoveTrain()
    {
        if(this.gameObject.activeSelf == false)
            return;
        if (!IsInEnsteae())
        {
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700507), POPMSG_TYPE.OK_NO, string.Empty, this.OpeAlter,
             FTableMgr.Instance.GetPopMsgStr(700510), FTableMgr.Instance.GetPopMsgStr(700511),0,false,
             FTableMgr.Instance.GetPopMsgStr(700509), FTableMgr.Instance.GetPopMsgStr(700508));

    }

    void OpeAlter(bool isPracticed)
    {
        if (isPracticed)
        {
            FGlobalMiscData.Instance.CurOperateID = 1;

        }
        else
        {
            FGlobalMiscData.Instance.CurOperateID = 0;

        }

        FGlobalMiscData.Instance.UploadUserSetting();
        
        FPVPManger.Instance.roomType = RoomType.RoomType_FreeMove1V1;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;
        FPVPManger.Instance.PVPNetMode = EPVPNetMode.PVP_MODE_OFFLINE;
        FGlobalMiscData.Instance.isFreeMoveMode = true;

        FPVPManger.Instance.TeamPlayerList.Clear();
        CSMatchPlayerData melistPlayer = new CSMatchPlayerData();
        melistPlayer.ullRoleID = FGlobalPlayerData.Instance.PlayerGid;
        melistPlayer.szPlayerName = System.Text.Encoding.UTF8.GetBytes(FGlobalPlayerData.Instance.PlayerName);
        melistPlayer.stRoleInfo = StorageModule.Instance.GetNowMainRoleInfo().teamMemberDetail; 
        melistPlayer.iTeamNum = 0;
        FPVPManger.Instance.TeamPlayerList.Add(melistPlayer);

        melistPlayer = new CSMatchPlayerData();
        melistPlayer.szPlayerName = System.Text.Encoding.UTF8.GetBytes(FTableMgr.Instance.GetPopMsgStr(358)); //npc名字
        melistPlayer.iTeamNum = 1;
        ResAvatarType avatarCfg = FTableMgr.Instance.resAvatarType.GetRecord(0);
        melistPlayer.stRoleInfo = new TeamMemberDetail();
        melistPlayer.stRoleInfo.iAvatarResId = avatarCfg.iAvatarID;
        FPVPManger.Instance.TeamPlayerList.Add(melistPlayer);

        FPVPManger.Instance.PVPTeamNum = 0;

        FPVPManger.Instance.SetPVPMapId(6);

        FGlobalMiscData.Instance.EnterGameInner(true);
        FGlobalPlayerData.Instance.InitLevelItems();
    }

    public void OnClickStartPVP_1V1()
    {
        if(!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_NVN)) {
			GMSDKLocalization.showEmulatorForbidden ();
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

        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_PK_StartMatch, null);
        FPVPManger.Instance.IsTeamPVP = false;
		FPVPManger.Instance.roomType = RoomType.RoomType_1V1;		
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;
		if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap)) 
		{
		}
    }

    public void OnClickStartPVP_2V2()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_NVN))
        {
            GMSDKLocalization.showEmulatorForbidden();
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
        FPVPManger.Instance.roomType = RoomType.RoomType_2V2;		
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;
        if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {
        }
    }
    public void OnClickStartPVP_4V4()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_NVN))
        {
            GMSDKLocalization.showEmulatorForbidden();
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
        FPVPManger.Instance.roomType = RoomType.RoomType_4V4;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;
        if (FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {
        }
    }

    public void OnClickCreatezhanzhuangRoom()
    {
        if(!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
         {
            return;
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_PVPRoom_ChooseRoomType, null);

        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
        FFEStateManager.Instance.ReplaceState(typeof(FPVPUIRoomListPanelState));
    }

    public void OnClickHappy() 
    {
        if (!FPVPManger.Instance.isUpFirstClass())
        {
            return;
        }

        FFrontEndHUD.Instance.HappyPvpEntrancePanel.Show();
    } 

    public void OnClickCreatezhanzhuangTeam1V1()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_NVN)) {
			GMSDKLocalization.showEmulatorForbidden ();
			return;
		}

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;

        FPVPManger.Instance.roomType = RoomType.RoomType_1V1;
        FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0, 0, FPVPManger.Instance.roomType, PVPMatchSubType.MatchSubType_None);

    }

    public void OnClickCreatezhanzhuangTeam2V2()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_NVN)) {
			GMSDKLocalization.showEmulatorForbidden ();
			return;
		}

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;

        FPVPManger.Instance.roomType = RoomType.RoomType_2V2;
        FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0, 0, FPVPManger.Instance.roomType, PVPMatchSubType.MatchSubType_None);

    }

    public void OnClickCreatezhanzhuangTeam4V4()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_NVN))
        {
            GMSDKLocalization.showEmulatorForbidden();
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
		FPVPManger.Instance.roomType = RoomType.RoomType_4V4;
        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
		FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0, 0, FPVPManger.Instance.roomType, PVPMatchSubType.MatchSubType_None);

    }

    public void OnClickCreateFreeMoveRoom()
    {

        if(FGlobalMiscData.Instance.CheckFuncLock(26) || FGlobalMiscData.Instance.CheckFuncForbid(26))
        {
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232),2.0f);  // 等级不足,当前功能暂时无法使用
			return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_FreeMove;
        FFEStateManager.Instance.ReplaceState(typeof(FPVPUIRoomListPanelState));
    }
    //自由移动1V1
    public void OnClickCreateFreeMoveTeam1V1()
    {


        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        FPVPManger.Instance.roomType = RoomType.RoomType_FreeMove1V1;
        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_FreeMove;
        FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0, 0, FPVPManger.Instance.roomType, PVPMatchSubType.MatchSubType_None);

    }
    //自由移动2V2
    public void OnClickCreateFreeMoveTeam2V2()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_FREE)) {
			GMSDKLocalization.showEmulatorForbidden ();
			return;
		}

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        FPVPManger.Instance.roomType = RoomType.RoomType_FreeMove2V2;
        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_FreeMove;
        FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0, 0, FPVPManger.Instance.roomType, PVPMatchSubType.MatchSubType_None);

    }

    public void OnClickCreateFreeMoveTeam5V5()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_FREE))
        {
            GMSDKLocalization.showEmulatorForbidden();
            return;
        }

        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        FPVPManger.Instance.roomType = RoomType.RoomType_5V5;
        FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_FreeMove;
        FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0, 0, FPVPManger.Instance.roomType, PVPMatchSubType.MatchSubType_None);

    }

    public void OnClickShowFreeMoveMatchObject()
    {
        if (null != freematchObject)
        {
            freematchObject.SetActive(true);
        }

    }

    public void OnCloseFreeMoveMatchObject()
    {
        if (null != freematchObject)
        {
            freematchObject.SetActive(false);
        }

    }

    public void OnClickShowRoomModeObject()
    {
        if (FGlobalMiscData.Instance.IsTutorialRoomUnlock == false)
        {
            if (FTutorialManager.Instance && FTutorialManager.Instance.CreateTutorial(FTutorialType.PVPRoom))
            {
                FGlobalMiscData.Instance.IsCreateTutorialRoom = true;
                FGameRoot.Instance.loginMgr.HandleSwitchChangeReq(64ul, true);
                FGlobalMiscData.Instance.IsTutorialRoomUnlock = true;
            }
        }
        if (null != roomModeObject)
        {
            roomModeObject.SetActive(true);
            closeFreemoveIfnecessary();
        }
    }

    void IsOpenRoomTutorial(bool confirm)
    {
        if (confirm)
        {
            if (FTutorialManager.Instance && FTutorialManager.Instance.CreateTutorial(FTutorialType.PVPRoom))
            {
                FGlobalMiscData.Instance.IsCreateTutorialRoom = true;
            }
        }
        else
        {
            FGlobalMiscData.Instance.IsCreateTutorialRoom = false;
        }
        FGameRoot.Instance.loginMgr.HandleSwitchChangeReq(64ul, true);
        FGlobalMiscData.Instance.IsTutorialRoomUnlock = true;
        if (null != roomModeObject)
        {
            roomModeObject.SetActive(true);
            closeFreemoveIfnecessary();
        }
    }

    public void OnClickCloseRoomModeObject()
    {
        if (null != roomModeObject)
        {
            roomModeObject.SetActive(false);
        }
    }

    public void OnClickBattlePrepare()
    {
		FPVPManger.Instance.matchSubType = PVPMatchSubType.MatchSubType_None;
        FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));
    }

    public void OnClickArmorEquip()
    {
        if (FGlobalMiscData.Instance.IsServerAllowArmor())
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEArmorSystemState));
        }
    }

    public void SelectMiddindex(GameObject clickObject)
    {
        if (clickObject != null && clickObject.name == "PvPFreefight")
        {
            if (FGlobalMiscData.Instance.CheckFuncLock(26) || FGlobalMiscData.Instance.CheckFuncForbid(26))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232),2.0f);  // 等级不足,当前功能暂时无法使用
                return;
            }
        }
        for (int i = 0; i < dragList.Length; i++)
        {
            if (dragList[i] == clickObject)
            {
                if (null != selectList[i])
                {
                    selectList[i].SetActive(normalList[i].activeSelf);
                }
                if (null != normalList[i])
                {
                    normalList[i].SetActive(!normalList[i].activeSelf);
                }
                FPVPManger.Instance.LastChooseIndex = i;
                if (i == 0)
                {
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UILOBBY_CLICK, TutorialClick.BUTTON_PK_OneToOne);
                }
            }
            else
            {
                if (null != normalList[i])
                {
                    normalList[i].SetActive(true);
                }
                if (null != selectList[i])
                {
                    selectList[i].SetActive(false);
                }
            }
        }
    }

    void RefreshSelectedEffect()
    {
        switch (FPVPManger.Instance.roomType)
        {
            case RoomType.RoomType_1V1:
                {
                    leftNormal.SetActive(false);
                    leftSelected.SetActive(true);
                    if (null != rightNormal)
                    {
                        rightNormal.SetActive(true);
                    }
                    if (null != rightSelected)
                    {
                        rightSelected.SetActive(false);
                    }
                    break;
                }
            case RoomType.RoomType_2V2:
                {
                    leftNormal.SetActive(true);
                    leftSelected.SetActive(false);
                    if (null != rightNormal)
                    {
                        rightNormal.SetActive(false);
                    }
                    if (null != rightSelected)
                    {
                        rightSelected.SetActive(true);
                    }
                    break;
                }
            default:
                FDebug.LogError("Invalid roomType=" + FPVPManger.Instance.roomType);
                break;
        }
    }

    public void NotFinished()
    {
        if (newPoint != null && newPoint.activeSelf)
        {
            FGameRoot.Instance.storeTipsMgr.RemoveNew(EStoreTipsType.StorePVP);
            SetPVPShopTips();
        }
        FFEStateManager.Instance.ReplaceState(typeof(FFEPVPShopState));
    }

    void SetPVPShopTips()
    {
        if (newPoint != null)
        {
            newPoint.SetActive(false);
        }
        if (hotPoint != null)
        {
            hotPoint.SetActive(false);
        }

        if (newPoint != null && FGameRoot.Instance.storeTipsMgr.CheckIsNew(EStoreTipsType.StorePVP))
        {
            newPoint.SetActive(true);
        }
        else if (hotPoint != null && FGameRoot.Instance.storeTipsMgr.CheckIsHot(EStoreTipsType.StorePVP))
        {
            hotPoint.SetActive(true);
        }
    }

    public void OnPVPResultChanged()
    {
        PvpBaseData result = FPVPManger.Instance.ResultMgr.BaseData;
        rankText.text = FPVPResultManger.GetRankString(result.iMilitaryRankLevel);
        if(roomLockObj)
        {
            if (FPVPManger.Instance.isUpFirstClass() && !FGlobalMiscData.Instance.CheckFuncLock(7))
            {
                roomLockObj.SetActive(false);
            }
            else
            {
                roomLockObj.SetActive(true);
            }
        }

        if(pvp4v4LockObj)
        {
            if (FPVPManger.Instance.isUpFirstClass())
            {
                pvp4v4LockObj.SetActive(false);
            }
            else
            {
                pvp4v4LockObj.SetActive(true);
            }
        }

        if (pvpKofLockObj)
        {
            if (FPVPManger.Instance.isUpFirstClass())
            {
                pvpKofLockObj.SetActive(false);
            }
            else
            {
                pvpKofLockObj.SetActive(true);
            }
        }


        ResPvpRankLevelCfg nextRankCfg = FTableMgr.Instance.pvpRankLevelCfg.FindRecord(result.iMilitaryRankLevel + 1);
        if (null == nextRankCfg)
        {
            nextRankCfg = FTableMgr.Instance.pvpRankLevelCfg.FindRecord(result.iMilitaryRankLevel);
        }

        rankExpText.text = result.iMilitaryRankExp + "/" + nextRankCfg.iExpValue;
        ladderText.text = FPVPResultManger.GetLadderString(result.iPVPLadderLevel);

        ResPvpRankCfg nextLadderCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(result.iPVPLadderLevel + 1);
        if (null == nextLadderCfg)
        {
            nextLadderCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(result.iPVPLadderLevel);
        }


        totalScoreText.text = result.iPVPLadderExp + "/" + nextLadderCfg.iScore;
        rankImage.spriteName = "LevelIcon_" + result.iMilitaryRankLevel;
        MSDKUserMgr.Instance.GetSelfIcon(ref playerIcon);
        if (null != VipLabel)
        {
            if (FGlobalPlayerData.Instance.VipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = FGlobalPlayerData.Instance.VipLevel.ToString();
            }
        }

        //今日
        ResPvpRankCfg item = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(result.iPVPLadderLevel);
        if (null != item)
        {
            string str = string.Empty;
            if (item.iLadderRankExpDailyLimit <= 0)
            {
                str = FTableMgr.Instance.GetPopMsgStr(700095);
            }
            else
            {
                str = FPVPManger.Instance.ResultMgr.todayLadderExp + "/" + item.iLadderRankExpDailyLimit;
            }
            if (null != shangxianLadderExp)
            {
                shangxianLadderExp.text = str;
            }

            if (item.iMilitaryRankExpDailyLimit <= 0)
            {
                str = FTableMgr.Instance.GetPopMsgStr(700095);
            }
            else
            {
                str = FPVPManger.Instance.ResultMgr.todaymilitaryExp + "/" + item.iMilitaryRankExpDailyLimit;
            }
            if (null != shangxianMilitaryExp)
            {
                shangxianMilitaryExp.text = str;
            }
        }

        //自由

        ResPvpRankCfg itemFree = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(result.iFreeMoveLadderLevel);
        if (null != itemFree)
        {
            string str = string.Empty;
            if (itemFree.iLadderRankExpDailyLimit <= 0)
            {
                str = FTableMgr.Instance.GetPopMsgStr(700095);
            }
            else
            {
                str = FPVPManger.Instance.ResultMgr.todayFreeLadderExp + "/" + itemFree.iLadderRankExpDailyLimit;
            }
            if (null != ziyouShangxianLadderExp)
            {
                ziyouShangxianLadderExp.text = str;
            }

        }

    }






    public void TogglePVPMap()
    {
        if(curPVPMap == EPVPSelectMap.PVP_MAP_RANDOM)
        {
            curPVPMap = EPVPSelectMap.PVP_MAP_MAX;
        }
        curPVPMap = curPVPMap - 1;
        switch (curPVPMap)
        {
            case EPVPSelectMap.PVP_MAP_RANDOM:
                TogglePVPMapText.text = FTableMgr.Instance.GetPopMsgStr(561);
                break;
            case EPVPSelectMap.PVP_MAP_01:
                TogglePVPMapText.text = "Map01";
                break;
            case EPVPSelectMap.PVP_MAP_02:
                TogglePVPMapText.text = "Map02";
                break;
            case EPVPSelectMap.PVP_MAP_03:
                TogglePVPMapText.text = "Map03";
                break;
            case EPVPSelectMap.PVP_MAP_04:
                TogglePVPMapText.text = "Map04";
                break;
            case EPVPSelectMap.PVP_MAP_05:
                TogglePVPMapText.text = "Map05";
                break;
            case EPVPSelectMap.PVP_MAP_06:
                TogglePVPMapText.text = "Map06";
                break;
            case EPVPSelectMap.PVP_MAP_07:
                TogglePVPMapText.text = "Map07";
                break;
            case EPVPSelectMap.PVP_MAP_08:
                TogglePVPMapText.text = "Map08";
                break;
            case EPVPSelectMap.PVP_MAP_09:
                TogglePVPMapText.text = "Map09";
                break;
            case EPVPSelectMap.PVP_MAP_10:
                TogglePVPMapText.text = "Map10";
                break;
            case EPVPSelectMap.PVP_MAP_11:
                TogglePVPMapText.text = "Map11";
                break;
            case EPVPSelectMap.PVP_MAP_12:
                TogglePVPMapText.text = "Map12";
                break;
            case EPVPSelectMap.PVP_MAP_13:
                TogglePVPMapText.text = "Map13";
                break;
            case EPVPSelectMap.PVP_MAP_14:
                TogglePVPMapText.text = "Map14";
                break;
            case EPVPSelectMap.PVP_MAP_15:
                TogglePVPMapText.text = "Map15";
                break;
            case EPVPSelectMap.PVP_MAP_16:
                TogglePVPMapText.text = "Map16";
                break;
            case EPVPSelectMap.PVP_MAP_17:
                TogglePVPMapText.text = "Map17";
                break;
            case EPVPSelectMap.PVP_MAP_18:
                TogglePVPMapText.text = "Map18";
                break;
            case EPVPSelectMap.PVP_MAP_19:
                TogglePVPMapText.text = "Map19";
                break;
            case EPVPSelectMap.PVP_MAP_20:
                TogglePVPMapText.text = "Map20";
                break;
            case EPVPSelectMap.PVP_MAP_21:
                TogglePVPMapText.text = "Map21";
                break;
            case EPVPSelectMap.PVP_MAP_22:
                TogglePVPMapText.text = "Map22";
                break;
            case EPVPSelectMap.PVP_MAP_23:
                TogglePVPMapText.text = "Map23";
                break;
            case EPVPSelectMap.PVP_MAP_MAX:
                break;
            default:
                FDebug.LogError("Invalid curTest=" + curPVPMap);
                break;
        }
    }


    void showInfotips(GameObject object1)
    {
        if(infoTipsObject == null)
        {
            infoTipsObject = FFrontEndUILoader.Instance.CreatePanelFromPrefab(SUB_UI_PVPEntrancePanelInfoTips, true);
        }

        if(infoTipsObject != null)
        {         
            FPVPEntrancePanelInfoTips info = infoTipsObject.GetComponent<FPVPEntrancePanelInfoTips>();
            if(info != null)
            {
                info.Updateinfo();
            }
            infoTipsObject.SetActive(true);
            infoTipsUpArrow.SetActive(false);
            infoTipsDownArrow.SetActive(true);
        }

    }

    public void ShowRuleInfoPanel()
    {
        if(pvpRulePanel == null)
        {
          pvpRulePanel = FFrontEndUILoader.Instance.CreatePanelFromPrefab(SUB_UI_UIPVPRulePanel, true);
        }

        if(pvpRulePanel != null)
        {
            pvpRulePanel.SetActive(true);
        }
    }


    public void ResetPanel()
    {
    }

    [Tooltip("阵地射击按钮")]
    public GameObject zhendiBtn;

    public GameObject ArmorBtn;

    private FTutorialAsyn tutorialRoom;

    public GameObject HappyModeNew;

    public GameObject infoTipsObject;

    public GameObject infoTipsUpArrow;
    public GameObject infoTipsDownArrow;

    public GameObject pvpRulePanel;

    public GameObject BtnPre;
    public GameObject btnNext;
    public FUIPVPMatchRecordPanel matchRecordPanel;


    public void EnterOffline(int nandutype)
    {
        FGlobalPlayerData.Instance.InitLevelItems();
        FPVPManger.Instance.PVPNetMode = EPVPNetMode.PVP_MODE_OFFLINE;
        Application.LoadLevel("MPMaps01");
        FPVPOfflineManager.instance.nowNanduType = nandutype;
    }
    public void SimpleOfflinepvpClick()
    {
        EnterOffline(1);
    }

    public void HardOfflinepvpClick()
    {
        EnterOffline(2);
    }

    public void horribleOfflinepvpClick()
    {
        EnterOffline(3);
    }

    public void hellOfflinepvpClick()
    {
        EnterOffline(4);
    }

    public bool IsInEnsteae()
    {
        return FFEStateManager.Instance.GetCurrentState() as FFEPVPEntranceState != null;
    }

    
    public void RefreshFreeMoveMatchLock()
    {
        if (null != PVPFreeMoveBtnLock)
        {
            PVPFreeMoveBtnLock.SetActive(FGlobalMiscData.Instance.CheckFuncLock(26) || FGlobalMiscData.Instance.CheckFuncForbid(26));

        }

        if (null != PVPFreeMoveMatchLock)
        {
            PVPFreeMoveMatchLock.SetActive(false);
            UIButton invitebtn1v1 = PVPFreeMoveMatchLock.transform.parent.gameObject.GetComponent<UIButton>();

            invitebtn1v1.enabled = true;
            if (ENABLE_FREE_MOVE_OPEN_CHECK)
            {
                if(FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Freemove_Match) == FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    PVPFreeMoveMatchLock.SetActive(true);
                }

                if (FGameRoot.Instance.idipActiveMgr.CheckFreeMovePVPCloseState())
                {
                    PVPFreeMoveMatchLock.SetActive(true);
                }
            }
            else
            {
                invitebtn1v1.enabled = true;
                PVPFreeMoveMatchLock.SetActive(false);
            }
        }

        if (null != PVPFreeMoveMatchLock2v2)
        {
            PVPFreeMoveMatchLock2v2.SetActive(false);
            UIButton invitebtn2v2 = PVPFreeMoveMatchLock2v2.transform.parent.gameObject.GetComponent<UIButton>();

            invitebtn2v2.enabled = true;
            if (ENABLE_FREE_MOVE_OPEN_CHECK)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Freemove_Match) == FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    PVPFreeMoveMatchLock2v2.SetActive(true);
                }
                if (FGameRoot.Instance.idipActiveMgr.CheckFreeMovePVPCloseState())
                {
                    PVPFreeMoveMatchLock2v2.SetActive(true);
                }
            }
            else
            {
                PVPFreeMoveMatchLock2v2.SetActive(false);
                invitebtn2v2.enabled = true;
            }
        }

        if (null != PVPFreeMoveAiLock)
        {
            PVPFreeMoveAiLock.SetActive(false);
            UIButton freeMoveAiEntry = PVPFreeMoveAiLock.transform.parent.gameObject.GetComponent<UIButton>();

            freeMoveAiEntry.enabled = true;
            if (ENABLE_FREE_MOVE_OPEN_CHECK)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Freemove_Match) == FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    PVPFreeMoveAiLock.SetActive(true);
                }
            }
            else
            {
                PVPFreeMoveAiLock.SetActive(false);
                freeMoveAiEntry.enabled = true;
            }
        }

        if (FPVPManger.Instance.IsOpenFreeMove5V5())
        {
            PVPFreeMove5V5Lock.SetActive(false);
           freemove5V5Btn.enabled = true;
            
        }
        else
        {
            freemove5V5Btn.enabled = false;
            PVPFreeMove5V5Lock.SetActive(true);
        }

        if(FPVPManger.Instance.IsDisableExplosion)
        {
            PVPExplose5V5Lock.SetActive(true);
            Explose5V5Btn.enabled = false;
        }
        else
        {
            PVPExplose5V5Lock.SetActive(false);
            Explose5V5Btn.enabled = true;
        }
    }

    public void ShowMatchRecordPanel(PvpSingleBattleInfo battleRecordInfo)
    {
        if (pvpRulePanel != null)
        {
            pvpRulePanel.SetActive(false);
        }

        if (null == matchRecordPanel)
        {
            GameObject goo = FFrontEndUILoader.Instance.CreatePanelFromPrefab(SUB_UI_PVPMatchRecordPanel, true);
            if (null != goo)
            {
                matchRecordPanel = goo.GetComponent<FUIPVPMatchRecordPanel>();
            }
        }

        if (null != matchRecordPanel)
        {
            matchRecordPanel.gameObject.SetActive(true);
            matchRecordPanel.UpdateInfo(battleRecordInfo);
        }

     
    }


    [Tooltip("IDIP活动列表")]
    public FListView list1v1IDIP;
    public FListView list2v2IDIP;
    public FListView list4v4IDIP;
    public FListView listfreeMoveIDIP;
    List<PVPIDIP> IDIPList1V1 = new List<PVPIDIP>();
    List<PVPIDIP> IDIPList2V2 = new List<PVPIDIP>();
    List<PVPIDIP> IDIPList4V4 = new List<PVPIDIP>();
    List<PVPIDIP> IDIPListFreeMove = new List<PVPIDIP>();

    void RefreshIDIP()
    {
        IDIPList1V1.Clear();
        IDIPList1V1 = GetPVPIDIPActList(1);
        list1v1IDIP.BindDataSource(IDIPList1V1.Count, Update1V1IDIPItemByIndex, UpdateCommonIDIPItemKeyByIndex);

        IDIPList2V2.Clear();
        IDIPList2V2 = GetPVPIDIPActList(2);
        list2v2IDIP.BindDataSource(IDIPList2V2.Count, Update2V2IDIPItemByIndex, UpdateCommonIDIPItemKeyByIndex);

        IDIPList4V4.Clear();
        IDIPList4V4 = GetPVPIDIPActList(4);
        list4v4IDIP.BindDataSource(IDIPList4V4.Count, Update4V4IDIPItemByIndex, UpdateCommonIDIPItemKeyByIndex);

        IDIPListFreeMove.Clear();
        IDIPListFreeMove = GetPVPIDIPActList(5, 3);
        listfreeMoveIDIP.BindDataSource(IDIPListFreeMove.Count, UpdateFreeMoveIDIPItemByIndex, UpdateCommonSpecialItemKeyByIndex);
    }

    public List<PVPIDIP> GetPVPIDIPActList(int pkActType1, int pkActType2 = -1)
    {
        List<PVPIDIP> list = new List<PVPIDIP>();

        return list;
    }

    private void Update1V1IDIPItemByIndex(Transform trans, int index)
    {
        FPVPIDIPItem item = trans.GetComponent<FPVPIDIPItem>();
        item.SetData(IDIPList1V1[index].argInfo, IDIPList1V1[index].type);
    }

    private void Update2V2IDIPItemByIndex(Transform trans, int index)
    {
        FPVPIDIPItem item = trans.GetComponent<FPVPIDIPItem>();
        item.SetData(IDIPList2V2[index].argInfo, IDIPList2V2[index].type);
    }

    private void Update4V4IDIPItemByIndex(Transform trans, int index)
    {
        FPVPIDIPItem item = trans.GetComponent<FPVPIDIPItem>();
        item.SetData(IDIPList4V4[index].argInfo, IDIPList4V4[index].type);
    }

    private void UpdateFreeMoveIDIPItemByIndex(Transform trans, int index)
    {
        FPVPIDIPItem item = trans.GetComponent<FPVPIDIPItem>();
        item.SetData(IDIPListFreeMove[index].argInfo, IDIPListFreeMove[index].type);
    }

    private int UpdateCommonIDIPItemKeyByIndex(int index)
    {
        return 1;
    }

    private int UpdateCommonSpecialItemKeyByIndex(int index)
    {
        if (IDIPListFreeMove[index].argInfo.iCon2 == (int)ORIGINACT_STATE.FIVE_VS_FIVE_OPEN)
        {
            return 2;
        }
        return 1;
    }

    void ScrollViewAutoAdapt(UIPanel adaptPanel)
    {
        if (null == adaptPanel)
        {
            return;
        }
        Vector4 enlargeParam = scrollViewPanel.baseClipRegion;
        enlargeParam.z += FLayoutConst.offsetW * 2.0f;
        adaptPanel.baseClipRegion = enlargeParam;

        UIScrollView scrollView = adaptPanel.GetComponent<UIScrollView>();
        if (null == scrollView)
        {
            return;
        }
        scrollView.ResetPosition();
    }

    private void OnClickRoomLock(GameObject btn)
    {
        if(FGlobalMiscData.Instance.CheckFuncLock(7))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232), 2.0f);  // 等级不足,当前功能暂时无法使用
            return;
        }

        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700243), 2.0f);  // 战场战场职业2阶解锁该功能
    }

    private void OnClick4v4Lock(GameObject btn)
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700243), 2.0f);  // 战场战场职业2阶解锁该功能
    }
    private void OnClickFreeMoveLock(GameObject btn)
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400046),2.0f); // 暂未开放
    }


    private void ReEnterMatch()
    {
        FPVPManger.Instance.isReEnterMatch = false;
        FPVPManger.Instance.IsTeamPVP = false;
        FPVPManger.Instance.roomType = FPVPManger.Instance.reEnterRoomType;
        FPVPManger.Instance.matchSubType = FPVPManger.Instance.reEnterSubRoomType;
        if(FPVPManger.Instance.JoinPVPGameWrapper((int)curPVPMap))
        {

        }
    }

    bool HandlePvpDataReq(ushort msgID, ref CSMsgBody pkg)
    {
        CSPvpDataRes pvpDataRes = pkg.stPvpDataRes;
        EscapeRateLabel.enabled = true;
        EscapeRateLabel.text = string.Format("阵地逃跑次数:{0}    逃跑率:{1}", pvpDataRes.stNormPVPFleeData.iTotalFleeTimes, pvpDataRes.stNormPVPFleeData.iTotalBattleTimes == 0 ? "0%" : ((float)(pvpDataRes.stNormPVPFleeData.iTotalFleeTimes) / pvpDataRes.stNormPVPFleeData.iTotalBattleTimes).ToString("P"));
        FreeMoveEscapeRateLabel.enabled = true;
        FreeMoveEscapeRateLabel.text = string.Format("自由移动逃跑次数:{0}    逃跑率:{1}", pvpDataRes.stFreePVPFleeData.iTotalFleeTimes, pvpDataRes.stFreePVPFleeData.iTotalBattleTimes == 0 ? "0%" : ((float)(pvpDataRes.stFreePVPFleeData.iTotalFleeTimes) / pvpDataRes.stFreePVPFleeData.iTotalBattleTimes).ToString("P"));
        eloLbaelKOF.enabled = true;
        eloLbaelKOF.text = "佣兵竞技ELO:" + pvpDataRes.stPvpBaseData.iPVPLansEloValue;
        return false;
    }


    void closeFreemoveIfnecessary()
    {
        if (FGlobalMiscData.Instance.CheckFuncLock(26) || FGlobalMiscData.Instance.CheckFuncForbid(26))
        {
            if(PVPCreateFreemoveRoomLock)
                PVPCreateFreemoveRoomLock.SetActive(true);
        }
    }
}
