/*
 * Drives a pause panel for free-move play. Awake wires its buttons and toggles once, registers the
 * panel on the player HUD, then hides it until Show is called. Show refreshes the PVP task text,
 * reselects the current operation mode and loads the auto-animation and side damage-number toggles
 * from saved user server data. The three operation toggles act as a radio group: the choice is
 * held in selectOpeType and is only applied when Continue is pressed. Slider callbacks write
 * sensitivity and camera speed into FSystemSetting and push them to input and camera, while Quit
 * either asks for confirmation or ends the game at once.
 */
using UnityEngine;


public class FGamePauseFreeMove : MonoBehaviour
{
    public UIEventListener buttonQuit = null;
    public UIEventListener buttonContinue = null;

    //ope
    public GameObject Ope1ToggleObject = null;
    public GameObject Ope2ToggleObject = null;
    public GameObject Ope3ToggleObject = null;
    public UIToggle Ope1Toggle = null;
    public UIToggle Ope2Toggle = null;
    public UIToggle Ope3Toggle = null;

    //set
    public FToggleBtn togAutoAnim = null;
	public FToggleBtn toggleSideDamageNumber = null;
	public UISlider freeMoveCtrlSlider = null;
	public UISlider camUpSpeedCtrlSlider = null;
	public UILabel freeMoveCtrlValue = null;
	public UILabel camUpSpeedCtrlValue = null;

	//PVP
	public UILabel dailyTaskName = null;
	public UILabel dailyTaskContent = null;
	public UILabel dailyTaskValue = null;
	public UIEventListener buttonBahamute = null;
	public GameObject dailyTaskDone = null;
    public UILabel TitleLabel = null;
    public GameObject focusEffect1;
    public GameObject focusEffect2;
	public FToggleBtn toggleTitleVisible = null;

	/// <summary>
	/// Operation mode picked in the panel: 0, 1 or 2 for the first, second or third toggle. It is
	/// applied to the HUD selector or the global setting only in OnContinue.
	/// </summary>
	int selectOpeType = 0;	

	/// <summary>
	/// Guard for the title toggle. It is set on a click and cleared one second later by
	/// DelayTogClick, so further clicks within that second are ignored.
	/// </summary>
	bool isClick = false;

    void Awake ()
    { 
        // Toggle components are cached only when all three objects are assigned; otherwise the
        // fields keep whatever the inspector gave them and the miss is logged.
        if(null != Ope1ToggleObject && null != Ope2ToggleObject && null != Ope3ToggleObject)
        {
            Ope1Toggle = Ope1ToggleObject.GetComponent<UIToggle>();
            Ope2Toggle = Ope2ToggleObject.GetComponent<UIToggle>();
            Ope3Toggle = Ope3ToggleObject.GetComponent<UIToggle>();
        }
        else 
        {
            FFileLogger.Log("FGamePauseFreeMove::Start() OpeToggleObject is null");
        }

        buttonQuit.onClick += OnQuit;
        buttonContinue.onClick += OnContinue;
        // The external button gets a handler only for locale 0 when isAppleReview is false. In
        // every other case it is hidden.
        if (buttonBahamute != null && GMSDKLocalization.locale == 0)
        {
            if (FGlobalMiscData.Instance.isAppleReview)
            {
                buttonBahamute.gameObject.SetActive(false);
            }
            else
            {
                buttonBahamute.onClick += OnBahamute;
            }
        }
        else if (buttonBahamute)
        {
            buttonBahamute.gameObject.SetActive(false);
        }

        if(null != FPlayerController.Instance && null != FPlayerController.Instance.myHUD)
        {
            // Gives the HUD a reference to this panel through pvpFreeMoveGamePause.
            FPlayerController.Instance.myHUD.pvpFreeMoveGamePause = this;
        }
        // The panel is hidden right after registration. The rest of Awake still wires toggles and
        // loads settings, and Show reactivates it.
        this.gameObject.SetActive(false);
        // These handlers are assigned with =, replacing any earlier onClick, unlike the += used
        // for the quit and continue buttons.
        UIEventListener.Get(togAutoAnim.gameObject).onClick = OnToggleClick;
		UIEventListener.Get(toggleSideDamageNumber.gameObject).onClick = OnToggleSideDamageNumberClick;
		if(toggleTitleVisible)
			UIEventListener.Get (toggleTitleVisible.gameObject).onClick = OnToggleTitleVisibel;
        InitShowInfo();
    }

    private void OnToggleClick(GameObject btn)
    {
        FToggleBtn toggle = btn.GetComponent<FToggleBtn>();

        // Toggle returns the new state, which is saved as 1 or 0 under the AutoAnimation key so
        // Show can restore it later.
        bool toggled = toggle.Toggle();

        if (toggled)
        {
            FGlobalMiscData.Instance.SetUserSvrDataDic(((int)EnumSvrScoreDictKey.AutoAnimation).ToString(), 1);
        }
        else
        {
            FGlobalMiscData.Instance.SetUserSvrDataDic(((int)EnumSvrScoreDictKey.AutoAnimation).ToString(), 0);
        }
    }

	private void OnToggleSideDamageNumberClick(GameObject btn)
	{
		FToggleBtn toggle = btn.GetComponent<FToggleBtn>();
		
		// Same pattern as OnToggleClick, stored under the DamageNumberSide key.
		bool toggled = toggle.Toggle();
		
		if (toggled)
		{
			FGlobalMiscData.Instance.SetUserSvrDataDic(((int)EnumSvrScoreDictKey.DamageNumberSide).ToString(), 1);
		}
		else
		{
			FGlobalMiscData.Instance.SetUserSvrDataDic(((int)EnumSvrScoreDictKey.DamageNumberSide).ToString(), 0);
		}
	}

    public void Show()
    {
        FFileLogger.Log("Show FreeMovePause Panel");

        // ShowCurOpe runs before the panel becomes active, so the toggle matching CurOperateID is
        // already selected when the panel appears.
        RefreshShowData();
        ShowCurOpe();
        this.gameObject.SetActive(true);

        // The default of 1 means auto animation counts as on when nothing is saved. The result is
        // cast to int, so the stored value must be an int.
        object autoAnimObj = FGlobalMiscData.Instance.GetUserSvrData(((int)EnumSvrScoreDictKey.AutoAnimation).ToString(), 1);

        if (null != autoAnimObj && (int)autoAnimObj > 0)
        {
            togAutoAnim.SetToggle(true);    
        }
        else 
        {
            togAutoAnim.SetToggle(false);
        }
		
		// The default here is 0, so side damage numbers start off when nothing is saved.
		object dmgObj = FGlobalMiscData.Instance.GetUserSvrData(((int)EnumSvrScoreDictKey.DamageNumberSide).ToString(), 0);
		if (toggleSideDamageNumber != null && null != dmgObj && (int)dmgObj > 0)
		{
			toggleSideDamageNumber.SetToggle(true);    
		}
		else 
		{
			toggleSideDamageNumber.SetToggle(false);
		}

        // The focus effects are one-shot: the flag is cleared on the first Show, so later opens
        // don't turn them on again. Nothing in this class turns them off.
        if(FGlobalMiscData.Instance.isShowFreeMovePauseEffect)
        {
            FGlobalMiscData.Instance.isShowFreeMovePauseEffect = false;
            focusEffect1.SetActive(true);
            focusEffect2.SetActive(true); 
        }
    }

    void RefreshShowData()
    {
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            RefreshPVPDesc();
        }
    }

    void RefreshPVPDesc()
    {
        //pvp task
        if (FPVPManger.Instance.IsOfflinePVP() || FPVPManger.Instance.RoomMgr.IsInManualRoom())
        {
            dailyTaskContent.text = FPVPManger.Instance.IsOfflinePVP() ? FTableMgr.Instance.GetPopMsgStr(228) : FTableMgr.Instance.GetPopMsgStr(744);
            dailyTaskName.text = FTableMgr.Instance.GetPopMsgStr(221);
            dailyTaskName.gameObject.SetActive(true);
            dailyTaskDone.SetActive(false);
            dailyTaskValue.gameObject.SetActive(false);
        }
        else
        {
            FDailyTask pvpTask = FTaskSysMgr.Instance.GetPVPTask();
            if (null == pvpTask)
            {
                dailyTaskContent.text = FTableMgr.Instance.GetPopMsgStr(219);
                dailyTaskName.text = FTableMgr.Instance.GetPopMsgStr(221);
                dailyTaskName.gameObject.SetActive(true);
                dailyTaskDone.SetActive(false);
                dailyTaskValue.gameObject.SetActive(false);
            }
            else
            {
                // The config title and content are byte buffers converted to format strings. The
                // title is filled with iParam1 and the content with the net total count.
                dailyTaskName.text = string.Format(FTableMgr.BytesToString(ref pvpTask.cfg.szTitle), pvpTask.cfg.iParam1);
                dailyTaskName.gameObject.SetActive(true);
                dailyTaskContent.text = string.Format(FTableMgr.BytesToString(ref pvpTask.cfg.szContent), pvpTask.net.iTotalNum);
                // A finished task shows only the done mark, with no counter.
                if (pvpTask.state)
                {
                    dailyTaskDone.SetActive(true);
                    dailyTaskValue.gameObject.SetActive(false);
                }
                else
                {
                    switch (pvpTask.cfg.iDailyTypeID)
                    {
                        case (int)EnumDailyTaskType.Collect:
                        case (int)EnumDailyTaskType.DamageCount:
                        case (int)EnumDailyTaskType.TouchToKind:
                        case (int)EnumDailyTaskType.CollectOrb:
                        case (int)EnumDailyTaskType.KillByCountine:
                            {
                                // Progress shows as current/total, e.g. 3/5. Once showProcessNum
                                // reaches the total, the done mark replaces the counter. Tasks of
                                // these five types must be FTaskNeedShowInGame instances for the
                                // cast to work.
                                dailyTaskValue.text = (pvpTask as FTaskNeedShowInGame).showProcessNum + "/" + pvpTask.net.iTotalNum;
                                dailyTaskDone.SetActive((pvpTask as FTaskNeedShowInGame).showProcessNum >= pvpTask.net.iTotalNum);
                                dailyTaskValue.gameObject.SetActive((pvpTask as FTaskNeedShowInGame).showProcessNum < pvpTask.net.iTotalNum);
                            }
                            break;
                        default:
                            // Other task types only log an error; the value label and the done
                            // mark keep their previous state.
                            FDebug.LogError("task type is error:" + pvpTask.cfg.iDailyTypeID);
                            break;
                    }
                }
            }
        }
    }

    //show public data
    void InitShowInfo()
    {
        // Runs once from Awake. Sliders are loaded from FSystemSetting, the PVP title is set, and
        // then the operation toggles are wired.
        InitInputParam();
        InitOnCameraUpSpeed();

        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            InitPVPShowInfo();
        }

        InitOpeSetting();
    }

    void InitOpeSetting()
    {
        UIEventListener.Get(Ope1ToggleObject).onClick = OnTogOpeButton;
        UIEventListener.Get(Ope2ToggleObject).onClick = OnTogOpeButton;
        UIEventListener.Get(Ope3ToggleObject).onClick = OnTogOpeButton;
    }

    void ShowCurOpe()
    {
        int curOpe = FGlobalMiscData.Instance.CurOperateID;

        // IDs outside 0 to 2 select nothing, leaving selectOpeType and the toggles as they were.
        switch (curOpe)
        {
            case 0:
                OnTogOpeButton(Ope1ToggleObject);
                break;
            case 1:
                OnTogOpeButton(Ope2ToggleObject);
                break;
            case 2:
                OnTogOpeButton(Ope3ToggleObject);
                break;
        }
    }


    public void OnTogOpeButton(GameObject object1)
    {
        // Returns without changing the selection if the HUD's operation selector is missing, even
        // though the selection is only applied later in OnContinue.
        if (null == FPlayerController.Instance || null == FPlayerController.Instance.myHUD || null == FPlayerController.Instance.myHUD.operateSeletor)
        {
            FFileLogger.Log("FGamePauseFreeMove::OnTogOpeButton() FPlayerController or myHUD or operateSeletor is null");
            return;
        }

        if ((null == Ope1Toggle && null == Ope2Toggle) || null == Ope3Toggle)
        {
            FFileLogger.Log("FGamePauseFreeMove::OnTogOpeButton() Ope1Toggle is null");
            return;
        }


        // Exactly one toggle is set on and the other two off. An object other than the three
        // leaves everything unchanged.
        if (object1 == Ope1ToggleObject)
        {
            selectOpeType = 0;

            Ope1Toggle.value = true;
            Ope2Toggle.value = false;
            Ope3Toggle.value = false;
        }
        else if (object1 == Ope2ToggleObject)
        {
            selectOpeType = 1;

            Ope1Toggle.value = false;
            Ope2Toggle.value = true;
            Ope3Toggle.value = false;
        }
        else if (object1 == Ope3ToggleObject)
        {
            selectOpeType = 2;

            Ope1Toggle.value = false;
            Ope2Toggle.value = false;
            Ope3Toggle.value = true;
        }
    }

    void InitInputParam()
    {
        freeMoveCtrlSlider.value = FSystemSetting.MoveInputFactor;
        // Pushes the saved factor to the input system at start, so it applies even if the slider
        // is never moved.
        FGameRoot.Instance.inputSystem.AdjustCtrlFactor(FSystemSetting.MoveInputFactor);
    }

    void InitOnCameraUpSpeed()
    {
        // Camera up speed is only handled in free-move mode, and the slider is optional.
        if (!FGlobalMiscData.Instance.isFreeMoveMode || camUpSpeedCtrlSlider == null)
        {
            return;
        }

        float curSpeed = FSystemSetting.CameraUpSpeed;
        camUpSpeedCtrlSlider.value = curSpeed;
        // The label shows the value as a whole percent, truncated, e.g. 0.456 becomes 45.
        camUpSpeedCtrlValue.text = ((int)(curSpeed * 100)).ToString();

        FCameraTouch.AdjustCameraUpSpeed(curSpeed);
    }

    void InitPVPShowInfo()
    {
        if (TitleLabel != null)
        {
            TitleLabel.text = FTableMgr.Instance.GetPopMsgStr(225);
        }
    }


    public void QuitDoubleCheck(bool isConfirm)
    {
        if (isConfirm)
        {
            // On confirmation this runs the same end sequence as the direct path in OnQuit: end
            // game logic, compute pause time, notify tasks, then return to the menu.
            FGlobalMiscData.Instance.OnGameLogicEnd();
            FGlobalMiscData.Instance.CalcuPauseTime();
            FTaskManager.NotifyGameEnd(null);
            FPlayerController player = FPlayerController.Instance;
            if (player != null)
            {
                player.QuitToMainMenu(EExitGameType.EnterMode);
            }
        }
    }

    //ui method
    void OnQuit(GameObject go)
    {
        //如果不是在自定义房间，就弹出是否确认退出
        if (!FPVPManger.Instance.RoomMgr.IsInManualRoom() && FPVPManger.Instance.matchSubType == protocol.PVPMatchSubType.SubType_Normal && !FPVPManger.Instance.IsOfflinePVP())
        {
            // The answer goes to QuitDoubleCheck, and only a confirmed answer leaves the game.
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(50208), POPMSG_TYPE.OK_NO, string.Empty, QuitDoubleCheck);
        }
        else
        {
            FGlobalMiscData.Instance.OnGameLogicEnd();
            FGlobalMiscData.Instance.CalcuPauseTime();
            FTaskManager.NotifyGameEnd(null);
            FPlayerController player = FPlayerController.Instance;
            if (player != null)
            {
                player.QuitToMainMenu(EExitGameType.EnterMode);
            }
        }
    }

    void OnContinue(GameObject go)
    {
        // In the free-move tutorial, a changed mode is saved, uploaded and followed by leaving the
        // tutorial instead of resuming. The panel stays active on that path.
        if (FGlobalMiscData.Instance.isFreeMoveTutorial)
        {
            if (FGlobalMiscData.Instance.CurOperateID != selectOpeType)
            {
                FGlobalMiscData.Instance.CurOperateID = selectOpeType;
                FGlobalMiscData.Instance.UploadUserSetting();
                FGlobalMiscData.Instance.ExitGameInner(EExitGameType.FreeMoveTutorial);
                return;
            }
        }

        // Otherwise the chosen mode is applied to the HUD selector, and play resumes by hiding the
        // panel.
        FPlayerController.Instance.myHUD.operateSeletor.OnChangeOperate(selectOpeType);
        this.gameObject.SetActive(false);
    }

    public void OnFreeMoveSensitiveValueChange()
    {
        // The slider value is shown as a percent, e.g. 0.75 becomes 75. It is then saved and
        // applied to input at once.
        freeMoveCtrlValue.text = ((int)(freeMoveCtrlSlider.value * 100)).ToString();
        FSystemSetting.MoveInputFactor = freeMoveCtrlSlider.value;
        FGameRoot.Instance.inputSystem.AdjustCtrlFactor(FSystemSetting.MoveInputFactor);
    }

    public void OnCameraUpSpeedChange()
    {
        if (!FGlobalMiscData.Instance.isFreeMoveMode || camUpSpeedCtrlSlider == null)
        {
            return;
        }

        float curSpeed = camUpSpeedCtrlSlider.value;

        camUpSpeedCtrlValue.text = ((int)(curSpeed * 100)).ToString();

        // Saved to FSystemSetting so InitOnCameraUpSpeed reloads it the next time the panel is
        // built.
        FSystemSetting.CameraUpSpeed = curSpeed;

        FCameraTouch.AdjustCameraUpSpeed(curSpeed);
    }

	void OnToggleTitleVisibel(GameObject go)
	{
		if (isClick)
			return;

		isClick = true;
		// Invoke finds DelayTogClick by its name string, so renaming that method would stop the
		// guard from ever clearing.
		Invoke ("DelayTogClick", 1f);
		FToggleBtn toggle = go.GetComponent<FToggleBtn>();
		
		toggle.Toggle ();
		// The state is read from isOpened after Toggle. It is stored in a static flag, and a
		// synchronous event tells listeners to update title visibility.
		bool show = toggle.isOpened;
		FGlobalMiscData.IsAtGameShowTitle =show;

		FGameRoot.rootEventDispatcher.FireSynchorEvent (FEventDefine.TOGGLE_VISIBLE_TITLE, null, null);
	}
	void DelayTogClick()
	{
		isClick = false;
	}
    void OnBahamute(GameObject go)
    {
        // Opens an external forum page in the browser; Awake wires this only for locale 0.
        Application.OpenURL("http://forum.gamer.com.tw/A.php?bsn=28690");
    }
	
}
